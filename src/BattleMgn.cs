/*
 * Runs the battle scene: it spawns hero objects from room, test or config data, places them on a
 * tile grid, and turns server game events into animation, effects and UI. Touch and drag input
 * lets the local (master) hero pick a jump tile and then a spell target, and sends move and target
 * requests; guide mode limits these picks to one given tile or hero. Many event handlers schedule
 * their visuals with skillDelayTime, which GC_CASTING_SKILLS_P resets and extends per cast, so
 * that later damage, buff and state events land after the cast effect. A separate offline
 * simulation queues timed Command entries in battleCmds, and Update fires them one at a time. Zone
 * effects live in sceneCommnads, keyed by sprite ID, and are ticked every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Cogobyte.ProceduralIndicators;
using MainLogic;
using DG.Tweening;
using System;
using UnityEngine.Events;
using SpellConfig;
using System.Linq;
using NewBieGuide;

public class BattleMgn : MonoBehaviour
{
    /// <summary>
    /// Converts between tile coordinates and world positions; every placement, snap and range clamp
    /// in this class goes through it.
    /// </summary>
    public TileTool tileTool = new TileTool();
    /// <summary>
    /// Hero objects by slot. Destroyed slots are set to null, and most loops skip nulls. In the
    /// offline simulation slot 0 is the local player: its death decides win or lose and only it
    /// gets jump-tile and ghost previews.
    /// </summary>
    public GameObject[] players;
    /// <summary>
    /// Ghost copy of the master's hero. It is shown on the chosen jump tile, and while it is shown
    /// it carries the head tag instead of the real hero. Spell targeting starts from its position.
    /// </summary>
    public GameObject playerTransparent;

    /// <summary>
    /// Single marker for the currently chosen jump tile, drawn slightly above the range markers.
    /// </summary>
    private GameObject tilesJumpSelect;
    /// <summary>
    /// Pool of 25 jump-range markers, enough for the 5x5 range that jumpZone 5 allows.
    /// </summary>
    private GameObject[] tilesCanJump = new GameObject[25];
    /// <summary>
    /// Pool of 25 zone markers, enough for the widest square zone, since zone widths come from
    /// spell scope values 2 to 5.
    /// </summary>
    private GameObject[] tilesZone = new GameObject[25];
    /// <summary>
    /// Simulation queue; only the head entry counts down and fires (see DoBattleCmd).
    /// </summary>
    private ArrayList battleCmds = new ArrayList();
    /// <summary>
    /// Scratch list of living slot indices that the current simulated attacker can target; cleared
    /// per attacker.
    /// </summary>
    private ArrayList battlePlayers = new ArrayList();

    public GameObject effectPlayer;
    public GameObject heroFactory;


    /// <summary>
    /// Vertical lift added to arrow start and end points so the arrows don't clip into tiles or
    /// heroes.
    /// </summary>
    private float arrowIndicatorHeight = 0.1f;
    private float arrowZoneHeight = 1f;
    private float arrowPlayerHeight = 0.5f;
    /// <summary>
    /// Simulation phase: 0 means the next queue drain starts a jump phase, 1 means drains run
    /// attacker turns.
    /// </summary>
    private int simulateStage = 0;

    /// <summary>
    /// Number of simulated jump phases so far; from the second phase on, each one first queues a
    /// skill-icon shift.
    /// </summary>
    private int simulateRound = 0;
    /// <summary>
    /// Slot whose simulated attack runs next; SimulateBattle advances it once per finished turn.
    /// </summary>
    private int simulateBattlePlayerIndex = 0;
    /// <summary>
    /// Target shape for the current spell: 2 to 5 is the side of a square zone, 10 means one of
    /// four directions next to the ghost.
    /// </summary>
    private int selectZoneWidth = 2;

    /// <summary>
    /// Gates the simulation refill in DoBattleCmd; set by BeginRound and cleared by EndRound.
    /// </summary>
    private bool roundBegin = false;

    /// <summary>
    /// Living heroes grouped by tile, keyed as x*100+y; for example tile (3,4) gets key 304. Keys
    /// stay distinct while y is below 100.
    /// </summary>
    private Dictionary<int, ArrayList> tileDictionary = new Dictionary<int, ArrayList>();


    public GameObject winText;
    public GameObject loseText;
    public GameObject process;
    public GameObject processBack;
    public GameObject camera;

    //UI level
    public ArrowObject arrowIndicator;
    /// <summary>
    /// Arrow path from the hero to the jump target; arrowZone is the path from the ghost to a spell
    /// target.
    /// </summary>
    public ArrowObject arrowZone;
    /// <summary>
    /// Flat arrow used only for the four-direction target pick, placed next to the ghost.
    /// </summary>
    public GameObject arrowObj;
    /// <summary>
    /// Aura object turned on once the hole phase starts (round 11 or later).
    /// </summary>
    public GameObject holeAura;


    /// <summary>
    /// Screen-space aim marker; ShowMasterAim places it with WorldToScreenPoint, so it must sit
    /// under a screen-space UI.
    /// </summary>
    public GameObject aimObj;
    /// <summary>
    /// Turned on when input control ends and off when the server grants a move
    /// (GC_CAN_MOVE_DATA_P).
    /// </summary>
    public GameObject phyWall;
    /// <summary>
    /// Lower-left tile of the last zone pick; sent as the target for even zone widths, which have
    /// no single center tile.
    /// </summary>
    private Vector2Int selectleftDownPos;
    /// <summary>
    /// Local user's data; its id is compared with PlayerController.UserID to find the master's
    /// hero.
    /// </summary>
    private MainLogic.Master master;

    /// <summary>
    /// Marker heights stack as range 0.01, zone 0.02, chosen tile 0.03, so where they overlap the
    /// chosen tile draws on top.
    /// </summary>
    private float canJumpHeight = 0.01f;
    private float canZoneHeight = 0.02f;
    private float canJump2Height = 0.03f;

    /// <summary>
    /// Active zone effects keyed by server sprite ID. needRemoveList collects keys to drop, because
    /// a dictionary can't be changed while it is being enumerated.
    /// </summary>
    private Dictionary<int, SceneCommand> sceneCommnads = new Dictionary<int, SceneCommand>();
    private List<int> needRemoveList = new List<int>();
    /// <summary>
    /// The skill or buff whose events are being shown. The handlers set them in pairs, one real ID
    /// and the other -1, and HP handling reads them to pick a hit effect.
    /// </summary>
    private int curSkillID = -1;
    private int curBuffID = -1;
    /// <summary>
    /// Scratch list that GC_AOE_COMMON_P uses to split a damage list into line segments.
    /// </summary>
    private List<HERO_HP_CHANGE> damageList = new List<HERO_HP_CHANGE>();
    /// <summary>
    /// Input mode flags: canJump allows picking a jump tile; canSelectZone and canSelectHero switch
    /// touches to choosing a spell target.
    /// </summary>
    private bool canJump = false;
    private bool canSelectZone = false;
    private bool canSelectHero = false;
    /// <summary>
    /// World position of the last successful caster; line and four-direction AOE effects start from
    /// it.
    /// </summary>
    private Vector3 curSkillStartPos = Vector3.zero;

    /// <summary>
    /// Side of the master's jump square: 5 gives tile offsets -2..2, 3 gives -1..1. Set by
    /// GC_HERO_MOVE_RANGE_CHANGE_P.
    /// </summary>
    private int jumpZone = 5;
    /// <summary>
    /// Projectile speed in world units per second; flight time is distance / 14, so 7 units take
    /// 0.5 s.
    /// </summary>
    private float flySpeed = 14f;
    /// <summary>
    /// Delay used to schedule hit visuals after a cast. 0.7 s matches the point where the cast
    /// effect starts; projectile flight and effect delays are added to it.
    /// </summary>
    private float skillDelayTime = 0.7f;
    /// <summary>
    /// Set when the player asks for results, so the award screen opens at once instead of after the
    /// 5 s wait.
    /// </summary>
    private bool reqResult = false;
    /// <summary>
    /// Screen position of the ghost when a drag begins; each drag delta is added to this fixed
    /// start, not to the last frame's position.
    /// </summary>
    private Vector2 oldMasterScreenPos;
    /// <summary>
    /// True while the master is known to be dead; it also makes the award screen open without
    /// delay.
    /// </summary>
    private bool masterDead = false;

    /// <summary>
    /// Guide state: when needGuideControl is set, picks count only if they match guideSelectTile or
    /// guideSelectHero, and onSelected runs once they do.
    /// </summary>
    private bool needGuideControl = false;
    private Vector2Int guideSelectTile;
    private int guideSelectHero = -1;
    private Action onSelected;
	/// <summary>
	/// Reconnect flag, read together with the lobby's Need2Battle; cleared at the end of
	/// GC_ROUND_DATA_P.
	/// </summary>
	private bool reConn = false;
    /// <summary>
    /// Counter from 0 to 5, moved by the test buttons.
    /// </summary>
    private int testHoleEffect = 0;

    private static UnityEngine.Events.UnityAction rd;
    private static UnityEngine.Events.UnityAction re;

    public void ListenEvent(string eventName, Action<object> listener)
    {
        // Registers a handler on the game event hub; RemoveAllEvent clears all of this hub's
        // handlers when the scene is destroyed.
        MainLogic.MLFramework.Game.ListenEvent(eventName, listener);
    }

    public void RemoveAllEvent()
    {
        MainLogic.MLFramework.Game.RemoveAllEvent();
    }

    /// <summary>
    /// Debug mode holds when there is no lobby master or the master hasn't finished practice. In
    /// that mode test heroes are spawned, network requests are skipped and a tap on a hero shows no
    /// info panel.
    /// </summary>
    private bool IsDebug()
    {
        if (MainLogic.MLFramework.Lobby.LobbyData.master == null)
        {
            return true;
        }

        if (!MainLogic.MLFramework.Lobby.LobbyData.master.isPractiseDone)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// True on the first round data after a reconnect; both sources are cleared at the end of
    /// GC_ROUND_DATA_P, so later rounds take the normal path.
    /// </summary>
    private bool IsReConn()
    {
        return MainLogic.MLFramework.Lobby.Need2Battle || reConn;
    }

    void Start()
    {
        // Heroes must exist before InitTiles and InitPlayers run, and both Gen methods set master,
        // which InitPlayers reads.
        if (IsDebug())
        {
            GenTestPlayer();
        }
        else
        {
            GenPlayerByServer();
        }

        InitTiles();
        InitPlayers();

        // Stage layout is applied here only on a fresh entry; a reconnect restores positions from
        // round data instead.
        if (!IsDebug() && !IsReConn())
        {
            if (MainLogic.MLFramework.Lobby.RoomInfo.stageData != null)
            {
                GC_SCENE_READY_STAGE_DATA_P(MainLogic.MLFramework.Lobby.RoomInfo.stageData);
            }
        }

        // NeverSleep keeps the screen awake during the battle.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // Handlers are registered before message handling resumes, so messages that arrived during
        // scene load reach their handlers.
        ListenEvent();
        MainLogic.MLFramework.GetInstance().ResumeMessageHandle();

        SceneCommand cmd = new SceneCommand();

        cmd.effectPlayer = effectPlayer;
        cmd.position = Vector3.zero;
        cmd.EffectID = 27;

        // Shakes the aim marker without end: a 1 s shake of strength 10 per axis, looped with
        // loops -1.
        aimObj.transform.Find("aim").DOShakePosition(1f, new Vector3(10, 10, 10),
                5, 180f, false, true).SetLoops(-1, LoopType.Incremental);

        HideProcess();

		// A player who hasn't finished practice gets the BattleGuide component, which drives the
		// guide through SetGuideData.
		if (!master.isPractiseDone)
        {
            GetComponent<BattleGuide>().enabled = true;
        }
    }

    private void OnDestroy()
    {
        // Lobby events outlive this scene, so they are removed one by one; RemoveAllEvent covers
        // only the game hub.
        RemoveAllEvent();
        MainLogic.MLFramework.Lobby.RemoveEvent("CC_LOBBY_CONNECTION_ERROR", OnConnectServerFailed);
        MainLogic.MLFramework.Lobby.RemoveEvent("MC_MATCH_GAME_OVER_P", OnGameServerClosed);
        MainLogic.MLFramework.Lobby.RemoveEvent("MC_USER_ROOM_DATA_P", MC_USER_ROOM_DATA_P);
    }

    void GenTestPlayer()
    {
        // Replaces each scene hero with hero ID i+1 and user ID i, so slot 0 has hero 1 and user
        // 0.
        for (int i = 0; i < players.Length; i++)
        {
            Destroy(players[i]);
            players[i] = GenPlayerByHeroID(i + 1);
            players[i].GetComponent<PlayerController>().UserID = i;
        }

        // Without a lobby master, a new Master with practice marked done is used; the guide is
        // then skipped even though IsDebug stays true.
        if (MainLogic.MLFramework.Lobby.LobbyData.master == null)
        {
            master = new Master();
            master.isPractiseDone = true;
        }
        else
        {
            master = MainLogic.MLFramework.Lobby.LobbyData.master;
        }

        playerTransparent = GenPlayerByHeroID(1);
        playerTransparent.GetComponent<PlayerController>().SetTransparentWithHeadInfo();
        playerTransparent.SetActive(false);
    }

    void GenPlayerByServer()
    {
        // Scene heroes are destroyed and the array is rebuilt to the room's player count, in room
        // order.
        for (int i = 0; i < players.Length; i++)
        {
            Destroy(players[i]);
            players[i] = null;
        }

        master = MainLogic.MLFramework.Lobby.LobbyData.master;
        List<PlayerInfo> playerList = MainLogic.MLFramework.Lobby.RoomInfo.playerList;
        players = new GameObject[playerList.Count];
        for (int i = 0; i < playerList.Count; i++)
        {
            int heroID = playerList[i].defaultHeroID;
            players[i] = GenPlayerByHeroID(heroID);
            players[i].GetComponent<PlayerController>().UserID = playerList[i].id;
            players[i].GetComponent<PlayerController>().SetUserName(playerList[i].name);

            // Only the local user's hero is marked master, and the ghost is built from the same
            // hero ID so the preview matches it.
            if (master.id == playerList[i].id)
            {
                players[i].GetComponent<PlayerController>().IsMaster = true;
                playerTransparent = GenPlayerByHeroID(heroID);
                playerTransparent.GetComponent<PlayerController>().SetTransparentWithHeadInfo();
                playerTransparent.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Builds heroes from a config list: each user ID equals its list index, and heroes are placed
    /// on their configured tiles, unlike InitPlayers. Master matching compares a new Master's id
    /// with the index.
    /// </summary>
    public void GenPlayerByConfig(HeroConfig[] heroList)
    {
        for (int i = 0; i < players.Length; i++)
        {
            Destroy(players[i]);
            players[i] = null;
        }

        master = new Master();

        players = new GameObject[heroList.Length];

        for (int i = 0; i < heroList.Length; i++)
        {
            int heroID = heroList[i].heroID;

            players[i] = GenPlayerByHeroID(heroID);
            players[i].GetComponent<PlayerController>().UserID = i;
            players[i].GetComponent<PlayerController>().SetUserName(string.Empty);

            players[i].transform.position = tileTool.GetTileCenterPos(heroList[i].position.x, heroList[i].position.y);
            players[i].GetComponent<PlayerController>().TilePos = new Vector2Int(heroList[i].position.x, heroList[i].position.y);

            // The master's hero gets a fixed display name and SetHpColor(false); all others get
            // SetHpColor(true), the same rule InitPlayers uses.
            if (master.id == i)
            {
                players[i].GetComponent<PlayerController>().SetUserName("帅气的玩家");
                players[i].GetComponent<PlayerController>().IsMaster = true;
                playerTransparent = GenPlayerByHeroID(heroID);
                playerTransparent.GetComponent<PlayerController>().SetTransparentWithHeadInfo();
                playerTransparent.SetActive(false);

                players[i].GetComponent<PlayerController>().SetHpColor(false);
            }
            else
            {
                players[i].GetComponent<PlayerController>().SetHpColor(true);
            }

            players[i].GetComponent<PlayerController>().Init();
        }
    }

    public GameObject GetPlayerByUserID(int userID)
    {
        // Linear scan over non-null slots; returns null when no hero has this user ID, and callers
        // check for that.
        for (int i = 0; i < players.Length; i++)
        {
            if (players[i] != null)
            {
                if (userID == players[i].GetComponent<PlayerController>().UserID)
                {
                    return players[i];
                }
            }
        }

        return null;
    }

    public GameObject GetWinPlayer()
    {
        // Returns the first hero with HP above zero in slot order, or null if none has any left.
        for (int i = 0; i < players.Length; i++)
        {
            if (players[i] != null)
            {
                if (players[i].GetComponent<PlayerController>().GetHP() > 0)
                {
                    return players[i];
                }
            }
        }

        return null;
    }

    void DisableAllHighLight()
    {
        for (int i = 0; i < players.Length; i++)
        {
            if (players[i] != null)
            {
                players[i].GetComponent<PlayerController>().SetHighLighter(false, true);
            }
        }
    }

    void SetPlayerCanCollide(bool active)
    {
        // Turns collision on or off for every hero except the master's; turned on when a
        // single-target spell needs hero picks and off again in ControlOver.
        int masterID = master.id;
        for (int i = 0; i < players.Length; i++)
        {
            if (players[i] != null)
            {
                if (masterID != players[i].GetComponent<PlayerController>().UserID)
                {
                    players[i].GetComponent<PlayerController>().SetCanCollide(active);
                }
            }
        }
    }

    void PickPlayer2UI(Ray mouseRay)
    {
        // Nearest hit wins: PickUp results above zero count as hits, so hits at 4.2 and 3.1 pick
        // the hero at 3.1. Results of zero or less are ignored.
        float dist = float.MaxValue;
        int userID = -1;

        for (int i = 0; i < players.Length; i++)
        {
            if (players[i] != null)
            {
                float d = players[i].GetComponent<PlayerController>().PickUp(mouseRay);
                if (d > 0)
                {
                    if (d < dist)
                    {
                        dist = d;
                        userID = players[i].GetComponent<PlayerController>().UserID;
                    }
                }
            }
        }

        if (userID != -1)
        {
            if (!IsDebug())
            {
                MainLogic.MLFramework.Game.DispatchEvent(EventName.SHOW_HERODATA, userID);
            }
        }
    }

    public GameObject GetMaster()
    {
        return GetPlayerByUserID(master.id);
    }

    Vector2Int GetMasterTile()
    {
        // Falls back to tile (0,0) when the master's hero isn't found.
        Vector2Int tile = Vector2Int.zero;
        GameObject obj = GetMaster();

        if (obj)
        {
            tile = obj.GetComponent<PlayerController>().TilePos;
        }

        return tile;
    }

    void ShowMasterAim(bool show, Vector3 pos)
    {
        aimObj.SetActive(show);
        // The marker is positioned in screen pixels, which fits only a UI element in screen space.
        aimObj.transform.position = Camera.main.WorldToScreenPoint(pos);
    }

    void SetGameObjLayer(GameObject obj, int layer)
    {
        // Layer isn't inherited by children, so every transform in the hierarchy is set one by
        // one.
        Transform[] trans = obj.GetComponentsInChildren<Transform>();
        foreach (Transform t in trans)
        {
            t.gameObject.layer = layer;
        }
    }
    //根据heroID生成角色
    GameObject GenPlayerByHeroID(int heroID)
    {
        // The hero factory prefab is cloned, then given a highlighter and a PlayerController that
        // shares effectPlayer. A scene object named Hero must exist as the parent.
        GameObject obj = Instantiate(heroFactory.GetComponent<HeroFactory>().GetHeroByID(heroID));

        obj.AddComponent<HighlightingSystem.Highlighter>();
        obj.AddComponent<PlayerController>();
        obj.GetComponent<PlayerController>().effectPlayer = effectPlayer;
        obj.GetComponent<PlayerController>().HeroID = heroID;
        obj.transform.SetParent(GameObject.Find("Hero").transform);

        SetGameObjLayer(obj, 10);

        return obj;
    }

    void InitTiles()
    {
        // Three prefabs loaded from Resources: range marker, zone marker and chosen-tile marker.
        // All instances start hidden under the Tiles object.
        GameObject prefab = Resources.Load<GameObject>("BattleRes/Prefabs/tileJump");
        GameObject tilePrefab = Resources.Load<GameObject>("BattleRes/Prefabs/tileZone");
        GameObject selectPrefab = Resources.Load<GameObject>("BattleRes/Prefabs/tileSelect");

        tilesJumpSelect = Instantiate(selectPrefab);
        tilesJumpSelect.SetActive(false);
        tilesJumpSelect.transform.SetParent(GameObject.Find("Tiles").transform);

        for (int i = 0; i < tilesCanJump.Length; i++)
        {
            tilesCanJump[i] = Instantiate(prefab);
            tilesCanJump[i].SetActive(false);
            tilesZone[i] = Instantiate(tilePrefab);
            tilesZone[i].SetActive(false);

            tilesCanJump[i].transform.SetParent(GameObject.Find("Tiles").transform);
            tilesZone[i].transform.SetParent(GameObject.Find("Tiles").transform);
        }
    }

    void InitPlayers()
    {
        // Puts slot i at tile (2i+1, 0), for example slot 0 on (1,0) and slot 2 on (5,0), and sets
        // TilePos to match before Init.
        int masterID = master.id;
        for (int i = 0; i < players.Length; i++)
        {
            if (players[i] != null)
            {
                Vector3 pos = tileTool.GetTileCenterPos(i * 2 + 1, 0);
                players[i].transform.position = pos;
                players[i].GetComponent<PlayerController>().TilePos = new Vector2Int(i * 2 + 1, 0);

                if (players[i].GetComponent<PlayerController>().UserID == masterID)
                {
                    players[i].GetComponent<PlayerController>().SetHpColor(false);
                }
                else
                {
                    players[i].GetComponent<PlayerController>().SetHpColor(true);
                }

                players[i].GetComponent<PlayerController>().Init();
            }
        }
    }

    //hide all tiles that can jump
    void HideJumpTiles()
    {
        // Hides the whole range pool and the chosen-tile marker; UpdateCanJumpTilesByPlayer only
        // switches markers on, so this reset is what clears old ranges.
        foreach (GameObject tile in tilesCanJump)
        {
            tile.SetActive(false);
        }

        tilesJumpSelect.SetActive(false);
    }

    void UpdateCanJumpTiles(int playerIndex)
    {
        GameObject player = players[playerIndex];
        UpdateCanJumpTilesByPlayer(player);
    }

    void UpdateCanJumpTilesByPlayer(GameObject player)
    {
        // Walks a square of offsets around the hero's tile: [-2,3) gives -2..2, a 5x5 area, and
        // jumpZone 3 narrows it to -1..1.
        Vector2Int centerTile = player.GetComponent<PlayerController>().TilePos;

        int minRange = -2;
        int maxRange = 3;

        if (jumpZone == 3)
        {
            minRange = -1;
            maxRange = 2;
        }
        int tileIndex = 0;

        for (int i = minRange; i < maxRange; i++)
        {
            for (int j = minRange; j < maxRange; j++)
            {
                int tx = centerTile.x + i;
                int ty = centerTile.y + j;

                // Tiles off the board are skipped and the pool index moves only on valid tiles; a
                // hero on a corner tile uses 9 of the 25 markers.
                if (tileTool.IsValidTile(tx, ty))
                {
                    tilesCanJump[tileIndex].SetActive(true);
                    tilesCanJump[tileIndex].transform.position = tileTool.GetTileCenterPos(tx, ty) +
                        new Vector3(0, canJumpHeight, 0);
                    tileIndex++;
                }
            }
        }
    }

    void HideZoneTiles()
    {
        foreach (GameObject o in tilesZone)
        {
            o.SetActive(false);
        }
    }

    Vector3 UpdateZoneTiles(Vector3 selectPos)
    {
        // Old zone markers are hidden first, so a pick with fewer tiles doesn't leave earlier
        // markers visible.
        HideZoneTiles();

        int width = selectZoneWidth;
        int range = width - 1;
        // The lower-left tile is clamped with range width-1 so the whole zone stays on the board;
        // the clamped value is saved for the server request.
        Vector2Int leftDown = tileTool.GetTileLeftDownBy3D(selectPos, width);
        leftDown = tileTool.ClampTileLeftDown(leftDown, range);

        selectleftDownPos = leftDown;
        int tileIndex = 0;

        for (int i = 0; i < width; i++)
        {
            for (int j = 0; j < width; j++)
            {
                int tx = leftDown.x + i;
                int ty = leftDown.y + j;

                if (tileTool.IsValidTile(tx, ty))
                {
                    tilesZone[tileIndex].SetActive(true);
                    tilesZone[tileIndex].transform.position = tileTool.GetTileCenterPos(tx, ty) +
                        new Vector3(0, canZoneHeight, 0);
                    tileIndex++;
                }
            }
        }

        // Returns the zone's center in world space for the arrow and aim; it is taken from the raw
        // position, not the clamped corner.
        return tileTool.GetTileLeftCenterBy3D(selectPos, width);
    }

    void ControlOver()
    {
        // Ends local input when the server moves on: flags cleared, ghost, markers, arrows and aim
        // hidden, colliders off, and the head tag returned from the ghost to the real hero.
        phyWall.SetActive(true);
        canJump = false;
        canSelectZone = false;
        canSelectHero = false;
        playerTransparent.SetActive(false);
        HideJumpTiles();
        HideArrowObject();
        HideZoneTiles();
        SetPlayerCanCollide(false);
        ShowMasterAim(false, Vector3.zero);
        DisableAllHighLight();

        GetMaster().GetComponent<PlayerController>().SetTagShow(true);
        playerTransparent.GetComponent<PlayerController>().SetTagShow(false);
    }

    int GetClampTileRange()
    {
        // Range used to clamp a chosen tile, half the jump square's side: 1 for 3x3 and 2 for 5x5.
        if (jumpZone == 3)
        {
            return 1;
        }
        return 2;
    }

    //lister gesture

    void BeginDrag(object obj)
    {
        // Drag gestures from the event hub act only while a jump may be chosen; otherwise they are
        // ignored.
        if (canJump)
        {
            BeginDragMaster();
        }
    }

    void Drag(object obj)
    {
        if (canJump)
        {
            // The drag payload is cast to Vector2; a payload of any other type would throw here.
            Vector2 delta = (Vector2)obj;
            DragMaster(delta);
        }
    }

    void EndDrag(object obj)
    {
        if (canJump)
        {
            EndDragMaster();
        }
    }

    void BeginDragMaster()
    {
        // Remembers the ghost's screen position so the whole drag is measured from it.
        oldMasterScreenPos = Camera.main.WorldToScreenPoint(playerTransparent.transform.position);
    }

    void DragMaster(Vector2 delta)
    {
        Vector2 newMasterScreenPos = oldMasterScreenPos + delta;
        Ray ray = Camera.main.ScreenPointToRay(newMasterScreenPos);
        RaycastHit hit;

        // The ghost follows the raycast hit freely, but the chosen-tile marker is clamped to the
        // reachable range around the master.
        if (Physics.Raycast(ray, out hit))
        {
            // An earlier target choice is cleared first, because a new landing tile can carry a
            // different skill and target shape.
            CancelSpellSelect();

            GameObject obj = playerTransparent;
            obj.transform.position = hit.point;
            ShowArrowIndicator(GetMaster().transform.position + new Vector3(0, arrowIndicatorHeight, 0), obj.transform.position);

            Vector2Int clickTile = tileTool.GetTileBy3D(hit.point);
            Vector2Int masterTile = GetMasterTile();
            clickTile = tileTool.ClampTile2Range(masterTile, clickTile, GetClampTileRange());
            tilesJumpSelect.transform.position = tileTool.GetTileCenterPos(clickTile.x, clickTile.y) +
                 new Vector3(0, canJump2Height, 0);

            // Target mode is worked out from the clamped tile under the marker, so dragging across
            // skill tiles updates the spell preview live.
            SelectSpellBy3D(tilesJumpSelect.transform.position);
        }
    }

    void EndDragMaster()
    {
        // Releasing the drag commits the ghost's position as the jump choice, snapped and clamped
        // as for a tap.
        SelectJumpTileBy3D(playerTransparent.transform.position);
    }

    void DragAim(Vector2 delta)
    {
    }

    public void SetGuideData(Vector2Int selectTile, int selectHero, bool bZone, Action selectOver)
    {
        // Guide mode: picks count only when they match the given tile or hero. A hero index other
        // than -1 and bZone also switch on target picking right away.
        needGuideControl = true;
        guideSelectTile = selectTile;
        guideSelectHero = selectHero;
        onSelected = selectOver;

        if (selectHero != -1)
        {
            canSelectHero = true;
        }

        if (bZone)
        {
            canSelectZone = true;
        }
    }

    void Guide2Next()
    {
        // Guide control ends: all input flags are cleared, and the guide callback runs 1 s later
        // through a coroutine.
        needGuideControl = false;
        guideSelectHero = -1;
        canJump = false;
        canSelectZone = false;
        canSelectHero = false;
        StartCoroutine(DelayToInvoke.DelayToInvokeDo(() => { onSelected(); }, 1f));
    }

    void SelectJumpTileBy3D(Vector3 pos)
    {
        // Snaps the position to a tile and clamps it into jump range, e.g. with range 2 a tap 4
        // tiles right of the master lands 2 tiles right.
        Vector2Int clickTile = tileTool.GetTileBy3D(pos);
        Vector2Int masterTile = GetMasterTile();

        clickTile = tileTool.ClampTile2Range(masterTile, clickTile, GetClampTileRange());

        // In guide mode any tile other than the guide tile is ignored, with no marker or request.
        if (needGuideControl)
        {
            if (clickTile != guideSelectTile)
            {
                return;
            }
        }

        tilesJumpSelect.SetActive(true);
        tilesJumpSelect.transform.position = tileTool.GetTileCenterPos(clickTile.x, clickTile.y) +
             new Vector3(0, canJump2Height, 0);

        ShowArrowIndicator(GetMaster().transform.position + new Vector3(0, arrowIndicatorHeight, 0),
            tilesJumpSelect.transform.position);

        // The ghost stands on the chosen tile and takes the head tag, so only one tag shows.
        playerTransparent.SetActive(true);
        playerTransparent.transform.position = tilesJumpSelect.transform.position;

        Vector3 delta = tilesJumpSelect.transform.position - players[0].transform.position;
        playerTransparent.GetComponent<PlayerController>().FastTurnTo(delta);
        GetMaster().GetComponent<PlayerController>().SetTagShow(false);
        playerTransparent.GetComponent<PlayerController>().SetTagShow(true);

        // The move request goes out only outside debug mode; the jump itself is played later from
        // GC_MOVE_DATA_P.
        if (!IsDebug())
        {
            MainLogic.MLFramework.Game.CG_MOVE_REQ_P(clickTile);
        }
    }

    GameObject GetNearestPlayer()
    {
        // Picks the closest living, visible opponent by squared distance, which orders the same as
        // distance without a square root.
        GameObject master = GetMaster();
        float nearestDis = float.MaxValue;
        GameObject nearestPlayer = null;

        foreach (GameObject obj in players)
        {
            if (master != obj)
            {
                if (obj.GetComponent<PlayerController>().curState != EHeroStatusType.EHeroStatusType_Death &&
                    obj.GetComponent<PlayerController>().curState != EHeroStatusType.EHeroStatusType_Invisible)
                {
                    float dist = (master.transform.position - obj.transform.position).sqrMagnitude;
                    if (dist < nearestDis)
                    {
                        nearestDis = dist;
                        nearestPlayer = obj;
                    }
                }
            }
        }

        //为优化体验
        if (nearestPlayer == null)
        {
            foreach (GameObject obj in players)
            {
                if (master != obj)
                {
                    if (obj.GetComponent<PlayerController>().curState != EHeroStatusType.EHeroStatusType_Death)
                    {
                        nearestPlayer = obj;
                        break;
                    }
                }
            }
        }

        return nearestPlayer;
    }

    void SelectAttackPlayer(GameObject player)
    {
        // Clears zone markers and other highlights so only the chosen hero stands out, then draws
        // the arrow from the ghost.
        HideZoneTiles();
        DisableAllHighLight();
        player.GetComponent<PlayerController>().SetHighLighter(true, true);
        ShowArrowZone(playerTransparent.transform.position + new Vector3(0, arrowPlayerHeight, 0),
                                         player.transform.position + new Vector3(0, arrowPlayerHeight, 0));
        ShowMasterAim(true, player.transform.position + new Vector3(0, arrowPlayerHeight, 0));
        if (!IsDebug())
        {
            int userID = player.GetComponent<PlayerController>().UserID;
            // A single-target request sends the user ID with tile (0,0); zone and direction
            // requests send -1 with a tile.
            MainLogic.MLFramework.Game.CG_SKILL_TARGET_POS_REQ_P(userID, Vector2Int.zero);
        }
        // In guide mode the guide moves on only when the chosen hero is the guide's hero.
        if (needGuideControl)
        {
            if (player.GetComponent<PlayerController>().UserID == guideSelectHero)
            {
                Guide2Next();
            }
        }
    }

    void SelectAttackZone(Vector3 centerPos)
    {
        Vector3 zonePos = UpdateZoneTiles(centerPos);
        ShowArrowZone(playerTransparent.transform.position + new Vector3(0, arrowZoneHeight, 0), zonePos);
        ShowMasterAim(true, zonePos);
        if (!IsDebug())
        {
            // Even widths 2 and 4 have no center tile, so the saved lower-left tile is sent; odd
            // widths send the tile under the zone center.
            if (selectZoneWidth == 2 || selectZoneWidth == 4)
            {
                MainLogic.MLFramework.Game.CG_SKILL_TARGET_POS_REQ_P(-1, selectleftDownPos);
            }
            else
            {
                MainLogic.MLFramework.Game.CG_SKILL_TARGET_POS_REQ_P(-1, tileTool.GetTileBy3D(zonePos));
            }
        }
        if (needGuideControl)
        {
            // The guide check uses the tile under the raw touch point, not the clamped zone.
            Vector2Int clickTile = tileTool.GetTileBy3D(centerPos);
            if (clickTile == guideSelectTile)
            {
                Guide2Next();
            }
        }
    }

    void SelectAttackDir(int dir)
    {
        // Direction codes: 0 is tile x+1, 1 is x-1, 2 is y+1, 3 is y-1, counted from the ghost's
        // tile.
        Vector2Int masterTile = tileTool.GetTileBy3D(playerTransparent.transform.position);
        Vector2Int clickTile = masterTile;
        Vector3 delta = Vector3.zero;

        if (dir == 0)
        {
            clickTile.x += 1;
            // For each tile step the arrow sits half a unit and the aim 1.5 units further on the
            // world side of the opposite sign; for example dir 0 steps tile x up but places the
            // arrow at -0.5 x.
            ShowArrowObject(new Vector3(-0.5f, 0.3f, 0f), -105f);
            delta.x = -1.5f;
        }
        else if (dir == 1)
        {
            clickTile.x -= 1;
            ShowArrowObject(new Vector3(0.5f, 0.3f, 0f), 75f);
            delta.x = 1.5f;
        }
        else if (dir == 2)
        {
            clickTile.y += 1;
            ShowArrowObject(new Vector3(0f, 0.3f, -0.5f), 165f);
            delta.z = -1.5f;
        }
        else if (dir == 3)
        {
            clickTile.y -= 1;
            ShowArrowObject(new Vector3(0f, 0.3f, 0.5f), -15f);
            delta.z = 1.5f;
        }

        MainLogic.MLFramework.Game.CG_SKILL_TARGET_POS_REQ_P(-1, clickTile);
        ShowMasterAim(true, arrowObj.transform.position + delta);
    }

    void CancelSpellSelect()
    {
        // Drops any target choice and its visuals but keeps canJump, so the jump can still be
        // changed.
        canSelectHero = false;
        canSelectZone = false;
        ShowMasterAim(false, Vector3.zero);
        HideArrowObject();
        HideZoneTiles();
        DisableAllHighLight();
    }

    void SelectSpellBy3D(Vector3 pos)
    {
        // Uses the same snap and clamp as the jump pick, so the skill read here belongs to the
        // tile the hero would land on.
        Vector2Int clickTile = tileTool.GetTileBy3D(pos);
        Vector2Int masterTile = GetMasterTile();
        clickTile = tileTool.ClampTile2Range(masterTile, clickTile, GetClampTileRange());

        // In guide mode only the guide tile goes on, and it also moves the guide forward; any
        // other tile ends the method here.
        if (needGuideControl)
        {
            if (clickTile == guideSelectTile)
            {
                Guide2Next();
            }
            else
            {
                return;
            }
        }

        SkillIconMgn skillMgn = GetComponent<SkillIconMgn>();
        // Skills sit on board tiles; -1 means the landing tile has none and no target pick starts.
        int SkillID = skillMgn.GetSkillIDByTile(clickTile);

        if (SkillID != -1)
        {
            Spell spell = SpellConfigReader.Instance.GetSpellByID(SkillID);
            if (spell != null)
            {
                // Scope 1 targets one hero: collisions are turned on for hero picks and the
                // nearest opponent is chosen at once.
                if (spell.scope == 1)
                {
                    canSelectHero = true;
                    SetPlayerCanCollide(true);
                    SelectAttackPlayer(GetNearestPlayer());
                }
                // Scope 2 to 5 targets a square of that side, first placed on the ghost's own
                // position.
                if (spell.scope > 1 &&
                    spell.scope < 6)
                {
                    selectZoneWidth = spell.scope;
                    canSelectZone = true;
                    SelectAttackZone(playerTransparent.transform.position);
                }
                // Scope 10 targets a direction; a random one of the four is chosen at first and a
                // tap can change it.
                if (spell.scope == 10)
                {
                    selectZoneWidth = spell.scope;
                    canSelectZone = true;
                    int dir = UnityEngine.Random.Range(0, 4);
                    SelectAttackDir(dir);
                }
            }
        }
    }

    void Update()
    {
        //debug

        if (Input.GetButtonDown("Jump"))
        {
            // Jump button test: each hero gets HP 1000 and jumps to a random tile next to its own.
            for (int i = 0; i < players.Length; i++)
            {
                if (players[i] != null)
                {
                    Vector2Int tile = tileTool.GetTileBy3D(players[i].transform.position);
                    Vector2Int randTile = tileTool.GetRandTile(tile);

                    players[i].GetComponent<PlayerController>().SetHP(1000);
                    players[i].GetComponent<PlayerController>().JumpTo(tileTool.GetTileCenterPos(randTile.x, randTile.y));
                }
            }
        }

        // Scene effects tick before the simulation queue, then touches are handled.
        DoSceneCmd();
        DoBattleCmd();

        // Touches are polled every frame while a finger is down, so a held finger keeps updating
        // the pick.
        if (Input.touchCount > 0)
        {
            RaycastHit hit;
            Ray ray = Camera.main.ScreenPointToRay(Input.touches[0].position);
            // Touches over UI elements are ignored so buttons don't also pick tiles.
            bool blocked = EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId);

            if (blocked == false && Physics.Raycast(ray, out hit))
            {
                // In plain jump mode the jump pick and then the spell pick run on the same touch;
                // the spell pick may set a target flag, which sends later touches to target
                // picking.
                if (canJump && !canSelectZone && !canSelectHero)
                {
                    SelectJumpTileBy3D(hit.point);
                }

                if (canSelectHero)
                {
                    // Only hits on a hero other than the master change a single target.
                    if (hit.collider.GetComponent<PlayerController>() != null)
                    {
                        if (hit.collider.gameObject != GetMaster())
                        {
                            SelectAttackPlayer(hit.collider.gameObject);
                        }
                    }
                }

                if (canSelectZone)
                {
                    if (selectZoneWidth == 10)
                    {
                        Vector2Int clickTile = tileTool.GetTileBy3D(hit.point);
                        Vector2Int masterTile = tileTool.GetTileBy3D(playerTransparent.transform.position);

                        // The direction follows the larger axis of the tile offset, and ties go to
                        // x: offset (2,-1) gives dir 0, (0,-3) gives dir 3. A tap on the ghost's
                        // own tile changes nothing.
                        int detx = clickTile.x - masterTile.x;
                        int dety = clickTile.y - masterTile.y;

                        if (detx != 0 || dety != 0)
                        {
                            Vector2Int delta = masterTile;

                            if (Math.Abs(detx) >= Math.Abs(dety))
                            {
                                if (detx > 0)
                                {
                                    SelectAttackDir(0);
                                }
                                else
                                {
                                    SelectAttackDir(1);
                                }
                            }
                            else
                            {
                                if (dety > 0)
                                {
                                    SelectAttackDir(2);
                                }
                                else
                                {
                                    SelectAttackDir(3);
                                }
                            }
                        }
                    }
                    else
                    {
                        SelectAttackZone(hit.point);
                    }
                }

                if (canJump && !canSelectZone && !canSelectHero)
                {
                    SelectSpellBy3D(hit.point);
                }

                // The hero info panel opens only when no jump is being chosen, so taps while
                // choosing don't open it.
                if (!IsDebug() && !canJump)
                {
                    PickPlayer2UI(ray);
                }
            }
        }
    }

    public void ShowArrowIndicator(Vector3 startPoint, Vector3 endPoint)
    {
        ShowArrowObject(arrowIndicator, startPoint, endPoint); 
    }

    public void ShowArrowZone(Vector3 startPoint, Vector3 endPoint)
    {
        ShowArrowObject(arrowZone, startPoint, endPoint);
    }

    public void ShowArrowObject(ArrowObject obj, Vector3 startPoint, Vector3 endPoint)
    {
        // Shows the path arrow and rebuilds its mesh. Scroll speed grows with horizontal length:
        // factor = length/20, clamped by Lerp, so 10 units give 17.5 and 20 or more give 30.
        obj.hideIndicator = false;
        obj.arrowPath.startPoint = startPoint;
        obj.arrowPath.endPoint = endPoint;
        obj.updateArrowMesh();
        Vector3 d = endPoint - startPoint;
        d.y = 0f;
        float distanceFactor = d.magnitude / 20;
        float scrollSpeed = Mathf.Lerp(5f, 30f, distanceFactor);

        obj.GetComponent<AnimatedUVs>().SetUVScale(4.2f, scrollSpeed);
    }

    public void ShowArrowObject(Vector3 delta, float rotY)
    {
        // Places the flat direction arrow next to the ghost, lying flat (pitch 90) and turned by
        // rotY.
        arrowObj.SetActive(true);
        arrowObj.transform.position = playerTransparent.transform.position + delta;
        arrowObj.transform.rotation = Quaternion.Euler(90f, rotY, 0f);
    }

    public void HideArrowObject()
    {
        // Hides both path arrows and the direction arrow; each path mesh must be rebuilt after its
        // hide flag changes.
        arrowIndicator.hideIndicator = true;
        arrowIndicator.updateArrowMesh();
        arrowZone.hideIndicator = true;
        arrowZone.updateArrowMesh();
        arrowObj.SetActive(false);
    }

    //scene cmd region start
    SceneCommand GetSceneCmdByID(int id)
    {
        // Returns null for an unknown sprite ID instead of throwing.
        if (sceneCommnads.ContainsKey(id))
        {
            return sceneCommnads[id];
        }
        else
        {
            return null;
        }
    }

    public void RemoveAllSceneCmd()
    {
        // Each zone effect is destroyed before the dictionary is cleared, so no effect objects
        // stay in the scene.
        foreach (int key in sceneCommnads.Keys)
        {
            sceneCommnads[key].DestroyZoneEffect();
        }
        sceneCommnads.Clear();
    }

    public void UpdateSceneCmdByList(List<SPRITE_DATA> buffList)
    {
        // Drops every sprite that is missing from the server's list. Keys are gathered first and
        // removed in a second pass, since the dictionary can't change while it is being
        // enumerated. New sprites come only from GC_CREATE_FIGHTSPRITE_P.
        needRemoveList.Clear();
        foreach (int buffID in sceneCommnads.Keys)
        {
            bool hasBuff = false;
            foreach (SPRITE_DATA data in buffList)
            {
                if (data.nID == buffID)
                {
                    hasBuff = true;
                    break;
                }
            }

            if (!hasBuff)
            {
                needRemoveList.Add(buffID);
            }
        }

        foreach (int buffID in needRemoveList)
        {
            sceneCommnads[buffID].DestroyZoneEffect();
            sceneCommnads.Remove(buffID);
        }
    }

    private void DoSceneCmd()
    {
        // Each zone effect runs its per-frame step.
        foreach (var pair in sceneCommnads)
        {
            pair.Value.DoCmd();
        }
    }
    //scene cmd region end

    //game main region begin

    void DoBattleCmd()
    {
        // Only the head command is looked at: its timer drops by the frame time, and when it
        // reaches zero it fires and is removed. The break ends the loop after the first entry, so
        // at most one command fires per frame and the list isn't walked after it changes.
        foreach (Command cmd in battleCmds)
        {
            cmd.time -= Time.deltaTime;
            if (cmd.time <= 0)
            {
                switch (cmd.cmdType)
                {
                    // Types: 0 is a pause, 1 shows slot 0's range, 2 previews slot 0's tile, 3
                    // jumps, 4 plays the attack effect, 5 plays the skill animation, 6 turns and
                    // highlights, 7 plays the hit animation, 8 applies damage, 9 shifts skill
                    // icons, 10 collides, 11 runs SimulateBattle again.
                    case 0:
                        break;
                    case 1:
                        UpdateCanJumpTiles(0);
                        break;
                    case 2:
                        tilesJumpSelect.SetActive(true);
                        tilesJumpSelect.transform.position = tileTool.GetTileCenterPos(cmd.tile.x, cmd.tile.y) +
                            new Vector3(0, canJump2Height, 0);

                        ShowArrowIndicator(players[0].transform.position + new Vector3(0, arrowIndicatorHeight, 0),
                            tilesJumpSelect.transform.position);

                        playerTransparent.SetActive(true);
                        playerTransparent.transform.position = tilesJumpSelect.transform.position;
                        Vector3 delta = tilesJumpSelect.transform.position - players[0].transform.position;
                        playerTransparent.GetComponent<PlayerController>().FastTurnTo(delta);

                        break;
                    case 3:
                        // ControlOver hides the preview before the queued hero starts its jump to
                        // the stored tile.
                        ControlOver();
                        cmd.player.GetComponent<PlayerController>().TilePos = cmd.tile;
                        cmd.player.GetComponent<PlayerController>().JumpTo(tileTool.GetTileCenterPos(cmd.tile.x, cmd.tile.y));
                        break;
                    case 4:
                        EffectPlayer ep = effectPlayer.GetComponent<EffectPlayer>();
                        Vector3 sPos = cmd.player.transform.position;
                        Vector3 ePos = cmd.attackplayer.transform.position;
                        if (ep.IsMultiEffect(cmd.effIndex))
                        {
                            ep.PlayMultiEffect(cmd.effIndex, sPos, ePos);
                        }
                        else
                        {
                            ep.PlayEffect(cmd.effIndex, sPos, ePos);
                        }
                        break;
                    case 5:
                        cmd.player.GetComponent<PlayerController>().SkillAnim();
                        break;
                    case 6:
                        cmd.player.GetComponent<PlayerController>().TurnTo(cmd.attackplayer.transform.position);
                        cmd.player.GetComponent<PlayerController>().SetHighLighter(true, false);
                        break;
                    case 7:
                        cmd.attackplayer.GetComponent<PlayerController>().DamageAnim();
                        break;
                    case 8:
                        // Simulated damage is random from 100 to 299, as Random.Range excludes its
                        // int maximum; HP is set to the current value minus that.
                        int damage = UnityEngine.Random.Range(100, 300);
                        int hp = cmd.attackplayer.GetComponent<PlayerController>().GetHP();
                        cmd.attackplayer.GetComponent<PlayerController>().SetDamage(-damage, hp - damage);
                        break;
                    case 9:
                        GetComponent<SkillIconMgn>().MoveOneTile();
                        break;
                    case 10:
                        PlayerCollide(cmd.collidePlayers);
                        break;
                    case 11:
                        SimulateBattle();
                        break;
                }
                battleCmds.Remove(cmd);
            }
            break;
        }

        // Once a round is running and the queue has drained, stage 0 queues a jump phase and stage
        // 1 queues one attacker's turn per drain. The stage drops back to jumping once every
        // slot has had its turn.
        if (roundBegin)
        {
            // SimulateBattle advances the attacker index itself, so the check comes after the
            // call: with 6 slots the sixth turn leaves the index at 6 and the next drain starts a
            // new jump phase.
            if (battleCmds.Count == 0)
            {
                if (simulateStage == 0)
                {
                    SimulateJump();
                    simulateStage = 1;
                    simulateBattlePlayerIndex = 0;
                }
                else
                {
                    SimulateBattle();

                    if (simulateBattlePlayerIndex >= players.Length)
                    {
                        simulateStage = 0;
                    }
                }
            }
        }
    }

    Command GenWaitCmd(float time)
    {
        // A pause entry that only sets the time; the queue waits this long before moving on.
        Command cmd = new Command();
        cmd.time = time;
        return cmd;
    }

    void SimulateJump()
    {
        // From the second phase on, the skill icons shift one tile before the new jump.
        if (simulateRound > 0)
        {
            Command hideLineCmd = new Command();
            hideLineCmd.cmdType = 9;
            battleCmds.Add(hideLineCmd);
        }

        simulateRound++;
        battleCmds.Add(GenWaitCmd(1f));

        // The local slot gets the range display and a 1 s pause only while alive.
        if (!players[0].GetComponent<PlayerController>().IsDead())
        {
            Command showTilesCmd = new Command();
            showTilesCmd.cmdType = 1;
            battleCmds.Add(showTilesCmd);

            battleCmds.Add(GenWaitCmd(1f));

        }

        for (int i = 0; i < players.Length; i++)
        {
            if (players[i] != null)
            {
                if (players[i].GetComponent<PlayerController>().IsDead())
                {
                    continue;
                }

                // Every living hero jumps to a random tile next to its current one; slot 0 also
                // gets a tile preview and a 1 s pause before its jump.
                Vector2Int curTile = tileTool.GetTileBy3D(players[i].transform.position);
                Vector2Int destTile = tileTool.GetRandTile(curTile);

                if (i == 0)
                {
                    Command selectTileCmd = new Command();
                    selectTileCmd.tile = destTile;
                    selectTileCmd.cmdType = 2;
                    battleCmds.Add(selectTileCmd);

                    battleCmds.Add(GenWaitCmd(1f));

                }

                Command jumpCmd = new Command();
                jumpCmd.tile = destTile;
                jumpCmd.cmdType = 3;
                jumpCmd.player = players[i];
                battleCmds.Add(jumpCmd);

            }
        }

        battleCmds.Add(GenWaitCmd(1f));
    }

    void SimulateBattle()
    {
        // Shared tiles are resolved before any attack. On each crowded tile the first hero stays,
        // and every other one is pushed to the tile beyond its collide spot.
        CalcCollideList();
        bool need2Collide = false;

        foreach (int tileKey in tileDictionary.Keys)
        {
            ArrayList collideList = tileDictionary[tileKey];
            if (collideList.Count > 1)
            {
                need2Collide = true;
                Command collideCmd = new Command();
                collideCmd.cmdType = 10;
                collideCmd.collidePlayers = collideList;
                battleCmds.Add(collideCmd);

                for (int i = 0; i < collideList.Count; i++)
                {
                    if (i == 0)
                    {
                        ((GameObject)collideList[i]).GetComponent<PlayerController>().NeedCollide = false;
                    }
                    else
                    {
                        ((GameObject)collideList[i]).GetComponent<PlayerController>().NeedCollide = true;

                        Vector3 pos = ((GameObject)collideList[0]).transform.position;
                        Vector2Int tile = tileTool.GetTileBy3D(pos);
                        pos = tileTool.GetTileCenterPos(tile.x, tile.y);
                        Vector3 destPos = tileTool.GetTileCollidePos(tile.x, tile.y, i);

                        // The offset from tile center to collide spot is stretched by 1.2 and
                        // snapped to a tile, so a spot near the edge lands on the next tile. That
                        // tile becomes the hero's new TilePos.
                        Vector3 delta = destPos - pos;
                        Vector3 pos2 = pos + delta * 1.2f;
                        Vector2Int tile2 = tileTool.GetTileBy3D(pos2);

                        ((GameObject)collideList[i]).GetComponent<PlayerController>().CollideDest = tileTool.GetTileCenterPos(tile2.x, tile2.y);
                        ((GameObject)collideList[i]).GetComponent<PlayerController>().TilePos = tile2;
                    }
                }
            }
        }

        // After collisions a 1 s pause and a type 11 command call this method again, without
        // advancing the attacker, so the turn runs on the updated tiles.
        if (need2Collide)
        {
            battleCmds.Add(GenWaitCmd(1f));
            Command simRoundCmd = new Command();
            simRoundCmd.cmdType = 11;
            battleCmds.Add(simRoundCmd);
            return;
        }

        // Only the slot at simulateBattlePlayerIndex attacks this time; a dead or empty slot still
        // uses up its turn.
        for (int i = 0; i < players.Length; i++)
        {
            if (players[i] != null)
            {
                if (i != simulateBattlePlayerIndex)
                {
                    continue;
                }

                if (players[i].GetComponent<PlayerController>().IsDead())
                {
                    continue;
                }

                battlePlayers.Clear();
                for (int j = 0; j < players.Length; j++)
                {
                    if (j != i)
                    {
                        if (players[j] != null)
                        {
                            if (!players[j].GetComponent<PlayerController>().IsDead())
                            {
                                battlePlayers.Add(j);
                            }
                        }
                    }
                }

                // No living target left means the round is over; returning here skips advancing
                // the index.
                if (battlePlayers.Count == 0)
                {
                    EndRound();
                    return;
                }

                // Picks a random living target, then maps the list position back to a slot index.
                int selectIndex = UnityEngine.Random.Range(0, battlePlayers.Count);
                selectIndex = (int)(battlePlayers[selectIndex]);

                // Turn timeline: turn and highlight, 0.2 s, skill animation, 0.5 s, effect, flight
                // time for projectiles, hit animation, 0.3 s, damage, 0.5 s.
                Command attackCmd = new Command();
                attackCmd.cmdType = 6;
                attackCmd.player = players[i];
                attackCmd.attackplayer = players[selectIndex];
                battleCmds.Add(attackCmd);
                battleCmds.Add(GenWaitCmd(0.2f));

                Command spellCmd = new Command();
                spellCmd.cmdType = 5;
                spellCmd.player = players[i];
                battleCmds.Add(spellCmd);

                battleCmds.Add(GenWaitCmd(0.5f));


                Command skillCmd = new Command();
                skillCmd.cmdType = 4;
                skillCmd.player = players[i];
                skillCmd.attackplayer = players[selectIndex];

                EffectPlayer ep = effectPlayer.GetComponent<EffectPlayer>();
                skillCmd.effIndex = UnityEngine.Random.Range(0, ep.GetEffectCount());
                skillCmd.effIndex = 0;
                battleCmds.Add(skillCmd);

                // Projectile effects add their flight time, for example 7 units at 14 units/s adds
                // 0.5 s, so the hit waits for the impact.
                if (ep.IsProjEffect(skillCmd.effIndex))
                {
                    Vector3 sPos = skillCmd.player.transform.position;
                    Vector3 ePos = skillCmd.attackplayer.transform.position;
                    ePos -= sPos;
                    float flyTime = ePos.magnitude / flySpeed;
                    battleCmds.Add(GenWaitCmd(flyTime));
                }

                Command damageAnimCmd = new Command();
                damageAnimCmd.cmdType = 7;
                damageAnimCmd.player = players[i];
                damageAnimCmd.attackplayer = players[selectIndex];
                battleCmds.Add(damageAnimCmd);
                battleCmds.Add(GenWaitCmd(0.3f));

                Command damageCmd = new Command();
                damageCmd.cmdType = 8;
                damageCmd.player = players[i];
                damageCmd.attackplayer = players[selectIndex];
                battleCmds.Add(damageCmd);

                battleCmds.Add(GenWaitCmd(0.5f));

            }
        }
        simulateBattlePlayerIndex++;
    }

    public void BeginRound()
    {
        // Restarts the simulation: queue cleared, heroes put back on their start tiles, and phase,
        // round and attacker index reset.
        battleCmds.Clear();
        roundBegin = true;
        InitPlayers();

        simulateStage = 0;
        simulateRound = 0;
        simulateBattlePlayerIndex = 0;
    }

    void EndRound()
    {
        // Ends the simulation; slot 0 being dead shows the lose text, anything else the win text.
        roundBegin = false;

        if (players[0].GetComponent<PlayerController>().IsDead())
        {
            loseText.SetActive(true);
        }
        else
        {
            winText.SetActive(true);
        }
    }

    public void TestPlayerCollide()
    {
        // Builds a test collision from slots 0 to 2, so at least three heroes are needed; slot 0
        // stays and the other two bounce as in SimulateBattle, without TilePos updates.
        int length = 3;
        ArrayList cplayers = new ArrayList();

        for (int i = 0; i < length; i++)
        {
            cplayers.Add(players[i]);

            if (i == 0)
            {
                ((GameObject)cplayers[i]).GetComponent<PlayerController>().NeedCollide = false;
            }
            else
            {
                ((GameObject)cplayers[i]).GetComponent<PlayerController>().NeedCollide = true;

                Vector3 pos = ((GameObject)cplayers[0]).transform.position;
                Vector2Int tile = tileTool.GetTileBy3D(pos);
                pos = tileTool.GetTileCenterPos(tile.x, tile.y);
                Vector3 destPos = tileTool.GetTileCollidePos(tile.x, tile.y, i);

                Vector3 delta = destPos - pos;
                Vector3 pos2 = pos + delta * 1.2f;
                Vector2Int tile2 = tileTool.GetTileBy3D(pos2);

                ((GameObject)cplayers[i]).GetComponent<PlayerController>().CollideDest = tileTool.GetTileCenterPos(tile2.x, tile2.y);
            }
        }
        PlayerCollide(cplayers);
    }

    public void TestJumpZone()
    {
        // Test button: resets input, opens slot 0's range, plays the round banner and win effect,
        // and moves the camera to its prepare view.
        ControlOver();
        canJump = true;
        UpdateCanJumpTiles(0);

        ROUND_DATA data = new ROUND_DATA();
        StartRound(data);

        Camera2Prepare(false);

        if (testHoleEffect > 0)
        {
            testHoleEffect--;
        }

        effectPlayer.GetComponent<EffectPlayer>().PlayWinEffect();
    }

    public void TestChangeZoneWidth()
    {
        Camera2Fight(false);

        players[0].GetComponent<PlayerController>().SetHeadInfo("strength", 0, "+300");
        players[0].GetComponent<PlayerController>().SetDamage(-200, 500);

        // Cycles the zone width 2, 3, 4, 5 and back to 2 when it reaches 6. The effect at the end
        // reads slot 5, so six slots are needed.
        selectZoneWidth++;

        if (selectZoneWidth == 6)
        {
            selectZoneWidth = 2;
        }

        process.GetComponent<Animator>().SetTrigger("anim");

        GetComponent<SkillIconMgn>().MoveOneTile();

        if (testHoleEffect < 5)
        {
            testHoleEffect++;
        }

        effectPlayer.GetComponent<EffectPlayer>().PlaySoulBloodEffect(
            players[5].transform.position + new Vector3(0, 1f, 0), players[0].transform.position);
    }

    public void CalcCollideList()
    {
        // Rebuilt from TilePos on each call; dead heroes and empty slots are left out, so they
        // never count as collisions.
        tileDictionary.Clear();
        for (int i = 0; i < players.Length; i++)
        {
            if (players[i] == null)
            {
                continue;
            }
            if (players[i].GetComponent<PlayerController>().IsDead())
            {
                continue;
            }
            Vector2Int tile = players[i].GetComponent<PlayerController>().TilePos;
            int tileKey = tile.x * 100 + tile.y;
            if (!tileDictionary.ContainsKey(tileKey))
            {
                ArrayList list = new ArrayList();
                tileDictionary.Add(tileKey, list);
            }
            tileDictionary[tileKey].Add(players[i]);
        }
    }

    public void ProcessPlayerCollide()
    {
        // Plays a collision on each tile holding more than one living hero.
        CalcCollideList();
        foreach (int tileKey in tileDictionary.Keys)
        {
            ArrayList collideList = tileDictionary[tileKey];
            if (collideList.Count > 1)
            {
                PlayerCollide(collideList);
            }
        }
    }

    void CameraShake()
    {
        // Short camera shake: 0.5 s, strength 0.2, 10 vibrations, 90 degrees of randomness.
        camera.transform.DOShakePosition(0.5f, 0.2f, 10, 90f, false, true);
    }

    public void PlayerCollide(ArrayList collidePlays)
    {
        // All heroes rush to their own collide spots around the shared tile, take 0.8 s, then rush
        // back to the center. At 0.9 s the impact plays and heroes flagged NeedCollide bounce to
        // CollideDest while the rest go idle.
        float delay = 0.8f;
        // The tile comes from the first hero's TilePos, so every hero in the list must share it.
        Vector2Int tile = ((GameObject)collidePlays[0]).GetComponent<PlayerController>().TilePos;
        Vector3 curPos = tileTool.GetTileCenterPos(tile.x, tile.y);

        for (int i = 0; i < collidePlays.Count; i++)
        {
            Vector3 destPos = tileTool.GetTileCollidePos(tile.x, tile.y, i);
            Vector3 delta = curPos - destPos;
            ((GameObject)collidePlays[i]).GetComponent<PlayerController>().RushTo(destPos);
            ((GameObject)collidePlays[i]).GetComponent<PlayerController>().FastTurnTo(delta);
            ((GameObject)collidePlays[i]).GetComponent<PlayerController>().RunAnim();
        }

        StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
        {
            for (int i = 0; i < collidePlays.Count; i++)
            {
                ((GameObject)collidePlays[i]).GetComponent<PlayerController>().RushTo(curPos);
            }
        }, delay));

        //idle or beat
        StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
        {
            effectPlayer.GetComponent<EffectPlayer>().PlayCollideEffect(curPos + new Vector3(0, 0.5f, 0));
            CameraShake();
            for (int i = 0; i < collidePlays.Count; i++)
            {
                // The flag is cleared as it is used, so a later collision doesn't bounce the same
                // hero again without a new flag.
                if (((GameObject)collidePlays[i]).GetComponent<PlayerController>().NeedCollide)
                {
                    ((GameObject)collidePlays[i]).GetComponent<PlayerController>().NeedCollide = false;

                    Vector3 collideDest = ((GameObject)collidePlays[i]).GetComponent<PlayerController>().CollideDest;
                    Vector3 d = curPos - collideDest;
                    ((GameObject)collidePlays[i]).GetComponent<PlayerController>().FastTurnTo(d);
                    ((GameObject)collidePlays[i]).GetComponent<PlayerController>().CollideTo(collideDest);
                }
                else
                {
                    ((GameObject)collidePlays[i]).GetComponent<PlayerController>().IdleAnim();
                }
            }
        }, delay + 0.1f));
    }

    void UpdateRoundInfo(ROUND_DATA data)
    {
        // Writes the round number, plays the round banner, and puts the UI and camera into the
        // prepare (waiting) state.
        Transform uiRoot = GameObject.FindWithTag("UI").transform;

        Text roundContent = uiRoot.Find("game/roundInfo/text").GetComponent<Text>();
        roundContent.text = data.nRound.ToString();
        StartRound(data);

        SetFightState(false);
        Camera2Prepare(false);
    }

    void SetFightState(bool bFight)
    {
        // Exactly one of the two round labels stays on: battle when fighting, wait otherwise.
        Transform uiRoot = GameObject.FindWithTag("UI").transform;

        GameObject roundWait = uiRoot.Find("game/roundInfo/round_wait").gameObject;
        GameObject roundBattle = uiRoot.Find("game/roundInfo/round_battle").gameObject;

        roundWait.SetActive(false);
        roundBattle.SetActive(false);

        if (bFight)
        {
            roundBattle.SetActive(true);
        }
        else
        {
            roundWait.SetActive(true);
        }
    }

    public void Camera2Prepare(bool fast = false)
    {
        // A zero duration makes the tween jump at once. Prepare is the higher, steeper view
        // (height 7, pitch 65) and fight the lower one (height 5, pitch 35).
        float time = 1f;
        if (fast)
        {
            time = 0f;
        }
        camera.transform.DOMove(new Vector3(0.5f, 7, 3.7f), time);
        camera.transform.DORotate(new Vector3(65f, 180, 0f), time);
    }

    public void Camera2Fight(bool fast = false)
    {
        float time = 1f;
        if (fast)
        {
            time = 0f;
        }
        camera.transform.DOMove(new Vector3(0.5f, 5, 7f), time);
        camera.transform.DORotate(new Vector3(35f, 180, 0f), time);
    }

    void SetHoleEffect()
    {
    }

    void SetMasterDieEffect()
    {
        // The master's death is shown by turning on the camera's FxPro component.
        camera.GetComponent<FxPro>().enabled = true;
    }

    void StartRound(ROUND_DATA data)
    {
        Transform uiRoot = GameObject.FindWithTag("UI").transform;

        // Color and scale are reset first because the last run ended at double scale and zero
        // alpha.
        Text roundContent = uiRoot.Find("game/roundStart/text").GetComponent<Text>();
        roundContent.text = data.nRound.ToString();
        GameObject roundStart = uiRoot.Find("game/roundStart").gameObject;
        roundStart.SetActive(true);

        Graphic[] grapList = roundStart.GetComponentsInChildren<Graphic>();

        foreach (Graphic grap in grapList)
        {
            grap.color = Color.white;
        }

        roundStart.transform.localScale = Vector3.one;
        Vector3 scale = roundStart.transform.localScale;

        // Banner timing: three bounces to 1.2, 1.12 and 1.05 at 0.2 s each, a 1 s hold, then 0.5 s
        // growing to 2x while every graphic fades; 2.1 s in all, after which the banner is hidden.
        Sequence s = DOTween.Sequence();
        s.Append(roundStart.transform.DOScale(scale * 1.2f, 0.1f));
        s.Append(roundStart.transform.DOScale(scale * 1f, 0.1f));
        s.Append(roundStart.transform.DOScale(scale * 1.12f, 0.1f));
        s.Append(roundStart.transform.DOScale(scale * 1f, 0.1f));
        s.Append(roundStart.transform.DOScale(scale * 1.05f, 0.1f));
        s.Append(roundStart.transform.DOScale(scale * 1f, 0.1f));
        s.AppendInterval(1f);
        s.Append(roundStart.transform.DOScale(scale * 2f, 0.5f));

        foreach (Graphic grap in grapList)
        {
            s.Join(grap.DOColor(new Color(1f, 1f, 1f, 0f), 0.5f));
        }

        s.OnComplete(() =>
        {
            roundStart.SetActive(false);
        });
    }

    public void ShowReqResult(bool show)
    {
        Transform uiRoot = GameObject.FindWithTag("UI").transform;
        Transform resultInfo = uiRoot.Find("reqResult");
        resultInfo.gameObject.SetActive(show);
    }

    public void ReqResult()
    {
        // Hides the prompt and asks the server for awards; the flag makes the reply open the
        // screen without the 5 s delay.
        reqResult = true;
        ShowReqResult(false);
        MLFramework.Game.CG_HERO_AWARD_DATA_REQ_P();
    }

    public void BackToLobby()
    {
        // Leaves the room on the lobby side before loading the lobby scene.
        MainLogic.MLFramework.Lobby.ReqLeaveRoom();
        SceneLoader.LoadScene("LobbyScene");
    }

    void UpdateResultInfo(USER_AWARD_DATA data)
    {
        // Rank 1 is the win: it plays the win effect, shows the victory image and share button,
        // and picks the win settlement sound.
        if (data.cRanking == 1)
        {
            effectPlayer.GetComponent<EffectPlayer>().PlayWinEffect();
        }
        USER_AWARD_DATA mData = data;
        Transform uiRoot = GameObject.FindWithTag("UI").transform;
        Transform resultInfo = uiRoot.Find("result");

        Image victoryImg = resultInfo.Find("victory").GetComponent<Image>();
        Image failureImg = resultInfo.Find("failure").GetComponent<Image>();
        Image expImg = resultInfo.Find("expback/expfront").GetComponent<Image>();

        Text levelTxt = resultInfo.Find("level").GetComponent<Text>();
        Text expRateTxt = resultInfo.Find("expback/Text_exp").GetComponent<Text>();
        Text expAddTxt = resultInfo.Find("expcircle/Text_exp").GetComponent<Text>();
        Text goldAddTxt = resultInfo.Find("goldcircie/Text_gold").GetComponent<Text>();

        CanvasGroup rankObj = resultInfo.Find("info/rank").GetComponent<CanvasGroup>();
        CanvasGroup killObj = resultInfo.Find("info/kill").GetComponent<CanvasGroup>();
        CanvasGroup damageObj = resultInfo.Find("info/damage").GetComponent<CanvasGroup>();
        CanvasGroup totalObj = resultInfo.Find("info/reward").GetComponent<CanvasGroup>();

        // Info rows start hidden and their numbers at "0"; the sequence below fades them in one by
        // one.
        rankObj.alpha = 0;
        killObj.alpha = 0;
        damageObj.alpha = 0;
        totalObj.alpha = 0;

        Text rankTxt = resultInfo.Find("info/rank/Text_rank").GetComponent<Text>();
        Text rankMedalTxt = resultInfo.Find("info/rank/Text_medal").GetComponent<Text>();
        Text killTxt = resultInfo.Find("info/kill/Text_count").GetComponent<Text>();
        Text killMedalTxt = resultInfo.Find("info/kill/Text_medal").GetComponent<Text>();
        Text damageTxt = resultInfo.Find("info/damage/Text_damage").GetComponent<Text>();
        Text damageMedalTxt = resultInfo.Find("info/damage/Text_medal").GetComponent<Text>();
        Text totalMedalTxt = resultInfo.Find("info/reward/Text_reward").GetComponent<Text>();

        Button shareBtn = resultInfo.Find("btnVictory").GetComponent<Button>();
        Button cancelBtn = resultInfo.Find("btnFailure").GetComponent<Button>();

        #region UI表现

        //exp
        expImg.fillAmount = (float)data.nCurExp / (float)data.nExpLimit;

        // The bar starts at cur/limit and fills to (cur+gain)/limit over 0.5 s: 300/1000 with +200
        // goes from 0.3 to 0.5. Image fill amounts are clamped to 0..1.
        levelTxt.text = data.nLevel.ToString();
        expRateTxt.text = data.nCurExp + "/" + data.nExpLimit;

        expAddTxt.text = "+" + data.nExperience;

        goldAddTxt.text = "+" + data.nGold;

        rankTxt.text = "0";
        rankMedalTxt.text = "0";
        killTxt.text = "0";
        killMedalTxt.text = "0";
        damageTxt.text = "0";
        damageMedalTxt.text = "0";
        totalMedalTxt.text = "0";

        expImg.DOFillAmount((float)(data.nCurExp + data.nExperience) / (float)data.nExpLimit, 0.5f);

        Sequence s = DOTween.Sequence();

        // Each row fades in over 0.3 s, then types its values in over 0.2 s. Rows start 0.45 s
        // apart, and vMedalList must hold at least three entries.
        Tween t1 = rankObj.DOFade(1f, 0.3f).OnComplete(() => {
            rankTxt.DOText(data.cRanking.ToString(), 0.2f);
            rankMedalTxt.DOText(data.vMedalList[0].ToString(), 0.2f);
        });
        Tween t2 = killObj.DOFade(1f, 0.3f).OnComplete(() => {
            killTxt.DOText(data.cKillNum.ToString(), 0.2f);
            killMedalTxt.DOText(data.vMedalList[1].ToString(), 0.2f);
        });
        Tween t3 = damageObj.DOFade(1f, 0.3f).OnComplete(() => {
            damageTxt.DOText(data.nTotalDamage.ToString(), 0.2f);
            damageMedalTxt.DOText(data.vMedalList[2].ToString(), 0.2f);
        });
        Tween t4 = totalObj.DOFade(1f, 0.3f).OnComplete(() => {
            // The reward row shows the sum of the three medal counts.
            totalMedalTxt.DOText((data.vMedalList[0] + data.vMedalList[1] + data.vMedalList[2]).ToString(), 0.2f);
        });

        s.Append(t1);
        s.AppendInterval(0.15f);
        s.Append(t2);
        s.AppendInterval(0.15f);
        s.Append(t3);
        s.AppendInterval(0.15f);
        s.Append(t4);



        //win or lose
        shareBtn.gameObject.SetActive(data.cRanking == 1);
        // Exactly one button and one image show, chosen by whether the rank is 1.
        cancelBtn.gameObject.SetActive(data.cRanking != 1);
        victoryImg.gameObject.SetActive(data.cRanking == 1);
        failureImg.gameObject.SetActive(data.cRanking != 1);

        EffectAudio.PlaySettlAudio((data.cRanking == 1));

        // Both buttons tell the server an ad is being watched and play a rewarded video; finishing
        // it reports the reward, and closing it returns to the lobby.
        shareBtn.onClick.AddListener(() =>
        {
            MainLogic.MLFramework.Game.CG_USER_VIEWADS_REQ_P();
            UpArpuCallbackListener listener = new UpArpuCallbackListener();
            listener.OnReward += OnReward;
            listener.OnRewardedVideoAdPlayClosed += OnRewardedVideoAdPlayClosed;
            AdsTools.Instance.PlayVideo(listener);
        });
        cancelBtn.onClick.AddListener(() =>
        {
            MainLogic.MLFramework.Game.CG_USER_VIEWADS_REQ_P();
            UpArpuCallbackListener listener = new UpArpuCallbackListener();
            listener.OnReward += OnReward;
            listener.OnRewardedVideoAdPlayClosed += OnRewardedVideoAdPlayClosed;
            AdsTools.Instance.PlayVideo(listener);
        });
        #endregion
        resultInfo.gameObject.SetActive(true);
    }

    protected void OnReward()
    {
        MainLogic.MLFramework.Game.CG_USER_VIEWADS_FINISH_REQ_P();
    }

    /// <summary>
    /// Invoke looks the method up by name, so the string must match BackToLobby exactly; the 1 s
    /// wait lets the ad close first.
    /// </summary>
    protected void OnRewardedVideoAdPlayClosed()
    {
        Invoke("BackToLobby", 1);
    }

    //game main region end
    void ListenEvent()
    {
        // Server game events go to the handlers below by name; the three lobby events are removed
        // by hand in OnDestroy.
        ListenEvent("GC_MAHJ_STARTTIMER_P", GC_MAHJ_STARTTIMER_P);
        ListenEvent("GC_SCENE_READY_STAGE_DATA_P", GC_SCENE_READY_STAGE_DATA_P);
        ListenEvent("GC_ROUND_DATA_P", GC_ROUND_DATA_P);
        ListenEvent("GC_CAN_MOVE_DATA_P", GC_CAN_MOVE_DATA_P);
        ListenEvent("GC_MOVE_DATA_P", GC_MOVE_DATA_P);
        ListenEvent("GC_CASTING_SKILLS_P", GC_CASTING_SKILLS_P);
        ListenEvent("GC_EXEC_BUFFER_P", GC_EXEC_BUFFER_P);
        ListenEvent("GC_CREATE_FIGHTSPRITE_P", GC_CREATE_FIGHTSPRITE_P);

        ListenEvent("GC_HERO_HP_UP_LIMIT_CHANGE_P", GC_HERO_HP_UP_LIMIT_CHANGE_P);
        ListenEvent("GC_HERO_HP_CHANGE_P", GC_HERO_HP_CHANGE_P);
        ListenEvent("GC_HERO_STRENGTH_CHANGE_P", GC_HERO_STRENGTH_CHANGE_P);
        ListenEvent("GC_HERO_SPEED_CHANGE_P", GC_HERO_SPEED_CHANGE_P);
        ListenEvent("GC_HERO_MOVE_RANGE_CHANGE_P", GC_HERO_MOVE_RANGE_CHANGE_P);
        ListenEvent("GC_HERO_DAMAGERATE_CHANGE_P", GC_HERO_DAMAGERATE_CHANGE_P);
        ListenEvent("GC_HERO_DAMAGEDRATE_CHANGE_P", GC_HERO_DAMAGEDRATE_CHANGE_P);
        ListenEvent("GC_HERO_DAMAGEREDUCE_CHANGE_P", GC_HERO_DAMAGEREDUCE_CHANGE_P);
        ListenEvent("GC_HERO_DAMAGEREBOUND_CHANGE_P", GC_HERO_DAMAGEREBOUND_CHANGE_P);
        ListenEvent("GC_HERO_CONJURE_CHANGE_P", GC_HERO_CONJURE_CHANGE_P);
        ListenEvent("GC_HERO_CRITRATE_CHANGE_P", GC_HERO_CRITRATE_CHANGE_P);
        ListenEvent("GC_HERO_DODGERATE_CHANGE_P", GC_HERO_DODGERATE_CHANGE_P);
        ListenEvent("GC_HERO_SUCKBLOOD_CHANGE_P", GC_HERO_SUCKBLOOD_CHANGE_P);
        ListenEvent("GC_HERO_STATE_CHANGE_P", GC_HERO_STATE_CHANGE_P);
        ListenEvent("GC_HERO_BACKWARD_P", GC_HERO_BACKWARD_P);
        ListenEvent("GC_AOE_COMMON_P", GC_AOE_COMMON_P);
        ListenEvent("GC_AOE_RANDOM_P", GC_AOE_RANDOM_P);
        ListenEvent("GC_ADD_BUFFER_P", GC_ADD_BUFFER_P);
        ListenEvent("GC_DEL_BUFFER_P", GC_DEL_BUFFER_P);
        ListenEvent("GC_ADD_ELEMENT_P", GC_ADD_ELEMENT_P);
        ListenEvent("GC_HERO_SUCKBLOOD_P", GC_HERO_SUCKBLOOD_P);
        ListenEvent("GC_HERO_REBOUND_DAMAGE_P", GC_HERO_REBOUND_DAMAGE_P);
        ListenEvent("GC_HERO_ROUND_RANK_DATA_P", GC_HERO_ROUND_RANK_DATA_P);
        ListenEvent("GC_HERO_AWARD_DATA_P", GC_HERO_AWARD_DATA_P);
        ListenEvent("GC_USER_MOVE_ATTACK_DATA_P", GC_USER_MOVE_ATTACK_DATA_P);
        ListenEvent("GC_USER_KILL_BRO_P", GC_USER_KILL_BRO_P);
        ListenEvent("GC_USER_RECONNECT_STAGE_P", GC_USER_RECONNECT_STAGE_P);
        ListenEvent("GC_USER_RECONNECT_FIRESKILL_P", GC_USER_RECONNECT_FIRESKILL_P);
        ListenEvent("GC_USER_BLACKHOLE_P", GC_USER_BLACKHOLE_P);
        ListenEvent("GC_USER_FIRESKILL_END_P", GC_USER_FIRESKILL_END_P);

        MainLogic.MLFramework.Lobby.ListenEvent("CC_LOBBY_CONNECTION_ERROR", OnConnectServerFailed);
        MainLogic.MLFramework.Lobby.ListenEvent("MC_MATCH_GAME_OVER_P", OnGameServerClosed);
        MainLogic.MLFramework.Lobby.ListenEvent("MC_USER_ROOM_DATA_P", MC_USER_ROOM_DATA_P);

        // Gesture events from the input layer feed the drag-to-jump controls.
        ListenEvent("BeginDrag", BeginDrag);
        ListenEvent("Drag", Drag);
        ListenEvent("EndDrag", EndDrag);
    }

    void MC_USER_ROOM_DATA_P(object data)
    {
        // The payload is a bool: false means the room data isn't from a network reconnect and the
        // player returns to the lobby; true marks the next round data as a reconnect restore.
        bool isNetReconnect = (bool)data;
		if (!isNetReconnect)
		{
            BackToLobby();
		}
        else
        {
            MainLogic.MLFramework.Lobby.Need2Battle = true;
        }
    }

	void HideProcess()
    {
        // Hides the turn timer bar and empties its fill.
        processBack.SetActive(false);
        process.GetComponent<Image>().fillAmount = 0;
    }

    public void SetBattleGuideUI()
    {
        // Guide layout: round info, timer, buttons and hero list are hidden.
        Transform uiRoot = GameObject.FindWithTag("UI").transform;
        uiRoot.Find("game/roundInfo").gameObject.SetActive(false);
        uiRoot.Find("game/process").gameObject.SetActive(false);
        uiRoot.Find("game/btns").gameObject.SetActive(false);
        uiRoot.Find("game/hero").gameObject.SetActive(false);
    }

    void GC_MAHJ_STARTTIMER_P(object obj)
    {
        // The timer bar fills to full, drains to empty over timerSec seconds, then hides.
        STARTTIMER data = (STARTTIMER)obj;
        processBack.SetActive(true);
        process.GetComponent<Image>().fillAmount = 1;

        process.GetComponent<Image>().DOFillAmount(0, data.timerSec).OnComplete(() =>
        {
            processBack.SetActive(false);
        });
    }

    void GC_SCENE_READY_STAGE_DATA_P(object obj)
    {
        SCENE_READY_STAGE_DATA data = (SCENE_READY_STAGE_DATA)obj;

        // Places heroes by user ID at their stage tiles; unknown IDs are skipped. TilePos isn't
        // set here; round data sets it.
        foreach (var pair in data.heroPosList)
        {
            GameObject player = GetPlayerByUserID(pair.Key);
            if (player != null)
            {
                player.transform.position = tileTool.GetTileCenterPos(pair.Value.X, pair.Value.Y);
            }
        }

        // Scene ID 0 shows the home button.
        if (data.nSceneID == 0)
        {
            Transform uiRoot = GameObject.FindWithTag("UI").transform;
            uiRoot.Find("game/btns/btn_home").gameObject.SetActive(true);
        }
    }

    void GC_ROUND_DATA_P(object obj)
    {
        // On reconnect every hero is first marked dead and the master assumed dead. Heroes found
        // in the round data are then set back from their HP, so the marks stay only for heroes
        // missing from the list.
        if (IsReConn())
        {
            masterDead = true;
            List<PlayerInfo> playerInfos = MainLogic.MLFramework.Lobby.RoomInfo.playerList;
            for (int i = 0; i < playerInfos.Count; i++)
            {
                PlayerInfo playerInfo = MainLogic.MLFramework.Lobby.RoomInfo.GetPlayerByUserID(playerInfos[i].id);
                HeroAttribute attr = playerInfo.HeroAttribute;
                attr.Died = true;
            }
        }

        // The hero list is told that user 0 is about to act before the round data is applied.
        HeroList.Instance.OnHeroWillAction(0);

        ROUND_DATA data = (ROUND_DATA)obj;
        UpdateRoundInfo(data);
        GetComponent<SkillIconMgn>().SetSkillIcons(data, IsReConn());
        foreach (USER_GAME_DATA playerData in data.heroList)
        {
            GameObject player = GetPlayerByUserID(playerData.nUserID);

            if (player != null)
            {
                player.GetComponent<PlayerController>().TilePos = new Vector2Int(playerData.stPos.X, playerData.stPos.Y);

                // Heroes snap to their tiles only in round 1 or on reconnect; in later rounds only
                // TilePos changes, since the jump was animated from move data.
                if (data.nRound == 1 || IsReConn())
                {
                    player.transform.position = tileTool.GetTileCenterPos(playerData.stPos.X, playerData.stPos.Y);
                    if(IsReConn())
                    {
                        // Reconnect rebuilds status from scratch: buffs cleared, vertigo shown
                        // again as buffer 999, invisibility as a hidden hero; finding the master
                        // here clears masterDead.
                        player.GetComponent<PlayerController>().RemoveAllBuff();
                        if (playerData.nUserID == master.id)
                        {
                            masterDead = false;
                        }
                        if (playerData.eHeroStatusType == EHeroStatusType.EHeroStatusType_Vertigo)
                        {
                            ADD_BUFFER addBuffer = new ADD_BUFFER();
                            addBuffer.userID = playerData.nUserID;
                            addBuffer.bufferID = 999;
                            addBuffer.nNum = 0;
                            GC_ADD_BUFFER_P(addBuffer);
                        }
                        if (playerData.eHeroStatusType == EHeroStatusType.EHeroStatusType_Invisible)
                        {
                            player.GetComponent<PlayerController>().SetHide(true);
                        }
                    }
                }

                player.GetComponent<PlayerController>().SetHP(playerData.nCurHp);
                player.GetComponent<PlayerController>().SetMaxHP(playerData.nHpUpLimit);

                // On reconnect each buff is replayed through the add handler with its count;
                // otherwise the hero syncs its buff effects straight from the list.
                if (IsReConn())
                {
                    foreach (KeyValuePair<int, int> buff in playerData.bufList)
                    {
                        ADD_BUFFER addBuffer = new ADD_BUFFER();
                        addBuffer.userID = playerData.nUserID;
                        addBuffer.bufferID = buff.Key;
                        addBuffer.nNum = buff.Value;
                        GC_ADD_BUFFER_P(addBuffer);
                    }
                }
                else
                {
                    player.GetComponent<PlayerController>().UpdateBufferEffectByBuffList(playerData.bufList);
                }

                player.GetComponent<PlayerController>().AddElemIcon((int)playerData.eEType, playerData.elementNum);

                PlayerInfo playerInfo = MainLogic.MLFramework.Lobby.RoomInfo.GetPlayerByUserID(playerData.nUserID);
                HeroAttribute attr = playerInfo.HeroAttribute;
                attr.Speed = playerData.nSpeed;
                attr.Strength = playerData.nStrength;
                // The shared hero attribute is refreshed for the hero list: speed, strength, death
                // from HP at or below 0, and the acted flag cleared.
                attr.Died = playerData.nCurHp <= 0;
                attr.Done = false;
            }
        }

        if(IsReConn())
        {
            List<PlayerInfo> playerInfos = MainLogic.MLFramework.Lobby.RoomInfo.playerList;
            for (int i = 0; i < playerInfos.Count; i++)
            {
                PlayerInfo playerInfo = MainLogic.MLFramework.Lobby.RoomInfo.GetPlayerByUserID(playerInfos[i].id);
                HeroAttribute attr = playerInfo.HeroAttribute;
                // Heroes still marked dead after the restore are shown again with SetHide(false).
                if(attr.Died)
                {
                    GameObject hero = GetPlayerByUserID(playerInfos[i].id);
                    if(hero)
                    {
                        hero.GetComponent<PlayerController>().SetHide(false);
                    }
                }
            }
        }

        HeroList.Instance.LoadPlayersInfo(MainLogic.MLFramework.Lobby.RoomInfo.playerList);

        if (IsReConn())
        {
            // Reconnect during rounds 11 to 16 restarts the hole effect at stage round-11; for
            // example round 13 gives stage 2.
            if (data.nRound >= 11 && data.nRound - 11 < 6)
            {
                holeAura.SetActive(true);
                effectPlayer.GetComponent<EffectPlayer>().PlayHoleEffect(data.nRound - 11);
            }

            // If the master wasn't found among living heroes, the death effect and result prompt
            // are shown at once.
            if (masterDead)
            {
                SetMasterDieEffect();
                ShowReqResult(true);
            }

            // Zone effects are rebuilt in full from the round's sprite list, through the same
            // handler as live creation.
            RemoveAllSceneCmd();
            foreach(SPRITE_DATA spData in data.spriteList)
            {
                CREATE_FIGHTSPRITE createCmd = new CREATE_FIGHTSPRITE();
                createCmd.nSpriteID = spData.nID;
                createCmd.nBufID = spData.nBufID;
                createCmd.stPos = spData.stPos;
                GC_CREATE_FIGHTSPRITE_P(createCmd);
            }
        }
        else
        {
            // Normal rounds drop sprites that have gone; from round 2 on the skill icons refresh,
            // round 11 starts the hole and rounds 12 to 16 change its stage.
            UpdateSceneCmdByList(data.spriteList);

            if (data.nRound > 1)
            {
                GetComponent<SkillIconMgn>().UpdateSkillIcons(data.RandomSkillList);

                if (data.nRound > 10)
                {
                    if (data.nRound == 11)
                    {
                        holeAura.SetActive(true);
                        effectPlayer.GetComponent<EffectPlayer>().PlayHoleEffect(0);
                    }

                    else if (data.nRound - 11 < 6)
                    {
                        effectPlayer.GetComponent<EffectPlayer>().ChangeHoleEffect(data.nRound - 11);
                    }
                    SetHoleEffect();
                }
            }
        }

        // Both reconnect sources are cleared, so only this first round data after a reconnect
        // takes the restore path.
        MainLogic.MLFramework.Lobby.Need2Battle = false;
		reConn = false;
    }

    public void GC_CAN_MOVE_DATA_P(object obj)
    {
        CAN_MOVE_DATA data = (CAN_MOVE_DATA)obj;
        // The move grant shows the master's range, allows jump picks and lowers the wall; nothing
        // changes if the master's hero is missing.
        GameObject master = GetMaster();

        if (master)
        {
            UpdateCanJumpTilesByPlayer(master);
            canJump = true;
            phyWall.SetActive(false);

            // Outside practice the phone vibrates unless the setting_shake setting is 0; the
            // setting is on when it has never been saved.
            if (this.master.isPractiseDone)
            {
                if (PlayerPrefs.GetInt("setting_shake", 1) > 0)
                    Handheld.Vibrate();
            }
        }
    }

    public void GC_MOVE_DATA_P(object obj)
    {
        // The server's move results end local choosing: the camera turns to the fight view and
        // every listed hero jumps to its new tile with its collide flag cleared.
        Camera2Fight();
        SetFightState(true);
        MOVE_DATA data = (MOVE_DATA)obj;
        ControlOver();

        foreach (var playerMove in data.mMovePosList)
        {
            GameObject player = GetPlayerByUserID(playerMove.Key);
            if (player != null)
            {
                player.GetComponent<PlayerController>().TilePos = new Vector2Int(playerMove.Value.X, playerMove.Value.Y);
                player.GetComponent<PlayerController>().JumpTo(tileTool.GetTileCenterPos(playerMove.Value.X, playerMove.Value.Y));
                player.GetComponent<PlayerController>().NeedCollide = false;
            }
        }

        // Heroes in the bump list are flagged to bounce to their given tiles. The collision runs 1
        // s later, after the jumps land, grouping heroes by their new TilePos.
        if (data.mBumpMovePosList.Count > 0)
        {
            foreach (var playerMove in data.mBumpMovePosList)
            {
                GameObject player = GetPlayerByUserID(playerMove.Key);
                if (player != null)
                {
                    player.GetComponent<PlayerController>().NeedCollide = true;
                    player.GetComponent<PlayerController>().CollideDest = tileTool.GetTileCenterPos(playerMove.Value.X, playerMove.Value.Y);
                }
            }

            StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
            {
                ProcessPlayerCollide();
            }, 1f));
        }
    }

    public void GC_CASTING_SKILLS_P(object obj)
    {
        EXEC_SKILL data = (EXEC_SKILL)obj;
        GameObject player = GetPlayerByUserID(data.nID);

        if (player)
        {
            // The caster turns to the target tile and is highlighted at once; its skill animation
            // starts 0.2 s later.
            player.GetComponent<PlayerController>().TurnTo(tileTool.GetTileCenterPos(data.stPos.X, data.stPos.Y));
            player.GetComponent<PlayerController>().SetHighLighter(true, false);

            StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
            {
                player.GetComponent<PlayerController>().SkillAnim();
            }, 0.2f));

            if (data.bSuccess)
            {
                // A successful cast becomes the current source for the following HP events, and
                // its skill icon is removed from the caster's tile.
                curSkillID = data.nSkillID;
                curBuffID = -1;
                GetComponent<SkillIconMgn>().RemoveSkillIDByTile(player.GetComponent<PlayerController>().TilePos, data.nSkillID);
                // The hit delay is rebuilt per cast: 0.7 s plus flight time plus the effect's own
                // delay; for example a 7 unit projectile with 0.3 s effect delay gives 1.5 s.
                skillDelayTime = 0.7f;

                EffectPlayer ep = effectPlayer.GetComponent<EffectPlayer>();
                int effIndex = ep.GetIndexBySkillID(data.nSkillID);

                if (effIndex != -1)
                {
                    // Effects whose count is -1 are skipped here; buffs and fight sprites play
                    // those single-point effects.
                    if (ep.GetEffectCountByIndex(effIndex) != -1)
                    {
                        Vector3 startPos = player.transform.position;
                        Vector3 endPos = tileTool.GetTileCenterPos(data.stPos.X, data.stPos.Y);
                        curSkillStartPos = startPos;

                        // Tile (-1,-1) means no target tile: the effect ends on the caster, and
                        // the caster's tile is written into the data.
                        if (data.stPos.X == -1 && data.stPos.Y == -1)
                        {
                            Vector2Int tmp = tileTool.GetTileBy3D(player.transform.position);
                            data.stPos.X = tmp.x;
                            data.stPos.Y = tmp.y;
                            endPos = player.transform.position;
                        }

                        Spell spell = SpellConfigReader.Instance.GetSpellByID(data.nSkillID);

                        if (spell != null)
                        {
                            // For scopes 2 and 4 the tile is the zone's lower-left, so the end
                            // point moves to the zone center.
                            if (spell.scope == 2 ||
                                spell.scope == 4)
                            {
                                endPos = tileTool.GetTileLeftCenterByLeftDown(new Vector2Int(data.stPos.X, data.stPos.Y), spell.scope);
                            }
                        }

                        if (ep.IsProjEffect(effIndex))
                        {
                            Vector3 detPos = endPos - startPos;
                            float time = detPos.magnitude / flySpeed;
                            skillDelayTime += time;
                        }

                        skillDelayTime += ep.GetEffectDelay(effIndex);

                        // A prepare effect, if the cast effect has one, plays on the caster 0.2 s
                        // plus its own delay after the cast.
                        int prepareEffectIndex = ep.GetIndexByPrepareID(effIndex);
                        if (prepareEffectIndex != -1)
                        {
                            StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
                            {
                                ep.PlayEffect(prepareEffectIndex, startPos, startPos);
                            }, 0.2f + ep.GetEffectDelay(prepareEffectIndex)));
                        }

                        // The main effect starts at 0.7 s, the base of skillDelayTime, so hit
                        // visuals timed from it come after it.
                        StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
                        {
                            if (ep.IsMultiEffect(effIndex))
                            {
                                ep.PlayMultiEffect(effIndex, startPos, endPos);
                            }
                            else
                            {
                                ep.PlayEffect(effIndex, startPos, endPos);
                            }
                        }, 0.7f));


                    }
                }
            }
            else
            {
                // A failed cast leaves the current source unchanged and shows a cast-failed label
                // on the caster after 0.7 s.
                StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
                {
                    player.GetComponent<PlayerController>().SetHeadInfo("castfailed");
                }, 0.7f));
            }
        }
    }

    void GC_EXEC_BUFFER_P(object obj)
    {
        EXEC_BUFFER data = (EXEC_BUFFER)obj;
        GameObject player = GetPlayerByUserID(data.nID);
        if (player)
        {
            // A buff becomes the current source so that following HP changes use its hit effect;
            // skillDelayTime is left as it is.
            curSkillID = -1;
            curBuffID = data.nBufID;

            StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
            {
                EffectPlayer ep = effectPlayer.GetComponent<EffectPlayer>();
                int buffIndex = ep.GetIndexByBuffID(data.nBufID);
                if (buffIndex != -1)
                {
                    // Only single-point buff effects (count -1) play here, on the buff holder 0.1
                    // s later.
                    if (ep.GetEffectCountByIndex(buffIndex) == -1)
                    {
                        Vector3 startPos = player.transform.position;
                        Vector3 endPos = player.transform.position;
                        ep.PlayEffect(buffIndex, startPos, endPos);
                    }
                }
            }, 0.1f));
        }
        else
        {
            curSkillID = -1;
            curBuffID = data.nBufID;
        }
    }

    private void GC_CREATE_FIGHTSPRITE_P(object obj)
    {
        CREATE_FIGHTSPRITE data = (CREATE_FIGHTSPRITE)obj;
        EffectPlayer ep = effectPlayer.GetComponent<EffectPlayer>();
        int buffIndex = ep.GetIndexByBuffID(data.nBufID);

        // Sprites whose buff has no effect index aren't tracked. Dictionary.Add throws if a sprite
        // ID is already present.
        if (buffIndex != -1)
        {
            SceneCommand cmd = new SceneCommand();
            cmd.effectPlayer = effectPlayer;
            // Buff 2001 is placed at the center of a 4-wide area from its lower-left tile; other
            // sprites sit on their tile's center.
            if (data.nBufID == 2001)
            {
                cmd.position = tileTool.GetTileLeftCenterByLeftDown(new Vector2Int(data.stPos.X, data.stPos.Y), 4);
            }
            else
            {
                cmd.position = tileTool.GetTileCenterPos(data.stPos.X, data.stPos.Y);
            }
            cmd.EffectID = buffIndex;
            sceneCommnads.Add(data.nSpriteID, cmd);
        }
    }

    void GC_HERO_HP_UP_LIMIT_CHANGE_P(object obj)
    {
        HERO_HP_UP_LIMIT_CHANGE data = (HERO_HP_UP_LIMIT_CHANGE)obj;
        GameObject player = GetPlayerByUserID(data.userID);

        if (player)
        {
            // HP bars update 0.2 s after the hit delay, while the label shows at once: value 50
            // gives "+50" with type 0, -30 gives "-30" with type 1, and 0 gives "0" with type 1.
            StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
            {
                player.GetComponent<PlayerController>().SetMaxHP(data.hpUpLimit);
                player.GetComponent<PlayerController>().SetHP(data.curHp);
            }, skillDelayTime + 0.2f));

            string msg = "";
            int msgType = 1;

            if (data.value > 0)
            {
                msg += "+";
                msgType = 0;
            }

            msg += data.value;

            if (data.bShow)
            {
                player.GetComponent<PlayerController>().SetHeadInfo("maxhp", msgType, msg);
            }
        }
    }

    public void GC_HERO_HP_CHANGE_P(object obj)
    {
        HERO_HP_CHANGE data = (HERO_HP_CHANGE)obj;
        GameObject player = GetPlayerByUserID(data.userID);

        if (player)
        {

            // A dodge shows only a miss label at hit time; HP isn't touched.
            if (data.bDodge)
            {
                StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
                {
                    player.GetComponent<PlayerController>().SetHeadInfo("miss");
                }, skillDelayTime));
            }
            else
            {
                int curID = -1;
                int effIndex = -1;
                EffectPlayer ep = effectPlayer.GetComponent<EffectPlayer>();

                // The hit effect comes from the current source, and a buff wins if both are set;
                // -1 anywhere in the chain means no effect plays.
                if (curSkillID != -1)
                {
                    curID = ep.GetIndexBySkillID(curSkillID);
                }
                if (curBuffID != -1)
                {
                    curID = ep.GetIndexByBuffID(curBuffID);
                }
                if (curID != -1)
                {
                    effIndex = ep.GetIndexByDamageID(curID);
                }


                bool bMaster = false;
                if (data.userID == master.id)
                {
                    bMaster = true;
                }

                // Damage plays the hit animation at hit time and the number 0.3 s later, as a
                // critical label when bDeadliness is set. Hits on the master also shake the
                // camera.
                if (data.value < 0)
                {
                    StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
                    {
                        player.GetComponent<PlayerController>().DamageAnim();
                    }, skillDelayTime));

                    StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
                    {
                        if (data.bDeadliness)
                        {
                            player.GetComponent<PlayerController>().SetHeadInfo("criticalstrike", 1, data.value.ToString());
                            player.GetComponent<PlayerController>().SetDamageHP(data.value, data.curHp);
                        }
                        else
                        {
                            player.GetComponent<PlayerController>().SetDamage(data.value, data.curHp);
                        }

                        if (bMaster)
                        {
                            CameraShake();
                        }

                        if (effIndex != -1)
                        {
                            Vector3 pos = player.transform.position;
                            ep.PlayEffect(effIndex, pos, pos);
                        }
                    }, skillDelayTime + 0.3f));
                }
                else
                {
                    // Healing or zero change waits the hit delay plus the source's prepare effect
                    // delay, so it lands after the prepare effect.
                    float prepareDelay = 0f;
                    if (curID != -1)
                    {
                        int prepareID = ep.GetIndexByPrepareID(curID);
                        if (prepareID != -1)
                        {
                            prepareDelay = ep.GetEffectDelay(prepareID);
                        }
                    }
                    StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
                    {
                        player.GetComponent<PlayerController>().SetDamage(data.value, data.curHp);
                        if (effIndex != -1)
                        {
                            Vector3 pos = player.transform.position;
                            ep.PlayEffect(effIndex, pos, pos);
                        }
                    }, skillDelayTime + prepareDelay));
                }
            }
        }
    }

    void GC_HERO_STRENGTH_CHANGE_P(object obj)
    {
        HERO_STRENGTH_CHANGE data = (HERO_STRENGTH_CHANGE)obj;
        GameObject player = GetPlayerByUserID(data.userID);

        if (player)
        {
            string msg = "";
            // Here positive values get type 1 and the rest type 0, the opposite mapping to the HP
            // limit and speed handlers; the hero list is updated even when the hero is missing.
            int msgType = 0;
            if (data.value > 0)
            {
                msg += "+";
                msgType = 1;
            }

            msg += data.value;

            if (data.bShow)
            {
                player.GetComponent<PlayerController>().SetHeadInfo("strength", msgType, msg);
            }
        }

        HeroList.Instance.OnHeroStrengthChanged(data.userID, data.nStrength);
    }

    void GC_HERO_SPEED_CHANGE_P(object obj)
    {
        HERO_SPEED_CHANGE data = (HERO_SPEED_CHANGE)obj;
        GameObject player = GetPlayerByUserID(data.userID);

        if (player)
        {
            string msg = "";
            int msgType = 1;
            if (data.value > 0)
            {
                msg += "+";
                msgType = 0;
            }

            msg += data.value;

            if (data.bShow)
            {
                player.GetComponent<PlayerController>().SetHeadInfo("speed", msgType, msg);
            }
        }

        HeroList.Instance.OnHeroSpeedChanged(data.userID, data.nSpeed);
    }

    void GC_HERO_MOVE_RANGE_CHANGE_P(object obj)
    {
        HERO_MOVE_RANGE_CHANGE data = (HERO_MOVE_RANGE_CHANGE)obj;
        GameObject player = GetPlayerByUserID(data.userID);

        if (player)
        {
            string msg = "";
            int msgType = 1;

            // eType 2 shows "-2" and shrinks the master's jump square to 3; any other positive
            // eType shows "5" and sets it back to 5. eType 0 or less leaves the text empty with
            // type 1.
            if (data.eType > 0)
            {
                if (data.eType == 2)
                {
                    msg = "-2";

                    if (data.userID == master.id)
                    {
                        jumpZone = 3;
                    }

                }
                else
                {
                    msg = "5";

                    if (data.userID == master.id)
                    {
                        jumpZone = 5;
                    }
                }
                msgType = 0;
            }

            if (data.bShow)
            {
                player.GetComponent<PlayerController>().SetHeadInfo("mobility", msgType, msg);
            }
        }
    }

    void GC_HERO_DAMAGERATE_CHANGE_P(object obj)
    {
        HERO_DAMAGERATE_CHANGE data = (HERO_DAMAGERATE_CHANGE)obj;
        GameObject player = GetPlayerByUserID(data.userID);

        if (player)
        {
            string msg = "";
            int msgType = 1;

            if (data.value > 0)
            {
                msg += "+";
                msgType = 0;
            }
            // Rates come as fractions and are shown as percent: 0.15 becomes "+15%". The value in
            // the message is changed in place.
            data.value *= 100;
            msg += data.value;
            msg += "%";

            player.GetComponent<PlayerController>().SetHeadInfo("damage", msgType, msg);
        }
    }

    void GC_HERO_DAMAGEDRATE_CHANGE_P(object obj)
    {
        HERO_DAMAGEDRATE_CHANGE data = (HERO_DAMAGEDRATE_CHANGE)obj;
        GameObject player = GetPlayerByUserID(data.userID);
        if (player)
        {
            string msg = "";
            int msgType = 1;

            if (data.value > 0)
            {
                msg += "+";
                msgType = 0;
            }
            data.value *= 100;
            msg += data.value;
            msg += "%";

            player.GetComponent<PlayerController>().SetHeadInfo("injured", msgType, msg);
        }
    }

    public void GC_HERO_DAMAGEREDUCE_CHANGE_P(object obj)
    {
        HERO_DAMAGEREDUCE_CHANGE data = (HERO_DAMAGEREDUCE_CHANGE)obj;
        GameObject player = GetPlayerByUserID(data.userID);

        if (player)
        {

            string msg = "";

            // Damage reduction shows positive values with a minus sign, for example 0.2 as "-20%",
            // and always uses type 1.
            if (data.value > 0)
            {
                msg += "-";
            }
            data.value *= 100;
            msg += data.value;
            msg += "%";

            player.GetComponent<PlayerController>().SetHeadInfo("injured", 1, msg);
        }
    }

    void GC_HERO_DAMAGEREBOUND_CHANGE_P(object obj)
    {
        HERO_DAMAGEREBOUND_CHANGE data = (HERO_DAMAGEREBOUND_CHANGE)obj;
        GameObject player = GetPlayerByUserID(data.userID);

        if (player)
        {
            string msg = "";
            int msgType = 1;

            if (data.value > 0)
            {
                msg += "+";
                msgType = 0;
            }
            data.value *= 100;
            msg += data.value;
            msg += "%";

            player.GetComponent<PlayerController>().SetHeadInfo("rebound", msgType, msg);
        }
    }

    void GC_HERO_CONJURE_CHANGE_P(object obj)
    {
        HERO_CONJURE_CHANGE data = (HERO_CONJURE_CHANGE)obj;
        GameObject player = GetPlayerByUserID(data.userID);

        if (player)
        {
            string msg = "";
            int msgType = 1;

            if (data.value > 0)
            {
                msg += "+";
                msgType = 0;
            }
            data.value *= 100;
            msg += data.value;
            msg += "%";

            player.GetComponent<PlayerController>().SetHeadInfo("accuracy", msgType, msg);
        }
    }

    void GC_HERO_CRITRATE_CHANGE_P(object obj)
    {
        HERO_CRITRATE_CHANGE data = (HERO_CRITRATE_CHANGE)obj;
        GameObject player = GetPlayerByUserID(data.userID);

        if (player)
        {
            string msg = "";
            int msgType = 1;

            if (data.value > 0)
            {
                msg += "+";
                msgType = 0;
            }
            data.value *= 100;
            msg += data.value;
            msg += "%";

            if (data.bShow)
            {
                player.GetComponent<PlayerController>().SetHeadInfo("critical", msgType, msg);
            }
        }
    }
    void GC_HERO_DODGERATE_CHANGE_P(object obj)
    {
        HERO_DODGERATE_CHANGE data = (HERO_DODGERATE_CHANGE)obj;
        GameObject player = GetPlayerByUserID(data.userID);

        if (player)
        {
            string msg = "";
            int msgType = 1;

            if (data.value > 0)
            {
                msg += "+";
                msgType = 0;
            }
            data.value *= 100;
            msg += data.value;
            msg += "%";

            player.GetComponent<PlayerController>().SetHeadInfo("dodge", msgType, msg);
        }
    }

    void GC_HERO_SUCKBLOOD_CHANGE_P(object obj)
    {
        HERO_SUCKBLOOD_CHANGE data = (HERO_SUCKBLOOD_CHANGE)obj;
        GameObject player = GetPlayerByUserID(data.userID);

        if (player)
        {
            string msg = "";
            int msgType = 1;

            if (data.value > 0)
            {
                msg += "+";
                msgType = 0;
            }
            data.value *= 100;
            msg += data.value;
            msg += "%";

            player.GetComponent<PlayerController>().SetHeadInfo("lifesteal", msgType, msg);
        }
    }

    void GC_HERO_STATE_CHANGE_P(object obj)
    {
        HERO_STATE_CHANGE data = (HERO_STATE_CHANGE)obj;
        GameObject player = GetPlayerByUserID(data.userID);

        if (player)
        {
            // For the master, death shows the death effect and result prompt after 5 s.
            if (data.userID == master.id)
            {
                if (data.eStatus == EHeroStatusType.EHeroStatusType_Death)
                {
                    StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
                    {
                        SetMasterDieEffect();
                        ShowReqResult(true);
                    }, 5f));
                }
                // Vertigo is shown as buffer 999. Leaving vertigo removes that buffer and returns
                // to idle; this compares with curState, which still holds the old state until the
                // end of the method.
                if (data.eStatus == EHeroStatusType.EHeroStatusType_Vertigo)
                {
                    ADD_BUFFER addBuffer = new ADD_BUFFER();
                    addBuffer.userID = data.userID;
                    addBuffer.bufferID = 999;
                    addBuffer.nNum = 0;
                    GC_ADD_BUFFER_P(addBuffer);
                }
                else if (player.GetComponent<PlayerController>().curState == EHeroStatusType.EHeroStatusType_Vertigo)
                {
                    DEL_BUFFER delBuffer = new DEL_BUFFER();
                    delBuffer.userID = data.userID;
                    delBuffer.bufferID = 999;
                    GC_DEL_BUFFER_P(delBuffer);
                    player.GetComponent<PlayerController>().IdleAnim();
                }

                // The master going invisible is hidden and labeled at hit time; leaving
                // invisibility calls SetNormalShow(true) for the master and SetNormalShow(false)
                // for others.
                if (data.eStatus == EHeroStatusType.EHeroStatusType_Invisible)
                {
                    StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
                    {
                        player.GetComponent<PlayerController>().SetHide(true);
                        player.GetComponent<PlayerController>().SetHeadInfo("invisible");
                    }, skillDelayTime));
                }
                else if (player.GetComponent<PlayerController>().curState == EHeroStatusType.EHeroStatusType_Invisible)
                {
                    StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
                    {
                        player.GetComponent<PlayerController>().SetNormalShow(true);
                    }, skillDelayTime));
                }
            }
            else
            {
                if (data.eStatus == EHeroStatusType.EHeroStatusType_Vertigo)
                {
                    ADD_BUFFER addBuffer = new ADD_BUFFER();
                    addBuffer.userID = data.userID;
                    addBuffer.bufferID = 999;
                    addBuffer.nNum = 0;
                    GC_ADD_BUFFER_P(addBuffer);
                }
                else if (player.GetComponent<PlayerController>().curState == EHeroStatusType.EHeroStatusType_Vertigo)
                {
                    DEL_BUFFER delBuffer = new DEL_BUFFER();
                    delBuffer.userID = data.userID;
                    delBuffer.bufferID = 999;
                    GC_DEL_BUFFER_P(delBuffer);
                    player.GetComponent<PlayerController>().IdleAnim();
                }

                // An opponent going invisible is labeled at once and calls SetHide(false) at hit
                // time.
                if (data.eStatus == EHeroStatusType.EHeroStatusType_Invisible)
                {
                    player.GetComponent<PlayerController>().SetHeadInfo("invisible");
                    StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
                    {
                        player.GetComponent<PlayerController>().SetHide(false);
                    }, skillDelayTime));
                }
                else if (player.GetComponent<PlayerController>().curState == EHeroStatusType.EHeroStatusType_Invisible)
                {
                    StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
                    {
                        player.GetComponent<PlayerController>().SetNormalShow(false);
                    }, skillDelayTime));
                }
            }
        }

        // The new state is stored only after the comparisons above, which need the old one.
        player.GetComponent<PlayerController>().curState = data.eStatus;

        // Death reaches the hero list at hit time, for every hero.
        if (data.eStatus == EHeroStatusType.EHeroStatusType_Death)
        {
            StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
            {
                HeroList.Instance.OnHeroDied(data.userID);
            }, skillDelayTime));
        }
    }

    void GC_HERO_BACKWARD_P(object obj)
    {
        HERO_BACKWARD data = (HERO_BACKWARD)obj;
        foreach (HERO_BACKWARDINFO heroBackInfo in data.mBackWardList)
        {
            GameObject player = GetPlayerByUserID(heroBackInfo.userID);
            if (player)
            {
                // TilePos updates at once; the hero turns along current minus destination and is
                // pushed back 0.5 s later.
                player.GetComponent<PlayerController>().TilePos = new Vector2Int(heroBackInfo.pos.X, heroBackInfo.pos.Y);
                Vector3 collidePos = tileTool.GetTileCenterPos(heroBackInfo.pos.X, heroBackInfo.pos.Y);
                Vector3 delta = player.transform.position - collidePos;

                StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
                {
                    player.GetComponent<PlayerController>().FastTurnTo(delta);
                    player.GetComponent<PlayerController>().CollideTo(collidePos);
                }, 0.5f));
            }
        }
    }

    void processAoeOneLine(List<HERO_HP_CHANGE> damageList, bool processFirstEffect)
    {
        EffectPlayer ep = effectPlayer.GetComponent<EffectPlayer>();
        // Chain lightning style line: one hit after another, with skillDelayTime growing along the
        // chain so each HP change lands after its hop.
        int effIndex = ep.GetIndexBySkillID(curSkillID);
        float nextDelay = 0.2f;

        // With processFirstEffect the chain starts from the caster at 0.7 s; a projectile adds
        // flight plus 0.2 s, so 7 units give 0.7+0.5+0.2 = 1.4 s. Without it, 0.2 s is only added
        // to the running delay.
        if (processFirstEffect)
        {
            skillDelayTime = 0.7f;
            Vector3 sPos = curSkillStartPos;
            Vector3 ePos = GetPlayerByUserID(damageList[0].userID).transform.position;

            StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
            {
                ep.PlayEffect(effIndex, sPos, ePos);
            }, skillDelayTime));

            if (ep.IsProjEffect(effIndex))
            {
                Vector3 detPos = ePos - sPos;
                float time = detPos.magnitude / flySpeed;
                skillDelayTime += time;
                skillDelayTime += nextDelay;
            }
        }
        else
        {
            skillDelayTime += nextDelay;
        }
        GC_HERO_HP_CHANGE_P(damageList[0]);
        // Each hop plays from one target to the next at 0.6 scale, with projectiles at 0.6 speed
        // (8.4 units/s). A 4.2 unit hop adds 0.5+0.2 s, so a hit at 1.4 s is followed by the next
        // at 2.1 s.
        for (int i = 0; i < damageList.Count - 1; i++)
        {
            Vector3 startPos = GetPlayerByUserID(damageList[i].userID).transform.position;
            Vector3 endPos = GetPlayerByUserID(damageList[i + 1].userID).transform.position;

            StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
            {
                ep.PlayEffect(effIndex, startPos, endPos, true, 0.6f);
            }, skillDelayTime));

            if (ep.IsProjEffect(effIndex))
            {
                Vector3 detPos = endPos - startPos;
                float flySpeed = this.flySpeed * 0.6f;
                float time = detPos.magnitude / flySpeed;
                skillDelayTime += time;
                skillDelayTime += nextDelay;
            }

            GC_HERO_HP_CHANGE_P(damageList[i + 1]);
        }
    }

    void GC_AOE_COMMON_P(object obj)
    {
        AOE_COMMON data = (AOE_COMMON)obj;
        EffectPlayer ep = effectPlayer.GetComponent<EffectPlayer>();

        if (curSkillID != -1)
        {
            int effIndex = ep.GetIndexBySkillID(curSkillID);

            if (effIndex != -1)
            {
                // Effect counts 100 and 110 mark line effects: 110 is one chain across all damage
                // entries, and 100 is up to four lines from the caster, split by entries with user
                // ID -1.
                if(ep.GetEffectCountByIndex(effIndex) == 100 || ep.GetEffectCountByIndex(effIndex) == 110)
                {
                    if (data.damageList.Count > 0)
                    {
                        if (ep.GetEffectCountByIndex(effIndex) == 110)
                        {
                            processAoeOneLine(data.damageList, false);
                        }
                        if (ep.GetEffectCountByIndex(effIndex) == 100)
                        {
                            bool up = true;
                            bool down = true;
                            bool left = true;
                            bool right = true;
                            damageList.Clear();
                            for (int i = 0; i < data.damageList.Count; i++)
                            {
                                // A -1 entry closes the segment gathered so far. That line plays
                                // from the caster, and the direction of its first target is marked
                                // as used.
                                if(data.damageList[i].userID == -1)
                                {
                                    if (damageList.Count > 0)
                                    {
                                        Vector2Int pos1 = tileTool.GetTileBy3D(curSkillStartPos);
                                        Vector2Int pos2 = tileTool.GetTileBy3D(GetPlayerByUserID(damageList[0].userID).transform.position);
                                        // The first target's tile offset from the caster marks its
                                        // direction: +x clears right, -x left, +y up, -y down. A
                                        // target at tile offset (2,0) clears only right.
                                        int detX = pos2.x - pos1.x;
                                        int detY = pos2.y - pos1.y;
                                        if (detX > 0)
                                        {
                                            right = false;
                                        }
                                        if(detX < 0)
                                        {
                                            left = false;
                                        }
                                        if(detY > 0)
                                        {
                                            up = false;
                                        }
                                        if(detY < 0)
                                        {
                                            down = false;
                                        }
                                        processAoeOneLine(damageList, true);
                                        damageList.Clear();
                                    }
                                }
                                else
                                {
                                    damageList.Add(data.damageList[i]);
                                }
                            }

                            if (damageList.Count > 0)
                            {
                                Vector2Int pos1 = tileTool.GetTileBy3D(curSkillStartPos);
                                Vector2Int pos2 = tileTool.GetTileBy3D(GetPlayerByUserID(damageList[0].userID).transform.position);
                                int detX = pos2.x - pos1.x;
                                int detY = pos2.y - pos1.y;
                                if (detX > 0)
                                {
                                    right = false;
                                }
                                if (detX < 0)
                                {
                                    left = false;
                                }
                                if (detY > 0)
                                {
                                    up = false;
                                }
                                if (detY < 0)
                                {
                                    down = false;
                                }
                                processAoeOneLine(damageList, true);
                            }

                            // Directions that hit nobody still get a line shot 50 units out at 0.7
                            // s after the delay is reset to 0.7.
                            skillDelayTime = 0.7f;
                            if(up || down || left || right)
                            {
                                StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
                                {
                                    float o = 0.1f;
                                    if(up)
                                    {
                                        ep.PlayEffect(effIndex, curSkillStartPos + new Vector3(0f, 0f, -o), new Vector3(curSkillStartPos.x, curSkillStartPos.y, -50f));
                                    }
                                    if(down)
                                    {
                                        ep.PlayEffect(effIndex, curSkillStartPos + new Vector3(0f, 0f, o), new Vector3(curSkillStartPos.x, curSkillStartPos.y, 50f));
                                    }
                                    if(left)
                                    {
                                        ep.PlayEffect(effIndex, curSkillStartPos + new Vector3(o, 0f, 0f), new Vector3(50f, curSkillStartPos.y, curSkillStartPos.z));
                                    }
                                    if(right)
                                    {
                                        ep.PlayEffect(effIndex, curSkillStartPos + new Vector3(-o, 0f, 0f), new Vector3(-50f, curSkillStartPos.y, curSkillStartPos.z));
                                    }
                                }, skillDelayTime));
                            }
                        }
                    }
                    else
                    {
                        // A four-direction cast with no damage plays all four lines at once from
                        // just off the caster.
                        if (ep.GetEffectCountByIndex(effIndex) == 100)
                        {
                            float o = 0.1f;
                            ep.PlayEffect(effIndex, curSkillStartPos + new Vector3(o, 0f, 0f), new Vector3(50f, curSkillStartPos.y, curSkillStartPos.z));
                            ep.PlayEffect(effIndex, curSkillStartPos + new Vector3(-o, 0f, 0f), new Vector3(-50f, curSkillStartPos.y, curSkillStartPos.z));
                            ep.PlayEffect(effIndex, curSkillStartPos + new Vector3(0f, 0f, o), new Vector3(curSkillStartPos.x, curSkillStartPos.y, 50f));
                            ep.PlayEffect(effIndex, curSkillStartPos + new Vector3(0f, 0f, -o), new Vector3(curSkillStartPos.x, curSkillStartPos.y, -50f));
                        }
                    }
                }
                else
                {
                    // Effects that aren't line effects, unknown effects and damage with no current
                    // skill fall back to showing each HP change on its own.
                    for (int i = 0; i < data.damageList.Count; i++)
                    {
                        GC_HERO_HP_CHANGE_P(data.damageList[i]);
                    }
                }
            }
            else
            {
                for (int i = 0; i < data.damageList.Count; i++)
                {
                    GC_HERO_HP_CHANGE_P(data.damageList[i]);
                }
            }
        }
        else
        {
            for (int i = 0; i < data.damageList.Count; i++)
            {
                GC_HERO_HP_CHANGE_P(data.damageList[i]);
            }
        }
    }



    void GC_AOE_RANDOM_P(object obj)
    {
        AOE_RANDOM data = (AOE_RANDOM)obj;
        EffectPlayer ep = effectPlayer.GetComponent<EffectPlayer>();

        if (curSkillID != -1)
        {
            int effIndex = ep.GetIndexBySkillID(curSkillID);

            if (effIndex != -1)
            {
                for (int i = 0; i < data.posList.Count; i++)
                {
                    Vector3 endPos = tileTool.GetTileCenterPos(data.posList[i].X, data.posList[i].Y);

                    // Effects at the listed tiles start 0.1 s apart from the hit delay, so the
                    // fourth one starts 0.3 s after the first. Damage is applied independently of
                    // these effects.
                    float delay = skillDelayTime + i * 0.1f;
                    StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
                    {
                        ep.PlayEffect(effIndex, endPos, endPos);
                    }, delay));
                }
            }
        }

        for (int i = 0; i < data.damageList.Count; i++)
        {
            GC_HERO_HP_CHANGE_P(data.damageList[i]);
        }
    }

    public void GC_ADD_BUFFER_P(object obj)
    {
        ADD_BUFFER data = (ADD_BUFFER)obj;
        Debug.Log(data);
        GameObject player = GetPlayerByUserID(data.userID);

        if (player)
        {
            // Buffs with an effect play it on the hero after the hit delay plus the effect's own
            // delay. The effect is parented to the hero on layer 1 and replaces any earlier effect
            // of the same buffer.
            float bufDelay = 0f;
            EffectPlayer ep = effectPlayer.GetComponent<EffectPlayer>();
            int effIndex = ep.GetIndexByBuffID(data.bufferID);
            if (effIndex != -1)
            {
                if (ep.GetEffectCountByIndex(effIndex) != -1)
                {
                    bufDelay = ep.GetEffectDelay(effIndex);
                    StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
                    {
                        Vector3 startPos = player.transform.position;
                        Vector3 endPos = player.transform.position;
                        GameObject eff = ep.PlayEffect(effIndex, startPos, endPos, false);
                        eff.transform.SetParent(player.transform);
                        SetGameObjLayer(eff, 1);
                        player.GetComponent<PlayerController>().RemoveBufferEffect(data.bufferID);
                        player.GetComponent<PlayerController>().AddBufferEffect(data.bufferID, eff, data.nNum);
                    }, skillDelayTime + bufDelay));
                }
                else
                {
                    // Buffs without a playable effect are still recorded on the hero with their
                    // count, using a null effect.
                    StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
                    {
                        player.GetComponent<PlayerController>().RemoveBufferEffect(data.bufferID);
                        player.GetComponent<PlayerController>().AddBufferEffect(data.bufferID, null, data.nNum);
                    }, skillDelayTime + bufDelay));
                }
            }
            else
            {
                StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
                {
                    player.GetComponent<PlayerController>().RemoveBufferEffect(data.bufferID);
                    player.GetComponent<PlayerController>().AddBufferEffect(data.bufferID, null, data.nNum);
                }, skillDelayTime));
            }
        }
    }

    private void GC_DEL_BUFFER_P(object obj)
    {
        DEL_BUFFER data = (DEL_BUFFER)obj;
        Debug.Log(data);
        GameObject player = GetPlayerByUserID(data.userID);

        if (player)
        {
            // The buffer effect is removed at hit time, matching how it was added.
            StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
            {
                player.GetComponent<PlayerController>().RemoveBufferEffect(data.bufferID);
            }, skillDelayTime));
        }
    }

    public void GC_ADD_ELEMENT_P(object obj)
    {
        HERO_ELEMENT_DATA data = (HERO_ELEMENT_DATA)obj;
        GameObject player = GetPlayerByUserID(data.userID);

        if (player)
        {
            // The element icon updates at hit time.
            StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
            {
                player.GetComponent<PlayerController>().AddElemIcon((int)data.eEType, data.elementNum);
            }, skillDelayTime));
        }
    }

    void GC_HERO_SUCKBLOOD_P(object obj)
    {
        HERO_SUCKBLOOD data = (HERO_SUCKBLOOD)obj;
        GameObject player = GetPlayerByUserID(data.userID);

        if (player)
        {
            // At hit time a soul effect travels from 0.8 above the hero in userIDSuck to the hero
            // in userID; 1 s later the HP change and a hit effect play on that hero.
            StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
            {
                EffectPlayer ep = effectPlayer.GetComponent<EffectPlayer>();
                Vector3 startPos = player.transform.position;
                GameObject sucker = GetPlayerByUserID(data.userIDSuck);
                ep.PlaySoulBloodEffect(sucker.transform.position + new Vector3(0, 0.8f, 0), startPos);
            }, skillDelayTime));

            StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
            {
                player.GetComponent<PlayerController>().SetDamage(data.value, data.curHp);

                EffectPlayer ep = effectPlayer.GetComponent<EffectPlayer>();
                Vector3 pos = player.transform.position;
                ep.PlayEffect(134, pos, pos);
            }, skillDelayTime + 1f));
        }
    }

    void GC_HERO_REBOUND_DAMAGE_P(object obj)
    {
        HERO_REBOUND_DAMAGE data = (HERO_REBOUND_DAMAGE)obj;
        GameObject player = GetPlayerByUserID(data.userID);

        if (player)
        {
            // Rebounded damage is applied at hit time, without an animation.
            StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
            {
                player.GetComponent<PlayerController>().SetDamage(data.value, data.curHp);
            }, skillDelayTime));
        }
    }

    void GC_HERO_ROUND_RANK_DATA_P(object obj)
    {
        GAME_ROUND_RANK data = (GAME_ROUND_RANK)obj;
    }

    void GC_HERO_AWARD_DATA_P(object obj)
    {
        USER_AWARD_DATA data = (USER_AWARD_DATA)obj;
        // The award screen opens at once if results were requested or the master is dead;
        // otherwise after 5 s, leaving time for the last visuals.
        if (reqResult || masterDead)
        {
            UpdateResultInfo(data);
        }
        else
        {
            StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
            {
                UpdateResultInfo(data);
            }, 5f));
        }
    }

    void GC_USER_MOVE_ATTACK_DATA_P(object obj)
    {
        MOVE_ATTACK_DATA data = (MOVE_ATTACK_DATA)obj;
        // Times come in milliseconds. The bar starts at residue/total and drains in the remaining
        // seconds: total 15000 and residue 6000 start it at 0.4 and empty it in 6 s.
        float tTime = (float)data.lTotalTime / (float)1000;
        float rTime = (float)data.lResidueTime / (float)1000;
        processBack.SetActive(true);
        process.GetComponent<Image>().fillAmount = rTime / tTime;

        process.GetComponent<Image>().DOFillAmount(0, rTime).OnComplete(() =>
        {
            processBack.SetActive(false);
        });

        // The master's chosen move is replayed on the board, then the target is rebuilt from the
        // skill on that tile; (-1,-1) means nothing was chosen.
        if (data.movePos.X != -1 && data.movePos.Y != -1)
        {
            SelectJumpTileBy3D(tileTool.GetTileCenterPos(data.movePos.X, data.movePos.Y));

            Vector2Int numPos = new Vector2Int(data.movePos.X, data.movePos.Y);
            int skillID = GetComponent<SkillIconMgn>().GetSkillIDByTile(numPos);

            if (skillID != -1)
            {
                Spell spell = SpellConfigReader.Instance.GetSpellByID(skillID);
                if (spell != null)
                {
                    if (spell.scope == 1)
                    {
                        if (data.attackUserID != -1)
                        {
                            SelectAttackPlayer(GetPlayerByUserID(data.attackUserID));
                        }
                    }
                    if (spell.scope > 1 &&
                        spell.scope < 6)
                    {
                        if (data.attackPos.X != -1 && data.attackPos.Y != -1)
                        {
                            Vector3 curPos = tileTool.GetTileCenterPos(data.attackPos.X, data.attackPos.Y);
                            if (spell.scope == 2 ||
                                spell.scope == 4)
                            {
                                curPos = tileTool.GetTileLeftCenterByLeftDown(new Vector2Int(data.attackPos.X, data.attackPos.Y), spell.scope);
                            }

                            SelectAttackZone(curPos);
                        }
                    }

                    if (spell.scope == 10)
                    {
                        if (data.attackPos.X != -1 && data.attackPos.Y != -1)
                        {
                            // For direction spells the direction is rebuilt from the unit offset
                            // between attack and move tiles; other offsets select nothing.
                            if (data.attackPos.X - data.movePos.X == 1)
                            {
                                SelectAttackDir(0);
                            }
                            else if (data.attackPos.X - data.movePos.X == -1)
                            {
                                SelectAttackDir(1);
                            }
                            else if (data.attackPos.Y - data.movePos.Y == 1)
                            {
                                SelectAttackDir(2);
                            }
                            else if (data.attackPos.Y - data.movePos.Y == -1)
                            {
                                SelectAttackDir(3);
                            }
                        }
                    }
                }
            }
        }
    }

    void GC_USER_KILL_BRO_P(object obj)
    {
        HERO_KILL_DATA data = (HERO_KILL_DATA)obj;
    }

    void GC_USER_RECONNECT_STAGE_P(object obj)
    {
        RECON_STAGE_DATA data = (RECON_STAGE_DATA)obj;
        // Reconnect puts the camera and round label straight into fight or prepare view, and in
        // the fight view hides the timer bar.
        if (data.bFight)
        {
            Camera2Fight(true);
            SetFightState(true);
            processBack.SetActive(false);
        }
        else
        {
            SetFightState(false);
            Camera2Prepare(true);
        }
    }

    void GC_USER_RECONNECT_FIRESKILL_P(object obj)
    {
        RECON_HERO_FIRESKILL_DATA data = (RECON_HERO_FIRESKILL_DATA)obj;
        // Heroes that have already cast this round are marked done, and the hero list reloads from
        // room data.
        for (int i = 0; i < data.vList.Count; i++)
        {
            PlayerInfo playerInfo = MainLogic.MLFramework.Lobby.RoomInfo.GetPlayerByUserID(data.vList[i]);
            HeroAttribute attr = playerInfo.HeroAttribute;
            attr.Done = true;
        }
        HeroList.Instance.LoadPlayersInfo(MainLogic.MLFramework.Lobby.RoomInfo.playerList);
    }

    public void GC_USER_BLACKHOLE_P(object obj)
    {
        HERO_HP_CHANGE data = (HERO_HP_CHANGE)obj;
        // Black hole damage can't be dodged here, and its hit effect is looked up from the current
        // skill set on the next line.
        data.bDodge = false;
        curSkillID = 9; // fix to blackhole skillID
        curBuffID = -1;
        GC_HERO_HP_CHANGE_P(data);

        GameObject player = GetPlayerByUserID(data.userID);

        if (player)
        {
            // The hole effect plays 2 s later, just above the hero's position.
            StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
            {
                EffectPlayer ep = effectPlayer.GetComponent<EffectPlayer>();
                ep.PlayHoleEffect(player.transform.position + new Vector3(0f, 0.1f, 0f));
            }, 2f));
        }
    }

    void GC_USER_FIRESKILL_END_P(object obj)
    {
        USER_FIRESKILL_END data = (USER_FIRESKILL_END)obj;
        // Moves the hero list's acting marker to the given user.
        HeroList.Instance.OnHeroWillAction(data.nUserID);
    }

    void OnConnectServerFailed(object obj)
    {
        // A lost lobby connection shows a localized message; confirming loads the lobby scene.
        PublicUI.MsgBox(LanguageConfig.StringOfLanguage.GetLanguageString("NetworkError"),
            delegate ()
            {
                SceneLoader.LoadScene("LobbyScene");
            }, null, "Sure", "Cancel");
    }

    void OnGameServerClosed(object obj)
    {
        // A closed game server shows a localized message; confirming loads the lobby scene.
        PublicUI.MsgBox(LanguageConfig.StringOfLanguage.GetLanguageString("GameServerError"),
            delegate ()
            {
                SceneLoader.LoadScene("LobbyScene");
            }, null, "Sure", "Cancel");
    }
}
