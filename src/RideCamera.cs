/*
 * Follows a target from a world-space offset, distFromTarget on x and cameraHeight on y, so the
 * offset ignores the target's rotation. A target at (0,0,10) gives a goal of (-15,8,10). The
 * camera lerps toward that goal each physics step and looks at the target.
 */
using UnityEngine;

// -- follow the car ---------------------------------------------
public class RideCamera : MonoBehaviour
{

    public Transform target;
    public float distFromTarget = -15;
    public float followDamping = 4.0f;
    public float cameraHeight = 8.0f;

    void OnEnable()
    {
        
    }

    void OnDisable()
    {
        
    }

    public void SetTarget(Transform transformTarget)
    {
        target = transformTarget;
    }


    // update ----------------
    void FixedUpdate()
    {
        if (target != null)
        {
            transform.position = Vector3.Lerp(transform.position, target.position + new Vector3(distFromTarget,cameraHeight, 0), Time.deltaTime * followDamping);
            transform.LookAt(target);
        }
    }
}
