/*
 * Gathers handlers for one key into one multicast delegate and keeps argument arrays in a locked
 * queue; Send takes the oldest array and gives it to every handler as their only parameter.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace KxTool
{
    /// <summary>
    /// 一个键的全部处理函数; Set 记下参数, Send 以最早记下的参数调用全部处理函数
    /// </summary>
    public class KxEventNode
    {
        private Delegate mFunctions;
        private Queue<object[]> mArgs = new Queue<object[]>();

        public bool isEmpty
        {
            get { return mFunctions == null; }
        }

        public void Add(Delegate function)
        {
            mFunctions = Delegate.Combine(mFunctions, function);
        }

        public void Remove(Delegate function)
        {
            mFunctions = Delegate.Remove(mFunctions, function);
        }

        public void Set(object[] args)
        {
            lock (mArgs)
            {
                mArgs.Enqueue(args);
            }
        }

        /// <summary>
        /// 处理函数在发送中增减不影响本次发送
        /// </summary>
        public void Send()
        {
            // With nothing queued, args stays null and the handlers are still called, with null.
            object[] args = null;
            lock (mArgs)
            {
                if (mArgs.Count > 0)
                {
                    args = mArgs.Dequeue();
                }
            }
            Delegate functions = mFunctions;
            if (functions == null)
            {
                return;
            }
            try
            {
                // Wrapping the array keeps DynamicInvoke from spreading its items as separate
                // arguments.
                functions.DynamicInvoke(new object[] { args });
            }
            catch (TargetInvocationException exp)
            {
                // Rethrows the handler's own exception, keeping its stack trace, instead of the
                // reflection wrapper.
                ExceptionDispatchInfo.Capture(exp.InnerException).Throw();
            }
        }
    }
}
