using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scene's shared art and sound: the hero skill icons (named by skill id), the hero list's
/// selection backgrounds and the effect clips that EffectAudio plays.
/// </summary>
public class ManagerRes : MonoBehaviour
{
    public List<Sprite> heroSkillIconList = new List<Sprite>();
    // 0 unlocked, 1 unlocked and chosen, 2 locked, 3 locked and chosen.
    public List<Sprite> heroChooseBgList = new List<Sprite>();

    public AudioClip clickClip;
    public AudioClip kill2Clip;
    public AudioClip kill3Clip;
    public AudioClip kill5Clip;
    public AudioClip vectoryClip;
    public AudioClip faildClip;
    public AudioClip bornGoldClip;
    public AudioClip getGoldClip;
    public AudioClip checkinClip;
    public AudioClip matchClip;
    public AudioClip switchHeroClip;
    public AudioClip treasureClip;
    public AudioClip logoClip;

    static ManagerRes s_manager;

    void Awake()
    {
        s_manager = this;
    }

    public static ManagerRes getManager()
    {
        if (s_manager == null)
            s_manager = FindObjectOfType<ManagerRes>();
        return s_manager;
    }
}
