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
        
        XmlDocument hotfixDoc = new XmlDocument();
        TextAsset textAsset = Resources.Load<TextAsset>("Hotfix");
        XmlReader reader = XmlReader.Create(new StringReader(textAsset.text));
        hotfixDoc.Load(reader);
        string hotfixChunk = string.Empty;
        foreach (XmlElement element in hotfixDoc.ChildNodes[0])
        {            
                foreach (XmlElement methodElement in element)
                {
                    // The class name is inserted unquoted as a Lua expression, the method name as
                    // a quoted string, and Fun verbatim, so Fun must itself be valid Lua.
                    hotfixChunk = string.Format("xlua.hotfix({0}, '{1}', {2})", element.Name, methodElement.Name, methodElement.GetAttribute("Fun"));
                    Debug.Log(hotfixChunk);
                    luaenv.DoString(hotfixChunk);
                }
            
        }
    }
}
