/*
 * Base for combo display effects: a state machine that moves from standy to working on the first
 * Update, then jitters the material's _Offset around m_Combo every frame. Subclasses override
 * SetState and UpdateState.
 */
using UnityEngine;

//连杀基类
public class Effect_Combo : MonoBehaviour {

	#region state

	protected enum state
	{
		standy,
		working,
		end
	}
	protected state m_State = state.standy;
	#endregion

	#region param
	public float m_Combo ;

	#endregion

	#region state servce

	void Start()
	{
		SetState(state.standy);
	}

	void Update()
	{
		UpdateState();
	}
	protected virtual void SetState(state s)
	{
		m_State = s;
		if (m_State == state.standy)
		{
		}
		else if (m_State == state.working)
		{
		}

		else if (m_State == state.end)
		{

		}
	}
	protected virtual void UpdateState()
	{
		if (m_State == state.standy)
		{

			SetState(state.working);
		}
		else if (m_State == state.working)
		{
			// The jitter is ±2% of m_Combo, so with m_Combo = 5, _Offset swings between 4.9 and
			// 5.1.
			float offset = Mathf.Sin(Time.time * 100) * 0.02f * m_Combo;
			renderer.material.SetFloat("_Offset", m_Combo+offset);
			
		}
		else if (m_State == state.end)
		{
			Destroy (gameObject);
		}
	}

	#endregion
}
