/*
 * Draws an on-screen steering wheel, turned by touch, and feeds its position to
 * ReferenceManager.I.carControl.steerInput each frame. Start sizes and places the wheel once.
 * Update either follows the touch that began inside the wheel or, when no touch holds it, returns
 * the wheel toward zero. OnGUI draws the texture rotated by the same wheelAngle.
 */
using UnityEngine;

public class SteeringWheel : ALRORIOSingleton<SteeringWheel> {

    public Texture2D wheelTexture;
    public float maximumAngle = 500f;
    public float wheelSize = 256f;
    public Vector2 deltaPivot = Vector2.zero;
    public float wheelFreeSpeed = 200f;
    public bool alphaWhenNotPressed = true;
    public float alphaWhenNotPressedValue = .65f;
    public float alphaWhenPressedValue = 1f;
    public Vector2 ScreenOffset = new Vector2(20f, 20f);

    /// <summary>
    /// Stays -1 until a touch grabs the wheel; it then holds that finger's id.
    /// </summary>
    private int touchId = -1;
    /// <summary>
    /// Degrees of rotation, limited to ±maximumAngle while held; a positive value gives a negative
    /// steer.
    /// </summary>
    private float wheelAngle;
    private bool wheelBeingHeld;
    private Rect wheelPosition;
    private Vector2 wheelCenter;
    private float wheelTempAngle;

    // Use this for initialization
    public void Start () {
        // Scales to an 800-pixel-wide reference. At 1600×900, increment is 2, the wheel becomes
        // 512 pixels and the offsets 40, giving a rect at (40, 348). Its centre in bottom-up touch
        // coordinates is (296, 296).
        float increment = Screen.width / 800f;
        wheelSize = (int)(wheelSize * increment);

        wheelBeingHeld = false;
        wheelPosition = new Rect(ScreenOffset.x * increment, Screen.height - wheelSize - ScreenOffset.y * increment, wheelSize, wheelSize);
        wheelCenter = new Vector2((wheelPosition.x + wheelPosition.width * 0.5f), Screen.height - wheelPosition.y - wheelPosition.height * 0.5f);
        wheelAngle = 0f;
	}

    public void ResetWheel()
    {
        wheelBeingHeld = false;
        wheelAngle = 0f;
    }

    private float GetAngle()
    {
        // With maximumAngle 500, a wheelAngle of 250 gives a steer of −0.5 and −500 gives 1.
        return -Mathf.Clamp((1f / maximumAngle * wheelAngle), -1f, 1f);
    }

    public void Update()
    {
        if (wheelBeingHeld)
        {
            Vector2 pos = Vector2.zero;

            // If the held finger is no longer among the touches, pos stays at zero.
            foreach (Touch t in Input.touches)
            {
                if (t.fingerId == touchId)
                {
                    pos = t.position;

                    if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
                    {
                        wheelBeingHeld = false;
                    }
                }
            }

            // Vector2.Angle is unsigned, so the side of the centre sets the sign. Moving from
            // straight up to 30° on the right subtracts 30; the same move on the left adds 30.
            // Within 20 pixels of the centre the angle swings sharply, so no rotation is applied
            // there, but wheelTempAngle still updates.
            float f = Vector2.Angle(Vector2.up, pos - wheelCenter);

            if (Vector2.Distance(pos, wheelCenter) > 20f)
            {
                if (pos.x > wheelCenter.x)
                {
                    wheelAngle -= (f - wheelTempAngle);
                }
                else
                {
                    wheelAngle += (f - wheelTempAngle);
                }
            }

            if (wheelAngle > maximumAngle)
            {
                wheelAngle = maximumAngle;
            }
            else if (wheelAngle < -maximumAngle)
            {
                wheelAngle = -maximumAngle;
            }

            wheelTempAngle = f;
        }
        else
        {
            foreach (Touch t in Input.touches)
            {
                if (t.phase == TouchPhase.Began)
                {
                    // The touch's y is flipped because wheelPosition uses GUI coordinates with the
                    // origin at the top.
                    if (wheelPosition.Contains(new Vector2(t.position.x, Screen.height - t.position.y)))
                    {
                        wheelBeingHeld = true;
                        wheelTempAngle = Vector2.Angle(Vector2.up, (t.position - wheelCenter));
                        touchId = t.fingerId;
                    }
                }
            }

            // A released wheel returns by wheelFreeSpeed degrees per frame, regardless of frame
            // time, and snaps to zero once the remainder is smaller than one step. From 450 at 200
            // per step: 250, then 50, then 0. The return skips the steerInput write for that
            // frame; the next frame writes 0.
            if (!Mathf.Approximately(0, wheelAngle))
            {
                float a = wheelFreeSpeed;
                if (Mathf.Abs(a) > Mathf.Abs(wheelAngle))
                {
                    wheelTempAngle = 0f;
                    wheelAngle = 0f;
                    return;
                }
                if (wheelAngle > 0f)
                {
                    wheelAngle -= a;
                }
                else
                {
                    wheelAngle += a;
                }
            }
        }
        ReferenceManager.I.carControl.steerInput = GetAngle();
    }

    public void OnGUI()
    {
        Matrix4x4 mat = GUI.matrix;
        // RotateAroundPivot changes GUI.matrix, which is saved first and restored afterwards so
        // later GUI drawing isn't rotated.
        GUIUtility.RotateAroundPivot(-wheelAngle, wheelPosition.center + deltaPivot);

        Color col = Color.white;
        if (alphaWhenNotPressed && !wheelBeingHeld)
        {
            col.a = alphaWhenNotPressedValue;
        }
        else
        {
            col.a = alphaWhenPressedValue;
        }

        GUI.color = col;
        GUI.DrawTexture(wheelPosition, wheelTexture);
        GUI.matrix = mat;
    }
}
