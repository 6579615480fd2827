/*
 * Plays clips loaded from Resources/Audio, each on its own child GameObject named after the clip,
 * so pause and stop can find a sound by name. PlayEffect counts live copies per name and refuses
 * more than MaxAudioCount. DestroyAudio and StopAudio lower that count and remove the object.
 * Background music uses the same kind of child object but is tracked separately in BGMAudioSource
 * and loops.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 音效播放控制
/// </summary>
public class AudioCtrl : MonoBehaviour
{   
    public static AudioCtrl Instance;
    /// <summary>
    /// Upper bound of counted plays per clip name, checked in PlayEffect.
    /// </summary>
    static int MaxAudioCount = 10;
    static string ResourcePath = "Audio/";
    private AudioSource BGMAudioSource;
    private AudioSource SceneAudioSourse;
    /// <summary>
    /// Maps a clip name to its number of counted plays. Entries appear on the first PlayEffect call
    /// and are removed by PlayClipEnd when the count reaches zero.
    /// </summary>
    private Dictionary<string, int> AudioDictionary = new Dictionary<string, int>();

    private enum eResType
    {
        AB,
        CLIP
    }

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else if (Instance != this)
        {
            // A later copy destroys its whole GameObject, so only the first AudioCtrl plays
            // sounds.
            Destroy(transform.gameObject);
        }
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// 播放非背景音乐
    /// </summary>
    /// <param name="audioname"></param>
    /// <param name="volume"></param>
    /// <param name="isLoop"></param>
    public AudioSource PlayEffect(string audioname, float volume = 1.0f, bool isLoop = false)
    {
        if (AudioDictionary.ContainsKey(audioname))//判断是否播放过音效
        {
            // Example: ten plays of a name leave its count at 10. An eleventh call finds 10 < 10
            // false and plays nothing until DestroyAudio or StopAudio lowers the count.
            if (this.AudioDictionary[audioname] < MaxAudioCount)//音效最大播放数
            {
                AudioClip myClip = GetAudioClip(audioname, eResType.CLIP);
                if (myClip != null)
                {
                    SceneAudioSourse = PlayClip(myClip, volume, isLoop,audioname);

                    this.AudioDictionary[audioname]++;
                }
            }
        }
        else
        {
            // The entry is added before the clip loads, so a missing clip leaves a zero count and
            // later calls take the branch above.
            this.AudioDictionary.Add(audioname, 0);
            AudioClip myClip = GetAudioClip(audioname, eResType.CLIP);
            if (myClip != null)
            {
                SceneAudioSourse = PlayClip(myClip, volume, isLoop,audioname);

                this.AudioDictionary[audioname]++;
            }
        }
        // Returns the newest effect source. When nothing new plays, this is the source from an
        // earlier call, or null if there was none.
        return SceneAudioSourse;
    }
    /// <summary>
    /// 暂停音频
    /// </summary>
    /// <param name="audioname"></param>
    public void PauseAudio(string audioname)
    {
        // Finds the first child with this name, which may be an effect or the background music
        // object.
        var child = transform.Find(audioname);//通过名称查找游戏物体
        if (child != null)
        {
            var obj = child.gameObject;
            var audiosource = obj.GetComponent<AudioSource>();
            if (audiosource != null)
            {
                audiosource.Pause();//暂停
            }
        }
    }
    /// <summary>
    /// 设置背景音乐音量
    /// </summary>
    public void BGMSetVolume(float volume)
    {
        if (BGMAudioSource != null)//如果背景音乐不为空，则进行音量设置
        {
            this.BGMAudioSource.volume = volume;
        }
    }
    /// <summary>
    /// 播放背景音乐
    /// </summary>
    /// <param name="audioname"></param>
    public void PlayBGM(string audioname, float volume = 1.0f)
    {
        // Any current music object is destroyed first, so at most one is tracked; a null name just
        // stops the music.
        this.StopBGM();
        if (audioname != null)
        {
            AudioClip myClip = GetAudioClip(audioname, eResType.CLIP);
            if (myClip != null)
            {
                BGMAudioSource = PlayClip(myClip, volume, true, audioname);
            }
        }
    }
    /// <summary>
    /// 停止背景音乐
    /// </summary>
    public void StopBGM()
    {
        // The second check uses Unity's object comparison, which treats an already destroyed
        // object as null.
        if (BGMAudioSource != null&&BGMAudioSource.gameObject)//如果背景音乐不为空，则销毁
        {
            Destroy(BGMAudioSource.gameObject);
            this.BGMAudioSource = null;
        }
    }
    /// <summary>
    /// 重新播放背景音乐
    /// </summary>
    public void BGMReplay()
    {
        if (BGMAudioSource != null)
        {
            BGMAudioSource.Play();
        }
    }
    /// <summary>
    /// 获取音效
    /// </summary>
    /// <param name="aduioname"></param>
    /// <param name="type"></param>
    /// <returns></returns>
    private AudioClip GetAudioClip(string aduioname, eResType type = eResType.CLIP)
    {
        AudioClip clip = null;
        switch (type)
        {
            //从ab包获取音效
            case eResType.AB:
                break;
            case eResType.CLIP:
                clip = GetResAudioClip(aduioname);
                break; default:
                break;
        }
        return clip;
    }

    //通过resources加载音效
    private AudioClip GetResAudioClip(string audioname)
    {
        // Resources.Load returns null when no asset exists at the path, and the cast yields null
        // for a non-clip asset; callers skip playback on null.
        return Resources.Load(ResourcePath + audioname) as AudioClip;
    }

    //播放结束
    private void PlayClipEndDestroy(AudioClip audioclip, GameObject soundobj)
    {
        if (soundobj == null || audioclip == null)
        {
            return;
        }
        Destroy(soundobj);
    }

    //播放结束
    private void PlayClipEnd(AudioClip audioclip, string audioname)
    {
        if (audioclip == null)
        {
            return;
        }
        else
        {
            // Indexing a name that is not a key throws KeyNotFoundException.
            AudioDictionary[audioname]--;
            if (AudioDictionary[audioname] <= 0)
            {
                AudioDictionary.Remove(audioname);
            }
        }

    }

    //删除播放完成的音效对象
    public void DestroyAudio(AudioSource audio)
    {
        // The object's name is the dictionary key because PlayClip named it after the clip. A
        // source not created by PlayEffect, such as the music, may have no entry.
        PlayClipEnd(audio.clip, audio.gameObject.name);
        PlayClipEndDestroy(audio.clip, audio.gameObject);        
    }

    /// <summary>
    /// 停止音效
    /// </summary>
    /// <param name="audioname"></param>
    public void StopAudio(string audioname)
    {
        var child = transform.Find(audioname);//通过名称查找游戏物体
        if (child != null)
        {
            var obj = child.gameObject;
            // Lowers the name's count and destroys only the first child with the name.
            PlayClipEnd(obj.GetComponent<AudioSource>().clip, audioname);
            Destroy(obj);//销毁游戏物体
        }
    }

    //创建音效对象
    private AudioSource PlayClip(AudioClip audioClip, float volume = 1, bool isLoop = false, string audioname = null)
    {
        AudioSource source = null;
        if (audioClip == null)
        {
            return source;
        }
        // A clip played without a name gets the name SoundClip and can then only be found under
        // that name.
        GameObject soundObj = new GameObject(audioname == null ? "SoundClip" : audioname);
        // Parenting under this object lets PauseAudio and StopAudio find it with transform.Find.
        soundObj.transform.parent = transform;

        source = soundObj.AddComponent<AudioSource>();
        source.clip = audioClip;
        source.pitch = 1;
        source.loop = isLoop;
        source.volume = volume;
        source.Play();
        return source;
    }
}
