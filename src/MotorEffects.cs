/*
 * Turns the front and rear effect objects on only while the craft moves forward along z at 0.05 or
 * more and that point sits at or below the buoyancy body's water level. With no buoyancy body or
 * no water, both stay off. JetSkiDynamics also uses the two points as positions for its lean
 * forces.
 */
using UnityEngine;

public class MotorEffects : MonoBehaviour
{
    [SerializeField]
    private Transform frontPoint;

    [SerializeField]
    private Transform rearPoint;

    private Rigidbody _rigidBody;
    private Boyansy3DBody _bBody;

    public Transform getBack()
    {
        return rearPoint;
    }

    public Transform getFront()
    {
        return frontPoint;
    }

    void Awake()
    {
        _rigidBody = GetComponentInParent<Rigidbody>();
        _bBody = GetComponentInParent<Boyansy3DBody>();
        if (_bBody == null)
        {
            Debug.LogWarning("No boyouncy body found");
            return;
        }
    }

    void Update()
    {
        if(_bBody == null || _bBody.parentWater == null)
        {
            frontPoint.gameObject.SetActive(false);
            rearPoint.gameObject.SetActive(false);
            return;
        }
        
        if (_rigidBody.velocity.z >= 0.05f)
        {
            var waterLevel = _bBody.parentWater.WaterLevelPoint.position.y;

            var frontFx = frontPoint.position.y <= waterLevel;
            var rearFx = rearPoint.position.y <= waterLevel;

            frontPoint.gameObject.SetActive(frontFx);
            rearPoint.gameObject.SetActive(rearFx);
            return;
        }

        frontPoint.gameObject.SetActive(false);
        rearPoint.gameObject.SetActive(false);
    }
}
