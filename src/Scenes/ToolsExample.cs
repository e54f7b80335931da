/*
 * Every job is a private parameterless method of this component, reached by name through
 * SendMessage, so renaming a method or its Button unlinks them. Each job calls one helper and
 * writes what it observed through Report, which keeps a rolling log in the report text. Timed jobs
 * stamp Time.time, so delays can be read off the log. Update paints on every frame the first mouse
 * button or a finger is held, and reports the canvas coverage on release.
 */
using System.Collections;
using System.Collections.Generic;
using MainLogic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host of the ToolsExample scene: it calls the jobs of template components that nothing in
/// the game calls, and shows what they give in the report text. Each Button under its object runs
/// the method named like the button; a finger held on the screen paints on the canvas.
/// </summary>
public class ToolsExample : MonoBehaviour
{
    public string nextScene = "ToolsExample";
    public string splashPath = "Splash";
    public Text report;
    public WCanvas paintCanvas;
    public Color paintColor = Color.red;
    public DrawEllipse ellipse;
    public BillBoard billboard;
    public GameObject hair, menu, flag, label;

    List<string> mLines = new List<string>();

    void Awake()
    {
        foreach (Button button in GetComponentsInChildren<Button>())
        {
            // The name is copied into a local on each loop pass, so each lambda sends its own
            // button's name.
            string job = button.name;
            button.onClick.AddListener(() => SendMessage(job));
        }
    }

    void Report(string line)
    {
        mLines.Add(line);
        // A sixth line drops the oldest, so the text shows at most the last five.
        if (mLines.Count > 5)
        {
            mLines.RemoveAt(0);
        }
        report.text = string.Join("\n", mLines.ToArray());
    }

    void Update()
    {
        if (Input.GetMouseButton(0))
        {
            paintCanvas.DrawPoint(Camera.main.ScreenPointToRay(Input.mousePosition), paintColor, Vector2.one);
        }
        if (Input.GetMouseButtonUp(0))
        {
            Report("coverage " + paintCanvas.GetDrawRate().ToString("0.00") + (paintCanvas.IsFinishDraw() ? " finished" : ""));
        }
    }

    void GotoFade()
    {
        LoadingScene.GotoScene(nextScene);
    }

    void GotoSpine()
    {
        LoadingScene.GotoScene(nextScene, "LoadingAnimationScene");
    }

    void Snapshot()
    {
        WSnapshot.Current.ShowSnapshot(GameUtils.CaptureScreen());
    }

    void SplashShow()
    {
        StaticSplash.Show(splashPath);
    }

    void SplashHide()
    {
        StaticSplash.Hide();
    }

    void Timers()
    {
        Report("timers set at " + Time.time.ToString("0.00"));
        // Both callbacks stamp Time.time, so each fired line can be read against the set line
        // above it.
        GetComponent<Timer>().StartToTick(timer => Report("Timer fired at " + Time.time.ToString("0.00")), 2);
        StartCoroutine(DelayToInvoke.DelayToInvokeDo(() => Report("DelayToInvoke fired at " + Time.time.ToString("0.00")), 1));
    }

    void Tasks()
    {
        MLCoroutineTask first = NewTask("task 1", MLOperateResult.State.ok);
        first.SetBehaviour(this);
        // Task 2 yields a failing result, so the log shows whether task 3 still runs before the
        // chain-ended line.
        first.Next(NewTask("task 2", MLOperateResult.State.faile)).Next(NewTask("task 3", MLOperateResult.State.ok));
        MLFramework.GetInstance().Task.DoTask(first, stack => Report("task chain ended"));
    }

    MLCoroutineTask NewTask(string name, MLOperateResult.State state)
    {
        MLCoroutineTask task = new MLCoroutineTask();
        task.SetCoroutine(RunTask(name, state));
        return task;
    }

    IEnumerator RunTask(string name, MLOperateResult.State state)
    {
        Report(name + " runs");
        yield return new WaitForSeconds(0.5f);
        yield return new MLOperateResult { state = state };
    }

    void Ellipse()
    {
        foreach (Vector3 p in ellipse.GetLocalPoints())
        {
            // This is the ellipse equation, which gives 1 for a point on the ellipse. With A 2 and
            // B 1, point (2, 0) gives 1 and point (1, 0) gives 0.25.
            float onEllipse = (p.x / ellipse.A) * (p.x / ellipse.A) + (p.z / ellipse.B) * (p.z / ellipse.B);
            Report("point (" + p.x.ToString("0.00") + ", " + p.z.ToString("0.00") + ") x²/A²+z²/B²=" + onEllipse.ToString("0.00"));
        }
    }

    void Bounds()
    {
        Bounds quad = BoundsHelper.GetBounds(hair);
        Report("Hair bounds center " + quad.center + " size " + quad.size);
        Bounds group = BoundsHelper.GetRectTransformBounds(menu, menu.transform.parent.gameObject);
        Report("PopupMenu bounds center " + group.center + " size " + group.size);
    }

    void Breath()
    {
        ActionUtils.DOBreathEffect(flag, 0);
        StartCoroutine(ReportScale(flag, 1, 2));
    }

    void QAni()
    {
        // The callback reads the scale once the animation ends, to set against the sample taken
        // 0.1 s in.
        ActionUtils.PlayQAni(label, () => Report("QAni ended at " + Time.time.ToString("0.00") + ", scale " + label.transform.localScale.ToString("0.00")));
        StartCoroutine(ReportScale(label, 0.1f));
    }

    IEnumerator ReportScale(GameObject go, params float[] times)
    {
        float start = Time.time;
        foreach (float t in times)
        {
            // Offsets count from start, not from the previous sample. Times 1 and 2 each wait
            // about 1 s, and an offset that has already passed waits no real time.
            yield return new WaitForSeconds(start + t - Time.time);
            Report(go.name + " scale " + go.transform.localScale.ToString("0.00") + " after " + (Time.time - start).ToString("0.0") + " s");
        }
    }

    void Facing()
    {
        Report("billboard faces " + billboard.transform.forward.ToString("0.00") + ", camera looks " + Camera.main.transform.forward.ToString("0.00"));
    }
}
