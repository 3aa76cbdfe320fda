/*
 * Tracks touches for one player. Each frame, every newly begun touch gets its own GameWarShoot
 * tracker, every tracker is updated, and trackers whose update returns false are removed after the
 * loop, because the list can't change while it is enumerated. RayPosition and Raycast are the
 * helpers the trackers call to map screen points through the player's plane and to pick a ball.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Game war shoot state.
/// </summary>
public class GameWarShootState : KxState<GameWarRoot> 
{
	public GameHandle handle;
	public Camera camera;

	private List<GameWarShoot> shootList;
	private List<GameWarShoot> removeList;

	public GameWarShootState(GameHandle _handle, Camera _camera)
	{
		this.handle = _handle;
		this.camera = _camera;

		shootList = new List<GameWarShoot>();
		removeList = new List<GameWarShoot>();
	}

	public override void Enter (GameWarRoot root)
	{
		
	}

	public override void Execute (GameWarRoot root)
	{
		foreach (var touch in Input.touches)
		{
			if (TouchPhase.Began == touch.phase)
			{
				shootList.Add (new GameWarShoot (this, touch.fingerId));
			}
		}

		foreach (var item in shootList)
		{
			if (!item.Update (this))
			{
				removeList.Add (item);
			}
		}

		if (removeList.Count > 0)
		{
			foreach (var item in removeList)
			{
				shootList.Remove (item);
			}

			removeList.Clear ();
		}
	}

	public override void Exit (GameWarRoot root)
	{
		
	}

	/// <summary>
	/// Maps a screen point onto the handle's plane through the hit's texture coordinate, then to
	/// the handle camera's screen. A miss within 100 units returns Vector3.zero, and trackers
	/// release the ball on a zero x.
	/// </summary>
	public Vector3 RayPosition(Vector3 position)
	{
		Ray ray = camera.ScreenPointToRay (position);
		RaycastHit info;

		if (handle.plane.Raycast (ray, out info, 100.0f)) 
		{
			return handle.camera.ViewportToScreenPoint (info.textureCoord);
		}

		return Vector3.zero;
	}

	public GameObject Raycast(Ray ray)
	{
		RaycastHit info;
		if (Physics.SphereCast (ray, handle.rayRadius, out info, handle.rayDistance, handle.rayMask))
		{
			// A picked ball becomes kinematic so it follows the finger; trackers switch physics
			// back on when they let go.
			info.rigidbody.isKinematic = true;

			return info.collider.gameObject;
		}

		return null;
	}
}
