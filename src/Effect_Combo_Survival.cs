/*
 * Replaces the base combo behaviour. On entering standy it finds the ElectricityL and ElectricityR
 * children. While working, it stretches both along x by the player's gainPower instead of setting
 * _Offset.
 */
using UnityEngine;

public class Effect_Combo_Survival : Effect_Combo {

	#region param
	private GameObject ElectricityL;
	private GameObject ElectricityR;
	#endregion

	#region state servce override
	protected override void SetState(state s)
	{

		m_State = s;
		if (m_State == state.standy)
		{
			ElectricityL = transform.FindChild("ElectricityL").gameObject;
			ElectricityR = transform.FindChild("ElectricityR").gameObject;
		
		}
		else if (m_State == state.working)
		{

		}

		else if (m_State == state.end)
		{

		}
	}
	protected override void UpdateState()
	{
		if (m_State == state.standy)
		{

			SetState(state.working);
		}
		else if (m_State == state.working)
		{
			// A gainPower of 0 gives 0.5, 5 gives 1.0, and 10 or more gives 1.5.
			float offset = Mathf.Lerp(0.5f, 1.5f,GamePlayer.main.gainPower*0.1f);
			offset = Mathf.Clamp(offset, 0.5f, 1.5f);
			ElectricityL.transform.localScale = new Vector3(offset, 1, 1);
			ElectricityR.transform.localScale = new Vector3(offset, 1, 1);
		}
		else if (m_State == state.end)
		{
			Destroy(gameObject);
		}
	}

	#endregion
}
