/*
 * Drives the jet ski's Rigidbody from keyboard or on-screen input. Awake loads speed, jump and
 * acceleration stats from the item's JetSkiInfo. Each FixedUpdate softens upward velocity above 3
 * and, while the rider is alive, runs UpdateInput for thrust, jump and lean. Thrust applies only
 * while the Boyansy3DBody reports water contact, and the static player-death event resets the
 * mobile buttons.
 */
using UnityEngine;

public class JetSkiDynamics : MonoBehaviour
{
    [SerializeField]
    private Transform centerOfMass;

    [SerializeField]
    private Rigidbody riderBody;


    [SerializeField]
    private MotorEmulator motor;


    Rigidbody rigidBody;
    private Boyansy3DBody waterBody;

    [SerializeField]
    private PlayerMobileInput mobInput;
    [SerializeField]
    private float speedUp = 0.02f;
    [SerializeField]
    private float speed = 30;
    [SerializeField]
    private float maxSpeed = 30;
    [SerializeField]
    private float jumpForce = 75;

    [SerializeField]
    private MotorEffects effectsRoot;

    JetSki jet;
    void Awake()
    {
        rigidBody = GetComponent<Rigidbody>();
        waterBody = GetComponent<Boyansy3DBody>();
        // Rigidbody.centerOfMass is in this body's local space while localPosition is relative to
        // the helper's parent, so the helper should be a direct child of this object.
        rigidBody.centerOfMass = centerOfMass.localPosition;
        jet = GetComponent<JetSki>();

        rigidBody.maxAngularVelocity = 0.85f;
        // The inspector value is discarded, so every ride starts at rest.
        speed = 0;
        var info = GetComponent<GameItemResource>().GetItem() as JetSkiInfo;
        var stats =  info.jetstats;
        maxSpeed = stats.maxSpeed;
        jumpForce = stats.jumpForce;
        speedUp = stats.speedUp;


    }


    void OnEnable()
    {
        // The event is static, so the death of any JetSki resets this input.
        JetSki.onPlayerDied += ResetControllsState;
    }

    void ResetControllsState(JetSki obj)
    {
        if (mobInput != null)
        {
            mobInput.ResetStates();
        }
    }

    void OnDisable()
    {
        JetSki.onPlayerDied -= ResetControllsState;

    }

    void Start()
    {
        mobInput = FindObjectOfType<PlayerMobileInput>();
    }


    void UpdateInput()
    {
        if (mobInput == null)
        {

            // Start's lookup can come back empty, so the search is retried every step until a
            // PlayerMobileInput exists.
            mobInput = FindObjectOfType<PlayerMobileInput>();
        }

        bool hasMobile = mobInput != null;

        bool lft = false;
        bool rght = false;
        bool fwd = false;
        bool jmp = false;
        if (hasMobile)
        {
            lft = mobInput.left.mIsPressed;
            rght = mobInput.right.mIsPressed;
            fwd = mobInput.up.mIsPressed;
            jmp = mobInput.JumpButton;
        }


       
        if (waterBody.isWatered)
        {
            if(Input.GetKey(KeyCode.UpArrow) || fwd )
            {
                if(speed < maxSpeed)
                {
                    // Speed approaches maxSpeed exponentially, and inside FixedUpdate
                    // Time.deltaTime is the fixed step. With a step of 0.02, speedUp 0.5 and
                    // maxSpeed 30, speed goes from 0 to 0.3 on the first step.
                    speed = Mathf.Lerp(speed, maxSpeed, Time.deltaTime * speedUp);
                }        
            }
            else
            {
                if(speed > 0)
                {
                    speed = Mathf.Lerp(speed, 0, Time.deltaTime * 4);
                }
            }

            if (mobInput != null)
            {
                // This runs after the key logic whenever mobile input exists, pulling speed
                // further toward Horizontal times maxSpeed.
                speed = Mathf.Lerp(speed, mobInput.Horizontal * maxSpeed , Time.deltaTime * speedUp);
            }

            if (Input.GetKeyDown(KeyCode.Space) || jmp)
            {
                rigidBody.AddForce(Vector3.up * jumpForce, ForceMode.Impulse);
            }
            // Adds a downward pull proportional to current speed.
            rigidBody.AddForce(Physics.gravity * rigidBody.velocity.magnitude);//JetSki balansing first test
            rigidBody.AddForce(-motor.transform.forward * speed, ForceMode.Acceleration);
        }
        else
        {
            speed = 0;
        }

        if (Input.GetKey(KeyCode.LeftArrow) || lft)
        {
            rigidBody.AddForceAtPosition(Vector3.down * 5, effectsRoot.getBack().position, ForceMode.Acceleration);
            rigidBody.AddTorque(Vector3.left * 25, ForceMode.Acceleration);
        }
        else if (Input.GetKey(KeyCode.RightArrow) || rght)
        {
            rigidBody.AddForceAtPosition(Vector3.down * 5, effectsRoot.getFront().position, ForceMode.Acceleration);
            rigidBody.AddTorque(Vector3.left * -25, ForceMode.Acceleration);
        }

        else
        {
            // With no lean input, the local rotation eases back to upright.
            transform.localRotation = Quaternion.Slerp(transform.localRotation, Quaternion.identity, Time.deltaTime);

        }

        Vector3 v = rigidBody.velocity;

        // Only forward z is capped; negative z is left unchanged.
        if(v.z > maxSpeed)
        {
            v.z = maxSpeed;
        }

        rigidBody.velocity = v;
    }

    void FixedUpdate()
    {
        Vector3 velocity = rigidBody.velocity;

        // The capped copy is blended in at rate deltaTime*3, so fast rises are damped gradually
        // rather than cut off at 3.
        if(velocity.y > 3)
        {
            velocity.y = 3;
        }

        rigidBody.velocity = Vector3.Lerp(rigidBody.velocity, velocity, Time.deltaTime * 3);

        if (!jet.IsDead)
        {

            UpdateInput();

        }
    }
}
