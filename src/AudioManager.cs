/*
 * Plays one-shot sound clips loaded from the Resources "Audio/" folder through a pool of
 * AudioSource components on this object, and sets the volume of a separate background source.
 * PlaySound takes a source from the pool, or adds a new component when the pool is empty. A
 * coroutine then returns that source to the pool once the clip's length has elapsed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AudioManager : UnityDoDesSingle<AudioManager>
{

    /// <summary>
    /// Idle sources ready for reuse; a source is out of this list while its clip plays and comes
    /// back through Recycle.
    /// </summary>
    List<AudioSource> usableSource = new List<AudioSource>();


    AudioSource BgAudio;

    public void PlayBg(string bgname)
    {

    }
    public void PauseBg()
    {

    }
    /// <summary>
    /// 设置背景音乐音量
    /// </summary>
    /// <param name="volume"></param>
    public void SetBgVolume(float volume)
    {
        if (BgAudio != null)
        {
            BgAudio.volume = volume;
        }
    }



    public void PlaySound(string path)
    {
        AudioSource source = GetUsableSource();
        AudioClip audio = Resources.Load<AudioClip>("Audio/" + path);
        source.clip = audio;
        source.Play();
        source.loop = false;
        // Example: a 2.5 s clip keeps its source out of the pool for 2.5 s, after which it is
        // stopped and re-added.
        StartCoroutine(Recycle(source, audio.length));
    }
    IEnumerator Recycle(AudioSource source, float time)
    {
        yield return new WaitForSeconds(time);
        source.Stop();
        usableSource.Add(source);
    }

    AudioSource GetUsableSource()
    {
        AudioSource source;
        if (usableSource.Count <= 0)
        {
            source = gameObject.AddComponent<AudioSource>();
        }
        else
        {
            source = usableSource[0];
            usableSource.Remove(source);
        }
        return source;
    }
}

public enum AudioName
{
    欢呼
}
