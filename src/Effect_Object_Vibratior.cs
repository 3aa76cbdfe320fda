/*
 * Shakes the object's world position, local scale or local rotation along VibDirection for
 * Duration seconds. It follows a sine at frequency radians per second of game time, and the
 * amplitude fades out or, with ReverseOrder, fades in. Vibrationloval starts a shake, and Awake
 * calls it when Play_On_Awake is set. Update applies the offset to the rest value captured at
 * start and restores that value when the time runs out.
 */
using UnityEngine;

public class Effect_Object_Vibratior : MonoBehaviour
{
    public enum State
    {
        Position, Scale, Rotation
    }
    public State state;

    public Vector3 VibDirection = new Vector3(0, 0.05f, 0);
    public float Duration = 0.25f;
    /// <summary>
    /// Multiplies Time.time inside Sin, so 100 gives about 16 full swings per second.
    /// </summary>
    public float frequency = 100.0f;
    public bool Play_On_Awake = true;
    public bool ReverseOrder = false;

    /// <summary>
    /// True while a shake is running; Update does nothing while it is false.
    /// </summary>
    private bool IsVibrationlobal = false;
    private float clock = 0;

    /// <summary>
    /// Holds the rest position or scale for the current mode; Rotation mode uses originalRotation
    /// instead.
    /// </summary>
    Vector3 original;
    Quaternion originalRotation;
    private float temp;

    private void Awake()
    {
        if (Play_On_Awake)
        {
            Vibrationloval();
        }
    }

    void Update()
    {
        if (IsVibrationlobal)
        {
            clock += Time.deltaTime;

            if (clock < Duration)
            {
                if (ReverseOrder)
                {
                    // The lerp factor clock/Duration runs from 0 to 1. With Duration 0.25 and
                    // clock 0.125, both orders give half of the current sine value, but
                    // ReverseOrder is growing there while the default is shrinking.
                    temp = Mathf.Lerp(0, Mathf.Sin(Time.time * frequency), clock / Duration);
                }
                else
                {
                    temp = Mathf.Lerp(Mathf.Sin(Time.time * frequency), 0, clock / Duration);
                }

                switch (state)
                {
                    case Effect_Object_Vibratior.State.Position:
                        // Position uses world space, while Scale and Rotation use local values.
                        transform.position = original + VibDirection * temp;
                        break;
                    case Effect_Object_Vibratior.State.Scale:
                        transform.localScale = original + VibDirection * temp;
                        break;
                    case Effect_Object_Vibratior.State.Rotation:
                        // The angle is set from the rotation kept at start, so it does not build up.
                        transform.localRotation = originalRotation * Quaternion.Euler(VibDirection * temp);
                        break;
                }
            }
            else
            {
                // On finish the position, scale or rotation snaps back to what it was when the
                // shake started.
                IsVibrationlobal = false;
                switch (state)
                {
                    case Effect_Object_Vibratior.State.Position:
                        transform.position = original;
                        break;
                    case Effect_Object_Vibratior.State.Scale:
                        transform.localScale = original;
                        break;
                    case Effect_Object_Vibratior.State.Rotation:
                        transform.localRotation = originalRotation;
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Captures the rest value at start. Calling this again mid-shake restarts the clock and keeps
    /// the rest value taken at the start.
    /// </summary>
    public void Vibrationloval()
    {
        clock = 0;
        if (IsVibrationlobal)
            return;
        IsVibrationlobal = true;
        switch (state)
        {
            case Effect_Object_Vibratior.State.Position:
                original = transform.position;
                break;
            case Effect_Object_Vibratior.State.Scale:
                original = transform.localScale;
                break;
            case Effect_Object_Vibratior.State.Rotation:
                // Only originalRotation is used in Rotation mode, so original is simply zeroed.
                original = Vector3.zero;
                originalRotation = transform.localRotation;
                break;
        }

    }
}
