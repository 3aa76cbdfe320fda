using UnityEngine;

/// <summary>
/// Has no behaviour; it only marks an object as a gold ball.
/// </summary>
public class Effect_Basketball_Gold : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
