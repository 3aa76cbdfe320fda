/*
 * Pulls rigidbodies inside the trigger toward transCenter with a force proportional to their
 * distance from it. It also signals when an object starts and stops being attracted.
 */
using UnityEngine;

public class TriggerMagnet : MonoBehaviour
{
	public Transform transCenter = null;

	public float force = 1.0f;
	// Use this for initialization
	void Start()
	{

	}

	void OnEnable()
	{

	}



	void OnTriggerEnter(Collider other)
	{
		Vector3 direction = transCenter.position - other.transform.position;

		// Zeroing velocity on entry cancels the object's incoming momentum, so only the pull sets
		// its direction. For example, 2 units away with force 1 gives a pull of 2 toward the
		// center.
		other.rigidbody.velocity = Vector3.zero;
		other.rigidbody.AddForce(direction * force);

		KxEventManager.Instance.Send(UserEventId.Effect_Ball_Attracted, other.gameObject, transform.parent);
	}

	void OnTriggerStay(Collider other)
	{
		Vector3 direction = transCenter.position - other.transform.position;

		// This runs on every physics step while the object is inside, so the pull shrinks as the
		// object nears the center.
		other.rigidbody.AddForce(direction * force);
	}

	void OnTriggerExit(Collider other)
	{
		KxEventManager.Instance.Send(UserEventId.Effect_Ball_Normal, other.gameObject);
	}
}
