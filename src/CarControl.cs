/*
 * The HUD pedals set forwardValue and reverseValue through the Pressed and Released methods. Each
 * Update with readUserInput on copies these into motorInput and brakeInput and turns them into a
 * new forward speed; steerInput and handbrakeInput are set from outside. Speed is read from the
 * Rigidbody and written back to it every frame, so the zero velocity left by StopCar holds until
 * input builds speed again.
 */
using UnityEngine;

/// <summary>
/// Drives the vehicle through its Rigidbody's velocity. With input on, gas drives forward, brake
/// slows and once stopped reverses, and the handbrake holds the car while no pedal is pressed;
/// steerInput (-1..1, + is right) turns the car as it moves. Without input it coasts to a stop.
/// </summary>
public class CarControl : MonoBehaviour
{
    public bool readUserInput;

    [HideInInspector]
    public float steerInput;
    [HideInInspector]
    public float motorInput;
    [HideInInspector]
    public float brakeInput;
    [HideInInspector]
    public float handbrakeInput;
    [HideInInspector]
    public float gearInput;

    [Tooltip("Set by the HUD gas pedal")]
    public float forwardValue;
    [Tooltip("Set by the HUD brake pedal")]
    public float reverseValue;

    public float acceleration = 4f;
    public float brakeDeceleration = 8f;
    public float coastDeceleration = 2f;
    public float maxSpeed = 15f;
    public float maxReverseSpeed = 5f;
    [Tooltip("Degrees the car turns per unit travelled at full lock")]
    public float turnPerUnit = 10f;

    public void PressedGas()
    {
        forwardValue = 1f;
    }

    public void ReleasedGas()
    {
        forwardValue = 0f;
    }

    public void PressedBrake()
    {
        reverseValue = 1f;
    }

    public void ReleasedBrake()
    {
        reverseValue = 0f;
    }

    public void StopCar()
    {
        steerInput = 0;
        motorInput = 0;
        brakeInput = 0;
        handbrakeInput = 0;
        gearInput = 0;
        rigidbody.velocity = Vector3.zero;
    }

    void Update()
    {
        // Only the forward part of the velocity is kept, and writing it back below drops any
        // sideways drift.
        float speed = Vector3.Dot(rigidbody.velocity, transform.forward);
        if (readUserInput)
        {
            motorInput = forwardValue;
            brakeInput = reverseValue;
            if (motorInput > 0)
            {
                // Gas wins over the brake: at speed 10 with full gas and a 0.02 s frame, speed
                // becomes 10.08, never above maxSpeed.
                speed = Mathf.MoveTowards(speed, maxSpeed, acceleration * motorInput * Time.deltaTime);
            }
            else if (brakeInput > 0 && speed > 0)
            {
                speed = Mathf.MoveTowards(speed, 0, brakeDeceleration * brakeInput * Time.deltaTime);
            }
            else if (brakeInput > 0)
            {
                speed = Mathf.MoveTowards(speed, -maxReverseSpeed, acceleration * brakeInput * Time.deltaTime);
            }
            else
            {
                speed = Mathf.MoveTowards(speed, 0, (handbrakeInput > 0 ? brakeDeceleration : coastDeceleration) * Time.deltaTime);
            }
            // Turning scales with speed, so a stopped car can't turn and a reversing car turns the
            // other way: steer 1 at speed 10 turns 2 degrees in a 0.02 s frame.
            transform.rotation = transform.rotation * Quaternion.Euler(0, steerInput * turnPerUnit * speed * Time.deltaTime, 0);
        }
        else
        {
            speed = Mathf.MoveTowards(speed, 0, coastDeceleration * Time.deltaTime);
        }
        rigidbody.velocity = transform.forward * speed;
    }
}
