using UnityEngine;

public class UIxSound : MonoBehaviour
{
	public float      delayed;
	public AudioClip  sound;

	private float     elapseTime;
	private bool      isFirst = true;

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(! this .isFirst)
		{
			return;
		}

		// Strict comparison, so even a zero delay plays on the second Update, not the first.
		if(elapseTime > this.delayed)
		{
			NGUITools.PlaySound(this.sound);
			this.isFirst = false;
		}
		else
		{
			elapseTime += Time.deltaTime;
		}
	}
}
