/*
 * Drives one hero on the battle board: its facing, jump arc, animator state, health, buff and
 * element icons, visibility, and a head display cloned from a UI prefab that follows the model on
 * screen. Outside logic pushes state in through setters such as SetDamage, AddBufferEffect, JumpTo
 * and SetHide. Update then advances everything per frame: it repositions the head display, turns
 * toward the movement vector, integrates any jump, and returns finished animations to idle. The
 * timers in Update chain into a highlight reset and a delayed death fade. Floating text and battle
 * info share the flyobjs list, which stacks concurrent popups upward.
 */
using DG.Tweening;
using HighlightingSystem;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour
{
    /// <summary>
    /// Maximum turn in radians per second, passed to Vector3.RotateTowards in Update.
    /// </summary>
    public float turnSpeed =20f;

    private Animator anim;
    /// <summary>
    /// Seconds left in the current jump; JumpTo sets it and Update counts it down to land the hero.
    /// </summary>
    private float jumpTime = -1;
    public GameObject effectPlayer;

    Quaternion rotation = Quaternion.identity;
    bool isJump = false;

    /// <summary>
    /// Downward acceleration used both to derive the jump launch speed and to bend the arc each
    /// frame.
    /// </summary>
    float gravity = -19.6f;
    public float jumpHeight = 1.5f;
    Vector3 movement;
    Vector3 velocity;
    Vector3 jumpDest;
    /// <summary>
    /// Seconds since the last animation change; Update compares it with the current state length to
    /// decide when to fall back to idle. Some animation methods preset it to shorten or lengthen
    /// that wait.
    /// </summary>
    float curAnimTime = 0;

    /// <summary>
    /// Countdown started when a highlighted hero returns to idle; at zero the highlight is switched
    /// off.
    /// </summary>
    float highLighterTime = 0;
    /// <summary>
    /// Countdown between the end of a death animation and DeadFadeEffect.
    /// </summary>
    float deadFadeWaitTime = 0;

    GameObject HP_imageGameobject;
    /// <summary>
    /// Per-hero instance of the head prefab, parented under the UI heads node; it holds the bars,
    /// name, tag, icons and popup templates, and OnDestroy destroys it.
    /// </summary>
    GameObject HP_imageGameObjectClone;
    Transform HP_Parent;
    /// <summary>
    /// Current health, clamped to 0..hpMax by SetDamage; UpdateHp shows it as the fraction hp /
    /// hpMax.
    /// </summary>
    int hp = 1000;
    int hpMax = 1000;
    private Vector2Int tilePos = Vector2Int.zero;
    /// <summary>
    /// Active buff effect objects keyed by buff ID, holding at most one effect per ID.
    /// </summary>
    private Dictionary<int,GameObject> buffEffects = new Dictionary<int, GameObject>();
    /// <summary>
    /// Scratch list reused by UpdateBufferEffectByBuffList so that icons are not removed while
    /// buffIcons is being enumerated.
    /// </summary>
    private List<int> needRemoveList = new List<int>();
    /// <summary>
    /// Buff icons in display order; each is named with its buff ID and shows the count in its child
    /// text, and GetBuffs rebuilds buff data from exactly these two fields.
    /// </summary>
    private List<GameObject> buffIcons = new List<GameObject>();
    private int curElemID = 0;
    private List<GameObject> elemIcons = new List<GameObject>();

    /// <summary>
    /// Popups currently animating; the count offsets each new popup by 60 pixels so that
    /// simultaneous popups do not overlap.
    /// </summary>
    List<GameObject> flyobjs = new List<GameObject>();

    private int userID;
    public int UserID{
        get{ return userID;}
        set{ userID = value; }
    }
    private int heroID;
    public int HeroID
    {
        get { return heroID; }
        set { heroID = value; }
    }

    Vector3 collideDest;
    public Vector3 CollideDest
    {
        get { return collideDest; }
        set { collideDest = value; }
    }
    bool needCollide = false;
    public bool NeedCollide
    {
        get { return needCollide; }
        set { needCollide = value; }
    }
    
    bool isMaster;
    public bool IsMaster
    {
        get { return isMaster; }
        set { isMaster = value; }
    }


    MainLogic.EHeroStatusType state;
    public MainLogic.EHeroStatusType curState
    {
        get { return state; }
        set { state = value; }
    }

    public Vector2Int TilePos
    {
        get { return tilePos; }
        set { tilePos = value; }
    }

    /// <summary>
    /// Spawns the head display at the hero's current screen position before any other method uses
    /// it, clears the highlight and starts a random idle animation. Needs a main camera and an
    /// object tagged UI that contains game/heads.
    /// </summary>
    void Awake()
    {
        anim = GetComponent<Animator>();

        HP_imageGameobject = Resources.Load<GameObject>("BattleRes/Prefabs/headLife");
        HP_Parent = GameObject.FindWithTag("UI").transform.Find("game/heads");

        Vector3 screenPos = Camera.main.WorldToScreenPoint(transform.position);
        HP_imageGameObjectClone = Instantiate(HP_imageGameobject, screenPos, Quaternion.identity);
        HP_imageGameObjectClone.transform.SetParent(HP_Parent, false);

        SetHighLighter(false);
        IdleAnim();
    }

	void Start () {
		
	}

    /// <summary>
    /// An invisible hero keeps its collider off whatever is requested.
    /// </summary>
    public void SetCanCollide(bool active)
    {
        if (curState == MainLogic.EHeroStatusType.EHeroStatusType_Invisible)
        {
            GetComponent<CapsuleCollider>().enabled = false;
        }
        else
        {
            GetComponent<CapsuleCollider>().enabled = active;
        }
    }

    /// <summary>
    /// Returns the hit distance of the ray against this hero's capsule, or -1 on a miss or when the
    /// hero is invisible or dead. The collider is enabled only for the raycast and is left disabled
    /// afterwards.
    /// </summary>
    public float PickUp(Ray mouseRay)
    {
        float distance = -1;
        if(curState != MainLogic.EHeroStatusType.EHeroStatusType_Invisible &&
            curState != MainLogic.EHeroStatusType.EHeroStatusType_Death)
        {
            GetComponent<CapsuleCollider>().enabled = true;
            RaycastHit hit;
            if (GetComponent<CapsuleCollider>().Raycast(mouseRay, out hit, float.MaxValue))
            {
                distance = hit.distance;
            }
            GetComponent<CapsuleCollider>().enabled = false;
        }
        return distance;
    }

    private void OnDestroy()
    {
        Destroy(HP_imageGameObjectClone);
    }

    void OnTriggerEnter()
    { 
    }

    private void RemoveElemIcon()
    {
        foreach(GameObject go in elemIcons)
        {
            Destroy(go);
        }
        elemIcons.Clear();
        curElemID = 0;
    }

    /// <summary>
    /// Replaces every element icon with count copies of the icon for elemID; an elemID of zero or
    /// less only clears them and resets the ID to 0.
    /// </summary>
    public void AddElemIcon(int elemID,int count)
    {
        RemoveElemIcon();
        if (elemID > 0)
        {
            curElemID = elemID;

            GameObject resourceObj = HP_imageGameObjectClone.transform.Find("elem").gameObject;

            for (int i = 0; i < count; ++i)
            {
                GameObject newObj = Instantiate(resourceObj, resourceObj.transform.position, Quaternion.identity);
                newObj.SetActive(true);
                // Icons sit 40 pixels apart: with count 3 they are offset by 0, 40 and 80.
                newObj.transform.position = newObj.transform.position + new Vector3(i * 40, 0, 0);
                elemIcons.Add(newObj);
                // Sprites are numbered from zero, so elemID 1 loads ElementIcon/0.
                newObj.GetComponent<Image>().sprite = Resources.Load<Sprite>("pictures/ElementIcon/" + (elemID - 1));
                newObj.transform.SetParent(HP_imageGameObjectClone.transform);
            }
        }
    }

    public int GetElemCount()
    {
        return elemIcons.Count;
    }

    public int GetElemID()
    {
        return curElemID;
    }

    /// <summary>
    /// Screen rectangle that covers the element icons, starting 35 left and 40 below the first icon
    /// and 50 wide per icon by 80 high; 2 icons give 100 by 80. With no icons an empty zero rect is
    /// returned.
    /// </summary>
    public Rect GetElemRect()
    {
        Rect rect = new Rect();
        if (elemIcons.Count > 0)
        {
            rect.position = elemIcons[0].transform.position - new Vector3(35, 40,0);
            rect.size = new Vector2(elemIcons.Count * 50, 80);
        }
        return rect;
    }

    /// <summary>
    /// Stores the effect and always attempts to add an icon, even for a null effect. A second
    /// effect with an ID already present makes Dictionary.Add throw ArgumentException. Non-master
    /// viewers get the effect hidden while the hero is invisible.
    /// </summary>
    public void AddBufferEffect(int buffID,GameObject effect,int count)
    {
        if(effect != null)
        {
            buffEffects.Add(buffID, effect);
            if (!IsMaster && curState == MainLogic.EHeroStatusType.EHeroStatusType_Invisible)
            {
                effect.SetActive(false);
            }
        }
        AddBufferIcon(buffID, count);
    }

    /// <summary>
    /// An icon is created only when a sprite for the buff ID exists; a buff without a sprite has no
    /// icon, so GetBuffs and list updates never see it.
    /// </summary>
    private void AddBufferIcon(int buffID,int count)
    {
        Sprite sprite = Resources.Load<Sprite>("pictures/BuffIcon/"+buffID);
        if(sprite != null)
        {
            GameObject resourceObj = HP_imageGameObjectClone.transform.Find("buff").gameObject;
            GameObject newObj = Instantiate(resourceObj, resourceObj.transform.position, Quaternion.identity);
            newObj.SetActive(true);
            // New icons go to the right of the existing ones, 40 pixels per icon already shown.
            newObj.transform.position = newObj.transform.position + new Vector3(buffIcons.Count*40,0,0);
            newObj.name = buffID.ToString();
            buffIcons.Add(newObj);
            newObj.transform.Find("text").GetComponent<Text>().text = count.ToString();
            // A negative count is shown as blank text, which GetBuffs turns back into -1.
            if(count < 0)
            {
                newObj.transform.Find("text").GetComponent<Text>().text = string.Empty;
            }
            newObj.GetComponent<Image>().sprite = sprite;
            newObj.transform.SetParent(HP_imageGameObjectClone.transform);
        }
    }

    private void UpdateBufferIcon(int buffID, int count)
    {
        foreach(GameObject go in buffIcons)
        {
            if(int.Parse(go.name) == buffID)
            {
                go.transform.Find("text").GetComponent<Text>().text = count.ToString();
                if (count < 0)
                {
                    go.transform.Find("text").GetComponent<Text>().text = string.Empty;
                }
                break;
            }
        }
    }

    /// <summary>
    /// Rebuilds the buff list from the icons: the ID comes from the object name and the count from
    /// the text, blank meaning -1.
    /// </summary>
    public List<MainLogic.ADD_BUFFER> GetBuffs()
    {
        List<MainLogic.ADD_BUFFER> buffs = new List<MainLogic.ADD_BUFFER>();
        foreach(GameObject go in buffIcons)
        {
            var buffer = new MainLogic.ADD_BUFFER();
            buffer.userID = UserID;
            buffer.bufferID = int.Parse(go.name);
            string txt = go.transform.Find("text").GetComponent<Text>().text;
            if (txt == string.Empty)
            {
                buffer.nNum = -1;
            }
            else
            {
                buffer.nNum = int.Parse(txt);
            }
            buffs.Add(buffer);
        }
        return buffs;
    }

    /// <summary>
    /// Re-packs the icons left to right from the template position after removals, so that no gaps
    /// are left.
    /// </summary>
    private void UpdateBufferIconPos()
    {
        int index = 0;
        GameObject resourceObj = HP_imageGameObjectClone.transform.Find("buff").gameObject;
        foreach (GameObject go in buffIcons)
        {
            go.transform.position = resourceObj.transform.position + new Vector3(index * 40, 0, 0);
            index++;
        }
    }

    /// <summary>
    /// Destroys the effect through EffectPlayer if one exists, removes the icon, then re-packs the
    /// icons that remain.
    /// </summary>
    public void RemoveBufferEffect(int buffID)
    {
        if (buffEffects.ContainsKey(buffID))
        {
            effectPlayer.GetComponent<EffectPlayer>().DestroyEffect(buffEffects[buffID]);
            buffEffects.Remove(buffID);
        }
        RemoveBufferIcon(buffID);
        UpdateBufferIconPos();
    }

    /// <summary>
    /// Removes only the first icon with a matching name; the break exits before the modified list
    /// is enumerated again.
    /// </summary>
    private void RemoveBufferIcon(int buffID)
    {
        foreach(GameObject go in buffIcons)
        {
            if (int.Parse(go.name) == buffID)
            {
                Destroy(go);
                buffIcons.Remove(go);
                break;
            }
        }
    }

    /// <summary>
    /// Destroys every buff icon and effect directly, without re-packing, since nothing remains.
    /// </summary>
    public void RemoveAllBuff()
    {
        foreach (GameObject go in buffIcons)
        {
            Destroy(go);
        }
        buffIcons.Clear();

        foreach (int id in buffEffects.Keys)
        {
            Destroy(buffEffects[id]);
        }
        buffEffects.Clear();
    }

    /// <summary>
    /// Syncs to an authoritative ID-to-count map: shown buffs absent from the map lose their effect
    /// and icon, and present ones get their count updated. IDs in the map that have no icon are not
    /// added here.
    /// </summary>
    public void UpdateBufferEffectByBuffList(Dictionary<int,int> buffList)
    {
        needRemoveList.Clear();
        foreach (GameObject go in buffIcons)
        {
            int id = int.Parse(go.name);
            if(!buffList.ContainsKey(id))
            {
                needRemoveList.Add(id);
            }
            else
            {
                UpdateBufferIcon(id, buffList[id]);
            }
        }
        // Removal runs in a second pass because RemoveBufferIcon changes buffIcons, which the
        // first loop is enumerating.
        foreach(int id in needRemoveList)
        {
            if (buffEffects.ContainsKey(id))
            {
                effectPlayer.GetComponent<EffectPlayer>().DestroyEffect(buffEffects[id]);
                buffEffects.Remove(id);
            }
            RemoveBufferIcon(id);
        }
        UpdateBufferIconPos();
    }

    /// <summary>
    /// Resets the hero for reuse: full 1000 health, both objects active, an idle animation if
    /// needed, and facing +Z.
    /// </summary>
    public void Init()
    {
        hp = 1000;
        UpdateHp();

        gameObject.SetActive(true);
        HP_imageGameObjectClone.SetActive(true);
        if(!IsIdelAnim())
        {
            IdleAnim();
        }
        movement.Set(0.0f, 0.0f, 1.0f);
        transform.rotation = Quaternion.LookRotation(movement);
    }

    /// <summary>
    /// Only one of the two bars is shown; the tag is visible only with the green bar.
    /// </summary>
    public void SetHpColor(bool red)
    {
        HP_imageGameObjectClone.transform.Find("lifegreen").gameObject.SetActive(false);
        HP_imageGameObjectClone.transform.Find("lifered").gameObject.SetActive(false);
        if(red)
        {
            HP_imageGameObjectClone.transform.Find("lifered").gameObject.SetActive(true);
        }
        else
        {
            HP_imageGameObjectClone.transform.Find("lifegreen").gameObject.SetActive(true);
        }
        HP_imageGameObjectClone.transform.Find("tag").gameObject.SetActive(!red);
    }

    /// <summary>
    /// Moves the tag 54 pixels down from wherever it is now, so every call shifts it again.
    /// </summary>
    public void SetTagOffset()
    {        
        Vector3 pos = HP_imageGameObjectClone.transform.Find("tag").transform.position;
        pos.y -= 54;
        HP_imageGameObjectClone.transform.Find("tag").transform.position = pos;
    }

    public void SetTagShow(bool show)
    {
        HP_imageGameObjectClone.transform.Find("tag").gameObject.SetActive(show);
    }

    public void ShowAim(bool show)
    {

    }

    /// <summary>
    /// Toggles the constant outline, red if bRed is set and otherwise the color (0, 0.4, 1).
    /// </summary>
    public void SetHighLighter(bool enable,bool bRed = false)
    {
        GetComponent<Highlighter>().constant = enable;
        if(bRed)
        {
            GetComponent<Highlighter>().constantColor = Color.red;
        }
        else
        {
            GetComponent<Highlighter>().constantColor = new Color(0,0.4f,1);
        }
    }

    /// <summary>
    /// Applies SetTransparent, then deactivates every object of the head display, including its
    /// root because GetComponentsInChildren includes it, and reactivates only the root, so no child
    /// stays visible.
    /// </summary>
    public void SetTransparentWithHeadInfo()
    {
        SetTransparent();
        Transform[] childrens = HP_imageGameObjectClone.GetComponentsInChildren<Transform>(true);
        foreach(Transform child in childrens)
        {
            child.gameObject.SetActive(false);
        }
        HP_imageGameObjectClone.gameObject.SetActive(true);
        SetTagOffset();
    }

    /// <summary>
    /// Hides the head display, turns off shadows, and swaps each outline toon material to a
    /// transparent shader at half alpha, keeping its RGB.
    /// </summary>
    public void SetTransparent()
    {
        HP_imageGameObjectClone.gameObject.SetActive(false);
        Renderer[] renderers = transform.GetComponentsInChildren<Renderer>();
        foreach (Renderer rd in renderers)
        {
            rd.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
            foreach (Material mat in rd.materials)
            {
                // Only materials still on the outline shader are swapped, so repeated calls leave
                // already transparent materials as they are.
                if (mat.shader.name == "Hidden/MK/Toon/Default Outline")
                {
                    mat.shader = Shader.Find("UnityChan/Eye - Transparent");
                    float r = mat.color.r;
                    float g = mat.color.g;
                    float b = mat.color.b;
                    mat.color = new Color(r, g, b, 0.5f);
                }
            }
        }
    }

    /// <summary>
    /// For the owning player the hero turns half transparent and keeps its head display; for
    /// everyone else renderers, head display and buff effects are all hidden.
    /// </summary>
    public void SetHide(bool bMaster)
    {
        HP_imageGameObjectClone.gameObject.SetActive(bMaster);
        Renderer[] renderers = transform.GetComponentsInChildren<Renderer>();
        foreach (Renderer rd in renderers)
        {
            if (bMaster)
            {
                foreach (Material mat in rd.materials)
                {
                    if (mat.shader.name == "Hidden/MK/Toon/Default Outline")
                    {
                        mat.shader = Shader.Find("UnityChan/Eye - Transparent");
                        float r = mat.color.r;
                        float g = mat.color.g;
                        float b = mat.color.b;
                        mat.color = new Color(r, g, b, 0.5f);
                    }
                }
            }
            else
            {
                rd.enabled = false;
            }
            
        }
        
        if (!bMaster)
        {
            foreach(int id in buffEffects.Keys)
            {
                buffEffects[id].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Undoes SetHide: the master gets the outline shader back at full alpha, others get renderers
    /// and buff effects re-enabled. The head display is shown in both cases.
    /// </summary>
    public void SetNormalShow(bool bMaster)
    {
        HP_imageGameObjectClone.gameObject.SetActive(true);
        Renderer[] renderers = transform.GetComponentsInChildren<Renderer>();
        foreach (Renderer rd in renderers)
        {
            if (bMaster)
            {
                foreach (Material mat in rd.materials)
                {
                    if (mat.shader.name == "UnityChan/Eye - Transparent")
                    {
                        mat.shader = Shader.Find("Hidden/MK/Toon/Default Outline");
                        float r = mat.color.r;
                        float g = mat.color.g;
                        float b = mat.color.b;
                        mat.color = new Color(r, g, b, 1.0f);
                    }
                }
            }
            else
            {
                rd.enabled = true;
            }            
        }
        if (!bMaster)
        {
            foreach (int id in buffEffects.Keys)
            {
                buffEffects[id].SetActive(true);
            }
        }
    }

    bool IsHighLighter()
    {
        return GetComponent<Highlighter>().constant;
    }

    /// <summary>
    /// Skipped when dead, so the head display stays where the hero died.
    /// </summary>
    void UpdateHPUI()
    {
        if (IsDead())
        {
            return;
        }
        // Anchors the display at a point 1 unit above and 0.5 units toward -Z from the hero's
        // pivot.
        Vector3 pos = Camera.main.WorldToScreenPoint(transform.position + new Vector3(0, 1.0f, -0.5f));
        HP_imageGameObjectClone.transform.position = pos;
    }

    public bool IsDead()
    {
        return hp <= 0;
    }

    public void SetHP(int value)
    {
        hp = value;
        UpdateHp();
    }

    public int GetHP()
    {
        return hp;
    }

    public void SetMaxHP(int value)
    {
        hpMax = value;
        UpdateHp();
    }

    public int GetMaxHP()
    {
        return hpMax;
    }

    public void SetUserName(String name)
    {
        HP_imageGameObjectClone.transform.Find("name").GetComponent<Text>().text = name;
    }

    public void SetHeadInfo(String name,int? type=null,string value = null)
    {
        var factory = HP_imageGameObjectClone.transform.Find("BattleInfoFactory");
        var info = factory.GetComponent<BattleInfoFactory>().SetInfo(name, type, value);        
        info.transform.position = factory.position;
        info.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        info.SetActive(true);
        info.transform.SetParent(HP_imageGameObjectClone.transform);
        FlyBattleInfoTo(info);
    }

    /// <summary>
    /// Applies only negative damage and only lowers health to curHP, never raises it; reaching zero
    /// starts a death animation unless one is already playing. Shows no popup and does not cap
    /// health at hpMax.
    /// </summary>
    public void SetDamageHP( int damage ,int curHP)
    {
        if (damage < 0)
        {
            if (hp > curHP)
            {
                hp = curHP;
                UpdateHp();
            }
            if (hp <= 0)
            {
                hp = 0;
                if (!IsDieAnim())
                {
                    DiedAnim();
                }
            }
        }
    }

    /// <summary>
    /// Shows a popup of the change and brings hp toward curHP. Negative damage can only lower hp
    /// and other values only raise it; hp is then clamped to 0..hpMax. A positive 30 shows "+30" in
    /// green, while zero or less shows red text with no sign.
    /// </summary>
    public void SetDamage(int damage,int curHP)
    {
        string str = damage.ToString();
        if (damage > 0)
        {
            str = "+" + damage.ToString();
        }
        GameObject go;
        if (damage > 0)
        {
            go = Instantiate(HP_imageGameObjectClone.transform.Find("text_green").gameObject);
        }
        else
        {
            go = Instantiate(HP_imageGameObjectClone.transform.Find("text_red").gameObject);
        }
        
		go.SetActive(true);
		go.transform.SetParent(HP_Parent.transform, false);
		Text text = go.GetComponent<Text>();
		Graphic graphic = go.GetComponent<Graphic>();

		if (text)
		{
			text.text = str;
			FlyTo(graphic, go);
		}

        // A zero damage falls into the healing branch, so hp can rise to curHP.
        if ( damage < 0)
        {
            if (hp > curHP)
            {
                hp = curHP;
            }
        }
        else
        {
            if(hp < curHP)
                hp = curHP;
        }

        if (hp <= 0)
        {
            hp = 0;
            if (!IsDieAnim())
            {
                DiedAnim();
            }
        }
        else
        {
            // Caps healing: with hpMax 1000 and curHP 1200, hp ends at 1000.
            if(hp >= hpMax)
            {
                hp = hpMax;
            }
        }
        UpdateHp();
    }
    
    /// <summary>
    /// Fills both bars with hp / hpMax, so 250 of 1000 gives 0.25; it assumes a non-zero hpMax.
    /// </summary>
    public void UpdateHp()
    {
        HP_imageGameObjectClone.transform.Find("lifegreen").GetComponent<Image>().fillAmount = hp * 1.0f / hpMax;
        HP_imageGameObjectClone.transform.Find("lifered").GetComponent<Image>().fillAmount = hp * 1.0f / hpMax;
        HP_imageGameObjectClone.transform.Find("text_life").GetComponent<Text>().text = hp.ToString();
    }

	/// <summary>
	/// Floating damage text lasting 2 seconds: it fades in while rising 50 pixels in 0.5 s, holds
	/// for 1 s, then rises to 100 pixels and fades out in 0.5 s. Completion removes it from flyobjs
	/// and destroys it.
	/// </summary>
	void FlyTo(Graphic graphic, GameObject newText)
	{
		RectTransform rt = graphic.rectTransform;
        // Each popup still in flight pushes the new one 60 pixels higher: with two active, it
        // starts 120 pixels above the head.
        rt.position = HP_imageGameObjectClone.transform.position + new Vector3(0, 60 * flyobjs.Count,0);

		Color origin = graphic.color;
		origin.a = 0;
		graphic.color = origin;

		var seq = DOTween.Sequence();
		// Both move targets are computed now from the start position, so the second tween ends 100
		// pixels above the start, not above the first target.
		var tweener1 = rt.DOMoveY(rt.position.y + 50, 0.5f);
		var tweener2 = rt.DOMoveY(rt.position.y + 100, 0.5f);
		var tweener3 = graphic.DOColor(new Color(origin.r, origin.g, origin.b, 1), 0.5f);
		var tweener4 = graphic.DOColor(new Color(origin.r, origin.g, origin.b, 0), 0.5f);

		seq.Append(tweener1);
		seq.Join(tweener3);
		seq.AppendInterval(1);
		seq.Append(tweener2);
		seq.Join(tweener4);

		// Registered after positioning, so this popup does not count itself when its offset is
		// computed.
		flyobjs.Add(newText);

		seq.OnComplete(delegate
		{
			flyobjs.Remove(newText);
			Destroy(newText);
		});
	}

    /// <summary>
    /// Same timeline as FlyTo, applied to a whole info object: every child Graphic fades in and out
    /// together while the object rises.
    /// </summary>
    void FlyBattleInfoTo(GameObject info)
    {
        Transform tran = info.transform;
        tran.position = tran.position+ new Vector3(0, 60 * flyobjs.Count, 0);

        Graphic[] graphics = tran.GetComponentsInChildren<Graphic>();

        foreach(Graphic graphic in graphics)
        { 
            Color origin = graphic.color;
            origin.a = 0;
            graphic.color = origin;
        }

        var seq = DOTween.Sequence();
        var tweener1 = tran.DOMoveY(tran.position.y + 50, 0.5f);
        var tweener2 = tran.DOMoveY(tran.position.y + 100, 0.5f);
        seq.Append(tweener1);
        foreach(Graphic graphic in graphics)
        {
            Color origin = graphic.color;
            var tweener3 = graphic.DOColor(new Color(origin.r, origin.g, origin.b, 1), 0.5f);
            seq.Join(tweener3);
        }
        seq.AppendInterval(1);
        seq.Append(tweener2);
        foreach (Graphic graphic in graphics)
        {
            Color origin = graphic.color;
            var tweener4 = graphic.DOColor(new Color(origin.r, origin.g, origin.b, 0), 0.5f);
            seq.Join(tweener4);
        }

        flyobjs.Add(info);

        seq.OnComplete(delegate
        {
            flyobjs.Remove(info);
            Destroy(info);
        });

    }

    /// <summary>
    /// Drives the Animator through its "animation" integer and restarts the idle-return timer.
    /// </summary>
    private void SetAnimByAnimator(int animIndex,float speed = 1.0f)
    {
        anim.SetInteger("animation", animIndex);
        curAnimTime = 0;
        anim.speed = speed;
    }

    /// <summary>
    /// Picks one of three animation indices at random; Random.Range with int bounds excludes the
    /// upper bound 3.
    /// </summary>
    public void SkillAnim()
    {
        int[] args = { 1, 2, 9 };
        int index = UnityEngine.Random.Range(0, 3);
        SetAnimByAnimator(args[index],1.0f);
    }

    public void IdleAnim()
    {
        int[] args = { 0, 8 };
        int index = UnityEngine.Random.Range(0, 2);
        SetAnimByAnimator(args[index],1.0f);
    }

    public bool IsIdelAnim()
    {
        int animIndex = anim.GetInteger("animation");
        return animIndex == 0 || animIndex == 8;
    }

    public void DamageAnim()
    {
        SetAnimByAnimator(7);
    }

    public void SitAnim()
    {
        SetAnimByAnimator(5,1.0f);
    }

    /// <summary>
    /// Forces the die3 state halfway through and presets the timer to 0.3 s, so Update returns to
    /// idle sooner.
    /// </summary>
    public void CollideAnim()
    {
        SetAnimByAnimator(12,1.0f);
        anim.Play("die3",0,0.5f);

        curAnimTime = 0.3f;
    }

    /// <summary>
    /// Plays at double speed with the timer preset to 0.15 s to match the short jump.
    /// </summary>
    public void JumpAnim()
    {
        SetAnimByAnimator(16,2.0f);
        curAnimTime = 0.15f;
    }

    /// <summary>
    /// A timer of -1 keeps the run animation playing one extra second beyond its clip length.
    /// </summary>
    public void RunAnim()
    {
        SetAnimByAnimator(13);
        curAnimTime = -1;
    }

    public void DiedAnim()
    {
        int[] args = { 10,11,12 };
        int index = UnityEngine.Random.Range(0, 3);
        SetAnimByAnimator(args[index],1.0f);
    }
    
    public bool IsDieAnim()
    {
        int animIndex = anim.GetInteger("animation");
        return animIndex == 10 || animIndex == 11 || animIndex == 12;
    }

    /// <summary>
    /// Sinks the hero to y = -1 over 2 seconds, then deactivates both the hero and its head
    /// display.
    /// </summary>
    public void DeadFadeEffect()
    {
        transform.DOMoveY(-1,2).OnComplete(delegate { 
            gameObject.SetActive(false);
            HP_imageGameObjectClone.SetActive(false);
        });
    }

    /// <summary>
    /// Sets only the target direction on the XZ plane; Update turns the model gradually toward it.
    /// </summary>
    public void TurnTo(Vector3 dest)
    {
        Vector3 dir = dest - transform.position;
        movement.Set(dir.x, 0, dir.z);
        movement.Normalize();
    }

    public void FastTurnTo(Vector3 dir)
    {
        movement.Set(dir.x, 0, dir.z);
        movement.Normalize();
        transform.rotation = Quaternion.LookRotation(movement);
    }

    public void RushTo(Vector3 dest)
    {      
        transform.DOMove(dest, 0.1f);
    }

    public void CollideTo(Vector3 dest)
    {
        CollideAnim();
        transform.DOMove(dest, 0.1f);
    }

    /// <summary>
    /// Starts a ballistic jump unless one is in progress. With gravity -19.6 and height 1.5 the
    /// launch speed is sqrt(58.8) ≈ 7.67, rise time ≈ 0.39 s and total ≈ 0.78 s; a destination 3
    /// units away gives about 3.84 units per second horizontally.
    /// </summary>
    public void JumpTo(Vector3 dest)
    {
        if (isJump)
            return;

        float verticalSpeed = Mathf.Sqrt(Mathf.Abs(gravity * 2 * jumpHeight));
        float riseTime = Mathf.Abs(verticalSpeed / gravity);
        jumpTime = riseTime * 2;

        Vector3 dir = dest - transform.position;
        // Horizontal speed is chosen so that the displacement is covered exactly in the total air
        // time.
        dir /= jumpTime;

        velocity.Set(dir.x, verticalSpeed, dir.z);

        movement.Set(dir.x, 0, dir.z);
        movement.Normalize();

        isJump = true;
        jumpDest = dest;
        JumpAnim();
    }

    /// <summary>
    /// Per-frame order: head display, turning, jump physics, then the animation, highlight and
    /// death-fade timers.
    /// </summary>
    void Update()
    {
        UpdateHPUI();

        // Limits the turn to turnSpeed × deltaTime radians per frame, at 20 that is about 0.33 rad
        // at 60 fps.
        Vector3 newForward = Vector3.RotateTowards(transform.forward, movement, turnSpeed * Time.deltaTime,0);
        transform.rotation = Quaternion.LookRotation(newForward);

        if (isJump)
        {            
            // Explicit Euler integration: the position moves with the current velocity before
            // gravity lowers the vertical part.
            transform.position += velocity * Time.deltaTime;
            velocity.y += gravity * Time.deltaTime;
            jumpTime -= Time.deltaTime;
            if(jumpTime <= 0)
            {
                isJump = false;
                // Snaps exactly to the destination to remove drift from the frame-step
                // integration, then plays dust there.
                transform.position = jumpDest;
                effectPlayer.GetComponent<EffectPlayer>().PlayDustEffect(jumpDest);
            }
        }

        AnimatorStateInfo animInfo = anim.GetCurrentAnimatorStateInfo(0);
        curAnimTime += Time.deltaTime;        
        // Only a non-idle animation that has run past its clip length is acted upon.
        if(curAnimTime > animInfo.length && !IsIdelAnim())
        {
            if(IsDead())
            {
                // The large negative timer stops this branch from firing again while the
                // one-second wait before fading runs.
                curAnimTime = -100000;
                deadFadeWaitTime = 1;
            }
            else
            {
                if (curState == MainLogic.EHeroStatusType.EHeroStatusType_Vertigo)
                {
                    SitAnim();
                    // A dizzied hero stays in the sit pose. The early return also skips this
                    // frame's highlight and death-fade countdowns.
                    curAnimTime = -100000;
                    return;
                }
                IdleAnim();
                if (IsHighLighter())
                {
                    highLighterTime = 0.5f;
                }
            }
        }

        // When the countdown crosses zero the highlight is cleared and the facing target resets to
        // +Z.
        if(highLighterTime > 0)
        {
            highLighterTime -= Time.deltaTime;
            if(highLighterTime < 0)
            {
                highLighterTime = 0;
                SetHighLighter(false);
                movement.Set(0.0f, 0.0f, 1.0f);
            }
        }

        // Runs DeadFadeEffect once, a second after the death animation has finished.
        if (deadFadeWaitTime > 0)
        {
            deadFadeWaitTime -= Time.deltaTime;
            if (deadFadeWaitTime < 0)
            {
                deadFadeWaitTime = 0;
                DeadFadeEffect();
            }
        }
        
    }
	
}
