/*
 * In Awake, collects the KxSound components on the direct children of soundRoot and musicRoot into
 * two lists, initialises each one, then turns each group on or off from the flags read from
 * gSaveSound and gSaveMusic. ShowSound and ShowMusic switch the audio sources of a whole group
 * through ToActive.
 */
using UnityEngine;
using System.Collections.Generic;
using KxTool;

/// <summary>声音管理器</summary>
[AddComponentMenu("KxTool/Sound/KxSoundManager")]
public class KxSoundManager : MonoBehaviour {
	
	/// <summary>激活或冻结声音播放</summary>
	public void ShowSound(bool enable){
		foreach (var item in soundList) {
			item.ToActive(enable);
		}
	}

	/// <summary>激活或冻结音乐播放</summary>
	public void ShowMusic(bool enable){
		foreach (var item in musicList) {
			item.ToActive(enable);
		}
	}
	
	
	/// <summary>收集数据</summary>
    private void Add(List<KxSound> _list, Transform root){
        // Children without a KxSound are skipped, and grandchildren are not searched.
        int count = root.childCount;
		for (int i = 0; i < count; i++) {
            KxSound item = root.GetChild(i).GetComponent<KxSound>();
			if (item) {
				_list.Add(item);
			}
		}
    }

    /// <summary>音效声源对象</summary>
    public GameObject soundRoot;
    /// <summary>音乐声源对象</summary>
    public GameObject musicRoot;

    /// <summary>保存配置,声音设置</summary>
    public static KxPlayerData<bool> gSaveSound = new KxPlayerData<bool>("gSaveSound", true);
    /// <summary>保存配置,音乐设置</summary>
    public static KxPlayerData<bool> gSaveMusic = new KxPlayerData<bool>("gSaveMusic", true);


    /// <summary>声音类容器</summary>
    private List<KxSound> soundList;
    /// <summary>音乐类容器</summary>
    private List<KxSound> musicList;

    void Awake() {
        /* 初始化声音播放 */
        soundList = new List<KxSound>();
        this.Add(soundList, soundRoot.transform);
        // Init must run before ShowSound below, because ToActive walks the pool list that Init
        // creates.
        foreach (var item in soundList) {
            item.Init();
        }

        /* 初始化音乐播放 */
        musicList = new List<KxSound>();
        this.Add(musicList, musicRoot.transform);
        foreach (var item in musicList) {
            item.Init();
        }

        // ShowSound and ShowMusic rely on the lists built above, so they can be used only after
        // Awake has run.
        this.ShowSound(gSaveSound.Get());
        this.ShowMusic(gSaveMusic.Get());
    }
}
