using UnityEngine;

/// <summary>
/// Plays the sounds of the SoundTemplate table by key ("Common:button"): the clip Sounds/&lt;Name&gt;
/// at the row's volume, after its delay, looping if the row says so. A key with no row is logged
/// and plays nothing.
/// </summary>
public static class Common
{
    public static void PlaySoundEffect(string key)
    {
        SoundTemplate sound = SoundTemplate.Tem(key);
        if (sound == null)
        {
            Debug.LogWarning("No sound " + key);
            return;
        }
        AudioSource source = WJSound2D.GetSource(key);
        source.clip = Resources.Load<AudioClip>("Sounds/" + sound.Name);
        source.loop = sound.IsLoop;
        source.volume = sound.Volume;
        source.PlayDelayed(sound.Delay);
    }

    public static void StopSoundEffect(string key)
    {
        WJSound2D.GetSource(key).Stop();
    }

    public static void StopSoundEffectExcept(string key)
    {
        foreach (var pair in WJSound2D.Sources)
        {
            if (pair.Key != key)
            {
                pair.Value.Stop();
            }
        }
    }
}
