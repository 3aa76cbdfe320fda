/*
 * Tracks the goal combo as a singleton. Goalin extends the combo when goals arrive within a
 * shrinking time window. Execute, called each frame, resets the combo and sends a fail event once
 * that window lapses. Delay suspends checks for a set time and then resumes play, even after
 * Pause.
 */
using UnityEngine;

public class GameComb
{
	private static GameComb instance = null;
	public static GameComb gInstance { get { if(instance == null) { instance = new GameComb(); } return instance; } }
	
	public float cellTime; //目标时间
	public bool isSuccess;
	private float lastTime; //最后进球的时间
	
	//延时请求
	private float delayTime;
	private float elapseTime;
	
	private bool isPlaying;
	private bool isDelaying;
	
	public GameComb() { }
	
	public void Execute()
	{
		if(isDelaying)
		{
			if(elapseTime > delayTime)
			{
				isDelaying = false;
				isPlaying = true;
			}
			elapseTime += Time.deltaTime;
			return;
		}	
		
		// Once expired, the fail event goes out once: the combo is then zero until the next goals.
		if(isPlaying && GamePlayer.main.gainComb > 0 && Time.time - lastTime > cellTime)
		{
			KxEventManager.Instance.Send(UserEventId.Game_Arcade_ComboFail, GamePlayer.main.gainComb);
			GamePlayer.main.gainComb = 0;
		}
	}
	
	public void Goalin()
	{
		// A goal outside the window leaves the combo unchanged and only restarts the timing from
		// now.
		if(Time.time - lastTime <= cellTime)
		{
			GamePlayer.main.gainComb++;
			if(GamePlayer.main.gainComb > GamePlayer.main.gainCombMax)
			{
				GamePlayer.main.gainCombMax = GamePlayer.main.gainComb;
			}
			isSuccess = true;
		}
		else
		{
			isSuccess = false;
		}
		lastTime = Time.time;
		// The window shrinks from 1.5 seconds at no combo to 1.0 second at 30 goals.
		cellTime = Mathf.Lerp(1.5f,1.0f,Mathf.Clamp(GamePlayer.main.gainComb /30f,0,1));
	}
	
	public void Pause()
	{
		isPlaying = false;
	}
	
	public void Continue()
	{
		isPlaying = true;
	}
	
	public void Stop()
	{
		lastTime = Time.time;
		cellTime = 1.5f;
		isPlaying = true;
		isDelaying = false;
		GamePlayer.main.gainComb = 0;
	}
	
	public void Play()
	{
		lastTime = Time.time;
		// The window is computed from the combo before it is reset to zero, so Play keeps the
		// previous combo's window while Stop always restores 1.5 seconds.
		cellTime = Mathf.Lerp(1.5f,1.0f,Mathf.Clamp(GamePlayer.main.gainComb /30f,0,1));
		isPlaying = true;
		isDelaying = false;
		GamePlayer.main.gainComb = 0;
	}
	
	public void Delay(float time)
	{
		isDelaying = true;
		delayTime = time;
		elapseTime = 0f;
	}
}
