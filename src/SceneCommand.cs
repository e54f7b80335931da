/*
 * Keeps a scene effect alive at a fixed position while its owner calls DoCmd every frame. Because
 * curTime starts at 0, the first call spawns the effect through EffectPlayer; after that it checks
 * again every doTime seconds and respawns the effect only if it has been destroyed.
 * DestroyZoneEffect tears down whichever effects exist.
 */
using UnityEngine;

public class SceneCommand : MonoBehaviour
{
    private int effectID = 0;
    private Vector3 pos;
    /// <summary>
    /// Seconds between respawn checks in DoCmd.
    /// </summary>
    private float doTime = 2.0f;
    private float curTime = 0;
    public GameObject effect;
    public GameObject effectPlayer;
    public GameObject zoneEffect;

    public int EffectID
    {
        get{ return effectID; }
        set { effectID = value; }
    }

    public Vector3 position
    {
        get { return pos; }
        set { pos = value; }
    }

    public void SetDoTime(float time)
    {
        doTime = time;
    }

    public void DestroyZoneEffect()
    {
        EffectPlayer ep = effectPlayer.GetComponent<EffectPlayer>();
        if (effect != null)
        {
            ep.DestroyEffect(effect);
        }
        if (zoneEffect != null)
        {
            ep.DestroyEffect(zoneEffect);
        }
    }

    /// <summary>
    /// Counts down by frame time and acts only when the timer goes negative, then resets it to
    /// doTime.
    /// </summary>
    public void DoCmd()
    {
        curTime -= Time.deltaTime;
        if (curTime < 0)
        {
            curTime = doTime;
            if (effect == null)
            {
                EffectPlayer ep = effectPlayer.GetComponent<EffectPlayer>();
                effect = ep.PlayEffect(EffectID, position, position,false);
            }

            if(zoneEffect == null)
            {
                EffectPlayer ep = effectPlayer.GetComponent<EffectPlayer>();
            }
        }
    }

}
