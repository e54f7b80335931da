/*
 * Builds a static lookup table, on first use, that maps string keys to DressupTemplate records.
 * Each record holds a type name and six more strings: path-like resource names, effect attach
 * points, effect paths, and per-type extra values. Dic() checks msIsInit; on the first call it
 * sets the flag and makes one AddTemplate call per entry, and on later calls it goes straight to
 * returning msData. AddTemplate copies its seven arguments onto a new DressupTemplate and inserts
 * it into msData under its key. msData must already exist before the first call, and every caller
 * gets the same dictionary object, so any change one caller makes is seen by all later callers.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public partial class DressupTemplate
{
    /// <summary>
    /// Returns the shared key-to-template dictionary and fills it on the first call. In every entry
    /// below, the key is the type string plus an underscore and a two-digit number, such as Belt_16
    /// of type Belt. The number in the key does not always match the number in the asset path; the
    /// per-block comments below trace how they map. The order of the AddTemplate calls only fixes
    /// the order of insertion. Lookups by key do not depend on it, and the Dictionary type does not
    /// promise any enumeration order, so code that needs numeric order must sort.
    /// </summary>
    public static Dictionary<String, DressupTemplate> Dic()
    {
        // The flag, not a check on the dictionary, decides whether the table is filled. A caller
        // that cleared msData without resetting the flag would get an empty table from every later
        // call, because the rows are never added again.
        if (!msIsInit)
        {
            // The flag is set before any row is added. If an AddTemplate call throws, for example
            // on a repeated key, the flag stays true, and later calls return the partly filled
            // dictionary without retrying. Any call to Dic() made while the table is being filled
            // would also see the flag set and get back the partial table.
            msIsInit = true;

            // The PrinceSkin entries list three comma-separated texture paths in the resource
            // column: one body path followed by the same face path twice. The princess Skin
            // entries further down list two paths, so code that splits this column on commas gets
            // three parts here and two there. All three PrinceSkin entries use Location_Shoes as
            // the effect point and share one effect path.
            AddTemplate("PrinceSkin_01", "PrinceSkin", "", "Entities/DressUp/Texture/CH_Prince_body_01_d,Entities/DressUp/Texture/CH_Prince_face_01_d,Entities/DressUp/Texture/CH_Prince_face_01_d", "Location_Shoes", "Particles/P001_PrincessDress/Effct_huanzhuang", "");
            AddTemplate("PrinceSkin_02", "PrinceSkin", "", "Entities/DressUp/Texture/CH_Prince_body_02_d,Entities/DressUp/Texture/CH_Prince_face_02_d,Entities/DressUp/Texture/CH_Prince_face_02_d", "Location_Shoes", "Particles/P001_PrincessDress/Effct_huanzhuang", "");
            // The PrinceSkin numbering follows the asset numbering directly: PrinceSkin_03 points
            // at the body_03 and face_03 textures.
            AddTemplate("PrinceSkin_03", "PrinceSkin", "", "Entities/DressUp/Texture/CH_Prince_body_03_d,Entities/DressUp/Texture/CH_Prince_face_03_d,Entities/DressUp/Texture/CH_Prince_face_03_d", "Location_Shoes", "Particles/P001_PrincessDress/Effct_huanzhuang", "");

            // The PrinceHair entries map key numbers to hair prefabs in groups of six per letter.
            // For key n, the asset number is ((n-1) mod 6)+1 and the letter is A, B or C for (n-1)
            // div 6 = 0, 1 or 2. Example: PrinceHair_07 gives (6 mod 6)+1 = 1 and 6 div 6 = 1, so
            // Hair_01B, which matches the entry below.
            AddTemplate("PrinceHair_01", "PrinceHair", "", "Entities/DressUp/Prefab/CH_Prince_Hair_01A", "Location_Hair", "Particles/P004_DIY/Effect_DIY_2", "");
            AddTemplate("PrinceHair_02", "PrinceHair", "", "Entities/DressUp/Prefab/CH_Prince_Hair_02A", "Location_Hair", "Particles/P004_DIY/Effect_DIY_2", "");
            AddTemplate("PrinceHair_03", "PrinceHair", "", "Entities/DressUp/Prefab/CH_Prince_Hair_03A", "Location_Hair", "Particles/P004_DIY/Effect_DIY_2", "");
            AddTemplate("PrinceHair_04", "PrinceHair", "", "Entities/DressUp/Prefab/CH_Prince_Hair_04A", "Location_Hair", "Particles/P004_DIY/Effect_DIY_2", "");
            AddTemplate("PrinceHair_05", "PrinceHair", "", "Entities/DressUp/Prefab/CH_Prince_Hair_05A", "Location_Hair", "Particles/P004_DIY/Effect_DIY_2", "");
            AddTemplate("PrinceHair_06", "PrinceHair", "", "Entities/DressUp/Prefab/CH_Prince_Hair_06A", "Location_Hair", "Particles/P004_DIY/Effect_DIY_2", "");
            // PrinceHair_07 begins the B group, so its prefab number restarts at 01. Adding a
            // seventh A-style asset would move this mapping, and every later PrinceHair key would
            // then need renumbering.
            AddTemplate("PrinceHair_07", "PrinceHair", "", "Entities/DressUp/Prefab/CH_Prince_Hair_01B", "Location_Hair", "Particles/P004_DIY/Effect_DIY_2", "");
            AddTemplate("PrinceHair_08", "PrinceHair", "", "Entities/DressUp/Prefab/CH_Prince_Hair_02B", "Location_Hair", "Particles/P004_DIY/Effect_DIY_2", "");
            AddTemplate("PrinceHair_09", "PrinceHair", "", "Entities/DressUp/Prefab/CH_Prince_Hair_03B", "Location_Hair", "Particles/P004_DIY/Effect_DIY_2", "");
            AddTemplate("PrinceHair_10", "PrinceHair", "", "Entities/DressUp/Prefab/CH_Prince_Hair_04B", "Location_Hair", "Particles/P004_DIY/Effect_DIY_2", "");
            AddTemplate("PrinceHair_11", "PrinceHair", "", "Entities/DressUp/Prefab/CH_Prince_Hair_05B", "Location_Hair", "Particles/P004_DIY/Effect_DIY_2", "");
            AddTemplate("PrinceHair_12", "PrinceHair", "", "Entities/DressUp/Prefab/CH_Prince_Hair_06B", "Location_Hair", "Particles/P004_DIY/Effect_DIY_2", "");
            // PrinceHair_13 begins the C group: (12 mod 6)+1 = 1 and 12 div 6 = 2, so Hair_01C.
            // PrinceHair_18, the last entry, maps to Hair_06C.
            AddTemplate("PrinceHair_13", "PrinceHair", "", "Entities/DressUp/Prefab/CH_Prince_Hair_01C", "Location_Hair", "Particles/P004_DIY/Effect_DIY_2", "");
            AddTemplate("PrinceHair_14", "PrinceHair", "", "Entities/DressUp/Prefab/CH_Prince_Hair_02C", "Location_Hair", "Particles/P004_DIY/Effect_DIY_2", "");
            AddTemplate("PrinceHair_15", "PrinceHair", "", "Entities/DressUp/Prefab/CH_Prince_Hair_03C", "Location_Hair", "Particles/P004_DIY/Effect_DIY_2", "");
            AddTemplate("PrinceHair_16", "PrinceHair", "", "Entities/DressUp/Prefab/CH_Prince_Hair_04C", "Location_Hair", "Particles/P004_DIY/Effect_DIY_2", "");
            AddTemplate("PrinceHair_17", "PrinceHair", "", "Entities/DressUp/Prefab/CH_Prince_Hair_05C", "Location_Hair", "Particles/P004_DIY/Effect_DIY_2", "");
            AddTemplate("PrinceHair_18", "PrinceHair", "", "Entities/DressUp/Prefab/CH_Prince_Hair_06C", "Location_Hair", "Particles/P004_DIY/Effect_DIY_2", "");

            // The PrinceClothes, PrinceTie, PrincePants and PrinceShoes blocks each use groups of
            // five per letter. For key n, the asset number is ((n-1) mod 5)+1 and the letter comes
            // from (n-1) div 5. Example: PrinceClothes_06 gives 01B and PrinceClothes_11 gives
            // 01C. Each of these blocks shares one effect path, and the effect point is
            // Location_Shoes for all of them except the ties.
            AddTemplate("PrinceClothes_01", "PrinceClothes", "", "Entities/DressUp/Prefab/SC_P006_PR_Jacket_01A", "Location_Shoes", "Particles/P004_DIY/Effect_DIY", "");
            AddTemplate("PrinceClothes_02", "PrinceClothes", "", "Entities/DressUp/Prefab/SC_P006_PR_Jacket_02A", "Location_Shoes", "Particles/P004_DIY/Effect_DIY", "");
            AddTemplate("PrinceClothes_03", "PrinceClothes", "", "Entities/DressUp/Prefab/SC_P006_PR_Jacket_03A", "Location_Shoes", "Particles/P004_DIY/Effect_DIY", "");
            AddTemplate("PrinceClothes_04", "PrinceClothes", "", "Entities/DressUp/Prefab/SC_P006_PR_Jacket_04A", "Location_Shoes", "Particles/P004_DIY/Effect_DIY", "");
            AddTemplate("PrinceClothes_05", "PrinceClothes", "", "Entities/DressUp/Prefab/SC_P006_PR_Jacket_05A", "Location_Shoes", "Particles/P004_DIY/Effect_DIY", "");
            // The keys jump from 06 to 08 here because PrinceClothes_07 (Jacket_02B) is added at
            // the end of the block. Its position does not affect lookup by key.
            AddTemplate("PrinceClothes_06", "PrinceClothes", "", "Entities/DressUp/Prefab/SC_P006_PR_Jacket_01B", "Location_Shoes", "Particles/P004_DIY/Effect_DIY", "");
            AddTemplate("PrinceClothes_08", "PrinceClothes", "", "Entities/DressUp/Prefab/SC_P006_PR_Jacket_03B", "Location_Shoes", "Particles/P004_DIY/Effect_DIY", "");
            AddTemplate("PrinceClothes_09", "PrinceClothes", "", "Entities/DressUp/Prefab/SC_P006_PR_Jacket_04B", "Location_Shoes", "Particles/P004_DIY/Effect_DIY", "");
            AddTemplate("PrinceClothes_10", "PrinceClothes", "", "Entities/DressUp/Prefab/SC_P006_PR_Jacket_05B", "Location_Shoes", "Particles/P004_DIY/Effect_DIY", "");
            AddTemplate("PrinceClothes_11", "PrinceClothes", "", "Entities/DressUp/Prefab/SC_P006_PR_Jacket_01C", "Location_Shoes", "Particles/P004_DIY/Effect_DIY", "");
            AddTemplate("PrinceClothes_12", "PrinceClothes", "", "Entities/DressUp/Prefab/SC_P006_PR_Jacket_02C", "Location_Shoes", "Particles/P004_DIY/Effect_DIY", "");
            AddTemplate("PrinceClothes_13", "PrinceClothes", "", "Entities/DressUp/Prefab/SC_P006_PR_Jacket_03C", "Location_Shoes", "Particles/P004_DIY/Effect_DIY", "");
            AddTemplate("PrinceClothes_14", "PrinceClothes", "", "Entities/DressUp/Prefab/SC_P006_PR_Jacket_04C", "Location_Shoes", "Particles/P004_DIY/Effect_DIY", "");
            AddTemplate("PrinceClothes_15", "PrinceClothes", "", "Entities/DressUp/Prefab/SC_P006_PR_Jacket_05C", "Location_Shoes", "Particles/P004_DIY/Effect_DIY", "");
            // The final PrinceClothes entry fills the 07 slot: (6 mod 5)+1 = 2 and 6 div 5 = 1,
            // giving Jacket_02B. It completes keys 01 through 15 for this type.
            AddTemplate("PrinceClothes_07", "PrinceClothes", "", "Entities/DressUp/Prefab/SC_P006_PR_Jacket_02B", "Location_Shoes", "Particles/P004_DIY/Effect_DIY", "");

            // The PrinceTie entries attach at Location_BowTie and share one particle path with the
            // Necklace block further down. Changing that path here does not affect the necklaces,
            // because each entry stores its own string.
            AddTemplate("PrinceTie_01", "PrinceTie", "", "Entities/DressUp/Prefab/SC_P006_PR_BowTie_01A", "Location_BowTie", "Particles/P001_PrincessDress/Effct_xianglian", "");
            AddTemplate("PrinceTie_02", "PrinceTie", "", "Entities/DressUp/Prefab/SC_P006_PR_BowTie_02A", "Location_BowTie", "Particles/P001_PrincessDress/Effct_xianglian", "");
            AddTemplate("PrinceTie_03", "PrinceTie", "", "Entities/DressUp/Prefab/SC_P006_PR_BowTie_03A", "Location_BowTie", "Particles/P001_PrincessDress/Effct_xianglian", "");
            AddTemplate("PrinceTie_04", "PrinceTie", "", "Entities/DressUp/Prefab/SC_P006_PR_BowTie_04A", "Location_BowTie", "Particles/P001_PrincessDress/Effct_xianglian", "");
            AddTemplate("PrinceTie_05", "PrinceTie", "", "Entities/DressUp/Prefab/SC_P006_PR_BowTie_05A", "Location_BowTie", "Particles/P001_PrincessDress/Effct_xianglian", "");
            // PrinceTie_06 begins the B group, giving BowTie_01B. Entries 07 and 13 appear out of
            // numeric order in this block, but each key still maps by the five-per-letter rule,
            // for example PrinceTie_13 to BowTie_03C.
            AddTemplate("PrinceTie_06", "PrinceTie", "", "Entities/DressUp/Prefab/SC_P006_PR_BowTie_01B", "Location_BowTie", "Particles/P001_PrincessDress/Effct_xianglian", "");
            AddTemplate("PrinceTie_08", "PrinceTie", "", "Entities/DressUp/Prefab/SC_P006_PR_BowTie_03B", "Location_BowTie", "Particles/P001_PrincessDress/Effct_xianglian", "");
            AddTemplate("PrinceTie_09", "PrinceTie", "", "Entities/DressUp/Prefab/SC_P006_PR_BowTie_04B", "Location_BowTie", "Particles/P001_PrincessDress/Effct_xianglian", "");
            // PrinceTie_07 is placed after 08 and 09. Its prefab is BowTie_02B, because (6 mod
            // 5)+1 = 2 and the letter is B.
            AddTemplate("PrinceTie_07", "PrinceTie", "", "Entities/DressUp/Prefab/SC_P006_PR_BowTie_02B", "Location_BowTie", "Particles/P001_PrincessDress/Effct_xianglian", "");
            AddTemplate("PrinceTie_10", "PrinceTie", "", "Entities/DressUp/Prefab/SC_P006_PR_BowTie_05B", "Location_BowTie", "Particles/P001_PrincessDress/Effct_xianglian", "");
            AddTemplate("PrinceTie_11", "PrinceTie", "", "Entities/DressUp/Prefab/SC_P006_PR_BowTie_01C", "Location_BowTie", "Particles/P001_PrincessDress/Effct_xianglian", "");
            AddTemplate("PrinceTie_12", "PrinceTie", "", "Entities/DressUp/Prefab/SC_P006_PR_BowTie_02C", "Location_BowTie", "Particles/P001_PrincessDress/Effct_xianglian", "");
            AddTemplate("PrinceTie_14", "PrinceTie", "", "Entities/DressUp/Prefab/SC_P006_PR_BowTie_04C", "Location_BowTie", "Particles/P001_PrincessDress/Effct_xianglian", "");
            AddTemplate("PrinceTie_15", "PrinceTie", "", "Entities/DressUp/Prefab/SC_P006_PR_BowTie_05C", "Location_BowTie", "Particles/P001_PrincessDress/Effct_xianglian", "");
            AddTemplate("PrinceTie_13", "PrinceTie", "", "Entities/DressUp/Prefab/SC_P006_PR_BowTie_03C", "Location_BowTie", "Particles/P001_PrincessDress/Effct_xianglian", "");

            // The PrincePants entries are listed in mixed order, but the mapping still holds.
            // Example: PrincePants_14 gives (13 mod 5)+1 = 4 and 13 div 5 = 2, so Trousers_04C.
            // Every entry uses the Effect_DIY_4 path, the same one as the PrinceShoes block.
            AddTemplate("PrincePants_01", "PrincePants", "", "Entities/DressUp/Prefab/SC_P006_PR_Trousers_01A", "Location_Shoes", "Particles/P004_DIY/Effect_DIY_4", "");
            // Insertion order has no effect on the table's content. If a maintainer adds or moves
            // an entry, only the key must stay unique, because the dictionary rejects a second
            // entry with the same key.
            AddTemplate("PrincePants_14", "PrincePants", "", "Entities/DressUp/Prefab/SC_P006_PR_Trousers_04C", "Location_Shoes", "Particles/P004_DIY/Effect_DIY_4", "");
            AddTemplate("PrincePants_03", "PrincePants", "", "Entities/DressUp/Prefab/SC_P006_PR_Trousers_03A", "Location_Shoes", "Particles/P004_DIY/Effect_DIY_4", "");
            AddTemplate("PrincePants_04", "PrincePants", "", "Entities/DressUp/Prefab/SC_P006_PR_Trousers_04A", "Location_Shoes", "Particles/P004_DIY/Effect_DIY_4", "");
            AddTemplate("PrincePants_06", "PrincePants", "", "Entities/DressUp/Prefab/SC_P006_PR_Trousers_01B", "Location_Shoes", "Particles/P004_DIY/Effect_DIY_4", "");
            AddTemplate("PrincePants_08", "PrincePants", "", "Entities/DressUp/Prefab/SC_P006_PR_Trousers_03B", "Location_Shoes", "Particles/P004_DIY/Effect_DIY_4", "");
            AddTemplate("PrincePants_09", "PrincePants", "", "Entities/DressUp/Prefab/SC_P006_PR_Trousers_04B", "Location_Shoes", "Particles/P004_DIY/Effect_DIY_4", "");
            AddTemplate("PrincePants_10", "PrincePants", "", "Entities/DressUp/Prefab/SC_P006_PR_Trousers_05B", "Location_Shoes", "Particles/P004_DIY/Effect_DIY_4", "");
            AddTemplate("PrincePants_12", "PrincePants", "", "Entities/DressUp/Prefab/SC_P006_PR_Trousers_02C", "Location_Shoes", "Particles/P004_DIY/Effect_DIY_4", "");
            AddTemplate("PrincePants_11", "PrincePants", "", "Entities/DressUp/Prefab/SC_P006_PR_Trousers_01C", "Location_Shoes", "Particles/P004_DIY/Effect_DIY_4", "");
            AddTemplate("PrincePants_13", "PrincePants", "", "Entities/DressUp/Prefab/SC_P006_PR_Trousers_03C", "Location_Shoes", "Particles/P004_DIY/Effect_DIY_4", "");
            AddTemplate("PrincePants_05", "PrincePants", "", "Entities/DressUp/Prefab/SC_P006_PR_Trousers_05A", "Location_Shoes", "Particles/P004_DIY/Effect_DIY_4", "");
            AddTemplate("PrincePants_02", "PrincePants", "", "Entities/DressUp/Prefab/SC_P006_PR_Trousers_02A", "Location_Shoes", "Particles/P004_DIY/Effect_DIY_4", "");
            AddTemplate("PrincePants_15", "PrincePants", "", "Entities/DressUp/Prefab/SC_P006_PR_Trousers_05C", "Location_Shoes", "Particles/P004_DIY/Effect_DIY_4", "");
            AddTemplate("PrincePants_07", "PrincePants", "", "Entities/DressUp/Prefab/SC_P006_PR_Trousers_02B", "Location_Shoes", "Particles/P004_DIY/Effect_DIY_4", "");

            // PrinceShoes follows the same five-per-letter rule as the other prince blocks.
            // Example: PrinceShoes_12 gives (11 mod 5)+1 = 2 and letter C, so Shoes_02C. Entries
            // 05, 07 and 15 are added after the rest of their group.
            AddTemplate("PrinceShoes_01", "PrinceShoes", "", "Entities/DressUp/Prefab/SC_P006_PR_Shoes_01A", "Location_Shoes", "Particles/P004_DIY/Effect_DIY_4", "");
            AddTemplate("PrinceShoes_02", "PrinceShoes", "", "Entities/DressUp/Prefab/SC_P006_PR_Shoes_02A", "Location_Shoes", "Particles/P004_DIY/Effect_DIY_4", "");
            AddTemplate("PrinceShoes_03", "PrinceShoes", "", "Entities/DressUp/Prefab/SC_P006_PR_Shoes_03A", "Location_Shoes", "Particles/P004_DIY/Effect_DIY_4", "");
            AddTemplate("PrinceShoes_04", "PrinceShoes", "", "Entities/DressUp/Prefab/SC_P006_PR_Shoes_04A", "Location_Shoes", "Particles/P004_DIY/Effect_DIY_4", "");
            AddTemplate("PrinceShoes_06", "PrinceShoes", "", "Entities/DressUp/Prefab/SC_P006_PR_Shoes_01B", "Location_Shoes", "Particles/P004_DIY/Effect_DIY_4", "");
            AddTemplate("PrinceShoes_08", "PrinceShoes", "", "Entities/DressUp/Prefab/SC_P006_PR_Shoes_03B", "Location_Shoes", "Particles/P004_DIY/Effect_DIY_4", "");
            AddTemplate("PrinceShoes_09", "PrinceShoes", "", "Entities/DressUp/Prefab/SC_P006_PR_Shoes_04B", "Location_Shoes", "Particles/P004_DIY/Effect_DIY_4", "");
            AddTemplate("PrinceShoes_10", "PrinceShoes", "", "Entities/DressUp/Prefab/SC_P006_PR_Shoes_05B", "Location_Shoes", "Particles/P004_DIY/Effect_DIY_4", "");
            AddTemplate("PrinceShoes_12", "PrinceShoes", "", "Entities/DressUp/Prefab/SC_P006_PR_Shoes_02C", "Location_Shoes", "Particles/P004_DIY/Effect_DIY_4", "");
            AddTemplate("PrinceShoes_11", "PrinceShoes", "", "Entities/DressUp/Prefab/SC_P006_PR_Shoes_01C", "Location_Shoes", "Particles/P004_DIY/Effect_DIY_4", "");
            AddTemplate("PrinceShoes_13", "PrinceShoes", "", "Entities/DressUp/Prefab/SC_P006_PR_Shoes_03C", "Location_Shoes", "Particles/P004_DIY/Effect_DIY_4", "");
            AddTemplate("PrinceShoes_14", "PrinceShoes", "", "Entities/DressUp/Prefab/SC_P006_PR_Shoes_04C", "Location_Shoes", "Particles/P004_DIY/Effect_DIY_4", "");
            AddTemplate("PrinceShoes_05", "PrinceShoes", "", "Entities/DressUp/Prefab/SC_P006_PR_Shoes_05A", "Location_Shoes", "Particles/P004_DIY/Effect_DIY_4", "");
            AddTemplate("PrinceShoes_15", "PrinceShoes", "", "Entities/DressUp/Prefab/SC_P006_PR_Shoes_05C", "Location_Shoes", "Particles/P004_DIY/Effect_DIY_4", "");
            AddTemplate("PrinceShoes_07", "PrinceShoes", "", "Entities/DressUp/Prefab/SC_P006_PR_Shoes_02B", "Location_Shoes", "Particles/P004_DIY/Effect_DIY_4", "");

            // The princess Skin entries pair a body texture with a face texture in the resource
            // column. The two paths are separated by a comma with no spaces, so splitting on
            // commas gives exact paths. Skin_02 pairs body_02 with face_01B; that is, the face
            // textures follow a 01A/01B/01C scheme, not the body numbering.
            AddTemplate("Skin_01", "Skin", "", "Entities/DressUp/Texture/CH_Princess_body_01_d,Entities/DressUp/Texture/CH_Princess_face_01A_d", "Location_Shoes", "Particles/P001_PrincessDress/Effct_huanzhuang", "");
            AddTemplate("Skin_02", "Skin", "", "Entities/DressUp/Texture/CH_Princess_body_02_d,Entities/DressUp/Texture/CH_Princess_face_01B_d", "Location_Shoes", "Particles/P001_PrincessDress/Effct_huanzhuang", "");
            AddTemplate("Skin_03", "Skin", "", "Entities/DressUp/Texture/CH_Princess_body_03_d,Entities/DressUp/Texture/CH_Princess_face_01C_d", "Location_Shoes", "Particles/P001_PrincessDress/Effct_huanzhuang", "");

            // Hair_01 points at a prefab with no letter suffix. Hair_02 to Hair_05 map to 02A–05A,
            // Hair_06 to Hair_09 to 02B–05B, and Hair_10 to Hair_13 to 02C–05C. That is four per
            // letter, with the asset number starting at 02.
            AddTemplate("Hair_01", "Hair", "", "Entities/DressUp/Prefab/CH_Princess_Hair_01", "Location_Hair", "Particles/P001_PrincessDress/Effct_huanfaxing", "");
            AddTemplate("Hair_02", "Hair", "", "Entities/DressUp/Prefab/CH_Princess_Hair_02A", "Location_Hair", "Particles/P001_PrincessDress/Effct_huanfaxing", "");
            AddTemplate("Hair_03", "Hair", "", "Entities/DressUp/Prefab/CH_Princess_Hair_03A", "Location_Hair", "Particles/P001_PrincessDress/Effct_huanfaxing", "");
            AddTemplate("Hair_04", "Hair", "", "Entities/DressUp/Prefab/CH_Princess_Hair_04A", "Location_Hair", "Particles/P001_PrincessDress/Effct_huanfaxing", "");
            AddTemplate("Hair_05", "Hair", "", "Entities/DressUp/Prefab/CH_Princess_Hair_05A", "Location_Hair", "Particles/P001_PrincessDress/Effct_huanfaxing", "");
            // Hair_06 begins the B group. The asset number is ((6-2) mod 4)+2 = 2 and the letter
            // is B, so Hair_02B, matching the entry.
            AddTemplate("Hair_06", "Hair", "", "Entities/DressUp/Prefab/CH_Princess_Hair_02B", "Location_Hair", "Particles/P001_PrincessDress/Effct_huanfaxing", "");
            AddTemplate("Hair_07", "Hair", "", "Entities/DressUp/Prefab/CH_Princess_Hair_03B", "Location_Hair", "Particles/P001_PrincessDress/Effct_huanfaxing", "");
            AddTemplate("Hair_08", "Hair", "", "Entities/DressUp/Prefab/CH_Princess_Hair_04B", "Location_Hair", "Particles/P001_PrincessDress/Effct_huanfaxing", "");
            AddTemplate("Hair_09", "Hair", "", "Entities/DressUp/Prefab/CH_Princess_Hair_05B", "Location_Hair", "Particles/P001_PrincessDress/Effct_huanfaxing", "");
            AddTemplate("Hair_10", "Hair", "", "Entities/DressUp/Prefab/CH_Princess_Hair_02C", "Location_Hair", "Particles/P001_PrincessDress/Effct_huanfaxing", "");
            AddTemplate("Hair_11", "Hair", "", "Entities/DressUp/Prefab/CH_Princess_Hair_03C", "Location_Hair", "Particles/P001_PrincessDress/Effct_huanfaxing", "");
            AddTemplate("Hair_12", "Hair", "", "Entities/DressUp/Prefab/CH_Princess_Hair_04C", "Location_Hair", "Particles/P001_PrincessDress/Effct_huanfaxing", "");
            AddTemplate("Hair_13", "Hair", "", "Entities/DressUp/Prefab/CH_Princess_Hair_05C", "Location_Hair", "Particles/P001_PrincessDress/Effct_huanfaxing", "");

            // The DiyHair keys start at 02 and skip 01, so a lookup of DiyHair_01 finds no entry.
            // The key numbers do not follow the prefab numbers: 02, 03 and 04 point at _Diy
            // prefabs 01, 10 and 06.
            AddTemplate("DiyHair_02", "DiyHair", "", "Entities/DressUp/Prefab/CH_Princess_Hair_01_Diy", "Location_Hair", "Particles/P004_DIY/Effect_DIY_2", "");
            AddTemplate("DiyHair_03", "DiyHair", "", "Entities/DressUp/Prefab/CH_Princess_Hair_10_Diy", "Location_Hair", "Particles/P004_DIY/Effect_DIY_2", "");
            AddTemplate("DiyHair_04", "DiyHair", "", "Entities/DressUp/Prefab/CH_Princess_Hair_06_Diy", "Location_Hair", "Particles/P004_DIY/Effect_DIY_2", "");

            // Crown entries attach at Location_Crown. The last column holds an underscore suffix
            // that equals the two-digit number in the prefab name. Example: Crown_01 uses
            // P001_Crown_01A with suffix _01. The keys map in groups of eight per letter, so
            // Crown_09 becomes 01B.
            AddTemplate("Crown_01", "Crown", "", "Entities/DressUp/Prefab/P001_Crown_01A", "Location_Crown", "Particles/P001_PrincessDress/Effct_huanfaxing", "_01");
            AddTemplate("Crown_02", "Crown", "", "Entities/DressUp/Prefab/P001_Crown_02A", "Location_Crown", "Particles/P001_PrincessDress/Effct_huanfaxing", "_02");
            AddTemplate("Crown_03", "Crown", "", "Entities/DressUp/Prefab/P001_Crown_03A", "Location_Crown", "Particles/P001_PrincessDress/Effct_huanfaxing", "_03");
            AddTemplate("Crown_04", "Crown", "", "Entities/DressUp/Prefab/P001_Crown_04A", "Location_Crown", "Particles/P001_PrincessDress/Effct_huanfaxing", "_04");
            AddTemplate("Crown_05", "Crown", "", "Entities/DressUp/Prefab/P001_Crown_05A", "Location_Crown", "Particles/P001_PrincessDress/Effct_huanfaxing", "_05");
            AddTemplate("Crown_06", "Crown", "", "Entities/DressUp/Prefab/P001_Crown_06A", "Location_Crown", "Particles/P001_PrincessDress/Effct_huanfaxing", "_06");
            // Crown_09 shows that the suffix follows the prefab number, not the key. The prefab is
            // Crown_01B, so the suffix is _01, not _09. Code that rebuilds the suffix from the key
            // would get a different value from the stored one.
            AddTemplate("Crown_09", "Crown", "", "Entities/DressUp/Prefab/P001_Crown_01B", "Location_Crown", "Particles/P001_PrincessDress/Effct_huanfaxing", "_01");
            AddTemplate("Crown_10", "Crown", "", "Entities/DressUp/Prefab/P001_Crown_02B", "Location_Crown", "Particles/P001_PrincessDress/Effct_huanfaxing", "_02");
            AddTemplate("Crown_11", "Crown", "", "Entities/DressUp/Prefab/P001_Crown_03B", "Location_Crown", "Particles/P001_PrincessDress/Effct_huanfaxing", "_03");
            AddTemplate("Crown_12", "Crown", "", "Entities/DressUp/Prefab/P001_Crown_04B", "Location_Crown", "Particles/P001_PrincessDress/Effct_huanfaxing", "_04");
            AddTemplate("Crown_13", "Crown", "", "Entities/DressUp/Prefab/P001_Crown_05B", "Location_Crown", "Particles/P001_PrincessDress/Effct_huanfaxing", "_05");
            AddTemplate("Crown_14", "Crown", "", "Entities/DressUp/Prefab/P001_Crown_06B", "Location_Crown", "Particles/P001_PrincessDress/Effct_huanfaxing", "_06");
            AddTemplate("Crown_15", "Crown", "", "Entities/DressUp/Prefab/P001_Crown_07B", "Location_Crown", "Particles/P001_PrincessDress/Effct_huanfaxing", "_07");
            // Crown_16 is the only Crown entry whose effect path is Effct_tousha, the path the
            // Bridalveil entries use. The rest of the Crown block uses Effct_huanfaxing.
            AddTemplate("Crown_16", "Crown", "", "Entities/DressUp/Prefab/P001_Crown_08B", "Location_Crown", "Particles/P001_PrincessDress/Effct_tousha", "_08");
            AddTemplate("Crown_17", "Crown", "", "Entities/DressUp/Prefab/P001_Crown_01C", "Location_Crown", "Particles/P001_PrincessDress/Effct_huanfaxing", "_01");
            AddTemplate("Crown_18", "Crown", "", "Entities/DressUp/Prefab/P001_Crown_02C", "Location_Crown", "Particles/P001_PrincessDress/Effct_huanfaxing", "_02");
            AddTemplate("Crown_19", "Crown", "", "Entities/DressUp/Prefab/P001_Crown_03C", "Location_Crown", "Particles/P001_PrincessDress/Effct_huanfaxing", "_03");
            AddTemplate("Crown_20", "Crown", "", "Entities/DressUp/Prefab/P001_Crown_04C", "Location_Crown", "Particles/P001_PrincessDress/Effct_huanfaxing", "_04");
            AddTemplate("Crown_21", "Crown", "", "Entities/DressUp/Prefab/P001_Crown_05C", "Location_Crown", "Particles/P001_PrincessDress/Effct_huanfaxing", "_05");
            AddTemplate("Crown_22", "Crown", "", "Entities/DressUp/Prefab/P001_Crown_06C", "Location_Crown", "Particles/P001_PrincessDress/Effct_huanfaxing", "_06");
            AddTemplate("Crown_23", "Crown", "", "Entities/DressUp/Prefab/P001_Crown_07C", "Location_Crown", "Particles/P001_PrincessDress/Effct_huanfaxing", "_07");
            // Crown_24 is the highest key. It gives (23 mod 8)+1 = 8 and 23 div 8 = 2, so
            // Crown_08C, with suffix _08.
            AddTemplate("Crown_24", "Crown", "", "Entities/DressUp/Prefab/P001_Crown_08C", "Location_Crown", "Particles/P001_PrincessDress/Effct_huanfaxing", "_08");
            AddTemplate("Crown_07", "Crown", "", "Entities/DressUp/Prefab/P001_Crown_07A", "Location_Crown", "Particles/P001_PrincessDress/Effct_huanfaxing", "_07");
            AddTemplate("Crown_08", "Crown", "", "Entities/DressUp/Prefab/P001_Crown_08A", "Location_Crown", "Particles/P001_PrincessDress/Effct_huanfaxing", "_08");

            // Bridalveil entries follow the same scheme as Crown: eight per letter and a suffix
            // taken from the prefab number. They attach at Location_Veil, and the whole block
            // shares Effct_tousha. The entries are added in scattered order, but each key still
            // maps to its own Mantilla prefab.
            AddTemplate("Bridalveil_01", "Bridalveil", "", "Entities/DressUp/Prefab/P001_Mantilla_01A", "Location_Veil", "Particles/P001_PrincessDress/Effct_tousha", "_01");
            // Worked example: Bridalveil_15 gives (14 mod 8)+1 = 7 and 14 div 8 = 1, so
            // Mantilla_07B, and its suffix is _07. Bridalveil_07 maps to 07A and has the same
            // suffix.
            AddTemplate("Bridalveil_15", "Bridalveil", "", "Entities/DressUp/Prefab/P001_Mantilla_07B", "Location_Veil", "Particles/P001_PrincessDress/Effct_tousha", "_07");
            AddTemplate("Bridalveil_16", "Bridalveil", "", "Entities/DressUp/Prefab/P001_Mantilla_08B", "Location_Veil", "Particles/P001_PrincessDress/Effct_tousha", "_08");
            AddTemplate("Bridalveil_02", "Bridalveil", "", "Entities/DressUp/Prefab/P001_Mantilla_02A", "Location_Veil", "Particles/P001_PrincessDress/Effct_tousha", "_02");
            AddTemplate("Bridalveil_14", "Bridalveil", "", "Entities/DressUp/Prefab/P001_Mantilla_06B", "Location_Veil", "Particles/P001_PrincessDress/Effct_tousha", "_06");
            // Bridalveil_21 gives (20 mod 8)+1 = 5 and 20 div 8 = 2, so Mantilla_05C, with suffix
            // _05.
            AddTemplate("Bridalveil_21", "Bridalveil", "", "Entities/DressUp/Prefab/P001_Mantilla_05C", "Location_Veil", "Particles/P001_PrincessDress/Effct_tousha", "_05");
            AddTemplate("Bridalveil_03", "Bridalveil", "", "Entities/DressUp/Prefab/P001_Mantilla_03A", "Location_Veil", "Particles/P001_PrincessDress/Effct_tousha", "_03");
            AddTemplate("Bridalveil_10", "Bridalveil", "", "Entities/DressUp/Prefab/P001_Mantilla_02B", "Location_Veil", "Particles/P001_PrincessDress/Effct_tousha", "_02");
            AddTemplate("Bridalveil_11", "Bridalveil", "", "Entities/DressUp/Prefab/P001_Mantilla_03B", "Location_Veil", "Particles/P001_PrincessDress/Effct_tousha", "_03");
            AddTemplate("Bridalveil_04", "Bridalveil", "", "Entities/DressUp/Prefab/P001_Mantilla_04A", "Location_Veil", "Particles/P001_PrincessDress/Effct_tousha", "_04");
            AddTemplate("Bridalveil_23", "Bridalveil", "", "Entities/DressUp/Prefab/P001_Mantilla_07C", "Location_Veil", "Particles/P001_PrincessDress/Effct_tousha", "_07");
            AddTemplate("Bridalveil_24", "Bridalveil", "", "Entities/DressUp/Prefab/P001_Mantilla_08C", "Location_Veil", "Particles/P001_PrincessDress/Effct_tousha", "_08");
            AddTemplate("Bridalveil_05", "Bridalveil", "", "Entities/DressUp/Prefab/P001_Mantilla_05A", "Location_Veil", "Particles/P001_PrincessDress/Effct_tousha", "_05");
            AddTemplate("Bridalveil_17", "Bridalveil", "", "Entities/DressUp/Prefab/P001_Mantilla_01C", "Location_Veil", "Particles/P001_PrincessDress/Effct_tousha", "_01");
            AddTemplate("Bridalveil_19", "Bridalveil", "", "Entities/DressUp/Prefab/P001_Mantilla_03C", "Location_Veil", "Particles/P001_PrincessDress/Effct_tousha", "_03");
            AddTemplate("Bridalveil_20", "Bridalveil", "", "Entities/DressUp/Prefab/P001_Mantilla_04C", "Location_Veil", "Particles/P001_PrincessDress/Effct_tousha", "_04");
            AddTemplate("Bridalveil_06", "Bridalveil", "", "Entities/DressUp/Prefab/P001_Mantilla_06A", "Location_Veil", "Particles/P001_PrincessDress/Effct_tousha", "_06");
            AddTemplate("Bridalveil_09", "Bridalveil", "", "Entities/DressUp/Prefab/P001_Mantilla_01B", "Location_Veil", "Particles/P001_PrincessDress/Effct_tousha", "_01");
            AddTemplate("Bridalveil_12", "Bridalveil", "", "Entities/DressUp/Prefab/P001_Mantilla_04B", "Location_Veil", "Particles/P001_PrincessDress/Effct_tousha", "_04");
            AddTemplate("Bridalveil_07", "Bridalveil", "", "Entities/DressUp/Prefab/P001_Mantilla_07A", "Location_Veil", "Particles/P001_PrincessDress/Effct_tousha", "_07");
            AddTemplate("Bridalveil_13", "Bridalveil", "", "Entities/DressUp/Prefab/P001_Mantilla_05B", "Location_Veil", "Particles/P001_PrincessDress/Effct_tousha", "_05");
            AddTemplate("Bridalveil_22", "Bridalveil", "", "Entities/DressUp/Prefab/P001_Mantilla_06C", "Location_Veil", "Particles/P001_PrincessDress/Effct_tousha", "_06");
            AddTemplate("Bridalveil_08", "Bridalveil", "", "Entities/DressUp/Prefab/P001_Mantilla_08A", "Location_Veil", "Particles/P001_PrincessDress/Effct_tousha", "_08");
            AddTemplate("Bridalveil_18", "Bridalveil", "", "Entities/DressUp/Prefab/P001_Mantilla_02C", "Location_Veil", "Particles/P001_PrincessDress/Effct_tousha", "_02");

            // Necklace entries map eight per letter, attach at Location_Necklace, and share
            // Effct_xianglian. The last column is empty for all of them, so this type does not use
            // the suffix that Crown and Bridalveil carry.
            AddTemplate("Necklace_01", "Necklace", "", "Entities/DressUp/Prefab/SC_P001_PR_Neck_01A", "Location_Necklace", "Particles/P001_PrincessDress/Effct_xianglian", "");
            AddTemplate("Necklace_02", "Necklace", "", "Entities/DressUp/Prefab/SC_P001_PR_Neck_02A", "Location_Necklace", "Particles/P001_PrincessDress/Effct_xianglian", "");
            AddTemplate("Necklace_03", "Necklace", "", "Entities/DressUp/Prefab/SC_P001_PR_Neck_03A", "Location_Necklace", "Particles/P001_PrincessDress/Effct_xianglian", "");
            AddTemplate("Necklace_04", "Necklace", "", "Entities/DressUp/Prefab/SC_P001_PR_Neck_04A", "Location_Necklace", "Particles/P001_PrincessDress/Effct_xianglian", "");
            AddTemplate("Necklace_05", "Necklace", "", "Entities/DressUp/Prefab/SC_P001_PR_Neck_05A", "Location_Necklace", "Particles/P001_PrincessDress/Effct_xianglian", "");
            AddTemplate("Necklace_06", "Necklace", "", "Entities/DressUp/Prefab/SC_P001_PR_Neck_06A", "Location_Necklace", "Particles/P001_PrincessDress/Effct_xianglian", "");
            AddTemplate("Necklace_07", "Necklace", "", "Entities/DressUp/Prefab/SC_P001_PR_Neck_07A", "Location_Necklace", "Particles/P001_PrincessDress/Effct_xianglian", "");
            AddTemplate("Necklace_08", "Necklace", "", "Entities/DressUp/Prefab/SC_P001_PR_Neck_08A", "Location_Necklace", "Particles/P001_PrincessDress/Effct_xianglian", "");
            // Necklace_09 begins the B group, giving Neck_01B.
            AddTemplate("Necklace_09", "Necklace", "", "Entities/DressUp/Prefab/SC_P001_PR_Neck_01B", "Location_Necklace", "Particles/P001_PrincessDress/Effct_xianglian", "");
            AddTemplate("Necklace_10", "Necklace", "", "Entities/DressUp/Prefab/SC_P001_PR_Neck_02B", "Location_Necklace", "Particles/P001_PrincessDress/Effct_xianglian", "");
            AddTemplate("Necklace_11", "Necklace", "", "Entities/DressUp/Prefab/SC_P001_PR_Neck_03B", "Location_Necklace", "Particles/P001_PrincessDress/Effct_xianglian", "");
            AddTemplate("Necklace_12", "Necklace", "", "Entities/DressUp/Prefab/SC_P001_PR_Neck_04B", "Location_Necklace", "Particles/P001_PrincessDress/Effct_xianglian", "");
            AddTemplate("Necklace_13", "Necklace", "", "Entities/DressUp/Prefab/SC_P001_PR_Neck_05B", "Location_Necklace", "Particles/P001_PrincessDress/Effct_xianglian", "");
            AddTemplate("Necklace_14", "Necklace", "", "Entities/DressUp/Prefab/SC_P001_PR_Neck_06B", "Location_Necklace", "Particles/P001_PrincessDress/Effct_xianglian", "");
            AddTemplate("Necklace_15", "Necklace", "", "Entities/DressUp/Prefab/SC_P001_PR_Neck_07B", "Location_Necklace", "Particles/P001_PrincessDress/Effct_xianglian", "");
            AddTemplate("Necklace_16", "Necklace", "", "Entities/DressUp/Prefab/SC_P001_PR_Neck_08B", "Location_Necklace", "Particles/P001_PrincessDress/Effct_xianglian", "");
            AddTemplate("Necklace_17", "Necklace", "", "Entities/DressUp/Prefab/SC_P001_PR_Neck_01C", "Location_Necklace", "Particles/P001_PrincessDress/Effct_xianglian", "");
            AddTemplate("Necklace_18", "Necklace", "", "Entities/DressUp/Prefab/SC_P001_PR_Neck_02C", "Location_Necklace", "Particles/P001_PrincessDress/Effct_xianglian", "");
            // Worked example: Necklace_19 gives (18 mod 8)+1 = 3 and 18 div 8 = 2, so Neck_03C, as
            // listed.
            AddTemplate("Necklace_19", "Necklace", "", "Entities/DressUp/Prefab/SC_P001_PR_Neck_03C", "Location_Necklace", "Particles/P001_PrincessDress/Effct_xianglian", "");
            AddTemplate("Necklace_20", "Necklace", "", "Entities/DressUp/Prefab/SC_P001_PR_Neck_04C", "Location_Necklace", "Particles/P001_PrincessDress/Effct_xianglian", "");
            AddTemplate("Necklace_21", "Necklace", "", "Entities/DressUp/Prefab/SC_P001_PR_Neck_05C", "Location_Necklace", "Particles/P001_PrincessDress/Effct_xianglian", "");
            AddTemplate("Necklace_22", "Necklace", "", "Entities/DressUp/Prefab/SC_P001_PR_Neck_06C", "Location_Necklace", "Particles/P001_PrincessDress/Effct_xianglian", "");
            AddTemplate("Necklace_23", "Necklace", "", "Entities/DressUp/Prefab/SC_P001_PR_Neck_07C", "Location_Necklace", "Particles/P001_PrincessDress/Effct_xianglian", "");
            AddTemplate("Necklace_24", "Necklace", "", "Entities/DressUp/Prefab/SC_P001_PR_Neck_08C", "Location_Necklace", "Particles/P001_PrincessDress/Effct_xianglian", "");

            // Earring entries list two effect points and two effect paths as comma-separated
            // pairs, so one record describes both ears. The prefabs map eight per letter, like
            // Necklace. Example: Earring_13 gives (12 mod 8)+1 = 5 and letter B, so Earrings_05B.
            AddTemplate("Earring_01", "Earring", "", "Entities/DressUp/Prefab/SC_P001_PR_Earrings_01A", "Location_Earrings_01,Location_Earrings_02", "Particles/P001_PrincessDress/Effct_erhuan,Particles/P001_PrincessDress/Effct_erhuan", "");
            AddTemplate("Earring_02", "Earring", "", "Entities/DressUp/Prefab/SC_P001_PR_Earrings_02A", "Location_Earrings_01,Location_Earrings_02", "Particles/P001_PrincessDress/Effct_erhuan,Particles/P001_PrincessDress/Effct_erhuan", "");
            AddTemplate("Earring_03", "Earring", "", "Entities/DressUp/Prefab/SC_P001_PR_Earrings_03A", "Location_Earrings_01,Location_Earrings_02", "Particles/P001_PrincessDress/Effct_erhuan,Particles/P001_PrincessDress/Effct_erhuan", "");
            AddTemplate("Earring_04", "Earring", "", "Entities/DressUp/Prefab/SC_P001_PR_Earrings_04A", "Location_Earrings_01,Location_Earrings_02", "Particles/P001_PrincessDress/Effct_erhuan,Particles/P001_PrincessDress/Effct_erhuan", "");
            AddTemplate("Earring_05", "Earring", "", "Entities/DressUp/Prefab/SC_P001_PR_Earrings_05A", "Location_Earrings_01,Location_Earrings_02", "Particles/P001_PrincessDress/Effct_erhuan,Particles/P001_PrincessDress/Effct_erhuan", "");
            AddTemplate("Earring_06", "Earring", "", "Entities/DressUp/Prefab/SC_P001_PR_Earrings_06A", "Location_Earrings_01,Location_Earrings_02", "Particles/P001_PrincessDress/Effct_erhuan,Particles/P001_PrincessDress/Effct_erhuan", "");
            AddTemplate("Earring_07", "Earring", "", "Entities/DressUp/Prefab/SC_P001_PR_Earrings_07A", "Location_Earrings_01,Location_Earrings_02", "Particles/P001_PrincessDress/Effct_erhuan,Particles/P001_PrincessDress/Effct_erhuan", "");
            AddTemplate("Earring_08", "Earring", "", "Entities/DressUp/Prefab/SC_P001_PR_Earrings_08A", "Location_Earrings_01,Location_Earrings_02", "Particles/P001_PrincessDress/Effct_erhuan,Particles/P001_PrincessDress/Effct_erhuan", "");
            AddTemplate("Earring_09", "Earring", "", "Entities/DressUp/Prefab/SC_P001_PR_Earrings_01B", "Location_Earrings_01,Location_Earrings_02", "Particles/P001_PrincessDress/Effct_erhuan,Particles/P001_PrincessDress/Effct_erhuan", "");
            AddTemplate("Earring_10", "Earring", "", "Entities/DressUp/Prefab/SC_P001_PR_Earrings_02B", "Location_Earrings_01,Location_Earrings_02", "Particles/P001_PrincessDress/Effct_erhuan,Particles/P001_PrincessDress/Effct_erhuan", "");
            AddTemplate("Earring_11", "Earring", "", "Entities/DressUp/Prefab/SC_P001_PR_Earrings_03B", "Location_Earrings_01,Location_Earrings_02", "Particles/P001_PrincessDress/Effct_erhuan,Particles/P001_PrincessDress/Effct_erhuan", "");
            AddTemplate("Earring_12", "Earring", "", "Entities/DressUp/Prefab/SC_P001_PR_Earrings_04B", "Location_Earrings_01,Location_Earrings_02", "Particles/P001_PrincessDress/Effct_erhuan,Particles/P001_PrincessDress/Effct_erhuan", "");
            AddTemplate("Earring_13", "Earring", "", "Entities/DressUp/Prefab/SC_P001_PR_Earrings_05B", "Location_Earrings_01,Location_Earrings_02", "Particles/P001_PrincessDress/Effct_erhuan,Particles/P001_PrincessDress/Effct_erhuan", "");
            AddTemplate("Earring_14", "Earring", "", "Entities/DressUp/Prefab/SC_P001_PR_Earrings_06B", "Location_Earrings_01,Location_Earrings_02", "Particles/P001_PrincessDress/Effct_erhuan,Particles/P001_PrincessDress/Effct_erhuan", "");
            AddTemplate("Earring_15", "Earring", "", "Entities/DressUp/Prefab/SC_P001_PR_Earrings_07B", "Location_Earrings_01,Location_Earrings_02", "Particles/P001_PrincessDress/Effct_erhuan,Particles/P001_PrincessDress/Effct_erhuan", "");
            AddTemplate("Earring_16", "Earring", "", "Entities/DressUp/Prefab/SC_P001_PR_Earrings_08B", "Location_Earrings_01,Location_Earrings_02", "Particles/P001_PrincessDress/Effct_erhuan,Particles/P001_PrincessDress/Effct_erhuan", "");
            AddTemplate("Earring_17", "Earring", "", "Entities/DressUp/Prefab/SC_P001_PR_Earrings_01C", "Location_Earrings_01,Location_Earrings_02", "Particles/P001_PrincessDress/Effct_erhuan,Particles/P001_PrincessDress/Effct_erhuan", "");
            AddTemplate("Earring_18", "Earring", "", "Entities/DressUp/Prefab/SC_P001_PR_Earrings_02C", "Location_Earrings_01,Location_Earrings_02", "Particles/P001_PrincessDress/Effct_erhuan,Particles/P001_PrincessDress/Effct_erhuan", "");
            AddTemplate("Earring_19", "Earring", "", "Entities/DressUp/Prefab/SC_P001_PR_Earrings_03C", "Location_Earrings_01,Location_Earrings_02", "Particles/P001_PrincessDress/Effct_erhuan,Particles/P001_PrincessDress/Effct_erhuan", "");
            AddTemplate("Earring_20", "Earring", "", "Entities/DressUp/Prefab/SC_P001_PR_Earrings_04C", "Location_Earrings_01,Location_Earrings_02", "Particles/P001_PrincessDress/Effct_erhuan,Particles/P001_PrincessDress/Effct_erhuan", "");
            AddTemplate("Earring_21", "Earring", "", "Entities/DressUp/Prefab/SC_P001_PR_Earrings_05C", "Location_Earrings_01", "Particles/P001_PrincessDress/Effct_erhuan,Particles/P001_PrincessDress/Effct_erhuan", "");
            AddTemplate("Earring_22", "Earring", "", "Entities/DressUp/Prefab/SC_P001_PR_Earrings_06C", "Location_Earrings_01,Location_Earrings_02", "Particles/P001_PrincessDress/Effct_erhuan", "");
            AddTemplate("Earring_23", "Earring", "", "Entities/DressUp/Prefab/SC_P001_PR_Earrings_07C", "Location_Earrings_01,Location_Earrings_02", "Particles/P001_PrincessDress/Effct_erhuan,Particles/P001_PrincessDress/Effct_erhuan", "");
            AddTemplate("Earring_24", "Earring", "", "Entities/DressUp/Prefab/SC_P001_PR_Earrings_08C", "Location_Earrings_01,Location_Earrings_02", "Particles/P001_PrincessDress/Effct_erhuan,Particles/P001_PrincessDress/Effct_erhuan", "");

            // Dress entries map ten per letter: Dress_01 to Dress_10 map to clothes_01A–10A, and
            // Dress_11 to Dress_20 map to 01B–10B. All of them use Location_Shoes and the
            // Effct_huanzhuang path, the same path as Skin and PrinceSkin.
            AddTemplate("Dress_01", "Dress", "", "Entities/DressUp/Prefab/CH_Princess_clothes_01A", "Location_Shoes", "Particles/P001_PrincessDress/Effct_huanzhuang", "");
            AddTemplate("Dress_02", "Dress", "", "Entities/DressUp/Prefab/CH_Princess_clothes_02A", "Location_Shoes", "Particles/P001_PrincessDress/Effct_huanzhuang", "");
            AddTemplate("Dress_03", "Dress", "", "Entities/DressUp/Prefab/CH_Princess_clothes_03A", "Location_Shoes", "Particles/P001_PrincessDress/Effct_huanzhuang", "");
            AddTemplate("Dress_04", "Dress", "", "Entities/DressUp/Prefab/CH_Princess_clothes_04A", "Location_Shoes", "Particles/P001_PrincessDress/Effct_huanzhuang", "");
            AddTemplate("Dress_05", "Dress", "", "Entities/DressUp/Prefab/CH_Princess_clothes_05A", "Location_Shoes", "Particles/P001_PrincessDress/Effct_huanzhuang", "");
            AddTemplate("Dress_07", "Dress", "", "Entities/DressUp/Prefab/CH_Princess_clothes_07A", "Location_Shoes", "Particles/P001_PrincessDress/Effct_huanzhuang", "");
            AddTemplate("Dress_08", "Dress", "", "Entities/DressUp/Prefab/CH_Princess_clothes_08A", "Location_Shoes", "Particles/P001_PrincessDress/Effct_huanzhuang", "");
            AddTemplate("Dress_09", "Dress", "", "Entities/DressUp/Prefab/CH_Princess_clothes_09A", "Location_Shoes", "Particles/P001_PrincessDress/Effct_huanzhuang", "");
            AddTemplate("Dress_10", "Dress", "", "Entities/DressUp/Prefab/CH_Princess_clothes_10A", "Location_Shoes", "Particles/P001_PrincessDress/Effct_huanzhuang", "");
            // Dress_11 begins the B group: (10 mod 10)+1 = 1 and 10 div 10 = 1, so clothes_01B.
            AddTemplate("Dress_11", "Dress", "", "Entities/DressUp/Prefab/CH_Princess_clothes_01B", "Location_Shoes", "Particles/P001_PrincessDress/Effct_huanzhuang", "");
            AddTemplate("Dress_12", "Dress", "", "Entities/DressUp/Prefab/CH_Princess_clothes_02B", "Location_Shoes", "Particles/P001_PrincessDress/Effct_huanzhuang", "");
            AddTemplate("Dress_13", "Dress", "", "Entities/DressUp/Prefab/CH_Princess_clothes_03B", "Location_Shoes", "Particles/P001_PrincessDress/Effct_huanzhuang", "");
            AddTemplate("Dress_14", "Dress", "", "Entities/DressUp/Prefab/CH_Princess_clothes_04B", "Location_Shoes", "Particles/P001_PrincessDress/Effct_huanzhuang", "");
            AddTemplate("Dress_15", "Dress", "", "Entities/DressUp/Prefab/CH_Princess_clothes_05B", "Location_Shoes", "Particles/P001_PrincessDress/Effct_huanzhuang", "");
            AddTemplate("Dress_16", "Dress", "", "Entities/DressUp/Prefab/CH_Princess_clothes_06B", "Location_Shoes", "Particles/P001_PrincessDress/Effct_huanzhuang", "");
            AddTemplate("Dress_17", "Dress", "", "Entities/DressUp/Prefab/CH_Princess_clothes_07B", "Location_Shoes", "Particles/P001_PrincessDress/Effct_huanzhuang", "");
            AddTemplate("Dress_18", "Dress", "", "Entities/DressUp/Prefab/CH_Princess_clothes_08B", "Location_Shoes", "Particles/P001_PrincessDress/Effct_huanzhuang", "");
            AddTemplate("Dress_19", "Dress", "", "Entities/DressUp/Prefab/CH_Princess_clothes_09B", "Location_Shoes", "Particles/P001_PrincessDress/Effct_huanzhuang", "");
            AddTemplate("Dress_20", "Dress", "", "Entities/DressUp/Prefab/CH_Princess_clothes_10B", "Location_Shoes", "Particles/P001_PrincessDress/Effct_huanzhuang", "");
            // Dress_06 is added after the B group, which fills the gap between 05 and 07 in the A
            // series.
            AddTemplate("Dress_06", "Dress", "", "Entities/DressUp/Prefab/CH_Princess_clothes_06A", "Location_Shoes", "Particles/P001_PrincessDress/Effct_huanzhuang", "");

            // DiyDress entries do not hold asset paths. Their resource column is a comma-separated
            // list of Type|Key pairs, each naming another entry added in this same method. Here
            // that is DiyDressS_05, DiyDressX_05, Glove_01, Belt_16 and Accessory_04, and each of
            // those exists below with the matching Type. All entries are added before Dic returns,
            // so these forward references are present by the time any caller reads the table.
            // Renaming or removing a referenced key breaks the pair.
            AddTemplate("DiyDress_02", "DiyDress", "", "DiyDressS|DiyDressS_05,DiyDressX|DiyDressX_05,Glove|Glove_01,Belt|Belt_16,Accessory|Accessory_04", "Location_Shoes", "Particles/P001_PrincessDress/Effct_huanzhuang", "");
            // DiyDress_03 combines DiyDressS_13, DiyDressX_13, Glove_07, Belt_02 and Accessory_11.
            // The part before each bar equals the Type of the entry the key names, so a reader can
            // check both halves against the table.
            AddTemplate("DiyDress_03", "DiyDress", "", "DiyDressS|DiyDressS_13,DiyDressX|DiyDressX_13,Glove|Glove_07,Belt|Belt_02,Accessory|Accessory_11", "Location_Shoes", "Particles/P001_PrincessDress/Effct_huanzhuang", "");
            // DiyDress_04 lists four pairs and no Glove, so a splitter on commas gets four parts
            // here against five in the other two DiyDress entries. Code reading this format cannot
            // assume a fixed count or position for a given type.
            AddTemplate("DiyDress_04", "DiyDress", "", "DiyDressS|DiyDressS_11,DiyDressX|DiyDressX_11,Belt|Belt_07,Accessory|Accessory_02", "Location_Shoes", "Particles/P001_PrincessDress/Effct_huanzhuang", "");

            // Shoes entries map eight per letter, all at Location_Shoes with Effct_huanxie.
            // Example: Shoes_17 gives (16 mod 8)+1 = 1 and 16 div 8 = 2, so shoes_01C.
            AddTemplate("Shoes_01", "Shoes", "", "Entities/DressUp/Prefab/CH_Princess_shoes_01A", "Location_Shoes", "Particles/P001_PrincessDress/Effct_huanxie", "");
            AddTemplate("Shoes_02", "Shoes", "", "Entities/DressUp/Prefab/CH_Princess_shoes_02A", "Location_Shoes", "Particles/P001_PrincessDress/Effct_huanxie", "");
            AddTemplate("Shoes_03", "Shoes", "", "Entities/DressUp/Prefab/CH_Princess_shoes_03A", "Location_Shoes", "Particles/P001_PrincessDress/Effct_huanxie", "");
            AddTemplate("Shoes_04", "Shoes", "", "Entities/DressUp/Prefab/CH_Princess_shoes_04A", "Location_Shoes", "Particles/P001_PrincessDress/Effct_huanxie", "");
            AddTemplate("Shoes_05", "Shoes", "", "Entities/DressUp/Prefab/CH_Princess_shoes_05A", "Location_Shoes", "Particles/P001_PrincessDress/Effct_huanxie", "");
            AddTemplate("Shoes_06", "Shoes", "", "Entities/DressUp/Prefab/CH_Princess_shoes_06A", "Location_Shoes", "Particles/P001_PrincessDress/Effct_huanxie", "");
            AddTemplate("Shoes_07", "Shoes", "", "Entities/DressUp/Prefab/CH_Princess_shoes_07A", "Location_Shoes", "Particles/P001_PrincessDress/Effct_huanxie", "");
            AddTemplate("Shoes_08", "Shoes", "", "Entities/DressUp/Prefab/CH_Princess_shoes_08A", "Location_Shoes", "Particles/P001_PrincessDress/Effct_huanxie", "");
            // Shoes_09 begins the B group, giving shoes_01B.
            AddTemplate("Shoes_09", "Shoes", "", "Entities/DressUp/Prefab/CH_Princess_shoes_01B", "Location_Shoes", "Particles/P001_PrincessDress/Effct_huanxie", "");
            AddTemplate("Shoes_10", "Shoes", "", "Entities/DressUp/Prefab/CH_Princess_shoes_02B", "Location_Shoes", "Particles/P001_PrincessDress/Effct_huanxie", "");
            AddTemplate("Shoes_11", "Shoes", "", "Entities/DressUp/Prefab/CH_Princess_shoes_03B", "Location_Shoes", "Particles/P001_PrincessDress/Effct_huanxie", "");
            AddTemplate("Shoes_12", "Shoes", "", "Entities/DressUp/Prefab/CH_Princess_shoes_04B", "Location_Shoes", "Particles/P001_PrincessDress/Effct_huanxie", "");
            AddTemplate("Shoes_13", "Shoes", "", "Entities/DressUp/Prefab/CH_Princess_shoes_05B", "Location_Shoes", "Particles/P001_PrincessDress/Effct_huanxie", "");
            AddTemplate("Shoes_14", "Shoes", "", "Entities/DressUp/Prefab/CH_Princess_shoes_06B", "Location_Shoes", "Particles/P001_PrincessDress/Effct_huanxie", "");
            AddTemplate("Shoes_15", "Shoes", "", "Entities/DressUp/Prefab/CH_Princess_shoes_07B", "Location_Shoes", "Particles/P001_PrincessDress/Effct_huanxie", "");
            AddTemplate("Shoes_16", "Shoes", "", "Entities/DressUp/Prefab/CH_Princess_shoes_08B", "Location_Shoes", "Particles/P001_PrincessDress/Effct_huanxie", "");
            AddTemplate("Shoes_17", "Shoes", "", "Entities/DressUp/Prefab/CH_Princess_shoes_01C", "Location_Shoes", "Particles/P001_PrincessDress/Effct_huanxie", "");
            AddTemplate("Shoes_18", "Shoes", "", "Entities/DressUp/Prefab/CH_Princess_shoes_02C", "Location_Shoes", "Particles/P001_PrincessDress/Effct_huanxie", "");
            AddTemplate("Shoes_19", "Shoes", "", "Entities/DressUp/Prefab/CH_Princess_shoes_03C", "Location_Shoes", "Particles/P001_PrincessDress/Effct_huanxie", "");
            AddTemplate("Shoes_20", "Shoes", "", "Entities/DressUp/Prefab/CH_Princess_shoes_04C", "Location_Shoes", "Particles/P001_PrincessDress/Effct_huanxie", "");
            AddTemplate("Shoes_21", "Shoes", "", "Entities/DressUp/Prefab/CH_Princess_shoes_05C", "Location_Shoes", "Particles/P001_PrincessDress/Effct_huanxie", "");
            AddTemplate("Shoes_22", "Shoes", "", "Entities/DressUp/Prefab/CH_Princess_shoes_06C", "Location_Shoes", "Particles/P001_PrincessDress/Effct_huanxie", "");
            AddTemplate("Shoes_23", "Shoes", "", "Entities/DressUp/Prefab/CH_Princess_shoes_07C", "Location_Shoes", "Particles/P001_PrincessDress/Effct_huanxie", "");
            AddTemplate("Shoes_24", "Shoes", "", "Entities/DressUp/Prefab/CH_Princess_shoes_08C", "Location_Shoes", "Particles/P001_PrincessDress/Effct_huanxie", "");

            // DiyDressS entries point at prefabs ending in _S that attach at Location_Jacket. They
            // map five per letter onto clothes numbers 11 to 15. For key n, the clothes number is
            // 10+((n-1) mod 5)+1 and the letter comes from (n-1) div 5. Example: DiyDressS_09
            // gives 14B.
            AddTemplate("DiyDressS_01", "DiyDressS", "", "Entities/DressUp/Prefab/CH_Princess_clothes_11A_S", "Location_Jacket", "Particles/P004_DIY/Effect_DIY_2", "");
            AddTemplate("DiyDressS_02", "DiyDressS", "", "Entities/DressUp/Prefab/CH_Princess_clothes_12A_S", "Location_Jacket", "Particles/P004_DIY/Effect_DIY_2", "");
            // DiyDressS_13 is listed third but maps by the rule: (12 mod 5)+1 = 3, so clothes 13,
            // and 12 div 5 = 2, so C, giving clothes_13C_S. DiyDress_03 refers to this key.
            AddTemplate("DiyDressS_13", "DiyDressS", "", "Entities/DressUp/Prefab/CH_Princess_clothes_13C_S", "Location_Jacket", "Particles/P004_DIY/Effect_DIY_2", "");
            AddTemplate("DiyDressS_04", "DiyDressS", "", "Entities/DressUp/Prefab/CH_Princess_clothes_14A_S", "Location_Jacket", "Particles/P004_DIY/Effect_DIY_2", "");
            AddTemplate("DiyDressS_06", "DiyDressS", "", "Entities/DressUp/Prefab/CH_Princess_clothes_11B_S", "Location_Jacket", "Particles/P004_DIY/Effect_DIY_2", "");
            AddTemplate("DiyDressS_09", "DiyDressS", "", "Entities/DressUp/Prefab/CH_Princess_clothes_14B_S", "Location_Jacket", "Particles/P004_DIY/Effect_DIY_2", "");
            AddTemplate("DiyDressS_07", "DiyDressS", "", "Entities/DressUp/Prefab/CH_Princess_clothes_12B_S", "Location_Jacket", "Particles/P004_DIY/Effect_DIY_2", "");
            AddTemplate("DiyDressS_08", "DiyDressS", "", "Entities/DressUp/Prefab/CH_Princess_clothes_13B_S", "Location_Jacket", "Particles/P004_DIY/Effect_DIY_2", "");
            AddTemplate("DiyDressS_10", "DiyDressS", "", "Entities/DressUp/Prefab/CH_Princess_clothes_15B_S", "Location_Jacket", "Particles/P004_DIY/Effect_DIY_2", "");
            AddTemplate("DiyDressS_11", "DiyDressS", "", "Entities/DressUp/Prefab/CH_Princess_clothes_11C_S", "Location_Jacket", "Particles/P004_DIY/Effect_DIY_2", "");
            // DiyDressS_05 gives (4 mod 5)+1 = 5 and letter A, so clothes_15A_S. DiyDress_02
            // refers to it.
            AddTemplate("DiyDressS_05", "DiyDressS", "", "Entities/DressUp/Prefab/CH_Princess_clothes_15A_S", "Location_Jacket", "Particles/P004_DIY/Effect_DIY_2", "");
            AddTemplate("DiyDressS_12", "DiyDressS", "", "Entities/DressUp/Prefab/CH_Princess_clothes_12C_S", "Location_Jacket", "Particles/P004_DIY/Effect_DIY_2", "");
            AddTemplate("DiyDressS_03", "DiyDressS", "", "Entities/DressUp/Prefab/CH_Princess_clothes_13A_S", "Location_Jacket", "Particles/P004_DIY/Effect_DIY_2", "");
            AddTemplate("DiyDressS_14", "DiyDressS", "", "Entities/DressUp/Prefab/CH_Princess_clothes_14C_S", "Location_Jacket", "Particles/P004_DIY/Effect_DIY_2", "");
            AddTemplate("DiyDressS_15", "DiyDressS", "", "Entities/DressUp/Prefab/CH_Princess_clothes_15C_S", "Location_Jacket", "Particles/P004_DIY/Effect_DIY_2", "");

            // DiyDressX entries pair with DiyDressS by key number and point at the matching _X
            // prefab at Location_Shoes. The last column is _0kA, where k is the clothes number
            // minus 10. Example: DiyDressX_01 uses clothes_11A_X with _01A.
            AddTemplate("DiyDressX_01", "DiyDressX", "", "Entities/DressUp/Prefab/CH_Princess_clothes_11A_X", "Location_Shoes", "Particles/P001_PrincessDress/Effct_huanzhuang", "_01A");
            AddTemplate("DiyDressX_02", "DiyDressX", "", "Entities/DressUp/Prefab/CH_Princess_clothes_12A_X", "Location_Shoes", "Particles/P001_PrincessDress/Effct_huanzhuang", "_02A");
            // DiyDressX_13 uses clothes_13C_X. Its suffix is _03A because it is taken from the
            // clothes number 13, not from the C letter or from the key. Every DiyDressX suffix in
            // this block ends in A, whatever the prefab's letter.
            AddTemplate("DiyDressX_13", "DiyDressX", "", "Entities/DressUp/Prefab/CH_Princess_clothes_13C_X", "Location_Shoes", "Particles/P001_PrincessDress/Effct_huanzhuang", "_03A");
            AddTemplate("DiyDressX_04", "DiyDressX", "", "Entities/DressUp/Prefab/CH_Princess_clothes_14A_X", "Location_Shoes", "Particles/P001_PrincessDress/Effct_huanzhuang", "_04A");
            AddTemplate("DiyDressX_06", "DiyDressX", "", "Entities/DressUp/Prefab/CH_Princess_clothes_11B_X", "Location_Shoes", "Particles/P001_PrincessDress/Effct_huanzhuang", "_01A");
            AddTemplate("DiyDressX_09", "DiyDressX", "", "Entities/DressUp/Prefab/CH_Princess_clothes_14B_X", "Location_Shoes", "Particles/P001_PrincessDress/Effct_huanzhuang", "_04A");
            AddTemplate("DiyDressX_07", "DiyDressX", "", "Entities/DressUp/Prefab/CH_Princess_clothes_12B_X", "Location_Shoes", "Particles/P001_PrincessDress/Effct_huanzhuang", "_02A");
            AddTemplate("DiyDressX_08", "DiyDressX", "", "Entities/DressUp/Prefab/CH_Princess_clothes_13B_X", "Location_Shoes", "Particles/P001_PrincessDress/Effct_huanzhuang", "_03A");
            AddTemplate("DiyDressX_10", "DiyDressX", "", "Entities/DressUp/Prefab/CH_Princess_clothes_15B_X", "Location_Shoes", "Particles/P001_PrincessDress/Effct_huanzhuang", "_05A");
            // DiyDressX_11 maps to clothes_11C_X with suffix _01A. DiyDress_04 refers to it
            // together with DiyDressS_11.
            AddTemplate("DiyDressX_11", "DiyDressX", "", "Entities/DressUp/Prefab/CH_Princess_clothes_11C_X", "Location_Shoes", "Particles/P001_PrincessDress/Effct_huanzhuang", "_01A");
            AddTemplate("DiyDressX_05", "DiyDressX", "", "Entities/DressUp/Prefab/CH_Princess_clothes_15A_X", "Location_Shoes", "Particles/P001_PrincessDress/Effct_huanzhuang", "_05A");
            AddTemplate("DiyDressX_12", "DiyDressX", "", "Entities/DressUp/Prefab/CH_Princess_clothes_12C_X", "Location_Shoes", "Particles/P001_PrincessDress/Effct_huanzhuang", "_02A");
            AddTemplate("DiyDressX_03", "DiyDressX", "", "Entities/DressUp/Prefab/CH_Princess_clothes_13A_X", "Location_Shoes", "Particles/P001_PrincessDress/Effct_huanzhuang", "_03A");
            AddTemplate("DiyDressX_14", "DiyDressX", "", "Entities/DressUp/Prefab/CH_Princess_clothes_14C_X", "Location_Shoes", "Particles/P001_PrincessDress/Effct_huanzhuang", "_04A");
            AddTemplate("DiyDressX_15", "DiyDressX", "", "Entities/DressUp/Prefab/CH_Princess_clothes_15C_X", "Location_Shoes", "Particles/P001_PrincessDress/Effct_huanzhuang", "_05A");

            // Glove entries list two effect points, left then right, and two identical effect
            // paths. They map four per letter. Example: Glove_06 gives (5 mod 4)+1 = 2 and 5 div 4
            // = 1, so Glove_02B.
            AddTemplate("Glove_01", "Glove", "", "Entities/DressUp/Prefab/SC_P004_PR_Glove_01A", "Location_Glove_l,Location_Glove_r", "Particles/P004_DIY/Effect_DIY_2,Particles/P004_DIY/Effect_DIY_2", "");
            AddTemplate("Glove_06", "Glove", "", "Entities/DressUp/Prefab/SC_P004_PR_Glove_02B", "Location_Glove_l,Location_Glove_r", "Particles/P004_DIY/Effect_DIY_2,Particles/P004_DIY/Effect_DIY_2", "");
            AddTemplate("Glove_04", "Glove", "", "Entities/DressUp/Prefab/SC_P004_PR_Glove_04A", "Location_Glove_l,Location_Glove_r", "Particles/P004_DIY/Effect_DIY_2,Particles/P004_DIY/Effect_DIY_2", "");
            // Glove_07 gives (6 mod 4)+1 = 3 and letter B, so Glove_03B. DiyDress_03 refers to
            // this key.
            AddTemplate("Glove_07", "Glove", "", "Entities/DressUp/Prefab/SC_P004_PR_Glove_03B", "Location_Glove_l,Location_Glove_r", "Particles/P004_DIY/Effect_DIY_2,Particles/P004_DIY/Effect_DIY_2", "");
            AddTemplate("Glove_09", "Glove", "", "Entities/DressUp/Prefab/SC_P004_PR_Glove_01C", "Location_Glove_l,Location_Glove_r", "Particles/P004_DIY/Effect_DIY_2,Particles/P004_DIY/Effect_DIY_2", "");
            AddTemplate("Glove_03", "Glove", "", "Entities/DressUp/Prefab/SC_P004_PR_Glove_03A", "Location_Glove_l,Location_Glove_r", "Particles/P004_DIY/Effect_DIY_2,Particles/P004_DIY/Effect_DIY_2", "");
            AddTemplate("Glove_08", "Glove", "", "Entities/DressUp/Prefab/SC_P004_PR_Glove_04B", "Location_Glove_l,Location_Glove_r", "Particles/P004_DIY/Effect_DIY_2,Particles/P004_DIY/Effect_DIY_2", "");
            AddTemplate("Glove_02", "Glove", "", "Entities/DressUp/Prefab/SC_P004_PR_Glove_02A", "Location_Glove_l,Location_Glove_r", "Particles/P004_DIY/Effect_DIY_2,Particles/P004_DIY/Effect_DIY_2", "");
            // Glove_12 is the highest key: (11 mod 4)+1 = 4 and letter C, so Glove_04C.
            AddTemplate("Glove_12", "Glove", "", "Entities/DressUp/Prefab/SC_P004_PR_Glove_04C", "Location_Glove_l,Location_Glove_r", "Particles/P004_DIY/Effect_DIY_2,Particles/P004_DIY/Effect_DIY_2", "");
            AddTemplate("Glove_10", "Glove", "", "Entities/DressUp/Prefab/SC_P004_PR_Glove_02C", "Location_Glove_l,Location_Glove_r", "Particles/P004_DIY/Effect_DIY_2,Particles/P004_DIY/Effect_DIY_2", "");
            AddTemplate("Glove_11", "Glove", "", "Entities/DressUp/Prefab/SC_P004_PR_Glove_03C", "Location_Glove_l,Location_Glove_r", "Particles/P004_DIY/Effect_DIY_2,Particles/P004_DIY/Effect_DIY_2", "");
            AddTemplate("Glove_05", "Glove", "", "Entities/DressUp/Prefab/SC_P004_PR_Glove_01B", "Location_Glove_l,Location_Glove_r", "Particles/P004_DIY/Effect_DIY_2,Particles/P004_DIY/Effect_DIY_2", "");

            // Accessory entries point at textures, not prefabs, and their effect point names begin
            // with Particles_ rather than Location_. Accessory_01 and Accessory_06 use
            // Particles_shoes, and the rest use Particles_skin. They map six per letter, so
            // Accessory_07 gives Ornament_01B.
            AddTemplate("Accessory_01", "Accessory", "", "Entities/DressUp/Texture/SC_P004_PR_Ornament_01A_d", "Particles_shoes", "Particles/P004_DIY/Effect_DIY_4", "");
            // Accessory_02 (Ornament_02A) is the accessory that DiyDress_04 refers to.
            AddTemplate("Accessory_02", "Accessory", "", "Entities/DressUp/Texture/SC_P004_PR_Ornament_02A_d", "Particles_skin", "Particles/P004_DIY/Effect_DIY_4", "");
            AddTemplate("Accessory_03", "Accessory", "", "Entities/DressUp/Texture/SC_P004_PR_Ornament_03A_d", "Particles_skin", "Particles/P004_DIY/Effect_DIY_4", "");
            // Accessory_04 (Ornament_04A) is the accessory that DiyDress_02 refers to.
            AddTemplate("Accessory_04", "Accessory", "", "Entities/DressUp/Texture/SC_P004_PR_Ornament_04A_d", "Particles_skin", "Particles/P004_DIY/Effect_DIY_4", "");
            AddTemplate("Accessory_05", "Accessory", "", "Entities/DressUp/Texture/SC_P004_PR_Ornament_05A_d", "Particles_skin", "Particles/P004_DIY/Effect_DIY_4", "");
            AddTemplate("Accessory_06", "Accessory", "", "Entities/DressUp/Texture/SC_P004_PR_Ornament_06A_d", "Particles_shoes", "Particles/P004_DIY/Effect_DIY_4", "");
            AddTemplate("Accessory_07", "Accessory", "", "Entities/DressUp/Texture/SC_P004_PR_Ornament_01B_d", "Particles_skin", "Particles/P004_DIY/Effect_DIY_4", "");
            AddTemplate("Accessory_08", "Accessory", "", "Entities/DressUp/Texture/SC_P004_PR_Ornament_02B_d", "Particles_skin", "Particles/P004_DIY/Effect_DIY_4", "");
            AddTemplate("Accessory_09", "Accessory", "", "Entities/DressUp/Texture/SC_P004_PR_Ornament_03B_d", "Particles_skin", "Particles/P004_DIY/Effect_DIY_4", "");
            AddTemplate("Accessory_10", "Accessory", "", "Entities/DressUp/Texture/SC_P004_PR_Ornament_04B_d", "Particles_skin", "Particles/P004_DIY/Effect_DIY_4", "");
            AddTemplate("Accessory_11", "Accessory", "", "Entities/DressUp/Texture/SC_P004_PR_Ornament_05B_d", "Particles_skin", "Particles/P004_DIY/Effect_DIY_4", "");
            AddTemplate("Accessory_12", "Accessory", "", "Entities/DressUp/Texture/SC_P004_PR_Ornament_06B_d", "Particles_skin", "Particles/P004_DIY/Effect_DIY_4", "");

            // Belt entries map six per letter at Location_Belt with Effect_DIY_3. Example: Belt_16
            // gives (15 mod 6)+1 = 4 and 15 div 6 = 2, so Belt_04C. DiyDress_02 refers to that
            // key.
            AddTemplate("Belt_01", "Belt", "", "Entities/DressUp/Prefab/SC_P004_PR_Belt_01A", "Location_Belt", "Particles/P004_DIY/Effect_DIY_3", "");
            AddTemplate("Belt_02", "Belt", "", "Entities/DressUp/Prefab/SC_P004_PR_Belt_02A", "Location_Belt", "Particles/P004_DIY/Effect_DIY_3", "");
            AddTemplate("Belt_03", "Belt", "", "Entities/DressUp/Prefab/SC_P004_PR_Belt_03A", "Location_Belt", "Particles/P004_DIY/Effect_DIY_3", "");
            AddTemplate("Belt_04", "Belt", "", "Entities/DressUp/Prefab/SC_P004_PR_Belt_04A", "Location_Belt", "Particles/P004_DIY/Effect_DIY_3", "");
            AddTemplate("Belt_05", "Belt", "", "Entities/DressUp/Prefab/SC_P004_PR_Belt_05A", "Location_Belt", "Particles/P004_DIY/Effect_DIY_3", "");
            AddTemplate("Belt_06", "Belt", "", "Entities/DressUp/Prefab/SC_P004_PR_Belt_06A", "Location_Belt", "Particles/P004_DIY/Effect_DIY_3", "");
            // Belt_07 begins the B group, giving Belt_01B. DiyDress_04 refers to it.
            AddTemplate("Belt_07", "Belt", "", "Entities/DressUp/Prefab/SC_P004_PR_Belt_01B", "Location_Belt", "Particles/P004_DIY/Effect_DIY_3", "");
            AddTemplate("Belt_08", "Belt", "", "Entities/DressUp/Prefab/SC_P004_PR_Belt_02B", "Location_Belt", "Particles/P004_DIY/Effect_DIY_3", "");
            AddTemplate("Belt_09", "Belt", "", "Entities/DressUp/Prefab/SC_P004_PR_Belt_03B", "Location_Belt", "Particles/P004_DIY/Effect_DIY_3", "");
            AddTemplate("Belt_10", "Belt", "", "Entities/DressUp/Prefab/SC_P004_PR_Belt_04B", "Location_Belt", "Particles/P004_DIY/Effect_DIY_3", "");
            AddTemplate("Belt_11", "Belt", "", "Entities/DressUp/Prefab/SC_P004_PR_Belt_05B", "Location_Belt", "Particles/P004_DIY/Effect_DIY_3", "");
            AddTemplate("Belt_12", "Belt", "", "Entities/DressUp/Prefab/SC_P004_PR_Belt_06B", "Location_Belt", "Particles/P004_DIY/Effect_DIY_3", "");
            AddTemplate("Belt_13", "Belt", "", "Entities/DressUp/Prefab/SC_P004_PR_Belt_01C", "Location_Belt", "Particles/P004_DIY/Effect_DIY_3", "");
            AddTemplate("Belt_14", "Belt", "", "Entities/DressUp/Prefab/SC_P004_PR_Belt_02C", "Location_Belt", "Particles/P004_DIY/Effect_DIY_3", "");
            AddTemplate("Belt_15", "Belt", "", "Entities/DressUp/Prefab/SC_P004_PR_Belt_03C", "Location_Belt", "Particles/P004_DIY/Effect_DIY_3", "");
            AddTemplate("Belt_16", "Belt", "", "Entities/DressUp/Prefab/SC_P004_PR_Belt_04C", "Location_Belt", "Particles/P004_DIY/Effect_DIY_3", "");
            AddTemplate("Belt_17", "Belt", "", "Entities/DressUp/Prefab/SC_P004_PR_Belt_05C", "Location_Belt", "Particles/P004_DIY/Effect_DIY_3", "");
            AddTemplate("Belt_18", "Belt", "", "Entities/DressUp/Prefab/SC_P004_PR_Belt_06C", "Location_Belt", "Particles/P004_DIY/Effect_DIY_3", "");

            // Eyes entries point at one texture each and list two effect points and two effect
            // paths, two of each. Eyes_NN maps straight to Eye_NN_d. Eyes_02 is added after
            // Eyes_07, which does not change its lookup.
            AddTemplate("Eyes_01", "Eyes", "", "Entities/DressUp/Texture/Eye_01_d", "Location_Eye_l,Location_Eye_r", "Particles/P003_MakeUp/Effect_tongkongR,Particles/P003_MakeUp/Effect_tongkongL", "");
            AddTemplate("Eyes_03", "Eyes", "", "Entities/DressUp/Texture/Eye_03_d", "Location_Eye_l,Location_Eye_r", "Particles/P003_MakeUp/Effect_tongkongR,Particles/P003_MakeUp/Effect_tongkongL", "");
            AddTemplate("Eyes_04", "Eyes", "", "Entities/DressUp/Texture/Eye_04_d", "Location_Eye_l,Location_Eye_r", "Particles/P003_MakeUp/Effect_tongkongR,Particles/P003_MakeUp/Effect_tongkongL", "");
            AddTemplate("Eyes_05", "Eyes", "", "Entities/DressUp/Texture/Eye_05_d", "Location_Eye_l,Location_Eye_r", "Particles/P003_MakeUp/Effect_tongkongR,Particles/P003_MakeUp/Effect_tongkongL", "");
            AddTemplate("Eyes_06", "Eyes", "", "Entities/DressUp/Texture/Eye_06_d", "Location_Eye_l,Location_Eye_r", "Particles/P003_MakeUp/Effect_tongkongR,Particles/P003_MakeUp/Effect_tongkongL", "");
            AddTemplate("Eyes_07", "Eyes", "", "Entities/DressUp/Texture/Eye_07_d", "Location_Eye_l,Location_Eye_r", "Particles/P003_MakeUp/Effect_tongkongR,Particles/P003_MakeUp/Effect_tongkongL", "");
            AddTemplate("Eyes_02", "Eyes", "", "Entities/DressUp/Texture/Eye_02_d", "Location_Eye_l,Location_Eye_r", "Particles/P003_MakeUp/Effect_tongkongR,Particles/P003_MakeUp/Effect_tongkongL", "");
            AddTemplate("Eyes_08", "Eyes", "", "Entities/DressUp/Texture/Eye_08_d", "Location_Eye_l,Location_Eye_r", "Particles/P003_MakeUp/Effect_tongkongR,Particles/P003_MakeUp/Effect_tongkongL", "");
            AddTemplate("Eyes_09", "Eyes", "", "Entities/DressUp/Texture/Eye_09_d", "Location_Eye_l,Location_Eye_r", "Particles/P003_MakeUp/Effect_tongkongR,Particles/P003_MakeUp/Effect_tongkongL", "");
            AddTemplate("Eyes_10", "Eyes", "", "Entities/DressUp/Texture/Eye_10_d", "Location_Eye_l,Location_Eye_r", "Particles/P003_MakeUp/Effect_tongkongR,Particles/P003_MakeUp/Effect_tongkongL", "");
            AddTemplate("Eyes_11", "Eyes", "", "Entities/DressUp/Texture/Eye_11_d", "Location_Eye_l,Location_Eye_r", "Particles/P003_MakeUp/Effect_tongkongR,Particles/P003_MakeUp/Effect_tongkongL", "");
            AddTemplate("Eyes_12", "Eyes", "", "Entities/DressUp/Texture/Eye_12_d", "Location_Eye_l,Location_Eye_r", "Particles/P003_MakeUp/Effect_tongkongR,Particles/P003_MakeUp/Effect_tongkongL", "");
            AddTemplate("Eyes_13", "Eyes", "", "Entities/DressUp/Texture/Eye_13_d", "Location_Eye_l,Location_Eye_r", "Particles/P003_MakeUp/Effect_tongkongR,Particles/P003_MakeUp/Effect_tongkongL", "");
            AddTemplate("Eyes_14", "Eyes", "", "Entities/DressUp/Texture/Eye_14_d", "Location_Eye_l,Location_Eye_r", "Particles/P003_MakeUp/Effect_tongkongR,Particles/P003_MakeUp/Effect_tongkongL", "");
            AddTemplate("Eyes_15", "Eyes", "", "Entities/DressUp/Texture/Eye_15_d", "Location_Eye_l,Location_Eye_r", "Particles/P003_MakeUp/Effect_tongkongR,Particles/P003_MakeUp/Effect_tongkongL", "");
            AddTemplate("Eyes_16", "Eyes", "", "Entities/DressUp/Texture/Eye_16_d", "Location_Eye_l,Location_Eye_r", "Particles/P003_MakeUp/Effect_tongkongR,Particles/P003_MakeUp/Effect_tongkongL", "");
            AddTemplate("Eyes_17", "Eyes", "", "Entities/DressUp/Texture/Eye_17_d", "Location_Eye_l,Location_Eye_r", "Particles/P003_MakeUp/Effect_tongkongR,Particles/P003_MakeUp/Effect_tongkongL", "");
            AddTemplate("Eyes_18", "Eyes", "", "Entities/DressUp/Texture/Eye_18_d", "Location_Eye_l,Location_Eye_r", "Particles/P003_MakeUp/Effect_tongkongR,Particles/P003_MakeUp/Effect_tongkongL", "");

            // Eyelash_NN maps straight to Eyelash_NN_d, and the last column carries
            // PR_LashColor_NN_d with the same NN. Eyelash_01 is the exception: its last column is
            // empty.
            AddTemplate("Eyelash_01", "Eyelash", "", "Entities/DressUp/Texture/Eyelash_01_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang", "");
            // Worked example: Eyelash_02 uses Eyelash_02_d and PR_LashColor_02_d. The matching NN
            // lets the two names be checked against each other when assets are renumbered.
            AddTemplate("Eyelash_02", "Eyelash", "", "Entities/DressUp/Texture/Eyelash_02_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang", "PR_LashColor_02_d");
            AddTemplate("Eyelash_03", "Eyelash", "", "Entities/DressUp/Texture/Eyelash_03_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang", "PR_LashColor_03_d");
            AddTemplate("Eyelash_04", "Eyelash", "", "Entities/DressUp/Texture/Eyelash_04_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang", "PR_LashColor_04_d");
            AddTemplate("Eyelash_05", "Eyelash", "", "Entities/DressUp/Texture/Eyelash_05_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang", "PR_LashColor_05_d");
            AddTemplate("Eyelash_07", "Eyelash", "", "Entities/DressUp/Texture/Eyelash_07_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang", "PR_LashColor_07_d");
            AddTemplate("Eyelash_08", "Eyelash", "", "Entities/DressUp/Texture/Eyelash_08_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang", "PR_LashColor_08_d");
            AddTemplate("Eyelash_09", "Eyelash", "", "Entities/DressUp/Texture/Eyelash_09_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang", "PR_LashColor_09_d");
            AddTemplate("Eyelash_10", "Eyelash", "", "Entities/DressUp/Texture/Eyelash_10_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang", "PR_LashColor_10_d");
            AddTemplate("Eyelash_11", "Eyelash", "", "Entities/DressUp/Texture/Eyelash_11_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang", "PR_LashColor_11_d");
            AddTemplate("Eyelash_12", "Eyelash", "", "Entities/DressUp/Texture/Eyelash_12_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang", "PR_LashColor_12_d");
            AddTemplate("Eyelash_13", "Eyelash", "", "Entities/DressUp/Texture/Eyelash_13_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang", "PR_LashColor_13_d");
            AddTemplate("Eyelash_14", "Eyelash", "", "Entities/DressUp/Texture/Eyelash_14_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang", "PR_LashColor_14_d");
            AddTemplate("Eyelash_06", "Eyelash", "", "Entities/DressUp/Texture/Eyelash_06_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang", "PR_LashColor_06_d");
            AddTemplate("Eyelash_15", "Eyelash", "", "Entities/DressUp/Texture/Eyelash_15_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang", "PR_LashColor_15_d");
            AddTemplate("Eyelash_16", "Eyelash", "", "Entities/DressUp/Texture/Eyelash_16_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang", "PR_LashColor_16_d");
            AddTemplate("Eyelash_17", "Eyelash", "", "Entities/DressUp/Texture/Eyelash_17_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang", "PR_LashColor_17_d");
            AddTemplate("Eyelash_18", "Eyelash", "", "Entities/DressUp/Texture/Eyelash_18_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang", "PR_LashColor_18_d");

            // Facepaint_01 points at a BigClean texture under Entities/Characters and has an empty
            // effect path and last column. Code that reads the effect for this entry gets an empty
            // string, not a path.
            AddTemplate("Facepaint_01", "Facepaint", "", "Entities/Characters/Texture/BigClean", "Location_Face", "", "");
            // From Facepaint_02 on, the key number is one higher than the asset number, because
            // _01 is taken by the BigClean entry. Example: Facepaint_07 uses Facepaint_06_d and
            // PR_LashColor_06_d.
            AddTemplate("Facepaint_02", "Facepaint", "", "Entities/DressUp/Texture/Facepaint_01_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang2", "PR_LashColor_01_d");
            AddTemplate("Facepaint_04", "Facepaint", "", "Entities/DressUp/Texture/Facepaint_03_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang2", "PR_LashColor_03_d");
            AddTemplate("Facepaint_05", "Facepaint", "", "Entities/DressUp/Texture/Facepaint_04_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang2", "PR_LashColor_04_d");
            AddTemplate("Facepaint_06", "Facepaint", "", "Entities/DressUp/Texture/Facepaint_05_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang2", "PR_LashColor_05_d");
            AddTemplate("Facepaint_08", "Facepaint", "", "Entities/DressUp/Texture/Facepaint_07_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang2", "PR_LashColor_07_d");
            AddTemplate("Facepaint_09", "Facepaint", "", "Entities/DressUp/Texture/Facepaint_08_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang2", "PR_LashColor_08_d");
            AddTemplate("Facepaint_10", "Facepaint", "", "Entities/DressUp/Texture/Facepaint_09_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang2", "PR_LashColor_09_d");
            AddTemplate("Facepaint_03", "Facepaint", "", "Entities/DressUp/Texture/Facepaint_02_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang2", "PR_LashColor_02_d");
            AddTemplate("Facepaint_11", "Facepaint", "", "Entities/DressUp/Texture/Facepaint_10_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang2", "PR_LashColor_10_d");
            AddTemplate("Facepaint_12", "Facepaint", "", "Entities/DressUp/Texture/Facepaint_11_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang2", "PR_LashColor_11_d");
            AddTemplate("Facepaint_13", "Facepaint", "", "Entities/DressUp/Texture/Facepaint_12_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang2", "PR_LashColor_12_d");
            AddTemplate("Facepaint_14", "Facepaint", "", "Entities/DressUp/Texture/Facepaint_13_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang2", "PR_LashColor_13_d");
            AddTemplate("Facepaint_15", "Facepaint", "", "Entities/DressUp/Texture/Facepaint_14_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang2", "PR_LashColor_14_d");
            AddTemplate("Facepaint_16", "Facepaint", "", "Entities/DressUp/Texture/Facepaint_15_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang2", "PR_LashColor_15_d");
            AddTemplate("Facepaint_17", "Facepaint", "", "Entities/DressUp/Texture/Facepaint_16_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang2", "PR_LashColor_16_d");
            AddTemplate("Facepaint_18", "Facepaint", "", "Entities/DressUp/Texture/Facepaint_17_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang2", "PR_LashColor_17_d");
            AddTemplate("Facepaint_19", "Facepaint", "", "Entities/DressUp/Texture/Facepaint_18_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang2", "PR_LashColor_18_d");
            AddTemplate("Facepaint_07", "Facepaint", "", "Entities/DressUp/Texture/Facepaint_06_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang2", "PR_LashColor_06_d");

            // Eyeshadow_01, Eyeline_01, Lipstick_01 and Blusher_01 each point at the Clean texture
            // under Entities/Characters, with empty effect and last columns. In the Eyeshadow,
            // Lipstick and Blusher blocks, the remaining keys sit one above the asset number, as
            // in Facepaint.
            AddTemplate("Eyeshadow_01", "Eyeshadow", "", "Entities/Characters/Texture/Clean", "Location_Face", "", "");
            // Worked example: Eyeshadow_02 uses Eyeshadow_01_d and PR_LashColor_01_d, and
            // Eyeshadow_19 uses the _18 assets.
            AddTemplate("Eyeshadow_02", "Eyeshadow", "", "Entities/DressUp/Texture/Eyeshadow_01_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang", "PR_LashColor_01_d");
            AddTemplate("Eyeshadow_03", "Eyeshadow", "", "Entities/DressUp/Texture/Eyeshadow_02_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang", "PR_LashColor_02_d");
            AddTemplate("Eyeshadow_04", "Eyeshadow", "", "Entities/DressUp/Texture/Eyeshadow_03_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang", "PR_LashColor_03_d");
            AddTemplate("Eyeshadow_05", "Eyeshadow", "", "Entities/DressUp/Texture/Eyeshadow_04_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang", "PR_LashColor_04_d");
            AddTemplate("Eyeshadow_07", "Eyeshadow", "", "Entities/DressUp/Texture/Eyeshadow_06_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang", "PR_LashColor_06_d");
            AddTemplate("Eyeshadow_08", "Eyeshadow", "", "Entities/DressUp/Texture/Eyeshadow_07_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang", "PR_LashColor_07_d");
            AddTemplate("Eyeshadow_09", "Eyeshadow", "", "Entities/DressUp/Texture/Eyeshadow_08_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang", "PR_LashColor_08_d");
            AddTemplate("Eyeshadow_10", "Eyeshadow", "", "Entities/DressUp/Texture/Eyeshadow_09_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang", "PR_LashColor_09_d");
            AddTemplate("Eyeshadow_11", "Eyeshadow", "", "Entities/DressUp/Texture/Eyeshadow_10_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang", "PR_LashColor_10_d");
            AddTemplate("Eyeshadow_12", "Eyeshadow", "", "Entities/DressUp/Texture/Eyeshadow_11_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang", "PR_LashColor_11_d");
            AddTemplate("Eyeshadow_13", "Eyeshadow", "", "Entities/DressUp/Texture/Eyeshadow_12_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang", "PR_LashColor_12_d");
            AddTemplate("Eyeshadow_14", "Eyeshadow", "", "Entities/DressUp/Texture/Eyeshadow_13_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang", "PR_LashColor_13_d");
            AddTemplate("Eyeshadow_15", "Eyeshadow", "", "Entities/DressUp/Texture/Eyeshadow_14_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang", "PR_LashColor_14_d");
            AddTemplate("Eyeshadow_16", "Eyeshadow", "", "Entities/DressUp/Texture/Eyeshadow_15_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang", "PR_LashColor_15_d");
            AddTemplate("Eyeshadow_17", "Eyeshadow", "", "Entities/DressUp/Texture/Eyeshadow_16_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang", "PR_LashColor_16_d");
            AddTemplate("Eyeshadow_18", "Eyeshadow", "", "Entities/DressUp/Texture/Eyeshadow_17_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang", "PR_LashColor_17_d");
            AddTemplate("Eyeshadow_19", "Eyeshadow", "", "Entities/DressUp/Texture/Eyeshadow_18_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang", "PR_LashColor_18_d");
            AddTemplate("Eyeshadow_06", "Eyeshadow", "", "Entities/DressUp/Texture/Eyeshadow_05_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang", "PR_LashColor_05d");

            // Brow has no Clean entry: Brow_NN maps straight to Eyebrow_NN_d. Brow_01 has an empty
            // last column, while the others carry PR_LashColor_NN_d with the same NN.
            AddTemplate("Brow_01", "Brow", "", "Entities/DressUp/Texture/Eyebrow_01_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang2", "");
            AddTemplate("Brow_02", "Brow", "", "Entities/DressUp/Texture/Eyebrow_02_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang2", "PR_LashColor_02_d");
            AddTemplate("Brow_03", "Brow", "", "Entities/DressUp/Texture/Eyebrow_03_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang2", "PR_LashColor_03_d");
            AddTemplate("Brow_04", "Brow", "", "Entities/DressUp/Texture/Eyebrow_04_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang2", "PR_LashColor_04_d");
            AddTemplate("Brow_05", "Brow", "", "Entities/DressUp/Texture/Eyebrow_05_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang2", "PR_LashColor_05_d");
            AddTemplate("Brow_06", "Brow", "", "Entities/DressUp/Texture/Eyebrow_06_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang2", "PR_LashColor_06_d");
            AddTemplate("Brow_07", "Brow", "", "Entities/DressUp/Texture/Eyebrow_07_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang2", "PR_LashColor_07_d");
            AddTemplate("Brow_08", "Brow", "", "Entities/DressUp/Texture/Eyebrow_08_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang2", "PR_LashColor_08_d");
            AddTemplate("Brow_09", "Brow", "", "Entities/DressUp/Texture/Eyebrow_09_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang2", "PR_LashColor_09_d");
            AddTemplate("Brow_10", "Brow", "", "Entities/DressUp/Texture/Eyebrow_10_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang2", "PR_LashColor_10_d");
            AddTemplate("Brow_12", "Brow", "", "Entities/DressUp/Texture/Eyebrow_12_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang2", "PR_LashColor_12_d");
            AddTemplate("Brow_13", "Brow", "", "Entities/DressUp/Texture/Eyebrow_13_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang2", "PR_LashColor_13_d");
            AddTemplate("Brow_14", "Brow", "", "Entities/DressUp/Texture/Eyebrow_14_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang2", "PR_LashColor_14_d");
            AddTemplate("Brow_15", "Brow", "", "Entities/DressUp/Texture/Eyebrow_15_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang2", "PR_LashColor_15_d");
            AddTemplate("Brow_16", "Brow", "", "Entities/DressUp/Texture/Eyebrow_16_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang2", "PR_LashColor_16_d");
            AddTemplate("Brow_11", "Brow", "", "Entities/DressUp/Texture/Eyebrow_11_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang2", "PR_LashColor_11_d");
            AddTemplate("Brow_17", "Brow", "", "Entities/DressUp/Texture/Eyebrow_17_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang2", "PR_LashColor_17_d");
            AddTemplate("Brow_18", "Brow", "", "Entities/DressUp/Texture/Eyebrow_18_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang2", "PR_LashColor_18_d");

            // Eyeline keeps the key number equal to the asset number even though Eyeline_01 is the
            // Clean entry. Eyeline_02 uses Eyeline_02_d, and no Eyeline_01_d path appears in the
            // table.
            AddTemplate("Eyeline_01", "Eyeline", "", "Entities/Characters/Texture/Clean", "Location_Face", "", "");
            AddTemplate("Eyeline_02", "Eyeline", "", "Entities/DressUp/Texture/Eyeline_02_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang", "PR_LashColor_02_d");
            AddTemplate("Eyeline_03", "Eyeline", "", "Entities/DressUp/Texture/Eyeline_03_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang", "PR_LashColor_03_d");
            AddTemplate("Eyeline_04", "Eyeline", "", "Entities/DressUp/Texture/Eyeline_04_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang", "PR_LashColor_04_d");
            AddTemplate("Eyeline_05", "Eyeline", "", "Entities/DressUp/Texture/Eyeline_05_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang", "PR_LashColor_05_d");
            AddTemplate("Eyeline_06", "Eyeline", "", "Entities/DressUp/Texture/Eyeline_06_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang", "PR_LashColor_06_d");
            AddTemplate("Eyeline_07", "Eyeline", "", "Entities/DressUp/Texture/Eyeline_07_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang", "PR_LashColor_07_d");
            AddTemplate("Eyeline_08", "Eyeline", "", "Entities/DressUp/Texture/Eyeline_08_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang", "PR_LashColor_08_d");
            AddTemplate("Eyeline_09", "Eyeline", "", "Entities/DressUp/Texture/Eyeline_09_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang", "PR_LashColor_09_d");
            AddTemplate("Eyeline_10", "Eyeline", "", "Entities/DressUp/Texture/Eyeline_10_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang", "PR_LashColor_10_d");
            AddTemplate("Eyeline_11", "Eyeline", "", "Entities/DressUp/Texture/Eyeline_11_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang", "PR_LashColor_11_d");
            AddTemplate("Eyeline_12", "Eyeline", "", "Entities/DressUp/Texture/Eyeline_12_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang", "PR_LashColor_12_d");
            AddTemplate("Eyeline_13", "Eyeline", "", "Entities/DressUp/Texture/Eyeline_13_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang", "PR_LashColor_13_d");
            AddTemplate("Eyeline_15", "Eyeline", "", "Entities/DressUp/Texture/Eyeline_15_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang", "PR_LashColor_15_d");
            AddTemplate("Eyeline_16", "Eyeline", "", "Entities/DressUp/Texture/Eyeline_16_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang", "PR_LashColor_16_d");
            AddTemplate("Eyeline_14", "Eyeline", "", "Entities/DressUp/Texture/Eyeline_14_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang", "PR_LashColor_14_d");
            AddTemplate("Eyeline_17", "Eyeline", "", "Entities/DressUp/Texture/Eyeline_17_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang", "PR_LashColor_17_d");
            AddTemplate("Eyeline_18", "Eyeline", "", "Entities/DressUp/Texture/Eyeline_18_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang", "PR_LashColor_18_d");

            // Lipstick_NN for NN ≥ 02 uses Lipstick_(NN-1)_d and PR_LashColor_(NN-1)_d. Example:
            // Lipstick_06 uses the _05 assets.
            AddTemplate("Lipstick_01", "Lipstick", "", "Entities/Characters/Texture/Clean", "Location_Face", "", "");
            AddTemplate("Lipstick_02", "Lipstick", "", "Entities/DressUp/Texture/Lipstick_01_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang2", "PR_LashColor_01_d");
            AddTemplate("Lipstick_03", "Lipstick", "", "Entities/DressUp/Texture/Lipstick_02_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang2", "PR_LashColor_02_d");
            AddTemplate("Lipstick_06", "Lipstick", "", "Entities/DressUp/Texture/Lipstick_05_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang2", "PR_LashColor_05_d");
            AddTemplate("Lipstick_07", "Lipstick", "", "Entities/DressUp/Texture/Lipstick_06_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang2", "PR_LashColor_06_d");
            AddTemplate("Lipstick_08", "Lipstick", "", "Entities/DressUp/Texture/Lipstick_07_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang2", "PR_LashColor_07_d");
            AddTemplate("Lipstick_09", "Lipstick", "", "Entities/DressUp/Texture/Lipstick_08_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang2", "PR_LashColor_08_d");
            AddTemplate("Lipstick_04", "Lipstick", "", "Entities/DressUp/Texture/Lipstick_03_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang2", "PR_LashColor_03_d");
            AddTemplate("Lipstick_10", "Lipstick", "", "Entities/DressUp/Texture/Lipstick_09_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang2", "PR_LashColor_09_d");
            AddTemplate("Lipstick_11", "Lipstick", "", "Entities/DressUp/Texture/Lipstick_10_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang2", "PR_LashColor_10_d");
            AddTemplate("Lipstick_12", "Lipstick", "", "Entities/DressUp/Texture/Lipstick_11_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang2", "PR_LashColor_11_d");
            AddTemplate("Lipstick_13", "Lipstick", "", "Entities/DressUp/Texture/Lipstick_12_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang2", "PR_LashColor_12_d");
            AddTemplate("Lipstick_05", "Lipstick", "", "Entities/DressUp/Texture/Lipstick_04_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang2", "PR_LashColor_04_d");
            AddTemplate("Lipstick_14", "Lipstick", "", "Entities/DressUp/Texture/Lipstick_13_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang2", "PR_LashColor_13_d");
            AddTemplate("Lipstick_15", "Lipstick", "", "Entities/DressUp/Texture/Lipstick_14_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang2", "PR_LashColor_14_d");
            AddTemplate("Lipstick_16", "Lipstick", "", "Entities/DressUp/Texture/Lipstick_15_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang2", "PR_LashColor_15_d");
            AddTemplate("Lipstick_17", "Lipstick", "", "Entities/DressUp/Texture/Lipstick_16_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang2", "PR_LashColor_16_d");
            AddTemplate("Lipstick_18", "Lipstick", "", "Entities/DressUp/Texture/Lipstick_17_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang2", "PR_LashColor_17_d");
            AddTemplate("Lipstick_19", "Lipstick", "", "Entities/DressUp/Texture/Lipstick_18_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang2", "PR_LashColor_18_d");

            // The Blusher entries put a PR_PowderBrush_(NN-1)_d name in the last column, where the
            // other makeup blocks use PR_LashColor names. Example: Blusher_10 uses Blusher_09_d
            // with PR_PowderBrush_09_d.
            AddTemplate("Blusher_01", "Blusher", "", "Entities/Characters/Texture/Clean", "Location_Face", "", "");
            AddTemplate("Blusher_02", "Blusher", "", "Entities/DressUp/Texture/Blusher_01_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang", "PR_PowderBrush_01_d");
            AddTemplate("Blusher_03", "Blusher", "", "Entities/DressUp/Texture/Blusher_02_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang", "PR_PowderBrush_02_d");
            AddTemplate("Blusher_04", "Blusher", "", "Entities/DressUp/Texture/Blusher_03_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang", "PR_PowderBrush_03_d");
            AddTemplate("Blusher_05", "Blusher", "", "Entities/DressUp/Texture/Blusher_04_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang", "PR_PowderBrush_04_d");
            AddTemplate("Blusher_06", "Blusher", "", "Entities/DressUp/Texture/Blusher_05_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang", "PR_PowderBrush_05_d");
            AddTemplate("Blusher_07", "Blusher", "", "Entities/DressUp/Texture/Blusher_06_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang", "PR_PowderBrush_06_d");
            AddTemplate("Blusher_08", "Blusher", "", "Entities/DressUp/Texture/Blusher_07_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang", "PR_PowderBrush_07_d");
            AddTemplate("Blusher_09", "Blusher", "", "Entities/DressUp/Texture/Blusher_08_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang", "PR_PowderBrush_08_d");
            AddTemplate("Blusher_10", "Blusher", "", "Entities/DressUp/Texture/Blusher_09_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang", "PR_PowderBrush_09_d");
            AddTemplate("Blusher_11", "Blusher", "", "Entities/DressUp/Texture/Blusher_10_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang", "PR_PowderBrush_10_d");
            AddTemplate("Blusher_12", "Blusher", "", "Entities/DressUp/Texture/Blusher_11_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang", "PR_PowderBrush_11_d");
            AddTemplate("Blusher_13", "Blusher", "", "Entities/DressUp/Texture/Blusher_12_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang", "PR_PowderBrush_12_d");
            AddTemplate("Blusher_14", "Blusher", "", "Entities/DressUp/Texture/Blusher_13_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang", "PR_PowderBrush_13_d");
            AddTemplate("Blusher_15", "Blusher", "", "Entities/DressUp/Texture/Blusher_14_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang", "PR_PowderBrush_14_d");
            AddTemplate("Blusher_16", "Blusher", "", "Entities/DressUp/Texture/Blusher_15_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang", "PR_PowderBrush_15_d");
            AddTemplate("Blusher_17", "Blusher", "", "Entities/DressUp/Texture/Blusher_16_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang", "PR_PowderBrush_16_d");
            AddTemplate("Blusher_18", "Blusher", "", "Entities/DressUp/Texture/Blusher_17_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang", "PR_PowderBrush_17_d");
            AddTemplate("Blusher_19", "Blusher", "", "Entities/DressUp/Texture/Blusher_18_d", "Location_Face", "Particles/P003_MakeUp/Effect_huazhuang", "PR_PowderBrush_18_d");

            // Archway entries list two prefabs, a door and a pavilion, separated by a comma, and
            // have an empty effect point. Their effect column holds a prefab path under
            // Entities/Items/Prefab, not a Particles path, so that column is not always a particle
            // path.
            AddTemplate("Archway_01", "Archway", "", "Entities/Items/Prefab/P005_PR_Door_01,Entities/Items/Prefab/P005_PR_Pavilion_01", "", "Entities/Items/Prefab/arise_door_001_new", "");
            AddTemplate("Archway_02", "Archway", "", "Entities/Items/Prefab/P005_PR_Door_02,Entities/Items/Prefab/P005_PR_Pavilion_02", "", "Entities/Items/Prefab/arise_door_002_new", "");
            AddTemplate("Archway_03", "Archway", "", "Entities/Items/Prefab/P005_PR_Door_03,Entities/Items/Prefab/P005_PR_Pavilion_03", "", "Entities/Items/Prefab/arise_door_003_new", "");
            AddTemplate("Archway_04", "Archway", "", "Entities/Items/Prefab/P005_PR_Door_04,Entities/Items/Prefab/P005_PR_Pavilion_04", "", "Entities/Items/Prefab/arise_door_004_new", "");
            AddTemplate("Archway_05", "Archway", "", "Entities/Items/Prefab/P005_PR_Door_05,Entities/Items/Prefab/P005_PR_Pavilion_05", "", "Entities/Items/Prefab/arise_door_005_new", "");
            AddTemplate("Archway_06", "Archway", "", "Entities/Items/Prefab/P005_PR_Door_06,Entities/Items/Prefab/P005_PR_Pavilion_06", "", "Entities/Items/Prefab/arise_door_006_new", "");

            // Pillar effect paths pad their numbers in different ways (001, 0002, 03, 006), so
            // they cannot be built from the key number. The table stores each literal as written.
            AddTemplate("Pillar_01", "Pillar", "", "Entities/Items/Prefab/P005_PR_Column_01", "", "Entities/Items/Prefab/arise_column_001_New", "");
            AddTemplate("Pillar_02", "Pillar", "", "Entities/Items/Prefab/P005_PR_Column_02", "", "Entities/Items/Prefab/arise_column_0002_New", "");
            AddTemplate("Pillar_03", "Pillar", "", "Entities/Items/Prefab/P005_PR_Column_03", "", "Entities/Items/Prefab/arise_column_03_New", "");
            AddTemplate("Pillar_04", "Pillar", "", "Entities/Items/Prefab/P005_PR_Column_04", "", "Entities/Items/Prefab/arise_column_04_New", "");
            AddTemplate("Pillar_05", "Pillar", "", "Entities/Items/Prefab/P005_PR_Column_05", "", "Entities/Items/Prefab/arise_column_05_New", "");
            AddTemplate("Pillar_06", "Pillar", "", "Entities/Items/Prefab/P005_PR_Column_06", "", "Entities/Items/Prefab/arise_column_006_New", "");

            // Carpet and Chair entries follow the Archway pattern: one prefab path, an empty
            // effect point, and an effect prefab under Entities/Items/Prefab whose number matches
            // the key.
            AddTemplate("Carpet_01", "Carpet", "", "Entities/Items/Prefab/P005_PR_Carpet_01", "", "Entities/Items/Prefab/arise_carpet_001", "");
            AddTemplate("Carpet_02", "Carpet", "", "Entities/Items/Prefab/P005_PR_Carpet_02", "", "Entities/Items/Prefab/arise_carpet_002", "");
            AddTemplate("Carpet_03", "Carpet", "", "Entities/Items/Prefab/P005_PR_Carpet_03", "", "Entities/Items/Prefab/arise_carpet_003", "");
            AddTemplate("Carpet_04", "Carpet", "", "Entities/Items/Prefab/P005_PR_Carpet_04", "", "Entities/Items/Prefab/arise_carpet_004", "");
            AddTemplate("Carpet_05", "Carpet", "", "Entities/Items/Prefab/P005_PR_Carpet_05", "", "Entities/Items/Prefab/arise_carpet_005", "");
            AddTemplate("Carpet_06", "Carpet", "", "Entities/Items/Prefab/P005_PR_Carpet_06", "", "Entities/Items/Prefab/arise_carpet_006", "");

            AddTemplate("Chair_01", "Chair", "", "Entities/Items/Prefab/P005_PR_Chair_01", "", "Entities/Items/Prefab/arise_chair_001", "");
            AddTemplate("Chair_02", "Chair", "", "Entities/Items/Prefab/P005_PR_Chair_02", "", "Entities/Items/Prefab/arise_chair_002", "");
            AddTemplate("Chair_03", "Chair", "", "Entities/Items/Prefab/P005_PR_Chair_03", "", "Entities/Items/Prefab/arise_chair_003", "");
            AddTemplate("Chair_04", "Chair", "", "Entities/Items/Prefab/P005_PR_Chair_04", "", "Entities/Items/Prefab/arise_chair_004", "");
            AddTemplate("Chair_05", "Chair", "", "Entities/Items/Prefab/P005_PR_Chair_05", "", "Entities/Items/Prefab/arise_chair_005", "");
            AddTemplate("Chair_06", "Chair", "", "Entities/Items/Prefab/P005_PR_Chair_06", "", "Entities/Items/Prefab/arise_chair_006", "");

            // DiyHairType entries reuse princess hair prefabs at Location_Necklace with one shared
            // effect path. DiyHairType_01 maps to Hair_01, DiyHairType_02 to Hair_06, and keys
            // 03–06 to Hair_07–Hair_10.
            AddTemplate("DiyHairType_01", "DiyHairType", "", "Entities/DressUp/Prefab/CH_Princess_Hair_01", "Location_Necklace", "Particles/P002_Hair/Effect_huantoufa_xuli", "");
            AddTemplate("DiyHairType_02", "DiyHairType", "", "Entities/DressUp/Prefab/CH_Princess_Hair_06", "Location_Necklace", "Particles/P002_Hair/Effect_huantoufa_xuli", "");
            AddTemplate("DiyHairType_03", "DiyHairType", "", "Entities/DressUp/Prefab/CH_Princess_Hair_07", "Location_Necklace", "Particles/P002_Hair/Effect_huantoufa_xuli", "");
            AddTemplate("DiyHairType_04", "DiyHairType", "", "Entities/DressUp/Prefab/CH_Princess_Hair_08", "Location_Necklace", "Particles/P002_Hair/Effect_huantoufa_xuli", "");
            AddTemplate("DiyHairType_05", "DiyHairType", "", "Entities/DressUp/Prefab/CH_Princess_Hair_09", "Location_Necklace", "Particles/P002_Hair/Effect_huantoufa_xuli", "");
            AddTemplate("DiyHairType_06", "DiyHairType", "", "Entities/DressUp/Prefab/CH_Princess_Hair_10", "Location_Necklace", "Particles/P002_Hair/Effect_huantoufa_xuli", "");

            // HairColor entries are the only ones, together with PaintColor, with a non-empty
            // third column. It holds four underscore-separated integers, each between 0 and 255 in
            // these entries. HairColor_NN and PaintColor_NN carry the same string for the same NN,
            // so editing one without the other makes them differ.
            AddTemplate("HairColor_01", "HairColor", "255_42_21_147", "Entities/DressUp/Prefab/P002_bottle_01", "Location_Necklace", "Particles/P004_DIY/Effect_DIY_2", "");
            AddTemplate("HairColor_02", "HairColor", "11_10_10_255", "Entities/DressUp/Prefab/P002_bottle_02", "Location_Necklace", "Particles/P004_DIY/Effect_DIY_2", "");
            AddTemplate("HairColor_03", "HairColor", "93_31_1_176", "Entities/DressUp/Prefab/P002_bottle_03", "Location_Necklace", "Particles/P004_DIY/Effect_DIY_2", "");
            AddTemplate("HairColor_04", "HairColor", "192_67_248_152", "Entities/DressUp/Prefab/P002_bottle_04", "Location_Necklace", "Particles/P004_DIY/Effect_DIY_2", "");
            AddTemplate("HairColor_05", "HairColor", "24_156_249_255", "Entities/DressUp/Prefab/P002_bottle_05", "Location_Necklace", "Particles/P004_DIY/Effect_DIY_2", "");
            AddTemplate("HairColor_06", "HairColor", "255_81_148_255", "Entities/DressUp/Prefab/P002_bottle_06", "Location_Necklace", "Particles/P004_DIY/Effect_DIY_2", "");
            AddTemplate("HairColor_07", "HairColor", "255_208_54_255", "Entities/DressUp/Prefab/P002_bottle_07", "Location_Necklace", "Particles/P004_DIY/Effect_DIY_2", "");
            AddTemplate("HairColor_08", "HairColor", "233_233_233_255", "Entities/DressUp/Prefab/P002_bottle_08", "Location_Necklace", "Particles/P004_DIY/Effect_DIY_2", "");

            // PaintColor entries attach at Location_Hair and put _NN_d in the last column, where
            // NN matches the key and prefab number. Example: PaintColor_05 uses P002_ColorDIY_05
            // with _05_d and the same integer string as HairColor_05.
            AddTemplate("PaintColor_01", "PaintColor", "255_42_21_147", "Entities/DressUp/Prefab/P002_ColorDIY_01", "Location_Hair", "Particles/P001_PrincessDress/Effct_huanfaxing", "_01_d");
            AddTemplate("PaintColor_02", "PaintColor", "11_10_10_255", "Entities/DressUp/Prefab/P002_ColorDIY_02", "Location_Hair", "Particles/P001_PrincessDress/Effct_huanfaxing", "_02_d");
            AddTemplate("PaintColor_03", "PaintColor", "93_31_1_176", "Entities/DressUp/Prefab/P002_ColorDIY_03", "Location_Hair", "Particles/P001_PrincessDress/Effct_huanfaxing", "_03_d");
            AddTemplate("PaintColor_04", "PaintColor", "192_67_248_152", "Entities/DressUp/Prefab/P002_ColorDIY_04", "Location_Hair", "Particles/P001_PrincessDress/Effct_huanfaxing", "_04_d");
            AddTemplate("PaintColor_05", "PaintColor", "24_156_249_255", "Entities/DressUp/Prefab/P002_ColorDIY_05", "Location_Hair", "Particles/P001_PrincessDress/Effct_huanfaxing", "_05_d");
            AddTemplate("PaintColor_06", "PaintColor", "255_81_148_255", "Entities/DressUp/Prefab/P002_ColorDIY_06", "Location_Hair", "Particles/P001_PrincessDress/Effct_huanfaxing", "_06_d");
            AddTemplate("PaintColor_07", "PaintColor", "255_208_54_255", "Entities/DressUp/Prefab/P002_ColorDIY_07", "Location_Hair", "Particles/P001_PrincessDress/Effct_huanfaxing", "_07_d");
            AddTemplate("PaintColor_08", "PaintColor", "233_233_233_255", "Entities/DressUp/Prefab/P002_ColorDIY_08", "Location_Hair", "Particles/P001_PrincessDress/Effct_huanfaxing", "_08_d");

            // WeddingRing entries have an empty effect point and share one Effect_ring path. The
            // ring prefab number equals the key number.
            AddTemplate("WeddingRing_01", "WeddingRing", "", "Entities/Items/Prefab/P005_PR_FingerRing_01", "", "Particles/P004_DIY/Effect_ring", "");
            AddTemplate("WeddingRing_02", "WeddingRing", "", "Entities/Items/Prefab/P005_PR_FingerRing_02", "", "Particles/P004_DIY/Effect_ring", "");
            AddTemplate("WeddingRing_03", "WeddingRing", "", "Entities/Items/Prefab/P005_PR_FingerRing_03", "", "Particles/P004_DIY/Effect_ring", "");
            AddTemplate("WeddingRing_04", "WeddingRing", "", "Entities/Items/Prefab/P005_PR_FingerRing_04", "", "Particles/P004_DIY/Effect_ring", "");
            AddTemplate("WeddingRing_05", "WeddingRing", "", "Entities/Items/Prefab/P005_PR_FingerRing_05", "", "Particles/P004_DIY/Effect_ring", "");
            AddTemplate("WeddingRing_06", "WeddingRing", "", "Entities/Items/Prefab/P005_PR_FingerRing_06", "", "Particles/P004_DIY/Effect_ring", "");

            // GirlDress entries map two per letter at Location_Clothes: GirlDress_03 gives (2 mod
            // 2)+1 = 1 and 2 div 2 = 1, so clothes_01B.
            AddTemplate("GirlDress_01", "GirlDress", "", "Entities/DressUp/Prefab/CH_FlowerGirl_clothes_01A", "Location_Clothes", "Particles/P002_Hair/Effect_Finish_01", "");
            AddTemplate("GirlDress_02", "GirlDress", "", "Entities/DressUp/Prefab/CH_FlowerGirl_clothes_02A", "Location_Clothes", "Particles/P002_Hair/Effect_Finish_01", "");
            AddTemplate("GirlDress_03", "GirlDress", "", "Entities/DressUp/Prefab/CH_FlowerGirl_clothes_01B", "Location_Clothes", "Particles/P002_Hair/Effect_Finish_01", "");
            AddTemplate("GirlDress_04", "GirlDress", "", "Entities/DressUp/Prefab/CH_FlowerGirl_clothes_02B", "Location_Clothes", "Particles/P002_Hair/Effect_Finish_01", "");

            // Flower entries attach at Location_FlowerBasket. Each points at a petals prefab whose
            // number equals the key number, and all share Effect_DIY_3.
            AddTemplate("Flower_01", "Flower", "", "Entities/Items/Prefab/P005_PR_Petals_01", "Location_FlowerBasket", "Particles/P004_DIY/Effect_DIY_3", "");
            AddTemplate("Flower_02", "Flower", "", "Entities/Items/Prefab/P005_PR_Petals_02", "Location_FlowerBasket", "Particles/P004_DIY/Effect_DIY_3", "");
            AddTemplate("Flower_03", "Flower", "", "Entities/Items/Prefab/P005_PR_Petals_03", "Location_FlowerBasket", "Particles/P004_DIY/Effect_DIY_3", "");
            AddTemplate("Flower_04", "Flower", "", "Entities/Items/Prefab/P005_PR_Petals_04", "Location_FlowerBasket", "Particles/P004_DIY/Effect_DIY_3", "");
            AddTemplate("Flower_05", "Flower", "", "Entities/Items/Prefab/P005_PR_Petals_05", "Location_FlowerBasket", "Particles/P004_DIY/Effect_DIY_3", "");
            AddTemplate("Flower_06", "Flower", "", "Entities/Items/Prefab/P005_PR_Petals_06", "Location_FlowerBasket", "Particles/P004_DIY/Effect_DIY_3", "");
            AddTemplate("Flower_07", "Flower", "", "Entities/Items/Prefab/P005_PR_Petals_07", "Location_FlowerBasket", "Particles/P004_DIY/Effect_DIY_3", "");
            AddTemplate("Flower_08", "Flower", "", "Entities/Items/Prefab/P005_PR_Petals_08", "Location_FlowerBasket", "Particles/P004_DIY/Effect_DIY_3", "");

            // PhotoFrame entries point at textures and have an empty effect point. Each entry has
            // its own effect path, numbered like its key, so PhotoFrame_04 uses
            // eff_ui_xiangkuang_4.
            AddTemplate("PhotoFrame_01", "PhotoFrame", "", "Entities/Items/Texture/PR_PhotoFrame_01_d", "", "Particles/P007_Photo/eff_ui_xiangkuang_1", "");
            AddTemplate("PhotoFrame_02", "PhotoFrame", "", "Entities/Items/Texture/PR_PhotoFrame_02_d", "", "Particles/P007_Photo/eff_ui_xiangkuang_2", "");
            AddTemplate("PhotoFrame_03", "PhotoFrame", "", "Entities/Items/Texture/PR_PhotoFrame_03_d", "", "Particles/P007_Photo/eff_ui_xiangkuang_3", "");
            AddTemplate("PhotoFrame_04", "PhotoFrame", "", "Entities/Items/Texture/PR_PhotoFrame_04_d", "", "Particles/P007_Photo/eff_ui_xiangkuang_4", "");
            AddTemplate("PhotoFrame_05", "PhotoFrame", "", "Entities/Items/Texture/PR_PhotoFrame_05_d", "", "Particles/P007_Photo/eff_ui_xiangkuang_5", "");
            AddTemplate("PhotoFrame_06", "PhotoFrame", "", "Entities/Items/Texture/PR_PhotoFrame_06_d", "", "Particles/P007_Photo/eff_ui_xiangkuang_6", "");

            // Trimming entries point at prefabs under UI/Prefabs rather than Entities, have an
            // empty effect point, and share one Effect_Decorate path.
            AddTemplate("Trimming_01", "Trimming", "", "UI/Prefabs/P007/Icon_01", "", "Particles/P007_Photo/Effect_Decorate", "");
            AddTemplate("Trimming_02", "Trimming", "", "UI/Prefabs/P007/Icon_02", "", "Particles/P007_Photo/Effect_Decorate", "");
            AddTemplate("Trimming_03", "Trimming", "", "UI/Prefabs/P007/Icon_03", "", "Particles/P007_Photo/Effect_Decorate", "");
            AddTemplate("Trimming_04", "Trimming", "", "UI/Prefabs/P007/Icon_04", "", "Particles/P007_Photo/Effect_Decorate", "");
            AddTemplate("Trimming_05", "Trimming", "", "UI/Prefabs/P007/Icon_05", "", "Particles/P007_Photo/Effect_Decorate", "");
            AddTemplate("Trimming_06", "Trimming", "", "UI/Prefabs/P007/Icon_06", "", "Particles/P007_Photo/Effect_Decorate", "");
            AddTemplate("Trimming_07", "Trimming", "", "UI/Prefabs/P007/Icon_07", "", "Particles/P007_Photo/Effect_Decorate", "");
            AddTemplate("Trimming_08", "Trimming", "", "UI/Prefabs/P007/Icon_08", "", "Particles/P007_Photo/Effect_Decorate", "");
            AddTemplate("Trimming_09", "Trimming", "", "UI/Prefabs/P007/Icon_09", "", "Particles/P007_Photo/Effect_Decorate", "");
            AddTemplate("Trimming_10", "Trimming", "", "UI/Prefabs/P007/Icon_10", "", "Particles/P007_Photo/Effect_Decorate", "");
        }
        // The same dictionary instance is returned, not a copy. After the first call this is the
        // only statement that runs, so the cost of a call after the first is one flag check.
        return msData;
    }

    /// <summary>
    /// The seven parameters are all strings, in the order key, type, locationAdjust, resName,
    /// effectPoint, effectName, headIndex. Swapping two of them in a call still compiles and
    /// silently stores values in the wrong fields. The calls above use empty strings, never null,
    /// to mean no value.
    /// </summary>
    private static void AddTemplate(string key, string type, string locationAdjust, string resName, string effectPoint, string effectName, string headIndex)
    {
        // A new record is made for every call, so no two keys share a DressupTemplate instance,
        // even when their field values are identical.
        DressupTemplate _t = new DressupTemplate();
        // The key is stored on the record as well as being used as the dictionary key. A template
        // fetched from the table can therefore report its own key without a reverse lookup.
        _t.key = key;
        _t.Type = type;
        // Most entries pass an empty string here. Only HairColor and PaintColor entries pass the
        // four-integer strings.
        _t.LocationAdjust = locationAdjust;
        // This field may hold one path, several comma-separated paths, or, for DiyDress,
        // comma-separated Type|Key pairs. Its format depends on the type.
        _t.ResName = resName;
        // This field is empty for scene items and photo items. It holds one name, or two
        // comma-separated names for Earring, Glove and Eyes.
        _t.EffectPoint = effectPoint;
        _t.EffectName = effectName;
        // The contents of this field vary by type: an underscore suffix for Crown, Bridalveil,
        // DiyDressX and PaintColor, a texture name for makeup, and empty elsewhere.
        _t.HeadIndex = headIndex;
        // Dictionary.Add throws ArgumentException if the key is already present. A repeated key
        // therefore stops the first Dic() call at that entry, and the entries after it are never
        // added. A null msData would throw here on the first entry.
        msData.Add(_t.key, _t);
    }
}
