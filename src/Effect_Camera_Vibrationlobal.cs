/*
 * Shakes the main camera along VibDirection for Duration seconds with an amplitude that fades
 * linearly to zero. It then restores the position captured in Awake, or FixedPosition when IsFixed
 * is set. Vibrationloval restarts the shake.
 */
using UnityEngine;

public class Effect_Camera_Vibrationlobal : MonoBehaviour
{
	public Vector3 VibDirection = new Vector3(0, 0.05f, 0);
	public float Duration = 0.25f;
	public float frequency = 100;
	public bool Play_On_Awake = true;
	public bool Drive_Vibration = false;
	public Vector3 FixedPosition = Vector3.zero;
	public float Size = 1;
	public bool IsFixed = false;
	private Vector3 campos ;
	private bool IsVibrationlobal = false;
	private float clock;
	void Awake()
	{
		if (IsFixed == true)
		{
			campos = FixedPosition;
		}
		else
		{
			campos = Camera.main.transform.position;
		}
		if (Play_On_Awake == true)
		{
			Vibrationloval();
		}
	}
	void Update()
	{
		if (IsVibrationlobal == false)return;
		clock+=Time.deltaTime;
		if (clock < Duration)
		{
			// A sine at frequency rad/s, scaled down by the elapsed fraction, so halfway through
			// the default 0.25 s the swing is half of Size.
			float blend = Mathf.Lerp(Mathf.Sin(Time.time * frequency), 0,  clock/Duration)*Size;
			Camera.main.transform.position = campos+ VibDirection * blend;
		}
		else
		{
			IsVibrationlobal = false;
			Camera.main.transform.position = campos;
		}
	}
	public void Vibrationloval()
	{
		clock = 0;
		IsVibrationlobal = true;
	}
}
