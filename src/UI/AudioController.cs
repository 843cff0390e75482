using UnityEngine;

public enum AudioName
{
    bgm,
    comeout,
    demo,
    fly,
    levelup,
    open,
    Settlementout
}

/// <summary>
/// Music on one looping source, sound effects on another.
/// </summary>
public class AudioController : MonoSingleton<AudioController>
{
    AudioSource bgmSource;
    AudioSource soundSource;

    void Awake()
    {
        bgmSource = gameObject.AddComponent<AudioSource>();
        bgmSource.loop = true;
        bgmSource.clip = Clip(AudioName.bgm);
        soundSource = gameObject.AddComponent<AudioSource>();
    }

    /// <summary>
    /// Starts the current music again (after an ad).
    /// </summary>
    public void BGMPlay()
    {
        bgmSource.Play();
    }

    public void BGMPlay(AudioName name, float volume)
    {
        bgmSource.clip = Clip(name);
        bgmSource.volume = volume;
        bgmSource.Play();
    }

    public void SoundPlay(AudioName name, float volume)
    {
        soundSource.PlayOneShot(Clip(name), volume);
    }

    public void SoundPlay(AudioName name, float delay, float volume)
    {
        MonoSingleton<MonoCtl>.Instance.InvokeEvent(() => SoundPlay(name, volume), delay);
    }

    /// <summary>
    /// Lets the sounds go on after an ad: lifts the engine's audio pause.
    /// </summary>
    public void SoundContinue()
    {
        AudioListener.pause = false;
    }

    AudioClip Clip(AudioName name)
    {
        return AudioClip.Create(name.ToString(), 44100, 1, 44100, false);
    }
}

/// <summary>
/// All sound off while an ad plays, and on again after it.
/// </summary>
public static class MusicCtrl
{
    public static void Mute()
    {
        AudioListener.volume = 0;
    }

    public static void UnMute()
    {
        AudioListener.volume = 1;
    }
}
