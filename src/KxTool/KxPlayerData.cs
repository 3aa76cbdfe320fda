/*
 * Wraps a PlayerPrefs entry with an in-memory copy stored as text through KxPlayerPrefs.
 * KxPlayerData loads lazily on the first Get, writes the default if the key is absent, and writes
 * through on every Set. KxPlayerDataNetwork works the same way but also keeps a companion bool
 * under key plus "_Update". Every Set raises that bool, and it stays raised until IsUpdate is set
 * to false.
 */
using UnityEngine;

namespace KxTool
{
    public class KxPlayerData<T>
    {
        protected string key;
        protected T data;
        protected bool isFirst;

        public KxPlayerData(string _key, T _data) 
        {
            data = _data;
            key = _key;
            isFirst = true;
        }

        public virtual void Set(T _data) 
        {
            data = _data;
            // The stored form is data.ToString(), so data must not be null.
            KxPlayerPrefs.Set(key, data.ToString());
        }

        public virtual T Get()
        {
            if (isFirst)
            {
                isFirst = false;
                if (PlayerPrefs.HasKey(key))
                {
                    // A null result leaves the in-memory value unchanged.
                    object o = KxPlayerPrefs.Get(typeof(T), key);
                    if (o != null)
                    {
                        data = (T)o;
                    }
                }else 
                {
                    KxPlayerPrefs.Set(key, data.ToString());
                }
            }
            return data;
        }
    }
    public class KxPlayerDataNetwork<T>
    {
        protected string key;
        protected T data;
        protected bool isFirst;
        protected KxPlayerData<bool> isUpdate;
        public KxPlayerDataNetwork(string _key, T _data)
        {
            data = _data;
            key = _key;
            isFirst = true;
            // The flag is itself a KxPlayerData, so it persists across sessions and defaults to
            // false.
            isUpdate = new KxPlayerData<bool>(key+"_Update",false);
        }

        public bool IsUpdate
        {
            set { isUpdate.Set(value); }
            get { return isUpdate.Get(); }
        }

        public virtual void Set(T _data)
        {
            data = _data;
            KxPlayerPrefs.Set(key, _data.ToString());
            isUpdate.Set(true);
        }
       
        public virtual T Get()
        {
            if (isFirst)
            {
                isFirst = false;
                // Unlike KxPlayerData, this does not check HasKey and never writes the default
                // when the key is absent.
                object o = KxPlayerPrefs.Get(typeof(T), key);
                if (o != null)
                {
                    data = (T)o;
                }
            }
            return data;
        }
    }
}
