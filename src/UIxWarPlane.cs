/*
 * Holds a Camera reference set in the inspector and has no behaviour of its own.
 */
using UnityEngine;

public class UIxWarPlane : MonoBehaviour {
	
	public Camera mCamera;
	
	void Start () {
		
	}
}
