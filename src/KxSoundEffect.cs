/*
 * Plays mAudio through NGUITools.PlaySound, at the set volume and pitch, each time this object
 * becomes enabled.
 */
using UnityEngine;

/// <summary>激活时播放音效</summary>
[AddComponentMenu("KxTool/Sound/KxSoundEffect")]
public class KxSoundEffect : MonoBehaviour {

    public AudioClip mAudio;
    public float volume = 1f;
    public float pitch = 1f;

    void OnEnable() {
        NGUITools.PlaySound(mAudio, volume, pitch);
    }
}
