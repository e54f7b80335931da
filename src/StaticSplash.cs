/*
 * Shows a full-screen launch image on its own camera above other views, then fades it out and
 * destroys it. Show stores the image folder and creates the object, and its Awake builds a quad
 * that fills the view and textures it with the image whose aspect ratio best fits the screen. Hide
 * starts the fade and clears the static reference so that one splash is registered at a time.
 */
using System;
using System.IO;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class StaticSplash : MonoBehaviour
{
    /// <summary>
    /// Read by LoadSplashTexture during Awake, so it must be set before the component is added.
    /// </summary>
    static string sLastSplashPath;
    static StaticSplash sLastStaticSplash = null;

    class LaunchImage {
        public string Name;
        public float Width;
        public float Height;
        public LaunchImage(string name, float w, float h) {
            Name = name;
            Width = w;
            Height = h;
        }
    }

    GameObject mSplashQuad;

    public static void Show(string splashPath = "") {
        if (sLastStaticSplash) {
            Debug.LogError("仅能存在一个静态Splash!");
            return;
        }
        // This must come before AddComponent, because Awake runs inside AddComponent and reads
        // this path.
        sLastSplashPath = splashPath;
        sLastStaticSplash = new GameObject("__StaticSplash__").AddComponent<StaticSplash>();
    }

    public static void Hide(float delayTime = 0)
    {
        if (sLastStaticSplash) {
            sLastStaticSplash.Fadeout(delayTime);
            // Cleared before the fade finishes, so Show can create a new splash while the old one
            // is still fading.
            sLastStaticSplash = null;
        } else {
            Debug.LogError("需要先调用StaticSplash.Show");
        }
    }
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        transform.position = Vector3.one * 1000;

        //全屏Quad canvas
        var splashCamera = gameObject.AddComponent<Camera>();
        // Clearing only depth lets the splash draw over what lower-depth cameras rendered, and
        // depth 99 puts it after them.
        splashCamera.clearFlags = CameraClearFlags.Depth;
        splashCamera.depth = 99;

        var mesh = new Mesh();
        mesh.vertices = new Vector3 [] {
            new Vector3(-0.5f, -0.5f, 0),
            new Vector3(-0.5f, 0.5f, 0),
            new Vector3(0.5f, 0.5f, 0),
            new Vector3(0.5f, -0.5f, 0),
        };
        mesh.triangles = new int [] {
            0, 1, 2,
            0, 2, 3
        };
        mesh.uv = new Vector2[]{
            Vector2.zero,
            new Vector2(0, 1),
            Vector2.one,
            new Vector2(1, 0),
        };

        // The viewport's top-right corner at distance 1, moved into local space and doubled, gives
        // the view's full width and height at the quad's depth of 1.
        Vector3 viewSize = splashCamera.ViewportToWorldPoint(new Vector3(1, 1, 1));
        viewSize = transform.worldToLocalMatrix.MultiplyPoint(viewSize);
        viewSize *= 2;
        viewSize.z = 1; 

        mSplashQuad = new GameObject("__splashQuad");
        mSplashQuad.AddComponent<MeshFilter>().mesh = mesh;
        mSplashQuad.AddComponent<MeshRenderer>().material = new Material(Shader.Find("WShader/Color"));
        mSplashQuad.transform.parent = transform;
        mSplashQuad.transform.localRotation = Quaternion.identity;
        mSplashQuad.transform.localPosition = new Vector3(0, 0, 1);

        Texture2D tex = LoadSplashTexture();
        mSplashQuad.GetComponent<MeshRenderer>().material.mainTexture = tex;

        if (tex) {
            //平铺
            float scale = Mathf.Max(viewSize.y / tex.height, viewSize.x / tex.width);
            mSplashQuad.transform.localScale = new Vector3(tex.width, tex.height) * scale;
        } else {
            mSplashQuad.transform.localScale = viewSize;
        }
    }
    Texture2D LoadSplashTexture()
    {
        int width = Screen.width;
        int height = Screen.height;
        var imgs = new List<LaunchImage>();
        imgs.Add(new LaunchImage("Default", 320, 480));
        imgs.Add(new LaunchImage("Default@2x", 640, 960));
        imgs.Add(new LaunchImage("Default-568h@2x", 640, 1136));
        imgs.Add(new LaunchImage("Default-667h@2x", 750, 1334));
        imgs.Add(new LaunchImage("Default-Landscape", 1024, 768));
        imgs.Add(new LaunchImage("Default-Landscape@2x", 2048, 1536));
        imgs.Add(new LaunchImage("Default-Landscape@3x", 2048, 1152));
        imgs.Add(new LaunchImage("Default-Landscape@4x", 2436, 1125));
        imgs.Add(new LaunchImage("Default-Portrait", 768, 1024));
        imgs.Add(new LaunchImage("Default-Portrait@2x", 1536, 2048));
        imgs.Add(new LaunchImage("Default-Portrait@3x", 1152, 2048));
        string splashName = width > height ? "Default-Landscape" : "Default-Portrait";

       // 按宽高比先筛选， 如果有相同的，找到长宽最接近设备分辨率的  没找到 返回null 则会走默认值
        var sameRatioImgs = new List<LaunchImage>();
        float ratio = width * 1f / height;
        foreach(var img in imgs) {
            // Keeps the sizes whose aspect ratio is within 0.05 of the screen's. A 2048x1536
            // screen (1.333) keeps Default-Landscape and Default-Landscape@2x.
            if (Mathf.Abs(img.Width / img.Height - ratio) < 0.05f) {
                sameRatioImgs.Add(img);
            }
        }
      
     
        LaunchImage bestFit = null;
        foreach(var img in sameRatioImgs) {
            if (bestFit == null) {
                bestFit = img;
            } else if (Mathf.Abs(img.Width / width - 1) < Mathf.Abs(bestFit.Width / width - 1)) {
                bestFit = img;
            }
        }
        if (bestFit != null){
            splashName = bestFit.Name;
        }
        // LoadImage replaces the 2x2 size with the decoded image's own size.
        Texture2D tex = new Texture2D(2, 2, TextureFormat.RGB24, false);
        string imgPath = Path.Combine(Application.streamingAssetsPath, string.IsNullOrEmpty(sLastSplashPath) ? splashName + ".png" : sLastSplashPath + "/" + splashName + ".png");
        if (imgPath.Contains("://"))   //Android "jar:file://"
        {
            WWW www = new WWW(imgPath);
            var checkStartTime = Time.realtimeSinceStartup;
            // Blocks while polling the request and gives up after 3 seconds of real time, so the
            // quad is left untextured.
            while (!www.isDone)
            {
                if (Time.realtimeSinceStartup - checkStartTime > 3) //超过3秒加载不成功就break 当sleep处理
                {
                    Destroy(tex);
                    return null;
                }
            }
            tex.LoadImage(www.bytes);
            return tex;
        }
        else
        {
            if (File.Exists(imgPath)) {
                tex.LoadImage(File.ReadAllBytes(imgPath));
                return tex;
            } else {
                Destroy(tex);
                return null;
            }
        }
    }
    void Fadeout(float delayTime)
    {
        Material mat = mSplashQuad.GetComponent<MeshRenderer>().material;
        // Fades the alpha to zero over 0.3 seconds after the delay, then destroys the texture and
        // the splash object along with its camera.
        mat.DOFade(0.0f, 0.3f)
            .SetDelay(delayTime).SetEase(Ease.Linear)
        .OnComplete(() => {
            if (mat.mainTexture) {
                Destroy(mat.mainTexture);
            }
            Destroy(gameObject);
        });
    }
}
