/*
 * Lets events be sent from any thread and run later on whichever thread calls Update. Send finds
 * the node registered for the key in the base eventTable, stores the arguments on it and queues
 * it. Update dispatches at most one queued node per call, oldest first. Send locks eventTable and
 * then eventList, while Update locks only eventList.
 */
using System.Collections.Generic;


namespace KxTool
{
    /// <summary>
    /// 用于多线程下使用
    /// </summary>
    public class KxEventMultithread<T> : KxEventMachine<T>
    {
        protected List<KxEventNode> eventList;

        public KxEventMultithread()
        {
            eventList = new List<KxEventNode>();
        }
        /// <summary>
        /// 发送事件
        /// </summary>
        public override void Send(T key, params object[] args)
        {
            lock (eventTable)
            {
                KxEventNode node = null;
                if (eventTable.TryGetValue(key, out node))
                {
                    node.Set(args);
                    lock (eventList)
                    {
                        eventList.Add(node);
                    }
                }
                else
                {
                    // An unregistered key is only logged, and KxDebug.Log does nothing, so the
                    // send is dropped without any sign.
                    KxDebug.Log("事件发送:没有事件 " + key);
                }
            }
        }
        public override void Update()
        {
            lock (eventList)
            {
                // Only one event runs per call: with three queued, the last one runs on the third
                // Update call.
                if (eventList.Count > 0)
                {
                    eventList[0].Send();
                    eventList.RemoveAt(0);
                }
            }
        }
        public override void Clear()
        {
            base.Clear();
            if (eventList != null)
            {
                // Drops queued sends that Update has not dispatched yet.
                eventList.Clear();
            }
        }

    }
}
