/*
 * A popup that shows a screenshot texture inside a framed background and forwards clicks on its
 * buttons. SuperAwake, run from Awake, finds the mask, background and RawImage. It records the
 * RawImage's scaled size as the display limit, wires every background child whose name starts with
 * Button, and registers this instance as Current. ShowSnapshot stretches the background to the
 * texture's aspect ratio, counter-scales the buttons and shows the popup. CloseSnapshot hides it
 * and releases the last screenshot.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(RectTransform))]
public class WSnapshot : PopupBoxBase
{
    [Header("回调目标")]
    public GameObject ButtonClickTarget = null;
    /// <summary>
    /// Invoked through SendMessage with the clicked button's name; SuperAwake defaults it to
    /// OnSnapshotButtonClick on this object.
    /// </summary>
    public string ButtonClickTargetMethod = null;
    public AudioClip ButtonClickAudioClip = null;
    [Header("已经GC的截图")]
    public Texture2D CurrentFixedTexture = null;
    [Header("原图")]
    public Texture2D CurrentPage = null;


    /// <summary>
    /// Points at the most recently awakened instance.
    /// </summary>
    static public WSnapshot Current = null;


    // 背景
    private Transform m_snapshotBgTransform;
    // 截图渲染目标
    private Transform m_snapshotTransform;
    // 截图RawImage
    private RawImage m_snapshotUITexture;
    // 截图最大显示分辨率
    private int m_textureMaxWidth;
    // 截图最大显示分辨率
    private int m_textureMaxHeight;

    private Vector3 m_snapshotBgDefaultScale;

    private GameObject m_maskSprite;

    void Awake()
    {
        SuperAwake();
    }

    void OnDestroy()
    {
        // Clears the reference only if it still points here, so destroying an older instance does
        // not unregister a newer one.
        if (Current == this)
        {
            Current = null;
        }
    }

    protected override void SuperAwake()
    {
        base.SuperAwake();

        // 默认将回调执行到自身
        ButtonClickTarget = gameObject;
        ButtonClickTargetMethod = "OnSnapshotButtonClick";

        m_maskSprite = GameUtils.FindGameObjectByNameInAllChildren(gameObject, "mask");
        m_maskSprite.SetActive(false);

        // 查找组件
        m_snapshotBgTransform = GameUtils.FindGameObjectByNameInAllChildren(gameObject, "SnapshotBg").transform;
        m_snapshotBgTransform.gameObject.SetActive(false);
        m_snapshotBgDefaultScale = m_snapshotBgTransform.localScale;
        // Found by path, while the background is found by name search; both must resolve to the
        // same hierarchy for the image to scale with its frame.
        m_snapshotTransform = transform.Find("content/SnapshotBg/SnapTexture");
        m_snapshotUITexture = m_snapshotTransform.GetComponent<RawImage>();
        // 获得最大范围
        m_textureMaxWidth = (int)(m_snapshotUITexture.rectTransform.rect.width * m_snapshotTransform.localScale.x);
        m_textureMaxHeight = (int)(m_snapshotUITexture.rectTransform.rect.height * m_snapshotTransform.localScale.y);

        //添加按钮响应     
        foreach (Transform t in m_snapshotBgTransform)
        {
            if (t.gameObject.name.StartsWith("Button"))
            {
                // Each iteration's t is captured separately, so every listener reports its own
                // button's name.
                t.GetComponent<Button>().onClick.AddListener(() =>
                {
                    OnButtonClick(t.gameObject.name);
                });
            }
        }

        // 添加全局索引
        Current = this;
    }


    private void OnButtonClick(string buttonName)
    {
        // The close button still goes through the sound and SendMessage steps below.
        if (buttonName == "ButtonClose")
        {
            CloseSnapshot();
        }

        if (ButtonClickAudioClip != null)
        {
            WJSound2D.PlayEffect(ButtonClickAudioClip);
        }


        if (ButtonClickTarget != null && !string.IsNullOrEmpty(ButtonClickTargetMethod))
        {
            // DontRequireReceiver makes a target without that method a silent no-op.
            ButtonClickTarget.SendMessage(ButtonClickTargetMethod, buttonName, SendMessageOptions.DontRequireReceiver);
        }
    }

    // 设置截图窗口可见
    private void SetSnapshotVisible()
    {
        m_maskSprite.SetActive(true);
        m_snapshotBgTransform.gameObject.SetActive(true);
    }

    /// <summary>
    /// 显示截图
    /// </summary>
    /// <param name="texture"></param>
    /// <param name="fixedTex"></param>
    public void ShowSnapshot(Texture2D texture, Texture2D fixedTex = null)
    {
        // 缓存原始信息
        CurrentFixedTexture = fixedTex;
        m_snapshotUITexture.texture = texture;

        RectTransform snapshotRect = m_snapshotUITexture.GetComponent<RectTransform>();
        // Centred anchors make the size calls below set absolute width and height.
        snapshotRect.anchorMax = Vector2.one * 0.5f;
        snapshotRect.anchorMin = Vector2.one * 0.5f;

        snapshotRect.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, m_textureMaxWidth);
        snapshotRect.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, m_textureMaxHeight);
        // The limit already includes the original local scale, so it is reset to avoid applying it
        // twice.
        m_snapshotTransform.localScale = Vector3.one;

        // Bg 的缩放大小
        Vector2 snapshotBgScale = m_snapshotBgDefaultScale;

        // Example: a 1920x1080 texture has ratio about 1.78. Against a 600x400 limit (ratio 1.5),
        // scaleX is about 1.19, widening the background by 19% while its height scale stays 1.
        float textureRatio = (float)texture.width / texture.height;
        float snapshotRatio = (float)m_textureMaxWidth / (float)m_textureMaxHeight;
        float scaleX = textureRatio / snapshotRatio;

        // Both axes replace the default scale captured in SuperAwake.
        snapshotBgScale.x = scaleX;
        snapshotBgScale.y = 1;
        m_snapshotBgTransform.localScale = snapshotBgScale;


        //只存在于snapBG中的按钮缩放值保持为1
        Vector3 defaultScale = Vector3.one;
        foreach (Transform t in m_snapshotBgTransform)
        {
            if (t.gameObject.name.StartsWith("Button"))
            {
                // The inverse of the background's x scale: with scaleX 1.19, buttons get about
                // 0.84 and keep their on-screen width.
                defaultScale.x = 1 / snapshotBgScale.x;
                defaultScale.y = 1;
                t.localScale = defaultScale;
            }
        }

        m_maskSprite.SetActive(true);
        SetSnapshotVisible();

        // 真正显示弹窗
        Show(null, PopupMode.Animator);
    }
    

    public void CloseSnapshot()
    {
        // The mask and background are switched off, and the screenshot released, only once Hide
        // has finished.
        Hide(() =>
        {
            m_maskSprite.SetActive(false);
            m_snapshotBgTransform.gameObject.SetActive(false);
            GameUtils.ReleaseLastScreenshot();
        });
    }


    public RawImage GetMainTexture()
    {
        return m_snapshotUITexture;
    }


    /// <summary>
    /// 隐藏按钮（开始折叠折纸的时候使用）
    /// </summary>
    public void HideCloseBtn()
    {
        // Nothing in ShowSnapshot reactivates it, so it stays hidden for later snapshots until
        // other code turns it back on.
        WJUtils.FindGameObjectByNameInAllChildren(gameObject, "ButtonClose").SetActive(false);
    }
}
