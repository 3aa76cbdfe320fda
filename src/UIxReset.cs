/*
 * Replays child tweens and sounds each time the object is re-enabled. The first OnEnable only
 * caches them, inactive children included, so nothing replays on that first enable.
 */
using UnityEngine;

public class UIxReset : MonoBehaviour {
	
	UITweener[] mTweeners;
	AudioSource[] mSounds;

	void OnEnable(){
		if(mTweeners == null){
			mTweeners = GetComponentsInChildren<UITweener>(true);
		}else{
			foreach(UITweener ui in mTweeners){
				ui.Reset();										//重置
				ui.Play(true);
			}
		}
		if(mSounds == null){
			mSounds = GetComponentsInChildren<AudioSource>(true);
		}else{
			foreach(AudioSource audio in mSounds){
				audio.Play();
			}
		}
	}
}
