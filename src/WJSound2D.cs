using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the template framework's 2D sounds on AudioSources of one object kept across scenes, one
/// source per sound key. Mute silences them all and is kept in PlayerPrefs, so it lasts across
/// restarts.
/// </summary>
public static class WJSound2D
{
    static GameObject sRoot;
    static Dictionary<string, AudioSource> sSources = new Dictionary<string, AudioSource>();

    public static bool Mute
    {
        get { return PlayerPrefs.GetInt("SoundMute", 0) == 1; }
        set
        {
            PlayerPrefs.SetInt("SoundMute", value ? 1 : 0);
            PlayerPrefs.Save();
            foreach (var source in Sources.Values)
            {
                source.mute = value;
            }
        }
    }

    public static void PlayEffect(AudioClip clip)
    {
        GetSource(string.Empty).PlayOneShot(clip);
    }

    internal static Dictionary<string, AudioSource> Sources
    {
        get
        {
            if (sRoot == null)
            {
                sRoot = new GameObject("WJSound2D");
                Object.DontDestroyOnLoad(sRoot);
                sSources.Clear();
            }
            return sSources;
        }
    }

    internal static AudioSource GetSource(string key)
    {
        AudioSource source;
        if (!Sources.TryGetValue(key, out source))
        {
            source = sRoot.AddComponent<AudioSource>();
            source.playOnAwake = false;
            source.mute = Mute;
            sSources.Add(key, source);
        }
        return source;
    }
}
