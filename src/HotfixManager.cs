using UnityEngine;
using System.IO;
using System.Xml;
using XLua;

/// <summary>
/// 用于Lua模式加载
/// </summary>
public class HotfixManager : MonoBehaviour
{
    void Start()
    {
    }


    public void FixMethod()
    {
        LuaEnv luaenv = new LuaEnv();
        
        XmlDocument Test = new XmlDocument();
        TextAsset textAsset = Resources.Load<TextAsset>("Hotfix");
        XmlReader reader = XmlReader.Create(new StringReader(textAsset.text));
        Test.Load(reader);
        string HotLu = string.Empty;
        foreach (XmlElement element in Test.ChildNodes[0])
        {            
                foreach (XmlElement Emt in element)
                {
                    // Each child of the root names a class, and each grandchild names a method
                    // whose Fun attribute holds the Lua replacement, giving one xlua.hotfix call
                    // per method.
                    HotLu = string.Format("xlua.hotfix({0}, '{1}', {2})", element.Name, Emt.Name, Emt.GetAttribute("Fun"));
                    Debug.Log(HotLu);
                    luaenv.DoString(HotLu);
                }
            
        }
    }
}
