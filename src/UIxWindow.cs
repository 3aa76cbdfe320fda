/*
 * Base class for windows that receive UI events by name through UIxEventMachine. Awake links every
 * child UIxEvent to the window. OnEnable registers the window under its name and OnDisable
 * unregisters it, and each then calls the matching virtual hook that subclasses override. Incoming
 * events go to the optional OnParentEvent delegate first and then to OnUIEvent.
 */
using KxTool;
using System;
using UnityEngine;

public class UIxWindow : MonoBehaviour
{
    public UIxEventMachine.CallBackToParent OnParentEvent;

    private void Awake()
    {
        // Passing true includes inactive children, so events under hidden panels also reach this
        // window.
        UIxEvent[] events = this.GetComponentsInChildren<UIxEvent>(true);
        if (events != null)
        {
            foreach (UIxEvent child in events)
            {
                child.SetParent(this);
            }
        }
        this.OnUIAwake();
    }

    private void OnDisable()
    {
        UIxEventMachine.gInstance.Remove(base.name, this.OnUIEventReceive);
        this.OnUIDisable();
    }

    private void OnEnable()
    {
        // Unity gives instantiated copies a "(Clone)" suffix. Stripping it, e.g. "Win(Clone)" to
        // "Win", keeps the registered key equal to the name that Close(base.name) uses.
        int index = base.name.LastIndexOf("(Clone)");
        if (index != -1)
        {
            base.name = base.name.Substring(0, index);
        }
        UIxEventMachine.gInstance.Add(base.name, this.OnUIEventReceive);
        this.OnUIEnable();
    }

    protected virtual void OnUIAwake()
    {
    }

    protected virtual void OnUIDisable()
    {
    }

    protected virtual void OnUIEnable()
    {
    }

    protected virtual void OnUIEvent(UIxEvent uiEvent)
    {
    }

    public virtual void OnUIInt(params object[] args)
    {
    }

    protected virtual void OnUIEventReceive(params object[] args)
    {
        // args[0] must be a UIxEvent, or the cast throws.
        UIxEvent arg = (UIxEvent) args[0];
        if (this.OnParentEvent != null)
        {
            this.OnParentEvent(arg);
        }
        this.OnUIEvent(arg);
    }

    protected virtual void OnUIStart()
    {
    }

    private void Start()
    {
        this.OnUIStart();
    }
}
