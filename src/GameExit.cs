/*
 * Quits the application once frame time summed across Updates exceeds delay seconds.
 */
using UnityEngine;

public class GameExit : MonoBehaviour
{
	public float delay;

	private float elapseTime;

	private bool isFirst = true;

	void Start ()
	{
	
	}

	private void Update(){

		if (isFirst) {
			elapseTime += Time.deltaTime;
			if (elapseTime > delay) {
				// Cleared so Quit is called only once, even if frames keep running.
				isFirst = false;
				Application.Quit ();
			}
		}

	}
}
