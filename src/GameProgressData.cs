/*
 * Stores player progress in PlayerPrefs and in PNG files under Application.persistentDataPath.
 * This covers first-run flags, the selected role, per-role dress and hands choices, new-dress
 * marks, DIY settings, hue values, the level ID and a generated user ID. Each getter supplies a
 * default for keys that were never written, and most setters call PlayerPrefs.Save straight after
 * writing. Keys are built by string concatenation, so callers must pass the same roleKey,
 * dressType or key strings on read and write.
 */
using System;
using UnityEngine;

public class GameProgressData : FL.Singleton<GameProgressData>
{
    private const string s_datakey_select_role_key = "[select_role_key]";

    public const int MaxDiyDressCount = 5;
    public const int MaxDiyHairCount = 5;
    
    public bool IsFirstRunMainScene()
    {
        // Defaults to 1, so the flag reads true until DisenableFirstRunMainScene stores 0.
        return PlayerPrefs.GetInt("IsFirstRunMainScene", 1) == 1;
    }

    public void DisenableFirstRunMainScene()
    {
        PlayerPrefs.SetInt("IsFirstRunMainScene", 0);
    }

    public bool IsFirstRunGame()
    {
        return PlayerPrefs.GetInt("IsFirstRunGame", 1) == 1;
    }

    public void DisenableFirstRunGame()
    {
        PlayerPrefs.SetInt("IsFirstRunGame", 0);
        PlayerPrefs.Save();
    }

    public string SelectRoleKey
    {
        get { return GetSelectRoleKey(); }
        set { SaveSelectRoleKey(value); }
    }

    protected string GetSelectRoleKey()
    {
        // Returns "Princess" when no role has been saved yet.
        return PlayerPrefs.GetString(s_datakey_select_role_key, "Princess");
    }

    protected void SaveSelectRoleKey(string selectRoleKey)
    {
        PlayerPrefs.SetString(s_datakey_select_role_key, selectRoleKey);
        PlayerPrefs.Save();
    }
    
    protected string ConnectDressKey(string roleKey, string dressType)
    {
        // Example: roleKey Princess and dressType Top give [RolePrincess_DressTop]; the _Dress and
        // _Hands segments keep dress and hands keys apart.
        return "[Role" + roleKey + "_Dress" + dressType + "]";
    }

    public string QueryDress(string roleKey, string dressType)
    {
        // An empty string means no dress is stored for that role and type.
        return PlayerPrefs.GetString(ConnectDressKey(roleKey, dressType), string.Empty);
    }

    public void SetDress(string roleKey, string dressType, string dressKey)
    {
        PlayerPrefs.SetString(ConnectDressKey(roleKey, dressType), dressKey);
        PlayerPrefs.Save();
    }
    
    public void ClearDress(string roleKey, string dressType)
    {
        PlayerPrefs.DeleteKey(ConnectDressKey(roleKey, dressType));
    }
    
    protected string ConnectHandsKey(string roleKey, string dressType)
    {
        return "[Role" + roleKey + "_Hands" + dressType + "]";
    }

    public string QueryHands(string roleKey, string dressType)
    {
        return PlayerPrefs.GetString(ConnectHandsKey(roleKey, dressType), string.Empty);
    }

    public void SetHands(string roleKey, string dressType, string dressKey)
    {
        PlayerPrefs.SetString(ConnectHandsKey(roleKey, dressType), dressKey);
        PlayerPrefs.Save();
    }
    
    public void ClearHands(string roleKey, string dressType)
    {
        PlayerPrefs.DeleteKey(ConnectHandsKey(roleKey, dressType));
    }

    public bool IsFirstRun()
    {
        // This flag uses the opposite encoding to the other first-run flags: 0, the default, means
        // first run, and SetIsFirstRun(true) stores 0.
        return PlayerPrefs.GetInt("IsFirstRun", 0) == 0;
    }

    public void SetIsFirstRun(bool isFirstRun)
    {
        PlayerPrefs.SetInt("IsFirstRun", isFirstRun ? 0 : 1);
        PlayerPrefs.Save();
    }

    public bool IsNewDress(string dressKey)
    {
        // A dress counts as new until SetIsNewDress stores 0 for it.
        return PlayerPrefs.GetInt("IsNewDress_" + dressKey, 1) != 0;
    }

    public void SetIsNewDress(string dressKey, bool isNew)
    {
        PlayerPrefs.SetInt("IsNewDress_" + dressKey, isNew ? 1 : 0);
        PlayerPrefs.Save();
    }

    public bool IsDiyType(string dressType)
    {
        // Stored under dressType followed by IsDiyType; any nonzero value means DIY.
        return PlayerPrefs.GetInt(dressType +"IsDiyType" , 0) != 0;
    }

    public void SetDiyType(string dressType, bool DressedDress)
    {
        PlayerPrefs.SetInt(dressType +"IsDiyType", DressedDress ? 1 : 0);
        PlayerPrefs.Save();
    }

    public int GetHue(string key)
    {
        // Returns -1 when no value is stored under the key.
        return PlayerPrefs.GetInt(key, -1);
    }

    public void SaveHue(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
    }

    public void SaveDiyIndex(string key, int DiyIndex)
    {
        PlayerPrefs.SetInt(key + "DiyIndex", DiyIndex);
        PlayerPrefs.Save();
    }

    public int GetDiyIndex(string key)
    {
        // The default is MaxDiyDressCount - 1, which is 4.
        return PlayerPrefs.GetInt(key + "DiyIndex", MaxDiyDressCount - 1);
    }

    public void SaveDiyInfo(string key, string info)
    {
        PlayerPrefs.SetString(key + "DiyInfo", info);
        PlayerPrefs.Save();
    }

    public string GetDiyInfo(string key)
    {
        return PlayerPrefs.GetString(key + "DiyInfo", string.Empty);
    }

    protected bool SaveTexture(Texture2D texture, string fullPath)
    {
        // Returns false without touching the file when the texture is null or destroyed.
        if (texture)
        {
            System.IO.File.WriteAllBytes(fullPath, texture.EncodeToPNG());
            return true;
        }
        return false;
    }

    protected Texture2D GetTexture(string fullPath)
    {
        if (System.IO.File.Exists(fullPath))
        {
            // The 2x2 size is a placeholder; LoadImage replaces it with the decoded image's size.
            Texture2D texture = new Texture2D(2, 2, TextureFormat.ARGB32, false);
            texture.LoadImage(System.IO.File.ReadAllBytes(fullPath));
            return texture;
        }
        return null;
    }

    protected bool RemoveTexture(string fullPath)
    {
        if(System.IO.File.Exists(fullPath))
        {
            System.IO.File.Delete(fullPath);
            return true;
        }
        return false;
    }

    public Texture2D GetTextureWithName(string name)
    {
        // Example: name avatar maps to persistentDataPath/avatar.png; all three texture helpers
        // build the path the same way.
        return GetTexture(Application.persistentDataPath + "/" + name + ".png");
    }

    public bool SaveTextureWithName(Texture2D tex, string name)
    {
        return SaveTexture(tex, Application.persistentDataPath + "/" + name + ".png");
    }

    public bool RemoveTextureWithName(string name)
    {
        return RemoveTexture(Application.persistentDataPath + "/" + name + ".png");
    }

    public static void SaveLevelID(int level)
    {
        PlayerPrefs.SetInt("LevelID", level);
        PlayerPrefs.Save();
    }

    public static int GetLevelID()
    {
        // Static, unlike most members; defaults to level 1.
        return PlayerPrefs.GetInt("LevelID", 1);
    }
    
    public string GetUserID ()
    {
        // An ID is created only when none is stored, so later calls return the same hash of the
        // device identifier plus the time of day.
        if (string.IsNullOrEmpty(PlayerPrefs.GetString("GetUserID", string.Empty)))
        {
            PlayerPrefs.SetString("GetUserID", CryptUtils.Md5(SystemInfo.deviceUniqueIdentifier + DateTime.Now.TimeOfDay.ToString()));
        }
        
        return PlayerPrefs.GetString("GetUserID", string.Empty);
    }
}
