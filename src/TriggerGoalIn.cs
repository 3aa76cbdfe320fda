/*
 * Forwards every collider that enters or leaves this trigger to mOut, which has to be assigned
 * before any trigger event.
 */
using UnityEngine;

public class TriggerGoalIn : MonoBehaviour
{
	public TriggerGoalOut mOut = null;
  
	void OnTriggerEnter(Collider other)
	{
		mOut.Add(other.collider.gameObject);
	}

	void OnTriggerExit(Collider other)
	{
		mOut.Remove(other.collider.gameObject);
	}
}
