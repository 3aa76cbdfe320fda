/*
 * A generic state machine that runs one current state plus any number of global states, passing
 * the same root object to every Enter, Execute, Exit and OnMessage call. Global states are entered
 * when added and exited when removed. Update runs all global states before the current one.
 * HandleMessage offers a message to the current state first, then to the global states in the
 * order they were added, and stops at the first one that accepts it.
 */
using UnityEngine;
using System.Collections.Generic;

// 状态机
public class KxMonoStateMachine<T>
{
	KxMonoState<T> m_pCurrentState;
    KxMonoState<T> m_pPreviousState;
    // 全局的状态
    List<KxMonoState<T>> m_pGlobalStates;

	// class 根
	T m_pRoot;
	
	public KxMonoStateMachine (T root)
	{
		m_pRoot = root;

		m_pCurrentState = null;
        m_pPreviousState = null;
		
		m_pGlobalStates = new List<KxMonoState<T>>();
	}
	
	public void SetGlobalState (KxMonoState<T> state)
    {
        if(!m_pGlobalStates.Contains(state))
        {
            state.Enter(m_pRoot);

            m_pGlobalStates.Add(state);
        }
    }
	
	public void RemoveGlobalState (KxMonoState<T> state)
    {
        if(m_pGlobalStates.Contains(state))
        {
            state.Exit(m_pRoot);

            m_pGlobalStates.Remove(state);
        }
    }
	
	/// <summary>
	/// Enters the new state without exiting the old one or recording it as previous; a null
	/// argument throws on the Enter call.
	/// </summary>
	public void SetCurrentState (KxMonoState<T> state)
	{
		m_pCurrentState = state;

		m_pCurrentState.Enter(m_pRoot);
	}

	public void Update ()
	{
		foreach(KxMonoState<T> state in m_pGlobalStates){
            state.Execute(m_pRoot);
        }

		if(m_pCurrentState != null)
        {
            m_pCurrentState.Execute(m_pRoot);
        }
	}

    /// <summary>
    /// A null state is logged but still taken: the old state exits, becomes the previous state, and
    /// no state is current afterwards. Passing the state that is already current does nothing.
    /// </summary>
    public void ChangeState(KxMonoState<T> pNewState)
    {
        if(pNewState == null)
        {
            Debug.LogError("该状态不存在");
        }

        if(m_pCurrentState != pNewState)
        {
            if(m_pCurrentState != null)
            {
                m_pCurrentState.Exit(m_pRoot);
            }

            m_pPreviousState = m_pCurrentState;
            m_pCurrentState = pNewState;
            if(m_pCurrentState != null)
            {
                m_pCurrentState.Enter(m_pRoot);
            }
        }
    }

    /// <summary>
    /// Current and previous trade places, so two calls in a row return to the starting state.
    /// </summary>
    public void RevertToPreviousState()
    {
        ChangeState(m_pPreviousState);
    }

    public KxMonoState<T> CurrentState()
    {
        return m_pCurrentState;
    }

    public List<KxMonoState<T>> GlobalStates()
    {
        return m_pGlobalStates;
    }

    /// <summary>
    /// 查询以前的状态
    /// </summary>
    public KxMonoState<T> PreviousState()
    {
        return m_pPreviousState;
    }

	// class这边接收的消息处理
	// 如属性变化等会用到
	// 1、局部状态消息接收
	// 2、全局状态消息接收
	public bool HandleMessage (object msg)
	{
		// 局部
		if(m_pCurrentState != null && m_pCurrentState.OnMessage(m_pRoot, msg)){
			return true;
		}
		
		// 全局
		foreach(KxMonoState<T> state in m_pGlobalStates)
        {
            if(state.OnMessage(m_pRoot, msg))
            {
                return true;
            }
        }

		return false;
	}
}
