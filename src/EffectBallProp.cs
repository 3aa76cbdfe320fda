/*
 * Casts a sphere from the main camera, or from any camera found, through the point of each new
 * first touch. On a hit within rayDistance on the rayMask layers, it writes the collider's object
 * to the debug log.
 */
using System;
using UnityEngine;

public class EffectBallProp : MonoBehaviour
{
	private Camera mCamera;

	public float rayRadius;

	public float rayDistance;

	public LayerMask rayMask;

	private void Start()
	{
		this.mCamera = Camera.main;
		if (this.mCamera == null)
		{
			this.mCamera = (UnityEngine.Object.FindObjectOfType(typeof(Camera)) as Camera);
		}
	}

	private void Update()
	{
		if (Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Began)
		{
			// Only the first touch's Began phase counts; mouse input is not read.
			this.mouseDown(Input.touches[0].position);
		}
	}

	private void mouseDown(Vector3 position)
	{
		if (this.mCamera)
		{
			Ray ray = this.mCamera.ScreenPointToRay(position);
			RaycastHit raycastHit;
			if (Physics.SphereCast(ray, this.rayRadius, out raycastHit, this.rayDistance, this.rayMask))
			{
				UnityEngine.Debug.Log(raycastHit.collider.gameObject);
			}
		}
	}
}
