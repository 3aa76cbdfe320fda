/*
 * Base for one network data item: Update receives the socket and returns true unless a subclass
 * overrides it, and OnCallBack does nothing here.
 */
using System.Net.Sockets;

namespace KxTool
{
    /// <summary>
    /// 网络数据项: KxSocket 逐个调用 Update 收发
    /// </summary>
    public class KxNetworkData
    {
        protected string mKey;
        protected byte[] buffer;

        public KxNetworkData(string _key)
        {
            mKey = _key;
        }

        public string key
        {
            get { return mKey; }
        }

        public virtual bool Update(Socket root)
        {
            return true;
        }

        public virtual void OnCallBack(bool result)
        {
        }
    }
}
