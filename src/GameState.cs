/*
 * Shared base type for GameRoot states, adding no members of its own.
 */
using UnityEngine;
using KxTool;

public class GameState : KxMonoState<GameRoot>
{
	
}
