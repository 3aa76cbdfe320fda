/*
 * Models the ground as a polyline of points in the y-z plane and intersects rays with it; the
 * instance registers itself in Awake and clears the static reference when disabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameGround : MonoBehaviour
{
	public static GameGround gInstance = null;
	
	public List<Vector3> points;
	
	void Awake()
	{
		gInstance = this;
	}
	
	void OnDisable()
	{
		gInstance = null;
	}
	
	/// <summary>
	/// Tests the ray against every segment of the ground polyline in the y-z plane and keeps the
	/// lowest hit that lies on a segment. With fewer than two points it returns zero.
	/// </summary>
	public Vector3 Raycast(Vector3 position, Vector3 direction)
	{
		if(points.Count > 1)
		{
			Vector3 v = position;
			float d = float.MaxValue;
			for(int i=1; i<points.Count; i++)
			{
				Vector3 t = Intersection(position, direction, points[i-1], points[i]-points[i-1]);
				if(t.y < d && t.z >= Mathf.Min(points[i-1].z, points[i].z) && t.z <= Mathf.Max(points[i-1].z, points[i].z))
				{
					v = t;
					d = t.y;
				}
			}
			// If no segment contains a hit, the starting position is returned unchanged.
			return v;
		}
		return Vector3.zero;
	}
	
	public Vector3 Raycast(Ray ray)
	{
		return Raycast(ray.origin, ray.direction);
	}
	
	public float RayHeight(Vector3 position, Vector3 direction)
	{
		for(int i=1; i<points.Count; i++)
		{
			// Only segments whose z increases can match, so points are expected in ascending z; 0
			// is returned when position.z lies outside them.
			if(position.z >= points[i-1].z && position.z <= points[i].z)
			{
				return IntersectionHeight(position, direction, points[i-1], points[i]-points[i-1]);
			}
		}
		return 0f;
	}
	
	public static Vector3 Intersection(Vector3 p1, Vector3 d1, Vector3 p2, Vector3 d2)
	{
		float t = 0f;
		// v is the y-z cross product of the two directions; near zero the lines are parallel, t
		// stays 0 and p1 is returned. Example: p1 (0,5,0), d1 (0,-1,0), p2 (0,0,-1), d2 (0,0,2)
		// give v 2, w 10, t 5 and the point (0,0,0).
		float v = d1.z*d2.y - d1.y*d2.z;
		float w = p2.z*d2.y - p2.y*d2.z - p1.z*d2.y + p1.y*d2.z;
		
		if(Mathf.Abs(v) > 0.0001f)
		{
			t = w / v;
		}
		
		return ( p1 + d1*t );
	}
	
	public static float IntersectionHeight(Vector3 p1, Vector3 d1, Vector3 p2, Vector3 d2)
	{
		float t = 0f;
		float v = d1.z*d2.y - d1.y*d2.z;
		float w = p2.z*d2.y - p2.y*d2.z - p1.z*d2.y + p1.y*d2.z;
		
		if(Mathf.Abs(v) > 0.0001f)
		{
			t = w / v;
		}
		
		return ( p1.y + d1.y*t );
	}
}
