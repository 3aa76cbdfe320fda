// Stand-in for NGUI 2's UIButton: a button is enabled while its collider is (NGUI sends taps only
// to objects with an enabled collider). Without a collider the state is kept here.
using UnityEngine;

public class UIButton : MonoBehaviour
{
	bool mEnabled = true;

	public bool isEnabled
	{
		get { Collider c = collider; return c ? c.enabled : mEnabled; }
		set { mEnabled = value; Collider c = collider; if (c) c.enabled = value; }
	}
}
