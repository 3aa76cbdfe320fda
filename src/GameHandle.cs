/*
 * Serializable input settings: camera, plane collider, axis distances, ray parameters, a touch
 * limit of 10 and a plane distance of 2.5.
 */
using UnityEngine;

[System.Serializable]
public class GameHandle
{
	public float 		xDistance;
	public float 		yDistance;
	public float 		zDistance;
	public float		rayRadius;
	public float		rayDistance;
	public float		rayHeight;
	public LayerMask	rayMask;
	public Camera		camera;
	public Collider		plane;
	public int			maxTouchCount = 10;
	public float		planeDistance = 2.5f;
}
