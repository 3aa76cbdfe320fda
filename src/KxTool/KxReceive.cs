/*
 * Receives one length-prefixed packet from the socket and reports it through KxNetworkEventMachine
 * and OnCallBack.
 */
using System;
using System.Net.Sockets;

// 接收
namespace KxTool
{    
    public class KxReceive : KxNetworkData
    {
        public KxReceive(string _key) : base(_key) { }

        public override bool Update(Socket root)
        {
            const int head = sizeof(ushort);
            byte[] bytes = new byte[head];

            // The buffer keeps the header as well as the payload. For a header value of 10, the
            // buffer is 12 bytes long and the payload fills offsets 2 to 11, which is the layout
            // KxNetworkStreamRead expects.
            if (root.Receive(bytes, 0, head, SocketFlags.None) == head)
            {
                ushort length = BitConverter.ToUInt16(bytes, 0);
                buffer = new byte[length + head];
                buffer[0] = bytes[0];
                buffer[1] = bytes[1];
                //这里每次进来到OnRooting中，mDataList.Count都会大于0，所以Thread.Sleep(100)将是第二次执行执行到update才会出现停100
                if(root.Receive(buffer, head, length, SocketFlags.None) == length)
                {
                    KxNetworkEventMachine.gInstance.Send("OnReceive", buffer, key);

                    OnCallBack(true);
                    return true;
                }
                else
                {
                    KxNetworkEventMachine.gInstance.Send("OnError", ErrorState.ReceiveFail);

                    OnCallBack(false);
                    return false;
                }
            }
            else
            {
                KxNetworkEventMachine.gInstance.Send("OnError", ErrorState.ReceiveFail);

                OnCallBack(false);
                return false;
            }
        }
    }
}
