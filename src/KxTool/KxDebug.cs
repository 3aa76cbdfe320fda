/*
 * Offers a static Log that accepts any object, but its body is empty, so calls have no effect.
 */
using UnityEngine;

namespace KxTool
{
    public class KxDebug : MonoBehaviour {

        public KxDebug()
	    {
	    }

        public static void Log(object obj)
        {
        }
    }	
}
