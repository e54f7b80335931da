/*
 * Holds a fixed, hard-coded table of default dress-up entries, each keyed by a colon-joined
 * character and slot name such as "Princess:Hair", and mapped to a dress key and resource path(s).
 * Dic builds the shared static table lazily on first use, and both lookup methods call it first,
 * so callers never need to initialise anything. Tem returns the single entry whose key exactly
 * equals its joined arguments, while Lis returns every entry whose key begins with the given key
 * segments.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// One default outfit entry; key is the lookup key in msData and ResName may hold several
/// comma-separated resource paths, as in the skin entries.
/// </summary>
public class DefaultDressupTemplate
{

    public string key;
    ///<summary> 服装名 </summary>
    public string DressKey;
    ///<summary> 资源名 </summary>
    public string ResName;
    ///<summary> 调整位置 </summary>
    public string LocationAdjust;

    /// <summary>
    /// Shared table filled once by Dic; keys must be unique because Dictionary.Add throws on a
    /// duplicate.
    /// </summary>
    protected static Dictionary<string, DefaultDressupTemplate> msData = new Dictionary<string, DefaultDressupTemplate>();

    /// <summary>
    /// Guards Dic so the table is filled only on its first call.
    /// </summary>
    protected static bool msIsInit = false;

    public DefaultDressupTemplate()
    {
    }

    /// <summary>
    /// Appends ":" after every key segment and after every stored key before the prefix test, so
    /// whole segments are compared: Lis("Prince") builds "Prince:", which matches
    /// "Prince:PrinceHair:" but not "Princess:Dress:". With no arguments the prefix is empty and
    /// every entry is returned; a null argument throws on ToString.
    /// </summary>
    public static List<DefaultDressupTemplate> Lis(params object[] keys)
    {
        Dic();
        string strKey = string.Empty;
        foreach (var item in keys)
        {
            strKey += item.ToString() + ":";
        }

        List<DefaultDressupTemplate> DependList = new List<DefaultDressupTemplate>();

        foreach (var Item in msData)
        {
            if ((Item.Key + ":").StartsWith(strKey))
            {
                DependList.Add(Item.Value);
            }
        }

        return DependList;
    }

    /// <summary>
    /// The flag is set before the entries are added; this call fills twelve entries (six Princess,
    /// five Prince, one Girl), each with an empty LocationAdjust.
    /// </summary>
    public static Dictionary<string, DefaultDressupTemplate> Dic()
    {
        if (!msIsInit)
        {
            msIsInit = true;
            DefaultDressupTemplate temp = new DefaultDressupTemplate();
            temp.key = "Princess" + ":" + "Dress";
            temp.DressKey = "PrincessDress_01";
            temp.ResName = "Entities/DressUp/Prefab/CH_Princess_clothes_01A";
            temp.LocationAdjust = string.Empty;
            msData.Add(temp.key, temp);

            temp = new DefaultDressupTemplate();
            temp.key = "Princess" + ":" + "Skin";
            temp.DressKey = "Skin_01";
            temp.ResName = "Entities/DressUp/Texture/CH_Princess_body_01_d,Entities/DressUp/Texture/CH_Princess_face_01A_d";
            temp.LocationAdjust = string.Empty;
            msData.Add(temp.key, temp);

            temp = new DefaultDressupTemplate();
            temp.key = "Princess" + ":" + "Hair";
            temp.DressKey = "Hair_01";
            temp.ResName = "Entities/DressUp/Prefab/CH_Princess_Hair_01";
            temp.LocationAdjust = string.Empty;
            msData.Add(temp.key, temp);

            temp = new DefaultDressupTemplate();
            temp.key = "Princess" + ":" + "Shoes";
            temp.DressKey = "PrincessShoes_01";
            temp.ResName = "Entities/DressUp/Prefab/CH_Princess_shoes_01A";
            temp.LocationAdjust = string.Empty;
            msData.Add(temp.key, temp);

            temp = new DefaultDressupTemplate();
            temp.key = "Princess" + ":" + "Eyelash";
            temp.DressKey = "Eyelash_01";
            temp.ResName = "Entities/DressUp/Texture/Eyelash_01_d";
            temp.LocationAdjust = string.Empty;
            msData.Add(temp.key, temp);

            temp = new DefaultDressupTemplate();
            temp.key = "Princess" + ":" + "Brow";
            temp.DressKey = "Brow_01";
            temp.ResName = "Entities/DressUp/Texture/Eyebrow_01_d";
            temp.LocationAdjust = string.Empty;
            msData.Add(temp.key, temp);

            temp = new DefaultDressupTemplate();
            temp.key = "Prince" + ":" + "PrinceSkin";
            temp.DressKey = "PrinceSkin_01";
            temp.ResName = "Entities/DressUp/Texture/CH_Prince_body_01_d,Entities/DressUp/Texture/CH_Prince_face_01_d,Entities/DressUp/Texture/CH_Prince_face_01_d";
            temp.LocationAdjust = string.Empty;
            msData.Add(temp.key, temp);

            temp = new DefaultDressupTemplate();
            temp.key = "Prince" + ":" + "PrinceHair";
            temp.DressKey = "PrinceHair_01";
            temp.ResName = "Entities/DressUp/Prefab/CH_Prince_Hair_01A";
            temp.LocationAdjust = string.Empty;
            msData.Add(temp.key, temp);

            temp = new DefaultDressupTemplate();
            temp.key = "Prince" + ":" + "PrinceClothes";
            temp.DressKey = "PrinceClothes_01";
            temp.ResName = "Entities/DressUp/Prefab/SC_P006_PR_Jacket_01A";
            temp.LocationAdjust = string.Empty;
            msData.Add(temp.key, temp);

            temp = new DefaultDressupTemplate();
            temp.key = "Prince" + ":" + "PrincePants";
            temp.DressKey = "PrincePants_01";
            temp.ResName = "Entities/DressUp/Prefab/SC_P006_PR_Trousers_01A";
            temp.LocationAdjust = string.Empty;
            msData.Add(temp.key, temp);

            temp = new DefaultDressupTemplate();
            temp.key = "Prince" + ":" + "PrinceShoes";
            temp.DressKey = "PrinceShoes_01";
            temp.ResName = "Entities/DressUp/Prefab/SC_P006_PR_Shoes_01A";
            temp.LocationAdjust = string.Empty;
            msData.Add(temp.key, temp);

            temp = new DefaultDressupTemplate();
            temp.key = "Girl" + ":" + "GirlDress";
            temp.DressKey = "GirlDress_01";
            temp.ResName = "Entities/DressUp/Prefab/CH_FlowerGirl_clothes_01A";
            temp.LocationAdjust = string.Empty;
            msData.Add(temp.key, temp);
        }

        return msData;
    }


    /// <summary>
    /// Joins the arguments with ":" and needs an exact match, e.g. Tem("Princess", "Skin") looks up
    /// "Princess:Skin"; returns null when nothing matches, and an empty argument list throws when
    /// keys[0] is read.
    /// </summary>
    public static DefaultDressupTemplate Tem(params object[] keys)
    {
        Dic();
        StringBuilder keyTemp = new StringBuilder(keys[0].ToString());
        if (keys.Length > 1)
        {
            for (int i = 1; i < keys.Length; i++)
            {
                keyTemp.Append(":").Append(keys[i].ToString());
            }
        }

        DefaultDressupTemplate result;
        if (msData.TryGetValue(keyTemp.ToString(), out result))
        {
            return result;
        }
        else
            return null;
    }
}
