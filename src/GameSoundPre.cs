/*
 * Serializable holder for two KxSound references, start music and game music.
 */
using UnityEngine;

[System.Serializable]
public class GameSoundPre
{
	public KxSound MusicStart;
	public KxSound MusicGame;
}
