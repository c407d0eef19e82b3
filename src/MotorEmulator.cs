/*
 * Loops the motor clip on this object's AudioSource and sets its pitch to the parent Rigidbody's
 * speed divided by audioClipSpeed, clamped to 0.1–4. Speed 15 with the default of 10 gives 1.5;
 * standing still gives 0.1.
 */
using UnityEngine;

// -- SOUND cylcically ------------------------------------------
public class MotorEmulator : MonoBehaviour
{
    //---  Unity Inspector Variables  ---------------------

    [SerializeField]
    private AudioClip idleSound;
    [SerializeField]
    private AudioClip _motorsfx;

    // --- Non-Inspector Variables ------
    private AudioSource _audio;
    Rigidbody rb;

    [SerializeField]
    private float audioClipSpeed = 10f;

    void Awake()
    {
        rb = GetComponentInParent<Rigidbody>();

        _audio = GetComponent<AudioSource>();
        _audio.clip = _motorsfx;
        _audio.Play();
        _audio.volume = 1;
        _audio.loop = true;
    }

    // update  ------------------
    void Update()
    {
        if (rb != null)
        {
            float pitch = rb.velocity.magnitude / audioClipSpeed;
            _audio.pitch = Mathf.Clamp(pitch , 0.1f, 4f);
        }

    }
}
