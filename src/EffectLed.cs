/*
 * Drives a row of LED nodes from the current combo. A repeating timer lights every node below the
 * combo and moves a wall effect to the node at the combo. Goal effects spawn a number popup at
 * that node.
 */
using KxTool;
using System;
using System.Collections.Generic;
using UnityEngine;

public class EffectLed : MonoBehaviour
{
	[Serializable]
	public class Effect
	{
		public EffectLedNode led;
	}

	public List<EffectLedNode> effectList;

	private int lastIndex;

	private void OnEnable()
	{
		KxEventManager.Instance.Add(UserEventId.Effect_Goalin, this.OnGoalin);
	}

	private void OnDisable()
	{
		KxEventManager.Instance.Remove(UserEventId.Effect_Goalin, this.OnGoalin);
	}

	private void Start()
	{
		// First check after 1 second, then every 0.2 seconds.
		base.InvokeRepeating("UpdateLed", 1f, 0.2f);
	}

	private void UpdateLed()
	{
		int index = Mathf.CeilToInt(GamePlayer.main.gainComb);
		// lastIndex starts at 0, so a combo of 0 at start changes nothing.
		if (this.lastIndex != index)
		{
			if (this.lastIndex >= 0 && this.lastIndex < this.effectList.Count)
			{
				this.effectList[this.lastIndex].Stop(EffectLedNode.State.Wall);
			}
			if (index >= 0 && index < this.effectList.Count)
			{
				this.effectList[index].Play(EffectLedNode.State.Wall);
			}
			// With a combo of 3 and ten nodes, nodes 0 to 2 are lit and the rest dark; a combo
			// past the end lights every node and shows no wall.
			for (int i = 0; i < this.effectList.Count; i++)
			{
				if (i < index)
				{
					this.effectList[i].Play(EffectLedNode.State.Led);
				}
				else
				{
					this.effectList[i].Stop(EffectLedNode.State.Led);
				}
			}
			this.lastIndex = index;
		}
	}

	private void OnGoalin(params object[] args)
	{
		int gainComb = GamePlayer.main.gainComb;
		if (gainComb >= 0 && gainComb < this.effectList.Count)
		{
			// Scale 1 shows the XNUM popup; any other scale shows RNUM.
			if (GameCommon.gScoreScale == 1)
			{
				this.effectList[gainComb].Play(EffectLedNode.State.XNUM);
			}
			else
			{
				this.effectList[gainComb].Play(EffectLedNode.State.RNUM);
			}
		}
	}
}
