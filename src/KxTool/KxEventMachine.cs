/*
 * Each key maps to a KxEventNode holding its handlers. Add creates the node with the key's first
 * handler, and Remove drops the key once its node is empty. Send finds the node under the lock,
 * then passes the arguments to it and calls its handlers after the lock is released. A key with no
 * node is only logged. Update does nothing here, and Clear drops every key with its handlers.
 */
using System.Collections.Generic;

namespace KxTool
{
    /// <summary>
    /// 事件机器: 一个键下可挂多个处理函数, Send 立即以参数调用该键的全部处理函数
    /// </summary>
    public class KxEventMachine<T>
    {
        public delegate void OnEvent(params object[] args);

        protected Dictionary<T, KxEventNode> eventTable;

        public KxEventMachine()
        {
            eventTable = new Dictionary<T, KxEventNode>();
        }

        /// <summary>
        /// 添加事件
        /// </summary>
        public void Add(T key, OnEvent function)
        {
            lock (eventTable)
            {
                KxEventNode node = null;
                if (!eventTable.TryGetValue(key, out node))
                {
                    node = new KxEventNode();
                    eventTable.Add(key, node);
                }
                node.Add(function);
            }
        }

        /// <summary>
        /// 移除事件, 键下没有处理函数时键也移除
        /// </summary>
        public void Remove(T key, OnEvent function)
        {
            lock (eventTable)
            {
                KxEventNode node = null;
                if (eventTable.TryGetValue(key, out node))
                {
                    node.Remove(function);
                    if (node.isEmpty)
                    {
                        // Because of this, a later Send on the key logs instead of dispatching.
                        eventTable.Remove(key);
                    }
                }
            }
        }

        /// <summary>
        /// 发送事件
        /// </summary>
        public virtual void Send(T key, params object[] args)
        {
            KxEventNode node = null;
            lock (eventTable)
            {
                eventTable.TryGetValue(key, out node);
            }
            if (node != null)
            {
                // The arguments are stored on the node first, so its handlers receive this call's
                // values.
                node.Set(args);
                node.Send();
            }
            else
            {
                KxDebug.Log("事件发送:没有事件 " + key);
            }
        }

        public virtual void Update()
        {
        }

        public virtual void Clear()
        {
            lock (eventTable)
            {
                eventTable.Clear();
            }
        }
    }
}
