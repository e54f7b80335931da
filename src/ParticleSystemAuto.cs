/*
 * Watches a ParticleSystem's isPlaying flag each frame and reacts only when it changes. When
 * playback starts it plays the configured sound and, if autoDestroy is set, attaches a
 * ParticleSystemDestroyer. When playback stops it stops the sound, but only for sounds marked as
 * looping. Whether the sound loops is read once in Awake.
 */
using UnityEngine;

//自动播放粒子系统特效
public class ParticleSystemAuto : MonoBehaviour
{

    private ParticleSystem mParticleSystem;
    private bool mIsPlay;
    private bool mIsSoundLoop;
    public string soundKey = string.Empty;

    public bool autoDestroy = true;//释放后是否自动销毁特效 true：自动销毁 false ： 不自动销毁

    public bool isReallyDestroy = true;//是否是真正销毁（true：销毁，false：放入对象池）

    void Awake()
    {
        mParticleSystem = gameObject.GetComponent<ParticleSystem>();
        mIsPlay = false;
        if (soundKey != string.Empty)
        {
            // The loop flag is fetched only here, so a soundKey set after Awake leaves
            // mIsSoundLoop false.
            mIsSoundLoop = SoundTemplate.Tem(soundKey).IsLoop;
        }
    }

    void Start()
    {
    }

    void Update()
    {
        // mIsPlay records the last seen state, so this branch runs once per stopped-to-playing
        // change, not every frame.
        if (!mIsPlay && mParticleSystem.isPlaying)
        {
            mIsPlay = true;
            if (soundKey != string.Empty)
            {
                Common.PlaySoundEffect(soundKey);
            }
            if (autoDestroy)
            {
                // A new destroyer component is added on every such start, carrying over the
                // destroy-or-pool choice.
                ParticleSystemDestroyer dest = gameObject.AddComponent<ParticleSystemDestroyer>();
                dest.isReallyDestroy = isReallyDestroy;
            }
        }
        else if (mIsPlay && !mParticleSystem.isPlaying)
        {
            mIsPlay = false;
            // One-shot sounds are left to finish on their own; only looping ones need an explicit
            // stop.
            if (mIsSoundLoop)
            {
                Common.StopSoundEffect(soundKey);
            }
        }
    }

    private void Extinguish()
    {
        if (mIsSoundLoop)
        {
            Common.StopSoundEffect(soundKey);
        }
    }
}
