/*
 * Plays sounds from a pool of AudioSources that Init gathers from this object and its direct
 * children, each wrapped in a KxAudio that caches its starting volume and pitch. Each play request
 * goes to the first enabled source that is not already playing, so overlapping calls land on
 * different sources, and a request is dropped when all of them are busy. Update drives timed fades
 * and a pitch-up window through one state value. Init must run before any play, stop, pause or
 * fade call, because it creates the pool list.
 */
using UnityEngine;
using System.Collections.Generic;
using KxTool;

/* *************************** KxSound组件使用方法 ***************************
 * 
 * 0.声音类型分为: 音效(Sound)和背景音乐(Music)
 * 
 * 1.若是一个实体自动拥有多个播放音效,请将此音效组件直接放置于实体对象之上
 * 
 * 1.若是GUI播放音效,可将多个KxSound组件放入KxSoundManager对象之下,它会自动分类管理.
 * 
 * 2.配置好最小音调并拖拽如KxSound预置,它是一个音效管理器.
 * 
 * 3.同一时间播放某个声音时,可配置音调提升的参数并请求音调提升
 * 
 * */

    /// <summary>声音播放
    /// <para>视组件类型不同实现播放GUI音效和为实体添加多声源播放音效</para>
    /// <para>当播放背景音乐必须位于KxSoundManager对象之下</para></summary>
	[AddComponentMenu("KxTool/Sound/KxSound")]
	public class KxSound : MonoBehaviour{

        /// <summary>音调提升参数</summary>
        [System.Serializable]
        public class PitchUp{
            /// <summary>最小音调</summary>
            public float minPitch;
            /// <summary>音调提升至最大值的有效时间</summary>
            public float validTime = 1;
            /// <summary>最大音调</summary>
            public float maxPitch = 1.5f;
            /// <summary>当前音调值</summary>
            [HideInInspector]
            public float current;
        }

        /// <summary>音效类型</summary>
        public enum PlayType{
            /// <summary>
            /// Volume and Pitch set that property on the chosen source. Only KxSound handles
            /// PitchUp; KxAudio treats PitchUp and Nothing as a refused play.
            /// </summary>
            Volume,
            Pitch,
            PitchUp,
            Nothing,
        }

        /// <summary>音效状态</summary>
        public enum SoundState{
            /// <summary>
            /// These are the values of KxSound.state that Update switches on; Nothing means no fade
            /// or pitch window is running.
            /// </summary>
            Playing,
            Stoping,
            Pauseing,
            Pitching,
            Nothing,
        }

        /// <summary>声音实体对象</summary>
        public class KxAudio{
            /// <summary>声音音频组件</summary>
            public AudioSource audio;
            /// <summary>声音源音量缓存</summary>
            public float originalVolume;
            /// <summary>声音源音调缓存</summary>
            public float originalPitch;
            /// <summary>声音播放状态</summary>
            private bool isPlaying;

            /// <summary>构造实体</summary>
            public KxAudio(AudioSource a){
                audio = a;
                // Cached once at Init, so fades and resets return to the values the source had
                // then, even after a play has overridden them.
                originalVolume = a.volume;
                originalPitch = a.pitch;
            }

            /// <summary>更新播放过渡效果</summary>
            public void UpdatePlay(float time){
                // SmoothStep clamps time to 0..1 and eases it, so a time of 0.5 gives half of
                // originalVolume.
                audio.volume = Mathf.SmoothStep(0, originalVolume, time);
            }

            /// <summary>更新停止播放过渡效果</summary>
            public void UpdateStop(float time){
                audio.volume = Mathf.SmoothStep(originalVolume, 0, time);
            }

            /// <summary>激活声音源组件</summary>
            public void ToEnabled(bool active){
                // Disabling records whether the source was playing. Enabling again restarts it
                // with Play, from the start of its clip, only if it was playing.
                audio.enabled = active;
                if(active){
                    if(this.isPlaying){
                        audio.Play();
                    }
                }else{
                    this.isPlaying = audio.isPlaying;
                }
            }

            /// <summary>播放</summary>
            public bool Play(){
                // Returns true only when it starts the source, which lets the pool loops stop at
                // the first source that accepted.
                if(audio.enabled && !audio.isPlaying){
                    this.isPlaying = true;
                    audio.Play();
                    return true;
                }
                return false;
            }

            /// <summary>播放声音,音量/音调</summary>
            public bool Play(float value, PlayType type){
                // A busy source keeps its volume and pitch; the caller moves on to the next one.
                if(!audio.enabled || audio.isPlaying){
                    return false;
                }
                // The volume or pitch written here stays on the source after the sound ends, until
                // another play or a reset changes it.
                switch(type){
                case PlayType.Volume:
                    audio.volume = value;
                    return this.Play();
                case PlayType.Pitch:
                    audio.pitch = value;
                    return this.Play();
                }
                return false;
            }

            /// <summary>播放指定位置的声音,音量/音调</summary>
            public bool Play(float value, Vector3 position, PlayType type){
                if(this.Play(value, type)){
                    // The source is moved after it starts. This moves the whole GameObject
                    // carrying it, which for the object's own source is the KxSound object itself.
                    audio.transform.position = position;
                    return true;
                }
                return false;
            }

            /// <summary>停止播放</summary>
            public void Stop(){
                // The flag is cleared first, so a later ToEnabled(true) does not resume a sound
                // that was stopped or paused on purpose.
                this.isPlaying = false;
                if(audio.enabled && audio.isPlaying){
                    audio.Stop();
                }
            }

            /// <summary>暂停播放</summary>
            public void Pause(){
                this.isPlaying = false;
                if(audio.enabled && audio.isPlaying){
                    audio.Pause();
                }
            }
        }

        /// <summary>音效源数据</summary>
        private List<KxAudio> soundList;
        /// <summary>过渡计时器</summary>
        private float elapseTime;
        /// <summary>过渡时间</summary>
        private float timeCell = 1f;
        /// <summary>播放状态</summary>
        private SoundState state = SoundState.Nothing;

        /// <summary>音调提升参数</summary>
        public PitchUp pitchUp;
		
        /// <summary>初始化音频源设置</summary>
        public void Init(){
            this.soundList = new List<KxAudio>();

            // The object's own source goes into the pool first, so plain plays prefer it over the
            // children.
            AudioSource audio = this.GetComponent<AudioSource>();
            if(audio){
                this.soundList.Add(new KxAudio(audio));
            }

            // Only direct children are scanned; sources deeper in the hierarchy are not pooled.
            for(int i=0,count=this.transform.childCount; i<count; ++i){
                audio = this.transform.GetChild(i).GetComponent<AudioSource>();
                if(audio){
                    this.soundList.Add(new KxAudio(audio));
                }
            }
            // The pitch-up climb starts from minPitch.
            this.pitchUp.current = this.pitchUp.minPitch;
        }

        void Update(){
            switch(this.state){
            case SoundState.Nothing:
                break;
            case SoundState.Playing:
                // Fades apply to every pooled source, not only the one just started.
                if(this.elapseTime < this.timeCell){
                    this.elapseTime += Time.deltaTime;
                    // The fade factor goes from 0 to 1 over timeCell, so the fade begins at silence.
                    float value = this.elapseTime / this.timeCell;
                    foreach(KxAudio item in this.soundList){item.UpdatePlay(value);}
                }else{
                    // Once timeCell has passed, the cached volumes are written back, so the fade
                    // ends at each source's own level.
                    this.ResetVolume();
                    this.ChangeState(SoundState.Nothing);
                }
                break;
            case SoundState.Stoping:
                if(this.elapseTime < this.timeCell){
                    this.elapseTime += Time.deltaTime;
                    float stopValue = this.elapseTime / this.timeCell;
                    foreach(KxAudio item in this.soundList){item.UpdateStop(stopValue);}
                }else{
                    // Stop runs before ResetVolume, so the sources are silent before their volume
                    // is restored.
                    this.Stop();
                    this.ResetVolume();
                    this.ChangeState(SoundState.Nothing);
                }
                break;
            case SoundState.Pauseing:
                if(this.elapseTime < this.timeCell){
                    this.elapseTime += Time.deltaTime;
                    float pauseValue = this.elapseTime / this.timeCell;
                    foreach(KxAudio item in this.soundList){item.UpdateStop(pauseValue);}
                }else{
                    // Pausing happens only once the fade has reached silence.
                    this.Pause();
                    this.ResetVolume();
                    this.ChangeState(SoundState.Nothing);
                }
                break;
            case SoundState.Pitching:
                // The window lasts pitchUp.validTime, counted from the latest PitchUp request,
                // since each request calls ChangeState and zeroes elapseTime.
                if(this.elapseTime < this.pitchUp.validTime){
                    this.elapseTime += Time.deltaTime;
                }else{
                    this.ResetPitch();
                    this.ChangeState(SoundState.Nothing);
                }
                break;
            }
        }

        /// <summary>更改状态</summary>
        private void ChangeState(SoundState _state){
            // Every state change restarts the timer that the fades and the pitch window share.
            this.state = _state;
            this.elapseTime = 0;
        }

        /// <summary>激活声音源组件</summary>
        public void ToActive(bool active){
            foreach(KxAudio item in this.soundList){
                item.ToEnabled(active);
            }
        }

        /// <summary>立即播放</summary>
        public void Play(){
            // Starts at most one source, the first idle enabled one; nothing plays if all sources
            // are busy or disabled.
            foreach(KxAudio item in this.soundList){
                if(item.Play()){
                    break;
                }
            }
        }

        /// <summary>填充值方式,立即播放</summary>
        public void Play(float value, PlayType type){
            switch(type){
            case PlayType.Volume:
                foreach(KxAudio item in this.soundList){
                    if(item.Play(value, type)){
                        break;
                    }
                }
                break;
            case PlayType.Pitch:
                foreach(KxAudio item in this.soundList){
                    if(item.Play(value, type)){
                        break;
                    }
                }
                break;
            case PlayType.PitchUp:
                // With minPitch 1, value 0.2 and maxPitch 1.5, successive requests play at 1.2,
                // 1.4, 1.5 and 1.5. After validTime passes with no new request, the pitch drops
                // back to minPitch.
                this.ChangeState(SoundState.Pitching);
                // Each PitchUp call adds value to the running pitch, up to maxPitch.
                this.pitchUp.current = Mathf.Min(this.pitchUp.current + value, this.pitchUp.maxPitch);
                // Only the newly started source gets the raised pitch; sources already playing
                // keep theirs.
                foreach(KxAudio item in this.soundList){
                    if(item.Play(this.pitchUp.current, PlayType.Pitch)){
                        break;
                    }
                }
                break;
            }
        }

        /// <summary>填充值方式,指定位置播放</summary>
        public void Play(float value, Vector3 position, PlayType type){
            switch(type){
            case PlayType.Volume:
                foreach(KxAudio item in this.soundList){
                    if(item.Play(value, position, PlayType.Volume)){
                        break;
                    }
                }
                break;
            case PlayType.Pitch:
                foreach(KxAudio item in this.soundList){
                    if(item.Play(value, position, PlayType.Pitch)){
                        break;
                    }
                }
                break;
            case PlayType.PitchUp:
                this.ChangeState(SoundState.Pitching);
                // Plays at the raised pitch and the given position, like the Volume and Pitch cases.
                this.pitchUp.current = Mathf.Min(this.pitchUp.current + value, this.pitchUp.maxPitch);
                foreach(KxAudio item in this.soundList){
                    if(item.Play(this.pitchUp.current, position, PlayType.Pitch)){
                        break;
                    }
                }
                break;
            }
        }

        /// <summary>立即停止</summary>
        public void Stop(){
            // Stops every pooled source at once, unlike Play, which starts only one.
            foreach(KxAudio item in this.soundList){
                item.Stop();
            }
        }

        /// <summary>立即暂停</summary>
        public void Pause(){
            foreach(KxAudio item in this.soundList){
                item.Pause();
            }
        }

        /// <summary>渐进播放</summary>
        public void Playing(float time){
            // Transition runs first, so the state is already Playing when a source starts at
            // volume 0; the fade then raises all sources to their cached volume.
            this.Transition(time, SoundState.Playing);
            this.Play(0, PlayType.Volume);
        }

        /// <summary>渐进停止</summary>
        public void Stoping(float time){
            this.Transition(time, SoundState.Stoping);
        }

        /// <summary>渐进暂停</summary>
        public void Pauseing(float time){
            this.Transition(time, SoundState.Pauseing);
        }

        /// <summary>过渡状态</summary>
        private void Transition(float time, SoundState _state){
            // A fade ends a pitch-up, so its pitch is reset here as its timer would have done.
            if(this.state == SoundState.Pitching){
                this.ResetPitch();
            }
            // A floor of 0.01 seconds keeps the fade division in Update away from zero; a time of
            // 0 finishes the fade within a frame or so.
            this.timeCell = Mathf.Clamp(time, 0.01f, float.MaxValue);
            this.ChangeState(_state);
        }

        /// <summary>音量重置为原始值</summary>
        private void ResetVolume(){
            foreach(KxAudio item in this.soundList){
                item.audio.volume = item.originalVolume;
            }
        }

        /// <summary>音调重置为最小值</summary>
        private void ResetPitch(){
            // Every source goes back to its cached pitch, including any still playing a
            // raised-pitch sound.
            this.pitchUp.current = this.pitchUp.minPitch;
            foreach(KxAudio item in this.soundList){
                item.audio.pitch = item.originalPitch;
            }
        }
	}
