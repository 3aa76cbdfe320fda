/*
 * Sends the bytes returned by GetData, which subclasses can override, in one Send call and reports
 * the result through KxNetworkEventMachine and OnCallBack.
 */
using System.Net.Sockets;

namespace KxTool
{
    public class KxSend : KxNetworkData
    {
        public KxSend(string _key) : base(_key) { }

        public virtual byte[] GetData()
        {
            return buffer;
        }

        public override bool Update(Socket root)
        {
            buffer = GetData();
            // Success requires Send to report the whole buffer as sent; returning true lets the
            // queue thread remove this item.
            if (root.Send(buffer) == buffer.Length)
            {
                KxNetworkEventMachine.gInstance.Send("OnSend", key);

                OnCallBack(true);
                return true;
            }
            else
            {
                KxNetworkEventMachine.gInstance.Send("OnError", ErrorState.SendFail);

                OnCallBack(false);
                return false;
            }
        }
    }
}
