/*
 * Keeps integer and float values in memory shifted by a random offset drawn at construction, so
 * the stored field differs from the real value. Get subtracts the offset and Set adds it back. The
 * player variant also persists the plain value through KxPlayerPrefs under its key and loads it
 * lazily on the first Get.
 */
using System;
using UnityEngine;

namespace KxTool
{
    public class KxEncryptionInt
    {
        protected int nb;
        protected int encryption;

        public KxEncryptionInt()
        {
            // The int Range excludes its max, so the offset lies between 10000 and 99999. With an
            // offset of 42000, a value of 7 is stored as 42007, and Get returns 7.
            encryption = UnityEngine.Random.Range(10000, 100000);
            // Seeding UnityEngine.Random with the offset resets the global random sequence that
            // every later Random call in the program draws from.
            UnityEngine.Random.seed = encryption;
            nb = encryption;
        }
         public KxEncryptionInt(int _nb) 
        {
            encryption = UnityEngine.Random.Range(10000, 100000);
            UnityEngine.Random.seed = encryption;
            nb = _nb + encryption;
        }

        public int Get()
        {
            return nb - encryption;
        }
        public void Set(int _nb)
        {
            nb = _nb + encryption;
        }
    }
    /// <summary>
    /// Same scheme with floats. Floats near 10000 to 99999 step by roughly 0.001 to 0.008, so the
    /// value can lose fine fractional digits when the offset is added and removed.
    /// </summary>
    public class KxEncryptionFloat
    {
        public float nb;
        public float encryption;
        public KxEncryptionFloat()
        {
            encryption = UnityEngine.Random.Range(10000, 100000);
            UnityEngine.Random.seed = (int)encryption;
            nb = encryption;
        }
        public KxEncryptionFloat(float _nb) 
        {
            encryption = UnityEngine.Random.Range(10000, 100000);
            UnityEngine.Random.seed = (int)encryption;
            nb = _nb + encryption;
        }

        public float Get()
        {
            return nb - encryption;
        }
        public void Set(float _nb)
        {
            nb = _nb + encryption;
        }
    }
    public class KxEncryptionPlayerInt
    {
        protected string key;
        protected int nb;
        protected int encryption;
        protected bool isFirst = true;

        public KxEncryptionPlayerInt(string _key) 
        {
            key = _key;
            encryption = UnityEngine.Random.Range(10000, 100000);
            UnityEngine.Random.seed = encryption;
            nb = encryption;
        }

        public KxEncryptionPlayerInt(string _key, int _nb) 
        {
            key = _key;
            encryption = UnityEngine.Random.Range(10000, 100000);
            UnityEngine.Random.seed = encryption;
            nb = _nb + encryption;
        }
        public int Get() 
        {
            // On the first Get, a saved value replaces the constructor value. If none is saved,
            // the constructor value is written, so the key exists from then on.
            if (isFirst) 
            {
                isFirst = false;
                if (PlayerPrefs.HasKey(key))
                {
                    nb = KxPlayerPrefs.GetInt(key)+encryption;
                }
                else
                {
                    KxPlayerPrefs.Set(key, nb-encryption);
                }
            }

            return nb - encryption;
        }


       
        /// <summary>
        /// Writes the plain value through at once. Because isFirst is untouched, a Set made before
        /// any Get is followed by a first Get that reloads this same value from storage.
        /// </summary>
        public void Set(int _nb) 
        {
            nb = _nb + encryption;
            KxPlayerPrefs.Set(key, nb-encryption);
        }
    }
}
