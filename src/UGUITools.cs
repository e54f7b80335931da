/*
 * Keeps one UI canvas and its camera in static fields, and adds helpers that build button and
 * image objects. SetUI must run first: it loads a root prefab if none is given, switches the
 * canvas to camera space, finds or creates an orthographic UI camera, adds a scaler if one is
 * missing and keeps the root across scene loads. UICamera and GetUIRootSrc then read the stored
 * fields.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UGUITools 
{
    /// <summary>
    /// UI camera
    /// </summary>
    static UnityEngine.Camera uiCamera;
    /// <summary>
    /// UI根节点Canvas
    /// </summary>
    static Canvas uiRoot;
    /// <summary>
    /// Canvas作为ui的根节点
    /// </summary>
    /// <param name="root"></param>
    public static void SetUI(GameObject root)
    {
        //当被销毁时重新设置
        if (root == null)
        {
            Debug.LogWarning("警告！ UI Root没找到！！！ 将会自动创建");
            GameObject perfb = Resources.Load<GameObject>("UI/UIRoot");
            root = GameObject.Instantiate(perfb);
        }
        uiRoot = root.GetComponent<Canvas>();

        //canvas画面 和相机呈现一致 否则显示会有问题
        uiRoot.renderMode = RenderMode.ScreenSpaceCamera;
        uiRoot.pixelPerfect = false;

        //创建相机
        uiCamera = uiRoot.GetComponentInChildren<Camera>(true);
        if (uiCamera == null)
        {
            GameObject cameraGo = new GameObject("UI Camra");
            cameraGo.transform.SetParent(uiRoot.transform);
            cameraGo.transform.localRotation = Quaternion.identity;
            cameraGo.transform.localScale = Vector3.one;
            // Sits 100 units behind the canvas on its local z axis, inside the 0.1 to 500 clip
            // range, and renders only the UI layer.
            cameraGo.transform.localPosition = Vector3.forward * -100f;
            uiCamera = cameraGo.AddComponent<Camera>();
            uiCamera.cullingMask = LayerMask.GetMask("UI");
            uiCamera.depth = GameConfigPath.UICAMERADEPTH;
            uiCamera.clearFlags = CameraClearFlags.Depth;
            uiCamera.orthographic = true;
            uiCamera.orthographicSize = 5;
            uiCamera.nearClipPlane = 0.1f;
            uiCamera.farClipPlane = 500f;
        }
        uiRoot.worldCamera = uiCamera;



        CanvasScaler cs = uiRoot.GetComponent<CanvasScaler>();
        // These settings apply only to a newly added scaler. A scaler already on the root keeps
        // its own values.
        if (cs == null)
        {
            cs = uiRoot.gameObject.AddComponent<CanvasScaler>();
            cs.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
            cs.scaleFactor = 1f;
            cs.referencePixelsPerUnit = 100;

            cs.screenMatchMode = CanvasScaler.ScreenMatchMode.MatchWidthOrHeight;
            // A value of 0.5 weights width and height equally when scaling to the screen size.
            cs.matchWidthOrHeight = 0.5f;

        }

        UnityEngine.Object.DontDestroyOnLoad(uiRoot);
    }
    /// <summary>
    /// 添加button
    /// </summary>
    public static GameObject AddButton(GameObject parent, Sprite sprite, UnityEngine.Events.UnityAction onClickMethod)
    {
        // Instantiating under parent and then destroying the template leaves a fresh child. The
        // child stays inactive until its Image and Button are added.
        GameObject template = new GameObject();
        GameObject go = GameObject.Instantiate(template, parent.transform);
        UnityEngine.Object.Destroy(template);
        go.SetActive(false);
        go.name = sprite.name;
        Image image = go.AddComponent<Image>();
        image.sprite = sprite;
        // Sizes the rect to the sprite's pixel dimensions. The sprite must be non-null because its
        // name is read first.
        image.SetNativeSize();
        Button btn = go.AddComponent<Button>();
        go.SetActive(true);
        if (onClickMethod != null)
        {
            btn.onClick.AddListener(onClickMethod);
        }
        return go;
    }

    /// <summary>
    /// 添加Image
    /// </summary>
    public static Image AddSprite(GameObject go, Sprite sprite, int depth = 0)
    {
        Image image = go.AddComponent<Image>();
        image.name = sprite.name;
        image.sprite = sprite;
        image.SetNativeSize();
        return image;
    }
    public static T FindInParents<T>(GameObject org)
    {
        return default(T);
    }
    /// <summary>
    /// 获取UI相机
    /// </summary>
    public static UnityEngine.Camera UICamera()
    {
        return uiCamera;
    }
    /// <summary>
    /// 获取UIRoot的组件
    /// </summary>
    public static T GetUIRootSrc<T>()
    {
        // Throws if SetUI has not yet stored a root.
        return uiRoot.GetComponent<T>();
    }
    /// <summary>
    /// 广播方法
    /// </summary>
    /// <param name="functionName"></param>
    /// <param name="paramValue"></param>
    public static void Broadcast(string functionName, string paramValue)
    {
    }
}
