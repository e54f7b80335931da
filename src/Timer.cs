/*
 * A per-frame stopwatch. After StartToTick, Update adds each frame's time, reports it through
 * OnUpdate, and calls OnTimeUp once elapsed time reaches DelayTime. The elapsed time then resets
 * to zero, and ticking stops unless Repeate is set.
 */
using UnityEngine;

public class Timer : MonoBehaviour {

    public delegate void OnTimeUpEvent(Timer timer);
    protected OnTimeUpEvent OnTimeUp = null;
    protected float durationTime = 0;
    public OnTimeUpEvent OnUpdate = null;
    //延迟时间
    public float DelayTime = 0;

    public bool Repeate = false;

    public bool IsStart = false;

    void Update()
    {
        if (IsStart)
        {
            durationTime += Time.deltaTime;
            if (OnUpdate != null)
            {
                OnUpdate(this);
            }
            // Resetting to 0 discards the overshoot. With DelayTime 1 and 1.05 elapsed, the next
            // cycle starts from 0, not 0.05.
            if (durationTime >= DelayTime)
            {
                // Without an OnTimeUp callback, the timer keeps running and counting past
                // DelayTime with no reset.
                if (OnTimeUp != null)
                {
                    OnTimeUp(this);
                    
                    durationTime = 0;
                    if (!Repeate) {
                        IsStart = false;
                    }
                }
            }
        }
    }
    /// <summary>
    /// 初始化Timer
    /// </summary>
    /// <param name="delayTime">Delay time.</param>
    /// <param name="timeUpCallBack">Time up call back.</param>
    public void StartToTick(OnTimeUpEvent timeUpCallBack,float delayTime = 10)
    {
        // Calling this again restarts from zero and replaces the callback.
        durationTime = 0;
        DelayTime = delayTime;
        OnTimeUp = timeUpCallBack;
        IsStart = true;
    }

    public float GetDurationTime()
    {
        return durationTime;
    }
}
