using UnityEngine;

/// <summary>
/// Drives a car: gas, brake and steer move it, from the player's joystick while canControl, and
/// as the AI sets them otherwise. Brake on a standing car drives it backwards.
/// </summary>
public class GtaStyleCarController : MonoBehaviour
{
    // Degrees a second the car turns at full steer.
    const float steerSpeed = 60f;

    public bool AIController = true;
    public bool canControl;
    // No drive while a gear is being changed.
    public bool changingGear;
    public float gasInput;
    public float brakeInput;
    public float steerInput;
    public float engineTorque = 5000f;
    // Km/h.
    public float maxSpeed = 100f;
    public float speed;

    Rigidbody rb;

    void Awake()
    {
        rb = GetComponent<Rigidbody>();
    }

    void FixedUpdate()
    {
        if (canControl && !AIController)
        {
            Vector2 motion = JoyMobile.I.PublicMotion;
            gasInput = Mathf.Clamp01(motion.y);
            brakeInput = Mathf.Clamp01(-motion.y);
            steerInput = Mathf.Clamp(motion.x, -1f, 1f);
        }

        float dt = Time.fixedDeltaTime;
        float accel = engineTorque / rb.mass;
        float max = maxSpeed / 3.6f;
        // Speed along the car, so a stop from outside (velocity set to zero) is kept; a push from
        // outside (a blast) goes on besides, fading as the wheels grip.
        float v = Vector3.Dot(rb.velocity, transform.forward);
        Vector3 pushed = (rb.velocity - transform.forward * v) * 0.9f;
        float drive = changingGear ? 0f : gasInput - brakeInput;
        if (drive != 0f)
            v += drive * accel * dt;
        else
            v = Mathf.MoveTowards(v, 0f, accel * 0.5f * dt);
        v = Mathf.Clamp(v, -max * 0.3f, max);

        transform.Rotate(0f, steerInput * steerSpeed * dt * Mathf.Clamp(v / 5f, -1f, 1f), 0f);
        rb.velocity = transform.forward * v + pushed;
        speed = Mathf.Abs(v) * 3.6f;
    }

    public void FullStop()
    {
        gasInput = brakeInput = steerInput = 0f;
        rb.velocity = Vector3.zero;
        speed = 0f;
    }
}
