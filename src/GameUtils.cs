/*
 * Static helpers for Unity scenes fall into five groups: hierarchy lookups, prefab instantiation,
 * string-to-vector parsing, screen capture, and file, XML and random-number utilities. The capture
 * methods share static state. SetCaptureScreenParm sets the size that later captures read.
 * CaptureScreen renders into a cached RenderTexture and Texture2D that are kept between calls, and
 * ReleaseLastScreenshot frees both. The random helpers rest on two sources: RandomInt(min, max) is
 * inclusive and seeds a fresh System.Random from cryptographic bytes, while RandomInt(count) and
 * RandomSort use UnityEngine.Random.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.IO;
using System.Xml.Serialization;
using FL;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GameUtils
{
    public static T FindComponentInChildren<T>(GameObject go, string name) where T : Component
    {
        // go itself is never matched, only its descendants. Only the first object with the name is
        // checked, so a later object with the same name that has T is not found.
        go = FindGameObjectByNameInAllChildren(go, name);
        if (go == null)
        {
            return default(T);
        }
        return go.GetComponent<T>();
    }

    public static T FindComponentInParent<T>(GameObject go) where T : Component
    {
        T requiredScript = default(T);
        GameObject parent = null;

        // The search starts at the parent, not at go itself, and walks up recursively. It returns
        // null once the root is passed without a match.
        if (go.transform.parent != null)
        {
            parent = go.transform.parent.gameObject;
            requiredScript = parent.GetComponent<T>();
            if (requiredScript == null)
            {
                return FindComponentInParent<T>(parent);
            }
            else
            {
                return requiredScript;
            }
        }
        else
        {
            return requiredScript;
        }
    }
    //Find child gameobject by name
    public static GameObject FindGameObjectByName(GameObject parent, string name)
    {
        if (parent == null) return null;

        Transform t = parent.transform;
        // Only direct children are checked, in sibling order.
        foreach (Transform tr in t)
        {
            if (tr.gameObject.name == name)
                return tr.gameObject;
        }

        return null;
    }

    //Find child gameobject by name in all children
    public static GameObject FindGameObjectByNameInAllChildren(GameObject parent, string name)
    {
        if (parent == null) return null;


        // At each level every direct child is checked before any subtree. After that, subtrees are
        // searched depth-first in sibling order, so the result is not always the shallowest match
        // overall.
        GameObject result = FindGameObjectByName(parent, name);
        if (result != null) return result;

        Transform t = parent.transform;
        foreach (Transform tr in t)
        {
            result = FindGameObjectByNameInAllChildren(tr.gameObject, name);
            if (result != null)
                return result;
        }

        return null;
    }

    public static GameObject FindParentGameObject(GameObject obj, string name)
    {
        if (obj == null) return null;


        // go itself is skipped; the walk covers ancestors only and returns the nearest one with
        // the name.
        Transform t = obj.transform.parent;
        if (t != null)
        {
            if (t.gameObject.name == name)
                return t.gameObject;
            return FindParentGameObject(t.gameObject, name);
        }

        return null;
    }

    //Instantiate
    public static GameObject InstantiatePrefab(string prefabFullpath)
    {
        // The path is relative to a Resources folder. The `as` cast yields null when the loaded
        // asset is not a GameObject.
        return UnityEngine.Object.Instantiate(Resources.Load(prefabFullpath)) as GameObject;
    }

    //Instantiate
    public static GameObject InstantiatePrefab(string prefabFullpath, GameObject parent)
    {
        return UnityEngine.Object.Instantiate(Resources.Load(prefabFullpath), parent.transform) as GameObject;
    }

    //Instantiate
    public static GameObject InstantiatePrefab (string prefabFullpath, Vector3 pos, Quaternion rotation, GameObject parent)
    {
        return UnityEngine.Object.Instantiate(Resources.Load(prefabFullpath), pos, rotation, parent.transform) as GameObject; 
    }

	public static GameObject AddChild (GameObject parent, GameObject child, bool layerFollowParent = true)
    {
        if (layerFollowParent)
        {
            // Only the child's own layer changes; its descendants keep their layers.
            child.layer = parent.layer;
        }
		child.transform.parent = parent.transform;
		// Assigning transform.parent keeps the world pose, so the local values are reset
		// afterwards to place the child at the parent's origin with unit scale and no rotation.
		child.transform.localScale = Vector3.one;
		child.transform.localRotation = Quaternion.identity;
		child.transform.localPosition = Vector3.zero;

		return child;
	}

    //Get component from game object, even if it does not have the component, add one to it.
    public static T GetComponent<T>(GameObject Object) where T : Component
    {
        T result = Object.GetComponent<T>();
        if(result == null)
        {
            result = Object.AddComponent<T>();
        }
        return result;
    }

    public static void DestroyChildObj(GameObject Object)
    {
        // Destroy is deferred to the end of the frame, so the children stay in place and
        // GetChild(i) remains valid for the whole loop.
        int childCount = Object.transform.childCount;
        for (int i = 0; i < childCount; ++i)
        {
            UnityEngine.Object.Destroy(Object.transform.GetChild(i).gameObject);
        }
    }
    
	public static bool  Equals(String str1, String str2)
	{
		if( str1.Equals (str2) )
		{
			return true;
		}
		// Unity names instantiated copies with this suffix, so "Enemy(Clone)" equals "Enemy" in
		// either order. A null str1 throws.
		String suffix = "(Clone)";
		if(str1.EndsWith(suffix) )
		{
			String s2 = str2 + suffix;
			if(s2.Equals ( str1))
			{
				return true;
			}
		}
		else if(str2.EndsWith(suffix))
		{
			String s1 = str1 + suffix;
			if(s1.Equals ( str2 ) )
			{
				return true;
			}
		}

		return false;
	}

	public static Vector2 ParsePositionString(string str)
	{
		// (-100.00, 0.00)
		int idx = str.IndexOf(',');
		if(idx <= 0)
		{
			return Vector2.zero;
		}
        float x = 0.0f;
		float y = 0.0f;
		// For "(-100.00, 0.00)", idx is 8, x reads "-100.00" and y reads " 0.00" (length
		// 15-8-2=5), whose leading space the parse accepts. A failed parse leaves 0.
		float.TryParse(str.Substring(1, idx - 1), out x);
		float.TryParse(str.Substring(idx + 1, str.Length - idx - 2), out y);

		return new Vector2(x, y);
	}

	public static Vector3 ParseVector3String(string str)
	{
		// (-100.00, 0.00, 0.00)
        Vector3 v = new Vector3();
		int idx = str.IndexOf(',');
		// This expects exactly one space after each comma, as in Vector3.ToString. For "(-100.00,
		// 0.00, 0.00)", idx=8 and idx2=14, y is Substring(10,4) and z is Substring(16,4), each
		// "0.00".
		float.TryParse(str.Substring(1, idx - 1), out v.x);

		int idx2 = str.IndexOf(',', idx + 1);
		float.TryParse(str.Substring(idx + 2, idx2 - idx - 2), out v.y);
		float.TryParse(str.Substring(idx2 + 2, str.Length - idx2 - 3), out v.z);

		return v;
	}

	public static Vector2 ParseVector2String(string str)
	{
        // (14.00, -10.00)
        Vector2 v = new Vector2();
		int idx = str.IndexOf(',');
		// For "(14.00, -10.00)", idx=6, x is Substring(1,5)="14.00" and y is
		// Substring(8,6)="-10.00".
		float.TryParse(str.Substring(1, idx - 1), out v.x);         
		float.TryParse(str.Substring(idx + 2, str.Length - idx - 3), out v.y);       

		return v;
	}
    
    public static bool IsPlaying(Animator animator, string name, int layerIndex = 0)
    {
        bool ret = false;
        if(animator != null)
        {
            // During a transition, a match in either the source or the target state counts as
            // playing.
            if (animator.IsInTransition(layerIndex))
            {
                AnimatorStateInfo nextInfo = animator.GetNextAnimatorStateInfo(layerIndex);
                AnimatorStateInfo currentInfo = animator.GetCurrentAnimatorStateInfo(layerIndex);
                if (currentInfo.IsName(name) || nextInfo.IsName(name))
                {
                    ret = true;
                }
            }
            else
            {
                AnimatorStateInfo currentInfo = animator.GetCurrentAnimatorStateInfo(layerIndex);
                if (currentInfo.IsName(name))
                {
                    ret = true;
                }
            }
        }
        
        return ret;
    }

    public static Texture2D GetLastScreenshotTexture2D()
    {
        // This returns the shared cached texture, which the next capture overwrites and
        // ReleaseLastScreenshot destroys.
        return s_lastCSTexture;
    }

    private static RenderTexture s_lastCSRender = null;
    private static Texture2D s_lastCSTexture = null;
    private static string s_lastCSFromFileName = null;
    private static bool isCapFullScreen = true;
    private static Vector2 capSize = Vector2.zero;

    public static Texture2D CaptureScreenWithWaterMark3D(string texResPath,bool isTransparent = false, int cullingMask = -1)
    {
        Camera camera = null;
        GameObject obj = null;
        Texture2D texture = null;
        int width = 0;
        int height = 0;
        width = isCapFullScreen ? Screen.width : (int)capSize.x;
        height = isCapFullScreen ? Screen.height : (int)capSize.y;
        // In full-screen mode the watermark's right edge sits at the screen's right edge.
        // Otherwise it is offset to the right edge of a capture area of width capSize.x centred on
        // the screen. Vertically its centre lies half its pixel height above the bottom edge.
        float posx = isCapFullScreen ? Screen.width : (width * 0.5f + Screen.width * 0.5f);//右上角水印
        camera = Camera.main;

        texture = Resources.Load<Texture2D>(texResPath);
        obj = WJUtils.InstantiatePrefab("Prefabs/WaterMark3D", camera.gameObject);
        obj.GetComponent<MeshRenderer>().material.mainTexture = texture;
        // The quad sits just beyond the near clip plane, so it draws in front of the scene.
        float depth = camera.nearClipPlane + 0.01f;
        // This is the camera-local x offset of one UI unit at the quad's depth. Multiplying the
        // texture size by it sizes the quad to match the texture's UI size.
        float primaryAspectRatioYScale = camera.transform.worldToLocalMatrix.MultiplyPoint(camera.ScreenToWorldPoint(new Vector3(Screen.width * 0.5f + XMUGUITools.UIToPixel(1f), Screen.height * 0.5f, depth))).x;
        obj.transform.localScale = new Vector3(texture.width * primaryAspectRatioYScale, texture.height * primaryAspectRatioYScale, 1);
        obj.transform.position = camera.ScreenToWorldPoint(new Vector3(posx - (XMUGUITools.UIToPixel(texture.width) * 0.5f), XMUGUITools.UIToPixel(texture.height) * 0.5f, depth));

        Texture2D returnTexture = CaptureScreen(isTransparent, cullingMask);

        // The capture has already rendered, so the watermark quad and its texture can be released
        // now. Destroy takes effect at the end of the frame.
        Resources.UnloadAsset(texture);
        UnityEngine.Object.Destroy(obj);
        return returnTexture;
    }

    public static Texture2D CaptureScreen(bool isTransparent = false, int cullingMask = -1)
    {
        if(Camera.main == null)
        {
            Debug.Log("GameUtils CaptureScreen: not found the mainCamera.");
            return null;
        }

        return CaptureScreen(Camera.main, isTransparent, cullingMask);
    }

    /// <summary>
    /// isfullscreen 是否截全屏
    /// _size 截屏大小 isfullscreen为false有效 
    ///  </summary>
    public static void SetCaptureScreenParm(bool isfullscreen, Vector2 _size)
    {
        isCapFullScreen = isfullscreen;
        capSize = _size;
    }

    public static Texture2D CaptureScreen(Camera camera, bool isTransparent = false, int cullingMask = -1)
    {
        s_lastCSFromFileName = null;
        // The camera's own culling mask is restored after rendering. -1 means the mask is left
        // untouched.
        int saveCullingMask = camera.cullingMask;
        if (cullingMask != -1)
        {
            camera.cullingMask = cullingMask;
        }

        int width = 0;
        int height = 0;
        width = isCapFullScreen ? Screen.width : (int)capSize.x;
        height = isCapFullScreen ? Screen.height : (int)capSize.y;

        // The render target is rebuilt only when the requested size changes, so repeated captures
        // at one size reuse it.
        if (s_lastCSRender != null && (s_lastCSRender.width != width || s_lastCSRender.height != height))
        {
            s_lastCSRender.Release();
            UnityEngine.Object.Destroy(s_lastCSRender);
            s_lastCSRender = null;
        }

        if (s_lastCSRender == null)
        {
            //color precision
            s_lastCSRender = new RenderTexture(width, height, 24, RenderTextureFormat.ARGB32, RenderTextureReadWrite.sRGB);
        }

        if (s_lastCSTexture != null)
        {
            if (s_lastCSTexture.width != width || s_lastCSTexture.height != height)
            {
                UnityEngine.Object.Destroy(s_lastCSTexture);
                s_lastCSTexture = null;
            }
        }

        if (s_lastCSTexture == null)
        {
            // The format is picked only when a new texture is made, so a cached texture keeps the
            // format of the call that created it.
            s_lastCSTexture = new Texture2D(width, height, isTransparent ? TextureFormat.ARGB32 : TextureFormat.RGB24, false);
            s_lastCSTexture.wrapMode = TextureWrapMode.Clamp;
        }


        camera.targetTexture = s_lastCSRender;
        camera.Render();
        // The camera is unhooked right after this one manual render so its normal rendering goes
        // back to the screen.
        camera.targetTexture = null;

        RenderTexture.active = s_lastCSRender;

        // ReadPixels copies from RenderTexture.active, which is why the target is made active
        // first and cleared afterwards.
        s_lastCSTexture.ReadPixels(new Rect(0, 0, s_lastCSRender.width, s_lastCSRender.height), 0, 0);
        s_lastCSTexture.Apply();

        RenderTexture.active = null;

        if (cullingMask != -1)
        {
            camera.cullingMask = saveCullingMask;
        }

        return s_lastCSTexture;
    }

    public static void ReleaseLastScreenshot()
    {
        if (s_lastCSRender != null)
        {
            s_lastCSRender.Release();
            UnityEngine.Object.Destroy(s_lastCSRender);
            s_lastCSRender = null;
        }

        if (s_lastCSTexture != null)
        {
            UnityEngine.Object.Destroy(s_lastCSTexture);
            s_lastCSTexture = null;
        }
    }

    //保存贴图PNG
    public static bool SaveTexture(Texture2D texture, string toFileNameFullPath)
    {
        if (texture != null)
        {
            byte[] bytes = texture.EncodeToPNG();
            // Any existing file at the path is overwritten.
            System.IO.File.WriteAllBytes(toFileNameFullPath, bytes);
            return true;
        }

        return false;
    }

    //从Persistent取贴图
    public static Texture2D GetTexture(string toFileNameFullPath)
    {
        if (File.Exists(toFileNameFullPath))
        {
            byte[] fileData = File.ReadAllBytes(toFileNameFullPath);
            //创建texture, 希望纹理尺寸不够大，可以自动调整 
            Texture2D texture = new Texture2D(2, 2, TextureFormat.ARGB32, false);
            // LoadImage resizes the 2x2 placeholder to the image's own size.
            texture.LoadImage(fileData);
            return texture;
        }
        return null;
    }

    //删除本地贴图
    public static bool RemoveTexture(string toFileNameFullPath)
    {
        if (File.Exists(toFileNameFullPath))
        {
            File.Delete(toFileNameFullPath);
            return true;
        }
        return false;
    }

    /// <summary>
    /// 通过名称获取图片
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public static Sprite GetSprite(string name)
    {
        Texture2D texture = GetTextureFrom(name);
        if (!texture)
        {
            return null;
        }
        // The sprite covers the whole texture with its pivot at the centre. It returns null when
        // no file named name.png exists under persistentDataPath.
        return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
    }

    //保存
    public static bool SaveTextureToPersistent(Texture2D texture, string name)
    {
        return SaveTexture(texture, Application.persistentDataPath + "/" + name + ".png");
    }

    //获取
    public static Texture2D GetTextureFrom(string name)
    {
        return GetTexture(Application.persistentDataPath + "/" + name + ".png");
    }

    //删除
    public static bool RemoveTextureToPersistent(string name)
    {
        return RemoveTexture(Application.persistentDataPath + "/" + name + ".png");
    }

    public static void SaveToXml(string filePath, object sourceObj)
    {
        string saveFilePath = Application.persistentDataPath + "/" + filePath + ".xml";
        Debug.Log(saveFilePath);
        if (!string.IsNullOrEmpty(saveFilePath) && sourceObj != null)
        {
            // The file is created or overwritten, and the type written is the object's runtime
            // type.
            using (StreamWriter sw = new StreamWriter(saveFilePath))
            {
                XmlSerializer xz = new XmlSerializer(sourceObj.GetType());
                xz.Serialize(sw, sourceObj);
            }
        }
    }

    public static object LoadFromXml(string filePath, System.Type type)
    {
        string saveFilePath = Application.persistentDataPath + "/" + filePath + ".xml";
        object obj = null;
        // A missing file returns null. Callers cast the result to the type they passed.
        if (File.Exists(saveFilePath))
        {
            using (StreamReader sr = new StreamReader(saveFilePath))
            {
                XmlSerializer xz = new XmlSerializer(type);
                obj = xz.Deserialize(sr);
            }

        }
        return obj;
    }

    public static string Serializer(object obj)
    {
        MemoryStream stream = new MemoryStream();
        XmlSerializer xz = new XmlSerializer(obj.GetType());
        xz.Serialize(stream, obj);
        // The stream is rewound so the reader starts at the XML just written.
        stream.Position = 0;
        StreamReader sr = new StreamReader(stream);
        string str = sr.ReadToEnd();
        sr.Dispose();
        stream.Dispose();
        return str;
    }
    //将字符串转成int数组
    public static List<int> GetIntList(string value)
    {
        char[] array = value.ToCharArray();
        List<int> list = new List<int>();
        for (int i = 0; i < array.Length; ++i)
        {
            // Each character must be a digit, so "123" gives [1, 2, 3]. Any other character makes
            // int.Parse throw.
            int num = int.Parse(array[i].ToString());
            list.Add(num);
        }
        return list;
    }

    public static void RandomSort<T>(List<T> values)
    {
        // Swaps each position with itself or a random later one, so every order is equally likely.
        for (int i = 0; i < values.Count - 1; ++i)
        {
            int id0 = i;
            int id1 = UnityEngine.Random.Range(i, values.Count);
            T tmp = values[id0];
            values[id0] = values[id1];
            values[id1] = tmp;
        }
    }

    public static List<int> GetUniqueRandom(int max, int count)
    {
        List<int> rand = new List<int>();

        // When count is not below max, all max values are drawn. The result is sorted
        // ascending, not in draw order.
        if (max <= count)
        {
            count = max;
        }

        for (int i = 0; i < count; ++i)
        {
            // rnd counts among the values still free. Walking the sorted list bumps it past each
            // taken value at or below it. With max=5, taken {1,3} and rnd=2: 2>=1 gives 3, then
            // 3>=3 gives 4, so 4 is drawn.
            int rnd = UnityEngine.Random.Range(0, max - i);
            for (int j = 0; j < rand.Count; ++j)
            {
                if (rnd >= rand[j])
                {
                    ++rnd;
                }
            }
            rand.Add(rnd);
            rand.Sort();
        }

        return rand;
    }

    public static T RandomList<T>(List<T> list)
    {
        if (list.Count != 0)
        {
            // RandomInt's upper bound is inclusive, hence Count-1.
            int index = RandomInt(0, list.Count - 1);
            return list[index];
        }

        return default(T);
    }

    public static T RandomListNotRepeat<T>(List<T> list, HashSet<int> set)
    {
        if (list.Count != 0)
        {
            int index = RandomIntNotRepeat(0, list.Count - 1, set);
            return list[index];
        }

        return default(T);
    }

    //输出为正负
    public static int RandomIntOPP(int min, int max)
    {
        int opp = RandomInt(0, 1);
        if (opp > 0)
        {
            // The sign is a coin flip. When min is 0, a result of 0 can come from either branch.
            return RandomInt(min, max);
        }
        else
        {
            return -RandomInt(min, max);
        }
    }

    private static bool IsExit(HashSet<int> set, int value)
    {
        if (!set.Contains(value))
        {
            // As a side effect, a value not yet seen is recorded here. It returns true only for a
            // repeat.
            set.Add(value);
            return false;
        }

        return true;
    }

    //输出不重复 当设定的封闭区间值不足以覆盖输出量 会自动清空缓存
    public static int RandomIntNotRepeat(int min, int max, HashSet<int> set)
    {
        var absv = Mathf.Max(min, max) - Mathf.Min(min, max) + 1;
        // Once every value in the inclusive range has been used, the set is emptied so draws
        // restart. For example, min=1, max=3 and set {1,2,3} is cleared.
        if (absv == set.Count)
        {
            set.Clear();
        }

        int rand = RandomInt(min, max);
        // This redraws until IsExit reports a new value, which it also adds to the set.
        for (; IsExit(set, rand); rand = RandomInt(min, max)) ;
        return rand;
    }

    public static HashSet<int> RandomIntNotRepeat(int min, int max)
    {
        HashSet<int> set = new HashSet<int>();
        var absv = Mathf.Max(min, max) - Mathf.Min(min, max) + 1;
        // Each pass yields a value not yet in the set, so after absv passes the set holds every
        // integer from min to max.
        for (int i = 0; i < absv; ++i)
        {
            int rand = RandomIntNotRepeat(min, max, set);
            set.Add(rand);
        }
        return set;
    }

    //随机是否
    public static bool Hit()
    {
        int value = RandomInt(0, 1);
        if (value == 1)
        {
            return true;
        }
        return false;
    }

    public static int RandomInt(int count)
    {
        // Unity's integer Range excludes the upper bound, giving 0 to count-1.
        return UnityEngine.Random.Range(0, count);
    }

    //原理同 RandomInt
    public static int RandomInt(int min, int max)
    {
        // A new generator per call, seeded from cryptographic bytes, keeps back-to-back calls from
        // sharing a seed. max + 1 makes max itself reachable.
        System.Random random = new System.Random(GetRandomSeed());
        return random.Next(min, max + 1);
    }

    //创建 RNGCryptoServiceProvider 类的新实例。 
    private static int GetRandomSeed()
    {
        byte[] bytes = new byte[4];
        System.Security.Cryptography.RNGCryptoServiceProvider rng = new System.Security.Cryptography.RNGCryptoServiceProvider();
        rng.GetBytes(bytes);
        // The four random bytes form the seed and may give a negative int.
        return BitConverter.ToInt32(bytes, 0);
    }

}
