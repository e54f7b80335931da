using UnityEngine;

/// <summary>
/// The game's settings asset (Resources/SettingAsset): the language of the built-in tables and how
/// the launcher loads its content.
/// </summary>
public class SettingAsset : ScriptableObject
{
    public bool IsNeedHotFix;
    public bool isLoadFromAssetBundle;
    public SystemLanguage Language = SystemLanguage.English;
}
