/*
 * Runs a scripted tutorial battle by implementing INewBiewGuidBehavior on top of the BattleMgn on
 * the same GameObject. Start must run before any interface call: it fetches battleMgn, makes a
 * hidden copy of the main camera, and attaches this component to the NewBieGuideController. The
 * controller then calls back to lay out the board, ask for selections and play out moves and
 * spells. The Select methods pose the hidden camera and project tile or hero positions to screen
 * space, returning highlight rects while registering the callback through SetGuideData. HeroesJump
 * and CastSpell build protocol message objects with hard-coded values and pass them to battleMgn's
 * GC_..._P handlers to act out fixed results.
 */
using MainLogic;
using NewBieGuide;
using System;
using System.Collections.Generic;
using UnityEngine;

public class BattleGuide : MonoBehaviour, INewBiewGuidBehavior
{
    BattleMgn battleMgn;
    /// <summary>
    /// Used only for its projection math: SetCameraPrepare or SetCameraFight moves it, so
    /// WorldToScreenPoint gives coordinates for that viewpoint without moving Camera.main.
    /// </summary>
    Camera newCamera;
    // Start is called before the first frame update
    void Start()
    {
        this.battleMgn = GetComponent<BattleMgn>();
        this.battleMgn.SetBattleGuideUI();

        // Instantiate copies the main camera's whole GameObject; deactivating it keeps the copy
        // from rendering.
        newCamera = GameObject.Instantiate(Camera.main);
        newCamera.gameObject.SetActive(false);

        // Requires a GameObject tagged "UI" with a child named NewBieGuide that has a
        // NewBieGuideController; otherwise this throws a NullReferenceException.
        Transform tf = GameObject.FindWithTag("UI").transform.Find("NewBieGuide");
        tf.gameObject.SetActive(true);
        NewBieGuideController guideController = tf.GetComponent<NewBieGuideController>();
        // Attach comes before enabling the controller, so this behavior is already set when the
        // controller starts running.
        guideController.Attach(this);
        guideController.enabled = true;
    }

    /// <summary>
    /// Fixed pose set by SelectSpell; SelectHeroTarget, SelectAreaTarget and GetRectOfPosition
    /// project with whichever pose was set last.
    /// </summary>
    void SetCameraPrepare()
    {
        newCamera.transform.position = new Vector3(0.5f, 7.0f, 3.7f);
        newCamera.transform.rotation = Quaternion.Euler(65.0f, 180.0f, 0.0f);
    }

    /// <summary>
    /// Pose set by HeroesJump, so later projections use this fight view.
    /// </summary>
    void SetCameraFight()
    {
        newCamera.transform.position = new Vector3(0.5f, 5.0f, 7.0f);
        newCamera.transform.rotation = Quaternion.Euler(35.0f, 180.0f, 0.0f);
    }

    // Update is called once per frame
    void Update()
    {

    }

    #region INewBieGuideBehavior

    public void PrepareScene(List<KeyValuePair<Position, int>> spellList, NewBieGuide.HeroConfig[] heroList)
    {
        battleMgn.GenPlayerByConfig(heroList);

        ROUND_DATA round = new ROUND_DATA();
        round.nRound = 1;
        // Fills 13 backup slots with -1 so that entries can be written by index below; a
        // bottom-row entry with x outside 0..12 throws.
        for (int i = 0; i < 13; ++i)
        {
            round.BackUpSkillList.Add(-1);
        }
        for (int i = 0; i < spellList.Count; ++i)
        {
            // Rows 0 to 6 are board cells that keep their position; any row from 7 up goes to
            // backup slot x. For example, ((3,9), 10005) sets BackUpSkillList[3] to 10005.
            if (spellList[i].Key.y < 7)
            {
                SkillPosInfo pInfo = new SkillPosInfo();
                pInfo.pos.X = spellList[i].Key.x;
                pInfo.pos.Y = spellList[i].Key.y;
                pInfo.skillID = spellList[i].Value;

                round.RandomSkillList.Add(pInfo);
            }
            else
            {
                round.BackUpSkillList[spellList[i].Key.x] = spellList[i].Value;
            }
        }

        // Clears old icons before drawing this round's icons, so calling PrepareScene again leaves
        // no stale ones.
        GetComponent<SkillIconMgn>().RemoveAllIcons();
        GetComponent<SkillIconMgn>().SetSkillIcons(round, false);
    }

    public Rect SelectSpell(Position position, Action onSelected, int? defaultTargetHero = null)
    {
        this.SetCameraPrepare();

        this.battleMgn.Camera2Prepare(false);

        CAN_MOVE_DATA mData = new CAN_MOVE_DATA();
        battleMgn.GC_CAN_MOVE_DATA_P(mData);

        Vector3 center = battleMgn.tileTool.GetTileCenterPos(position.x, position.y);
        Vector3 centerScreen = newCamera.WorldToScreenPoint(center);

        Rect rect = new Rect();
        rect.size = new Vector2(200.0f, 200.0f);
        // Centres a 200 by 200 rect on the tile's screen point, whose origin is bottom-left in
        // Unity. A centre of (400, 300) gives a position of (300, 200).
        rect.position = (Vector2)centerScreen - rect.size * 0.5f;

        // A hero of -1 marks this as a tile selection; onSelected is handed to battleMgn, which
        // decides when to call it.
        battleMgn.SetGuideData(new Vector2Int(position.x, position.y), -1, false, onSelected);
        return rect;
    }

    public Rect SelectHeroTarget(int hero, Action onSelected)
    {
        GameObject go = battleMgn.GetPlayerByUserID(hero);
        // Projects a point one unit above the hero's pivot, then centres the same 200 by 200 rect
        // on it.
        Vector3 pos = go.transform.position + new Vector3(0.0f, 1.0f, 0.0f);
        Vector3 centerScreen = newCamera.WorldToScreenPoint(pos);

        Rect rect = new Rect();
        rect.size = new Vector2(200.0f, 200.0f);
        rect.position = (Vector2)centerScreen - rect.size * 0.5f;

        battleMgn.SetGuideData(new Vector2Int(-1, -1), hero, false, onSelected);
        return rect;
    }

    public Rect SelectAreaTarget(Position dest, Action onSelected)
    {
        GameObject gObj = battleMgn.playerTransparent;
        var posScreen1 = newCamera.WorldToScreenPoint(gObj.transform.position);

        Vector3 center = battleMgn.tileTool.GetTileCenterPos(dest.x, dest.y);
        Vector3 centerScreen = newCamera.WorldToScreenPoint(center);

        Rect rect = new Rect();
        // The width is the screen x distance from playerTransparent to the destination tile, and
        // the height is zero, so the rect is a horizontal line. With the player at x 100 and the
        // tile at (300, 250), the size is (200, 0) and the position is (100, 270).
        rect.size = new Vector2(centerScreen.x - posScreen1.x, 0.0f);
        rect.position = (Vector2)centerScreen - rect.size + new Vector2(0.0f, 20.0f);

        battleMgn.SetGuideData(new Vector2Int(dest.x, dest.y), -1, true, onSelected);
        return rect;
    }

    /// <summary>
    /// Target index i is used as the hero key in both move lists. Only targets with a RealPosition
    /// get a bump entry.
    /// </summary>
    public void HeroesJump(MapTarget[] targetList)
    {
        SetCameraFight();
       
        bool bumped = false;
        MOVE_DATA mData = new MOVE_DATA();
        for (int i = 0; i < targetList.Length; ++i)
        {
            PointPosition pPos = new PointPosition();
            pPos.X = targetList[i].DestPosition.x;
            pPos.Y = targetList[i].DestPosition.y;
            mData.mMovePosList.Add(i, pPos);

            if (targetList[i].RealPosition != null)
            {
                PointPosition pPos2 = new PointPosition();
                pPos2.X = targetList[i].RealPosition.x;
                pPos2.Y = targetList[i].RealPosition.y;
                mData.mBumpMovePosList.Add(i, pPos2);
                bumped = true;
            }
        }
        battleMgn.GC_MOVE_DATA_P(mData);

        // If any hero was bumped, user 1 is sent a -50 HP change through GC_USER_BLACKHOLE_P two
        // seconds later, whichever hero bumped.
        if (bumped)
        {
            HERO_HP_CHANGE hp = new HERO_HP_CHANGE();
            hp.bDeadliness = false;
            hp.bDodge = false;
            hp.curHp = 0;
            hp.value = -50;
            hp.userID = 1;
            StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
            {
                battleMgn.GC_USER_BLACKHOLE_P(hp);
            }, 2.0f));
        }
    }

    /// <summary>
    /// Sends an HP change whose curHp is the hero's current HP plus value, with no clamp at zero.
    /// For example, 1000 HP with -250 gives 750.
    /// </summary>
    void damage(int hero, int value)
    {
        HERO_HP_CHANGE hpData = new HERO_HP_CHANGE();
        hpData.bDeadliness = false;
        hpData.bDodge = false;
        hpData.userID = hero;
        hpData.value = value;

        GameObject go = battleMgn.GetPlayerByUserID(hpData.userID);
        hpData.curHp = go.GetComponent<PlayerController>().GetHP() + hpData.value;

        battleMgn.GC_HERO_HP_CHANGE_P(hpData);
    }

    /// <summary>
    /// Stacks an element on a hero and sends the result. Only the lowest byte of the current count
    /// is used. A matching type adds one, capped at 3; with replace, going past 3 clears it to None
    /// with 0 stacks. A different type resets to 1. For example, type 1 at 3 stacks becomes None 0
    /// with replace, or stays at 3 without it.
    /// </summary>
    void element(int hero, int type, bool replace = false)
    {
        GameObject go = battleMgn.GetPlayerByUserID(hero);
        int curElemId = go.GetComponent<PlayerController>().GetElemID();
        int elemCount = go.GetComponent<PlayerController>().GetElemCount();
        byte[] elemCountBytes = System.BitConverter.GetBytes(elemCount);

        HERO_ELEMENT_DATA elem = new HERO_ELEMENT_DATA();
        elem.userID = hero;
        elem.eEType = (eElementType)type;
        if (type == curElemId)
        {
            elem.elementNum = elemCountBytes[0];
            elem.elementNum++;
            if (elem.elementNum > 3)
            {
                if (replace)
                {
                    elem.eEType = eElementType.eElementType_None;
                    elem.elementNum = 0;
                }
                else
                {
                    elem.elementNum = 3;
                }
            }
        }
        else
        {
            elem.elementNum = 1;
        }

        battleMgn.GC_ADD_ELEMENT_P(elem);
    }

    public void CastSpell(int hero, int spellID, Target target = null)
    {
        EXEC_SKILL skill = new EXEC_SKILL();
        skill.bSuccess = true;
        skill.nID = hero;
        skill.nSkillID = spellID;
        // -1, -1 stays as the position when there is no target, or when the hero target is not
        // found.
        skill.stPos.X = -1;
        skill.stPos.Y = -1;
        if (target != null)
        {
            if (target.Type == TargetType.Hero)
            {
                int heroIndex = ((HeroTarget)target).HeroIndex;
                GameObject pTO = battleMgn.GetPlayerByUserID(heroIndex);

                if (pTO)
                {
                    // A hero target is turned into the tile under that hero's world position.
                    Vector2Int pos = battleMgn.tileTool.GetTileBy3D(pTO.transform.position);
                    skill.stPos.X = pos.x;
                    skill.stPos.Y = pos.y;
                }
            }
            else
            {
                skill.stPos.X = ((MapTarget)target).DestPosition.x;
                skill.stPos.Y = ((MapTarget)target).DestPosition.y;
            }
        }

        battleMgn.GC_CASTING_SKILLS_P(skill);

        // These spells require a HeroTarget. A null target throws a NullReferenceException, and a
        // MapTarget throws an InvalidCastException.
        if (spellID == 10001 || spellID == 10005)
        {
            int targetHero = ((HeroTarget)target).HeroIndex;
            if (spellID == 10001)
            {
                damage(targetHero, -250);
                element(hero, 1, true);
                element(targetHero, 1, false);
            }
            else
            {
                damage(targetHero, -200);
                element(hero, 5, true);
                element(targetHero, 5, false);
            }
        }

        // The outcome depends on the caster: hero 1 hits hero 0, and hero 0 hits heroes 1 and 2
        // and gives both buffer 1. Any other caster gets only the cast message.
        if (spellID == 10006)
        {
            if (hero == 1)
            {
                damage(0, -245);
                element(hero, 1, true);
                element(0, 1, false);
            }
            else if (hero == 0)
            {
                damage(1, -500);
                damage(2, -500);
                element(hero, 1, true);
                element(1, 1, false);
                element(2, 1, false);

                ADD_BUFFER buffer = new ADD_BUFFER();
                buffer.bufferID = 1;
                buffer.userID = 1;
                buffer.nNum = -1;
                battleMgn.GC_ADD_BUFFER_P(buffer);
                // The same ADD_BUFFER object is sent a second time after only its userID is
                // changed.
                buffer.userID = 2;
                battleMgn.GC_ADD_BUFFER_P(buffer);
            }
        }

        if (spellID == 10014 && hero == 0)
        {
            damage(2, -250);
            element(hero, 1, true);
            element(2, 1, false);
        }

        // Stacks element 1 on the caster without replace, adds buffer 2007, and one second later
        // sends a damage reduction of 0.3.
        if (spellID == 10022)
        {
            element(hero, 1, false);

            ADD_BUFFER shield = new ADD_BUFFER();
            shield.bufferID = 2007;
            shield.userID = hero;
            shield.nNum = -1;
            battleMgn.GC_ADD_BUFFER_P(shield);

            HERO_DAMAGEREDUCE_CHANGE change = new HERO_DAMAGEREDUCE_CHANGE();
            change.value = 0.3f;
            change.userID = hero;
            StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
            {
                battleMgn.GC_HERO_DAMAGEREDUCE_CHANGE_P(change);
            }, 1.0f));
        }
    }

    public void BlackHoleApear(int width)
    {
        battleMgn.holeAura.SetActive(true);
        battleMgn.effectPlayer.GetComponent<EffectPlayer>().PlayHoleEffect(width);
    }

    public void ScrollSpell()
    {
        GetComponent<SkillIconMgn>().MoveOneTile();
    }

    /// <summary>
    /// The implicit conversion to Vector2 drops the depth value from the screen point.
    /// </summary>
    public Vector2 GetRectOfPosition(Position position)
    {
        Vector3 center = battleMgn.tileTool.GetTileCenterPos(position.x, position.y);
        Vector3 centerScreen = newCamera.WorldToScreenPoint(center);
        return centerScreen;
    }

    public Rect GetBuffBorderRect()
    {
        // The rect comes from the master player's controller, not from the hidden camera.
        GameObject playerGO = battleMgn.GetMaster();
        return playerGO.GetComponent<PlayerController>().GetElemRect();
    }

    #endregion
}
