/*
 * KxStateMachine drives one current state plus a list of global states, passing its root object to
 * every Enter, Execute, Exit and OnMessage call. Update executes the globals first and then the
 * current state. HandleMessage offers a message to the current state first, then to the globals in
 * the order they were added. ChangeState exits the old state, keeps it as the previous state and
 * enters the new one. KxMonoState offers the same hooks on a MonoBehaviour, but the machine
 * accepts only KxState.
 */
using UnityEngine;
using System.Collections.Generic;

#region ——普通版状态机——
 
 /// <summary>状态机基类,所有具体的状体需继承此类,并实现下面4种方法</summary>
public class KxState<T> {
    /// <summary>进入状态一次</summary>
    public virtual void Enter(T root) {
    }

    /// <summary>执行状态逻辑</summary>
    public virtual void Execute(T root) {
    }

    /// <summary>离开状态一次</summary>
    public virtual void Exit(T root) {
    }

    /// <summary>消息处理函数</summary>
    public virtual bool OnMessage(T root, System.Object msg) {
        // By default a state claims every message, so a current state that does not override this
        // stops HandleMessage before any global state sees the message.
        return true;
    }
}
#endregion


#region ——Mono版状态机——
/// <summary>Mono状态机基类,所有具体的状体需继承此类,并实现下面4种方法</summary>
public class KxMonoState<T> : MonoBehaviour {

	/// <summary>进入状态一次</summary>
	public virtual void Enter(T root) {
	}

	/// <summary>执行状态逻辑</summary>
	public virtual void Execute(T root) {
	}
	
	/// <summary>离开状态一次</summary>
	public virtual void Exit(T root) {
	}
	
	/// <summary>消息处理函数</summary>
	public virtual bool OnMessage(T root, System.Object msg) {
		return true;
	}
}
#endregion


#region ——状态机管理器——
/// <summary>对状态机的封装</summary>
public class KxStateMachine<T> {
	/// <summary>当前状态</summary>
	private KxState<T> m_pCurrentState;
	/// <summary>上一个状态</summary>
	private KxState<T> m_pPreviousState;
	/// <summary>全局状态</summary>
	private List<KxState<T>> m_pGlobalStates;
	/// <summary>持有对象</summary>
	private T m_pRoot;
	
	
	
    /// <summary>构造函数</summary>
    /// <param name="root">持有对象</param>
    public KxStateMachine(T root) {
        m_pRoot = root;
        m_pCurrentState = null;
        m_pPreviousState = null;
        m_pGlobalStates = new List<KxState<T>>();
    }

    /// <summary>设置全局状态</summary>
    public void SetGlobalState(KxState<T> state) {
        // Adding a state that is already in the list does nothing, so Enter runs once per
        // addition.
        if (!m_pGlobalStates.Contains(state)) {
            state.Enter(m_pRoot);
            m_pGlobalStates.Add(state);
        }
    }

    /// <summary>设置当前状态</summary>
    public void SetCurrentState(KxState<T> state) {
        // Unlike ChangeState, this does not call Exit on the old state or record it as the
        // previous state.
        m_pCurrentState = state;
        m_pCurrentState.Enter(m_pRoot);
    }

    /// <summary>状态机更新</summary>
    public void Update() {
        // States must not add or remove global states from Execute, since changing a List during
        // foreach throws InvalidOperationException.
        foreach (KxState<T> item in m_pGlobalStates) {
            item.Execute(m_pRoot);
        }
        if (m_pCurrentState != null) {
            m_pCurrentState.Execute(m_pRoot);
        }
    }

    /// <summary>改变状态</summary>
    public void ChangeState(KxState<T> pNewState) {
        if (pNewState == null) {
            // A null state is only logged: the old state still exits and the current state becomes
            // null, which leaves Update running the globals alone.
            Debug.LogError("该状态不存在");
        }
        if (m_pCurrentState != null) {
            m_pCurrentState.Exit(m_pRoot);
        }

        m_pPreviousState = m_pCurrentState;
        m_pCurrentState = pNewState;

        if (m_pCurrentState != null) {
            m_pCurrentState.Enter(m_pRoot);
        }
    }

    /// <summary>恢复上一个状态</summary>
    public void RevertToPreviousState() {
        // The previous state is overwritten on each change, so repeated calls swap between two
        // states: A then B, a revert gives A with B as previous, and a second revert gives B.
        ChangeState(m_pPreviousState);
    }

    /// <summary>返回当前状态</summary>
    public KxState<T> CurrentState() {
        return m_pCurrentState;
    }

    /// <summary>返回全局状态</summary>
    public List<KxState<T>> GlobalStates() {
        return m_pGlobalStates;
    }

    /// <summary>返回上一个状态</summary>
    public KxState<T> PreviousState() {
        return m_pPreviousState;
    }

    /// <summary>处理信息函数</summary>
    public bool HandleMessage(System.Object msg) {
        //传递给当前状态处理
        if (m_pCurrentState != null && m_pCurrentState.OnMessage(m_pRoot, msg)) {
            return true;
        }
        //如果当前状态不能处理，则传递给全局状态处理
        foreach (KxState<T> item in m_pGlobalStates) {
            if (item.OnMessage(m_pRoot, msg)) {
                return true;
            }
        }
        return false;
    }

    /// <summary>移除一个全局状态</summary>
    public void RemoveGlobalState(KxState<T> state) {
        // Exit runs before the state is removed; a state that is not in the list is ignored.
        if (m_pGlobalStates.Contains(state)) {
            state.Exit(m_pRoot);
            m_pGlobalStates.Remove(state);
        }
    }
}
#endregion
