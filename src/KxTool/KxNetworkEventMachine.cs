namespace KxTool
{
    // 网络事件机器
    public class KxNetworkEventMachine : KxEventMultithread<string>
    {
        static KxNetworkEventMachine instance = new KxNetworkEventMachine();
        /// <summary>
        /// Created with the class (the runtime does that once, whichever thread comes first). Send,
        /// receive and socket threads all report through this one instance.
        /// </summary>
        public static KxNetworkEventMachine gInstance
        {
            get
            {
                if (instance == null)
                {
                    instance = new KxNetworkEventMachine();
                }

                return instance;
            }
        }
    }
}
