/*
 * A TCP client that connects on a background thread and then starts a second thread that works
 * through a queue of send and receive items. When no IP is set but a host is, it first resolves
 * the host name to an IPv4 address. ResolveState carries the DNS result, and KxNetworkEvent pairs
 * an event key with its arguments. The DNS lookup and the connect are both asynchronous, and the
 * connect thread waits on each through one ManualResetEvent for up to three seconds. Any failure
 * raises an OnError event and ends in Closed, which resets the client so Connect can run again.
 */
using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Net.Sockets;
using System.Collections.Generic;

namespace KxTool
{
    public class ResolveState
    {
        public string hostName;
        public IPHostEntry IPs;

        public ResolveState(string host)
        {
            this.hostName = host;
        }
    }
    
    public class KxNetworkEvent
    {
        public string key;
        public object[] data;

        public KxNetworkEvent(string _key, params object[] _data)
        {
            key = _key;
            data = _data;
        }
    }

    public class KxSocket
    {
        protected Socket mClientSocket;
        protected List<KxNetworkData> mDataList;
        protected int mPort = 9990; //端口
        protected string mIP = string.Empty;
        protected string mHost = string.Empty;
        protected Thread mThreadRoot; //线程
        protected Thread mThreadConnect; //线程
        /// <summary>
        /// Set by Connect before the connect thread starts, so a second Connect call while
        /// connecting or connected does nothing; only Closed clears it.
        /// </summary>
        protected bool mIsConnected = false; //链接标识
        /// <summary>
        /// These flags are set by the async callbacks and read by the connect thread after its wait
        /// ends.
        /// </summary>
        protected bool mIsSuccessConnect = false; //链接成功标识
        protected bool mIsHostConnect = false; //链接成功标识
        /// <summary>
        /// Shared by the DNS wait and the connect wait. It is reset before each async call and set
        /// in that call's callback whether the call succeeded or not.
        /// </summary>
        protected ManualResetEvent mManualReset;

        public KxSocket()
        {
            mDataList = new List<KxNetworkData>();
            mManualReset = new ManualResetEvent(false);
        }
        public bool isConnected
        {
            get { return mIsConnected; }
        }

        public void SetIP(string ip)
        {
            mIP = ip;
        }

        public void SetPort(int port)
        {
            mPort = port;
        }

        public void SetHost(string host)
        {
            mHost = host;
        }

        //链接
        public virtual void Connect()
        {
            if (!mIsConnected)
            {
                mIsConnected = true;
                //new 线程
                mThreadConnect = new Thread(OnConnect); //链接线程
                mThreadConnect.IsBackground = true;
                mThreadConnect.Start();	 //启动线程
            }
        }

        //链接线程函数
        void OnConnect()
        {
            try
            {
                if(mIP == string.Empty && mHost != string.Empty)
                {
                    KxDebug.Log("获取IP地址开始");

					// Reset before the lookup so that a signal left over from an earlier wait
					// cannot end this one early.
					mManualReset.Reset();
					mIsHostConnect = false;

                    ResolveState state = new ResolveState(mHost);
					
                    Dns.BeginGetHostEntry(state.hostName, new AsyncCallback(CallbackFromConnectHost), state);
					
					// The wait needs both the signal and the flag: a timeout leaves the flag
					// false, and a failed lookup signals with the flag still false.
					if (mManualReset.WaitOne(3000, false) && mIsHostConnect)
                    {
						// The first IPv4 address returned is used, since the socket below is IPv4 only.
						mIP = Array.Find(state.IPs.AddressList, ip => ip.AddressFamily == AddressFamily.InterNetwork).ToString();
                    }
                    else
                    {
                        throw new Exception("获取IP地址超时");
                    }

                    Thread.Sleep(200);
                }

                KxDebug.Log("链接开始");

                mClientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                // With two-second timeouts, blocking Send and Receive calls on the queue thread
                // fail instead of waiting without end.
                mClientSocket.SendTimeout = 2000;
                mClientSocket.ReceiveTimeout = 2000;

                IPAddress ipAddress = IPAddress.Parse(mIP); //把ip地址字符串转换为ipAddress类型
                IPEndPoint remoteEP = new IPEndPoint(ipAddress, mPort); //通过ipAddress和mPort初始化ip地址和端口号

                mIsSuccessConnect = false;
                mManualReset.Reset();
                mClientSocket.BeginConnect(remoteEP, new AsyncCallback(CallbackFromConnect), mClientSocket); //异步开始连接，连接状态会通过委托方法返回
                // The queue thread starts only after the callback confirms, within three seconds,
                // that EndConnect succeeded.
                if(mManualReset.WaitOne(3000, true) && mIsSuccessConnect)
                {
                    Thread.Sleep(200);
                    mIsConnected = true;
                    //new 线程
                    mThreadRoot = new Thread(OnRooting); //线程
                    mThreadRoot.IsBackground = true;
                    mThreadRoot.Start();	 //启动线程
                    KxDebug.Log("链接成功");
                }
                else
                {
                    throw new Exception("链接失败");
                }
            }
            catch (Exception exp)
            {
                KxDebug.Log(exp);
                //放在这里，可以快速的关闭接收阻塞
                OnFailureSend();
                KxNetworkEventMachine.gInstance.Send("OnError", ErrorState.ConnectFail);
                Closed();
            }
        }
		/// <summary>
		/// The finally block always signals, so the waiting connect thread wakes even when
		/// EndConnect throws.
		/// </summary>
		void CallbackFromConnect(IAsyncResult asyncConnect)
        {
            try
            {
                Socket soc = (Socket)asyncConnect.AsyncState;
                soc.EndConnect(asyncConnect);
                mIsSuccessConnect = true;
            }
            catch (Exception exp)
            {
                KxDebug.Log(exp);
            }
			finally
			{
				mManualReset.Set();
			}
        }

        /// <summary>
        /// Stores the resolved addresses on the ResolveState passed as the async state; the finally
        /// block wakes the connect thread on success or failure.
        /// </summary>
        void CallbackFromConnectHost(IAsyncResult ar)
        {
            try
            {
                ResolveState state = (ResolveState)ar.AsyncState;
                state.IPs = Dns.EndGetHostEntry(ar);
                mIsHostConnect = true;
            }
            catch (Exception exp)
            {
                KxDebug.Log(exp);
                mIsHostConnect = false;
            }
            finally
            {
                mManualReset.Set();
            }
        }

        /// <summary>
        /// Clears the queue and the flag, so Connect can start again. A Shutdown error is logged
        /// and Close still runs. One at a time: the connect and the send threads may both close.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public void Closed()
        {
            // Locked like Add and OnRooting, which use the list on other threads.
            lock(mDataList)
            {
                mDataList.Clear();
            }
            mIsConnected = false;
            mThreadConnect = null;
            mThreadRoot = null;
            KxDebug.Log("关闭");
            if (mClientSocket != null)
            {
                KxDebug.Log("关闭Socket 开始");
                try
                {
                    mClientSocket.Shutdown(SocketShutdown.Both);
                }
                catch (SocketException exp)
                {
                    KxDebug.Log(exp);
                }
                mClientSocket.Close();
                mClientSocket = null;
                KxDebug.Log("关闭Socket 结束");
            }
        }

        //接收发送消息线程
        void OnRooting()
        {
            // Each pass handles the item at the head of the queue under the lock: a true Update
            // removes it, and a false one stops the loop. An empty queue also ends the loop, after
            // calling OnSuccessSend, and Closed then drops the connection. Items must therefore
            // already be queued when the thread checks.
            while(true)
            {
                try
                {
                    lock(mDataList)
                    {
                        if(mDataList.Count > 0)
                        {
                            //发送包发出去时候，这个线程会空转
                            if(mDataList[0].Update(mClientSocket))
                            {
                                mDataList.RemoveAt(0);
                            }
                            else
                            {
                                OnFailureSend();
                                break;
                            }
                        }
                        else
                        {
                            OnSuccessSend();
                            break;
                        }
                    }
                }
                catch (Exception exp)
                {
                    KxDebug.Log(exp);
                    KxNetworkEventMachine.gInstance.Send("OnError");
                    OnFailureSend();
                    break;
                }
                // The pause happens outside the lock, so Add can queue items between passes.
                Thread.Sleep(100);
            }

            Closed();
        }

        //发送数据
        public virtual void Add(KxNetworkData data)
        {
            // Locked because the queue thread reads and removes items at the same time.
            lock(mDataList)
            {
                mDataList.Add(data);
            }
        }

        /// <summary>
        /// Hooks for subclasses: OnSuccessSend runs when the queue empties, and OnFailureSend runs
        /// on a connect or queue failure, before Closed clears the queue.
        /// </summary>
        protected virtual void OnSuccessSend()
        {

        }
        protected virtual void OnFailureSend()
        {

        }
    }
}
