/*
 * Holds a list of typed parameters, editable in the inspector, and on click sends their values as
 * an object array with eventId through KxEventManager. Add and Remove grow or shrink the list at
 * its end and do nothing when the list is null.
 */
using UnityEngine;
using System.Collections.Generic;

// 发送事件
[ExecuteInEditMode()]
[AddComponentMenu("KxTool/UI/KxUIEvent")]
public class KxUIEvent : MonoBehaviour
{
    [System.Serializable]
    public class Parameter
    {
        public int _Int;
        public float _Float;
        public string _String = string.Empty;
        public ParameterType type;
    }

    public enum ParameterType
    {
        Int,
        Float,
        String,
    }

    // 要发送的参数
    public List<Parameter> parameters;
    // 事件的ID
    public UserEventId eventId;

	public void Add()
    {
        if (parameters != null)
        {
            parameters.Add(new Parameter());
        }
    }

    public void Remove()
    {
        if (parameters != null)
        {
            if (parameters.Count > 0)
            {
                parameters.RemoveAt(parameters.Count - 1);
            }
        }
    }

	void OnClick()
	{
		Send();
	}

	void Send()
	{
		List<object> data = new List<object>();
        // Only the field that matches each parameter's type is sent, so the array keeps the list's
        // order and length. A String parameter sends _String, which starts empty rather than null.
        foreach (Parameter p in parameters)
        {
            if (p.type == ParameterType.Int)
            {
                data.Add(p._Int);
            }
            else if (p.type == ParameterType.Float)
            {
                data.Add(p._Float);
            }
            else if (p.type == ParameterType.String)
            {
                data.Add(p._String);
            }
        }

		KxEventManager.Instance.Send(eventId, data.ToArray());
	}
}
