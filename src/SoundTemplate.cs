/// <summary>
/// Holds a fixed table of sound settings keyed by colon-joined strings and offers lookups into it.
/// Dic fills a shared static dictionary with six "Common:" entries on its first call and returns
/// that same dictionary afterwards. Tem joins its arguments into one full key for an exact match,
/// while Lis returns every entry whose key starts with the given segments. Both lookups call Dic
/// first, so the table is loaded on demand whichever method is used first.
/// </summary>
public class SoundTemplate {
	public string key;
	public string PlayMode;
	public string MutexSoundID;
	public string MutexAndStopSoundID;
	public float Duration;
	public string Name;
	public float Delay;
	public bool IsLoop;
	public float Volume;
    public static System.Collections.Generic.List<SoundTemplate> Lis(params object[] keys) {
        Dic();
        // Each key is followed by a colon, so Lis("Common") builds "Common:". Passing no keys
        // builds an empty prefix that matches every entry.
        string prefix = string.Empty;
        foreach (object key in keys) {
            prefix += key.ToString() + ":";
        }
        System.Collections.Generic.List<SoundTemplate> l = new System.Collections.Generic.List<SoundTemplate>();
        foreach (System.Collections.Generic.KeyValuePair<string, SoundTemplate> vk in msData)
        {
            // A colon is added to the stored key too, so whole segments are compared.
            // Lis("Common", "bg") gives "Common:bg:", which matches "Common:bg:" but would not
            // match a key such as "Common:bgm".
            if ((vk.Key.ToString() + ":").StartsWith(prefix))
            {
                l.Add(vk.Value);
            }
        }
        return l;
    }
	public static System.Collections.Generic.Dictionary<string, SoundTemplate> Dic()
	{
		// The flag keeps later calls from adding the same keys again. A repeated Add would throw
		// because Dictionary keys must be unique.
		if (!msIsInit)
		{
			msIsInit = true;
			SoundTemplate soundTemplate = new SoundTemplate();
			soundTemplate.key = "Common:bg";
			soundTemplate.PlayMode = "NoRepetitionRandom";
			soundTemplate.MutexSoundID = string.Empty;
			soundTemplate.MutexAndStopSoundID = string.Empty;
			soundTemplate.Duration = 0f;
			soundTemplate.Name = "bg";
			soundTemplate.Delay = 0f;
			soundTemplate.IsLoop = true;
			soundTemplate.Volume = 1f;
			msData.Add(soundTemplate.key, soundTemplate);
			soundTemplate = new SoundTemplate();
			soundTemplate.key = "Common:button";
			soundTemplate.PlayMode = "NoRepetitionRandom";
			soundTemplate.MutexSoundID = string.Empty;
			soundTemplate.MutexAndStopSoundID = string.Empty;
			soundTemplate.Duration = 0f;
			soundTemplate.Name = "button";
			soundTemplate.Delay = 0f;
			soundTemplate.IsLoop = false;
			soundTemplate.Volume = 1f;
			msData.Add(soundTemplate.key, soundTemplate);
			soundTemplate = new SoundTemplate();
			soundTemplate.key = "Common:popup";
			soundTemplate.PlayMode = "NoRepetitionRandom";
			soundTemplate.MutexSoundID = string.Empty;
			soundTemplate.MutexAndStopSoundID = string.Empty;
			soundTemplate.Duration = 0f;
			soundTemplate.Name = "popup";
			soundTemplate.Delay = 0f;
			soundTemplate.IsLoop = false;
			soundTemplate.Volume = 1f;
			msData.Add(soundTemplate.key, soundTemplate);
			soundTemplate = new SoundTemplate();
			soundTemplate.key = "Common:slide";
			soundTemplate.PlayMode = "NoRepetitionRandom";
			soundTemplate.MutexSoundID = string.Empty;
			soundTemplate.MutexAndStopSoundID = string.Empty;
			soundTemplate.Duration = 0f;
			soundTemplate.Name = "slide";
			soundTemplate.Delay = 0f;
			soundTemplate.IsLoop = false;
			soundTemplate.Volume = 1f;
			msData.Add(soundTemplate.key, soundTemplate);
			soundTemplate = new SoundTemplate();
			soundTemplate.key = "Common:crash";
			soundTemplate.PlayMode = "NoRepetitionRandom";
			soundTemplate.MutexSoundID = string.Empty;
			soundTemplate.MutexAndStopSoundID = string.Empty;
			soundTemplate.Duration = 0f;
			soundTemplate.Name = "crash";
			soundTemplate.Delay = 0f;
			soundTemplate.IsLoop = false;
			soundTemplate.Volume = 1f;
			msData.Add(soundTemplate.key, soundTemplate);
			soundTemplate = new SoundTemplate();
			soundTemplate.key = "Common:success";
			soundTemplate.PlayMode = "NoRepetitionRandom";
			soundTemplate.MutexSoundID = string.Empty;
			soundTemplate.MutexAndStopSoundID = string.Empty;
			soundTemplate.Duration = 0f;
			soundTemplate.Name = "success";
			soundTemplate.Delay = 0f;
			soundTemplate.IsLoop = false;
			soundTemplate.Volume = 1f;
			msData.Add(soundTemplate.key, soundTemplate);
		}
		return msData;
	}
	public static SoundTemplate Tem(params object[] keys)
	{
        Dic();
        // Keys are joined with colons, so Tem("Common", "bg") and Tem("Common:bg") both look up
        // "Common:bg". An empty argument list fails on keys[0].
        System.Text.StringBuilder b = new System.Text.StringBuilder(keys[0].ToString());
        if (keys.Length>1) {
            for (int i = 1; i < keys.Length; i++) {
                b.Append(":").Append(keys[i].ToString());
			}
        }
		SoundTemplate template;
		// Returns null instead of throwing when no entry has that exact key.
		return msData.TryGetValue(b.ToString(), out template) ? template : null;
    }
	protected static System.Collections.Generic.Dictionary<string, SoundTemplate> msData = new System.Collections.Generic.Dictionary<string, SoundTemplate>();
	protected static bool msIsInit = false;
}
