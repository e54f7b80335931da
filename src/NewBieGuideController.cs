/*
 * Runs a scripted tutorial as a chain of steps taken one at a time from NewBieGuideConfig. A step
 * shows a tip, outlines an area, or asks the attached behaviour to act on the scene. The next step
 * comes from one of three triggers: the step's Duration timer, a click on this overlay while a tip
 * is shown, or the behaviour's callback once the player performs the requested action. While an
 * action is awaited, waitingForPlayerOperation lets input pass through to the UI beneath. When the
 * config runs out, the server is told and a nickname panel leads on to the lobby scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using MainLogic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class NewBieGuideController : MonoBehaviour, IPointerClickHandler,ICanvasRaycastFilter
{
    #region properities

    public bool PenetrateOneLayer = true;

    /// <summary>
    /// Each LoadNextStep call asks it for the next step, and a null answer ends the guide.
    /// </summary>
    private NewBieGuide.NewBieGuideConfig m_config;
    private NewBieGuide.INewBiewGuidBehavior m_behavior;
    private GuideTips m_tips;

    // 玩家操作配置请求属性
    private bool waitingForPlayerOperation = false;

    #endregion
    
    #region unity methods

    // Use this for initialization
	void Start () 
	{
	    // The config must exist, and the tips, finger and border must be hidden, before
	    // StartGuiding loads the first step, because that step may show any of them.
	    m_config = new NewBieGuide.NewBieGuideConfig();
	    Tips.gameObject.SetActive(false);
        
        HideFinger();
	    HideBuffBorder();
	    
        StartGuiding();
	}
	
	// Update is called once per frame
	void Update () 
    {
	    
	}

    #endregion
    
    #region public methods

    /// <summary>
    /// Must be called before Start runs, since StartGuiding immediately passes the scene lists to
    /// this behaviour.
    /// </summary>
    public void Attach(NewBieGuide.INewBiewGuidBehavior behavior)
    {
        m_behavior = behavior;
    }


    #endregion

    #region private methods

    public void StartGuiding()
    {
        if (m_behavior == null)
        {
            Debug.LogError("未正常附加接口");
        }

        // 做一些必要的场景准备工作
        var mapSpells = m_config.MapSpellList;
        var mapHeros = m_config.HeroList;
        // The behaviour prepares the scene with the map's spell list and hero list before any step
        // is loaded. The first step follows after a 3-second delay.
        m_behavior.PrepareScene(mapSpells, mapHeros);
        
        // 加载第一步
        LoadNextStep(3);
    }

    /// <summary>
    /// The step is taken from the config at once, even when it is loaded later. Without a delay it
    /// loads in this same call; with one, a coroutine waits that many seconds first.
    /// </summary>
    public void LoadNextStep(float? delay = null)
    {
        var step = m_config.GetNextStep();

        if (step == null)
        {
            OnGuideStepsFinished();
        }
        else
        {
            if (!delay.HasValue)
            {
                LoadStep(step);
                return;
            }
            StartCoroutine(LoadStepCorutine(delay.Value, step));
        }
    }

    private IEnumerator LoadStepCorutine(float delay, NewBieGuide.Step step)
    {
        yield return new WaitForSeconds(delay);
        LoadStep(step);
    }
    
    private void LoadStep(NewBieGuide.Step step)
    {
        // Each case casts the step to its own subtype, so Type has to match the step's actual
        // class or the cast throws.
        switch (step.Type)
        {
            case NewBieGuide.StepType.Tips:
            {
                NewBieGuide.TipsStep tipsStep = (NewBieGuide.TipsStep) step;
                ShowTips(tipsStep.Tips, tipsStep.Position, tipsStep.Direction, tipsStep.Target, tipsStep.DefaultSpellTarget);
                break;
            }
            case NewBieGuide.StepType.AreaTips:
            {
                NewBieGuide.AreaTipsStep areaStep = (NewBieGuide.AreaTipsStep) step;
                // An area tip ignores any position on the step. The tip goes at the horizontal
                // middle of the rect's minimum-y edge, pointing up, and the border is drawn over
                // the same rect.
                var rect = m_behavior.GetBuffBorderRect();
                ShowTips(areaStep.Tips, rect.position + new Vector2(rect.width / 2, 0), NewBieGuide.TipsDirection.Up, null, null);
                
                ShowBuffBorder(rect);
                
                break;
            }
            case NewBieGuide.StepType.SpellCast:
            {
                NewBieGuide.SpellCastStep castStep = (NewBieGuide.SpellCastStep) step;
                var castList = castStep.CastList;
                // Runs as a coroutine, so LoadStep carries on at once and any Duration timer
                // counts from the first cast.
                StartCoroutine(CastSpells(castList));
                break;
            }
            case NewBieGuide.StepType.HeroMove:
            {

                NewBieGuide.HeroMoveStep heroMoveStep = (NewBieGuide.HeroMoveStep) step;
                HeroJump(heroMoveStep.TargetList);
                break;
            }
            case NewBieGuide.StepType.SpellScroll:
            {
                    ScrollSpell();
                    break;
            }
            case NewBieGuide.StepType.BlackHoleApear:
            {

                NewBieGuide.BlackHoleApear blackHoleApear = (NewBieGuide.BlackHoleApear) step;
                BlackHoleApear(blackHoleApear.Width);
                break;
            }
            default:
                break;
        }


        // With Duration 2, the next step is fetched now and loaded 2 seconds later. Steps with no
        // Duration wait for a click or for the player-action callback.
        if (step.Duration.HasValue)
        {
            LoadNextStep(step.Duration);
        }
    }

    private void ShowTips(string strTips, NewBieGuide.Position position, NewBieGuide.TipsDirection direction, NewBieGuide.Target target = null, NewBieGuide.Target defaultSpellTarget = null)
    {
        Vector2 pos;
        // A null position falls back to the horizontal centre of the screen at 65% of its height;
        // on a 1920×1080 screen that is (960, 702).
        if (position == null)
        {
            pos = new Vector2(Screen.width / 2, Screen.height * 0.65f);
        }
        else
        {
            pos = m_behavior.GetRectOfPosition(position);
        }
        ShowTips(strTips, pos, direction, target, defaultSpellTarget);
    }
    
    /// <summary>
    /// When a target is given, the position argument is not used. The tip is placed from the rect
    /// that the behaviour returns for that target.
    /// </summary>
    private void ShowTips(string strTips, Vector2 position, NewBieGuide.TipsDirection direction, NewBieGuide.Target target = null, NewBieGuide.Target defaultSpellTarget = null)
    {
        if (target != null)
        {
            switch (target.Type)
            {
                case NewBieGuide.TargetType.Hero:
                {
                    // Set before the behaviour is called. The behaviour receives
                    // OnPlayerActionDone as the callback that clears this flag and advances the
                    // guide.
                    waitingForPlayerOperation = true;
                    NewBieGuide.HeroTarget hero = (NewBieGuide.HeroTarget) target;
                    
                    var rect = m_behavior.SelectHeroTarget(hero.HeroIndex, OnPlayerActionDone);
                    PlayTips(strTips, rect.center, direction);
                    TipsClick(rect.center);
                    break;
                }
                case NewBieGuide.TargetType.Map:
                {
                    waitingForPlayerOperation = true;
                    NewBieGuide.MapTarget map = (NewBieGuide.MapTarget) target;
                    // A map target without RealPosition asks the player to pick a spell aimed at
                    // DestPosition. A default target of type Hero passes that hero's index along,
                    // and the finger taps the centre of the returned rect.
                    if (map.RealPosition == null)
                    {
                        Rect rect;
                        if (defaultSpellTarget != null && defaultSpellTarget.Type == NewBieGuide.TargetType.Hero)
                        {
                            rect = m_behavior.SelectSpell(map.DestPosition, OnPlayerActionDone, ((NewBieGuide.HeroTarget)defaultSpellTarget).HeroIndex);
                        }
                        else
                        {
                            rect = m_behavior.SelectSpell(map.DestPosition, OnPlayerActionDone);
                        }

                        TipsClick(rect.center);
                        PlayTips(strTips, rect.center, direction);
                    }
                    else
                    {
                        // With RealPosition the player drags across an area. The finger runs from
                        // the rect's position to the point one width to the right at the same y,
                        // and the tip sits at that end point.
                        var rect = m_behavior.SelectAreaTarget(map.RealPosition, OnPlayerActionDone);
                        var end = rect.position + new Vector2(rect.width, 0);
                        TipsDrag(rect.position, end);
                        PlayTips(strTips, end, direction);
                    }
                    break;
                }
                default:
                    break;
            }
        }
        else
        {
            PlayTips(strTips, position, direction);
        }
    }

    private IEnumerator CastSpells(List<NewBieGuide.SpellCastStep.SpellCastData> spells)
    {
        // Casts one entry and then waits 3 seconds before the next, so three entries span 6
        // seconds from the first cast to the last.
        for (int i = 0; i < spells.Count; ++i)
        {
            var cast = spells[i];
            CastSpell(cast.castor, cast.spellID, cast.target);

            yield return new WaitForSeconds(3);
        }
    }

    private void CastSpell(int castor, int spellID, NewBieGuide.Target target)
    {
        m_behavior.CastSpell(castor, spellID, target);
    }

    private void HeroJump(NewBieGuide.MapTarget[] targets)
    {
        m_behavior.HeroesJump(targets);
    }

    private void BlackHoleApear(int width)
    {
        m_behavior.BlackHoleApear(width);
    }
        
    private void ScrollSpell()
    {
        m_behavior.ScrollSpell();
    }

    /// <summary>
    /// The finish request goes out before the nickname panel appears. The lobby scene loads only
    /// when the panel reports its operation done.
    /// </summary>
    private void OnGuideStepsFinished()
    {
        // 通知服务器已经引导结束
        MainLogic.MLFramework.Lobby.ReqFinishNewbieTask();

        // 弹出命名界面
        NickNameLayer nicknamePanel = transform.Find("Panel_nickname").GetComponent<NickNameLayer>();
        nicknamePanel.SetOnOperationDoneCallback(()=>
        {
            SceneLoader.LoadScene("LobbyScene");
        });
        nicknamePanel.Show(true);
    }
    
    /// <summary>
    /// Clears the wait flag first so the overlay takes clicks again, hides every guide visual, and
    /// loads the next step with no delay.
    /// </summary>
    private void OnPlayerActionDone()
    {
        waitingForPlayerOperation = false;
        
        HideBuffBorder();
        
        HideFinger();
        Tips.gameObject.SetActive(false);

        LoadNextStep();
    }

    private void ShowBuffBorder(Rect rect)
    {
        // The border is centred on the rect and given its size. sizeDelta equals the visible size
        // only when the border's anchors meet at a single point.
        Image img = transform.Find("BuffBorder").GetComponent<Image>();
        img.gameObject.SetActive(true);
        img.gameObject.transform.position = rect.center;
        img.rectTransform.sizeDelta = rect.size;
    }
    
    private void HideBuffBorder()
    {
        GameObject area = transform.Find("BuffBorder").gameObject;
        area.SetActive(false);
    }

    #endregion

    #region finger

    private DG.Tweening.Sequence m_fingerMove = null;

    /// <summary>
    /// Kills any running drag loop first; otherwise that sequence would keep moving the finger away
    /// from the tap point.
    /// </summary>
    private void TipsClick(Vector2 pos)
    {
        if (m_fingerMove != null)
        {
            m_fingerMove.Kill();
        }

        Transform finger = transform.Find("Finger");
        Transform trace = finger.Find("Trace");
        trace.gameObject.SetActive(false);
        finger.gameObject.SetActive(true);
        finger.transform.position = pos;
        Animator animator = finger.GetComponentInChildren<Animator>();
        animator.Play("FingerClick");
    }
    
    private void TipsDrag(Vector2 begin, Vector2 end)
    {
        if (m_fingerMove != null)
        {
            m_fingerMove.Kill();
        }        
        
        Transform finger = transform.Find("Finger");
        finger.gameObject.SetActive(true);
        RectTransform trace = finger.Find("Trace").GetComponent<RectTransform>();
        trace.gameObject.SetActive(true);
        
        // Vector2.Angle returns an unsigned angle from 0 to 180, and 45 is subtracted from it. For
        // the rightward horizontal drags built in ShowTips the angle is 0, so the trace is turned
        // to −45 degrees.
        float angle = Vector2.Angle(new Vector2(1, 0), end - begin) -45;
        trace.localRotation = Quaternion.Euler(0, 0, angle);
        
        Animator animator = finger.GetComponentInChildren<Animator>();
        animator.Play("FingerNormal");

        // Snaps the finger to the start, waits 0.2 s, moves for 1 s and pauses 0.5 s. It then
        // restarts itself on completion, looping until TipsClick, TipsDrag or HideFinger kills it.
        m_fingerMove = DOTween.Sequence();
        m_fingerMove.AppendCallback(() =>
        {
            finger.transform.position = begin;
        });
        m_fingerMove.AppendInterval(0.2f);
        m_fingerMove.Append(finger.transform.DOMove(end, 1));
        m_fingerMove.AppendInterval(0.5f);
        m_fingerMove.OnComplete(() =>
        {
            m_fingerMove.Restart();
        });

    }
    
    private void HideFinger()
    {
        if (m_fingerMove != null)
        {
            m_fingerMove.Kill();
        }
        GameObject finger = transform.Find("Finger").gameObject;
        finger.SetActive(false);
    }

    #endregion
    
    #region tips

    /// <summary>
    /// Looked up lazily among the children and cached. Unity's GetComponentInChildren skips
    /// inactive objects, so the lookup must first happen while the tips object is active. Start
    /// reaches it before hiding it.
    /// </summary>
    private GuideTips Tips
    {
        get
        {
            if (m_tips == null)
            {
                m_tips = GetComponentInChildren<GuideTips>();
            }
            return m_tips;
        }
    }
    
    private void PlayTips(string strTips, Vector2 pos, NewBieGuide.TipsDirection direction = NewBieGuide.TipsDirection.None)
    {
        Tips.PlayTips(strTips, pos, direction);
    }

    #endregion

    #region interface implemention

    /// <summary>
    /// A click while the tip text is still playing goes to Tips.ShowTips and does not advance. If
    /// the tip is visible and no action is awaited, the click hides the tip and border and loads
    /// the next step at once. If the tip is hidden, the click is ignored.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        if (Tips.IsPlaying())
        {
            Tips.ShowTips();
            return;
        }
        if (Tips.gameObject.activeSelf)
        {
            if (waitingForPlayerOperation)
            {
                return;
            }

            Tips.gameObject.SetActive(false);
            HideBuffBorder();

            LoadNextStep();
        }
        else
        {
            return;
        }
    }

    /// <summary>
    /// Returning false makes the overlay transparent to raycasts. While an action is awaited,
    /// clicks reach the UI underneath and never arrive at OnPointerClick.
    /// </summary>
    public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
    {
        return !waitingForPlayerOperation;
    }

    #endregion
}
