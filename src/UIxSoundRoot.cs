/*
 * Sets the global audio volume to full or to mute from the stored sound setting when the object
 * loads.
 */
using UnityEngine;

public class UIxSoundRoot : MonoBehaviour {
	
	void Awake () {
		if(GameCommon.gIsSound.Get()){
			AudioListener.volume = 1;
		}else{
			AudioListener.volume = 0;
		}
	}
}
