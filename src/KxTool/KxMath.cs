/*
 * Gathers static helpers. It builds random vectors from a seed taken from the cryptographic
 * generator, and compares directions by angle. It also toggles objects with null-aware SetActive
 * wrappers, and loads scenes after recording the current scene index under Save_Last_Scene.
 */
using System;
using UnityEngine;
using System.Security.Cryptography;


namespace KxTool
{
    public class KxMath
    {
        public static bool gIsLoading = false;

        public KxMath()
        {
        }

        public static int GetRandomSeed()
        {
            byte[] bytes = new byte[4];
            System.Security.Cryptography.RNGCryptoServiceProvider rng = new System.Security.Cryptography.RNGCryptoServiceProvider();
            rng.GetBytes(bytes);
            // Any of the 2^32 int values, negatives included, can be returned.
            return BitConverter.ToInt32(bytes, 0);
        }
        public static Vector3 Random(Vector3 min, Vector3 max)
        {
            // Reseeding before each call makes the result independent of earlier seeds, such as
            // those set by KxEncryption. It also resets the global sequence that other code draws
            // from.
            UnityEngine.Random.seed = KxMath.GetRandomSeed();
            float x = UnityEngine.Random.Range(min.x, max.x);
            float y = UnityEngine.Random.Range(min.y, max.y);
            float z = UnityEngine.Random.Range(min.z, max.z);
            return new Vector3(x, y, z);
        }

        public static bool Equal(Vector3 target1, Vector3 target2,float angle) 
        {
            // The test is strictly less than: with angle 10, vectors exactly 10 degrees apart are
            // not equal.
            return Vector3.Angle(target1, target2) < angle;
        }

        public static void ToActive(MonoBehaviour obj, bool active)
        {
            // Unity's bool conversion treats destroyed objects as null as well, so these wrappers
            // skip them.
            if (obj) ToActive(obj.gameObject, active);
        }
        public static void ToActive(Component obj, bool active)
        {
            if (obj)ToActive(obj.gameObject, active);
        }
        public static void ToActive(GameObject obj, bool active)
        {
            if (obj) 
            {
                obj.gameObject.SetActive(active);
            }
        }
        public static void LoadScene(int scene)
        {
            // Does nothing when the scene cannot be loaded, for example when it is not in the
            // build.
            if (Application.CanStreamedLevelBeLoaded(scene))
            {

                KxPlayerData<int> last_scene = new KxPlayerData<int>("Save_Last_Scene", Application.loadedLevel);
                // Set stores the index of the scene being left, so the next scene can read where
                // it came from.
                last_scene.Set(Application.loadedLevel);
                gIsLoading = true;
                // Resets a paused timeScale of 0 so the new scene runs. gIsLoading stays true,
                // since nothing in this class clears it.
                Time.timeScale = 1;
                Application.LoadLevel(scene);
            }
        }
        public static void LoadScene(string scene)
        {
            if (Application.CanStreamedLevelBeLoaded(scene))
            {

                KxPlayerData<int> last_scene = new KxPlayerData<int>("Save_Last_Scene", Application.loadedLevel);
                last_scene.Set(Application.loadedLevel);
                gIsLoading = true;
                Time.timeScale = 1;
                Application.LoadLevel(scene);
            }
        }
    }


}
