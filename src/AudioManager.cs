using System.Collections.Generic;
using SolroTix;
using UnityEngine;

/// <summary>
/// Plays the game's sounds: sound effects by name on sources of their own, numbered clips of a
/// group, and the background music.
/// </summary>
public class AudioManager : SingletonMonobehaviour<AudioManager>
{
    private AudioSource bgmSource;

    private readonly Dictionary<string, AudioSource> sources = new Dictionary<string, AudioSource>();

    protected override void Awake()
    {
        base.Awake();
        bgmSource = GetSource("BGM", true);
        bgmSource.Play();
    }

    public static void PlaySE(SEENUM se)
    {
        Instance.Play(se.ToString(), false);
    }

    public static void StopBGM()
    {
        Instance.bgmSource.Stop();
    }

    public void PlaySE(SE se, bool loop = false)
    {
        Play(se.ToString(), loop);
    }

    public void StopSE(SE se)
    {
        GetSource(se.ToString(), false).Stop();
    }

    public void Play(string group, int index)
    {
        Play(group + "/" + index, false);
    }

    /// <summary>Starts the background music again after it was stopped.</summary>
    public void Resume()
    {
        if (!bgmSource.isPlaying)
            bgmSource.Play();
    }

    private void Play(string name, bool loop)
    {
        GetSource(name, loop).Play();
    }

    private AudioSource GetSource(string name, bool loop)
    {
        if (!sources.TryGetValue(name, out var source))
        {
            source = gameObject.AddComponent<AudioSource>();
            source.clip = Resources.Load<AudioClip>(name);
            sources[name] = source;
        }
        source.loop = loop;
        return source;
    }
}
