// Stand-in for the CFX helpers EffectPlayer adds to effects: stop a looped system after a while, destroy the effect once its system is done.
using UnityEngine;

public class CFX_AutoStopLoopedEffect : MonoBehaviour
{
    public float effectDuration = 2.5f;
    void Update()
    {
        effectDuration -= Time.deltaTime;
        if (effectDuration <= 0) { GetComponent<ParticleSystem>().Stop(true); enabled = false; }
    }
}

public class CFX_AutoDestructShuriken : MonoBehaviour
{
    bool m_played;
    void Update()
    {
        if (GetComponent<ParticleSystem>().IsAlive(true)) m_played = true;
        else if (m_played) Destroy(gameObject);
    }
}
