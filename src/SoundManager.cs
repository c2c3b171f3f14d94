using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Background music loops on bgmSource; the other sounds play once on effectSource.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager instance { get; private set; }
    public AudioSource bgmSource;
    public AudioSource effectSource;
    public List<AudioClip> clipList = new List<AudioClip>();    // indexed by MUSIC_TYPE

    void Awake()
    {
        instance = this;
    }

    public void Play(MUSIC_TYPE type)
    {
        bool isBGM = type == MUSIC_TYPE.BGM_Main || type == MUSIC_TYPE.BGM_Treasure;
        AudioSource source = isBGM ? bgmSource : effectSource;
        source.clip = clipList[(int)type];
        source.loop = isBGM;
        source.Play();
    }

    public void StopBGM()
    {
        bgmSource.Stop();
    }
}
