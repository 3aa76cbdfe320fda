/*
 * Switches the game root into its Start state when this object starts.
 */
using UnityEngine;

public class GameStart : MonoBehaviour
{
	void Start()
	{
		GameRoot.gInstance.ChangeState(GameRoot.State.Start);
	}
}
