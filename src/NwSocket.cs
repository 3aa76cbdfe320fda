/*
 * Keeps a lazily created singleton socket with a queue of NwDataList items, which are driven one
 * at a time, oldest first. The send callbacks report the head item's key through
 * KxNetworkEventMachine and then remove that item, which lets the next one start.
 */
using UnityEngine;
using System.Collections.Generic;

public class NwSocket : KxTool.KxSocket
{
	public static NwSocket gInstance
	{
		get
		{
			if (instance == null)
			{
				instance = new NwSocket();
			}

			return instance;
		}
	}

	private static NwSocket instance = null;


	List<NwDataList> mDataLists = null;

	public NwSocket()
	{
		mDataLists = new List<NwDataList>();
	}

	public void Add(NwDataList data)
	{
		// With no network the item is never queued, and a failure event carrying its key is raised
		// at once.
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			KxTool.KxNetworkEventMachine.gInstance.Send("OnFailureSend", data.key);
			return;
		}


		// An item whose key is already queued is dropped without any event.
		foreach (NwDataList node in mDataLists)
		{
			if (node.key == data.key)
			{
				return;
			}
		}

		
		mDataLists.Add(data);
	}


	public void Update()
	{
		if (mDataLists.Count > 0)
		{
			// Only the head item is driven each frame.
			mDataLists[0].Update(this);
		}
	}

	protected override void OnSuccessSend()
	{
		lock (mDataLists)
		{
			if (mDataLists.Count > 0)
			{
				KxTool.KxNetworkEventMachine.gInstance.Send("OnSuccessSend", mDataLists[0].key);
				mDataLists.RemoveAt(0);
			}
		}
	}

	protected override void OnFailureSend()
	{
		lock (mDataLists)
		{
			if (mDataLists.Count > 0)
			{
				// A head item whose isPlaying is true stays queued, and no failure event is sent
				// for it.
				if (!mDataLists[0].isPlaying)
				{
					KxTool.KxNetworkEventMachine.gInstance.Send("OnFailureSend", mDataLists[0].key);
					mDataLists.RemoveAt(0);
				}
			}
		}
	}
}
