/// <summary>
/// Supplies the two Resources asset names the base reader asks for: a sub-game one and a regular
/// one.
/// </summary>
public class SettingReader : IScriptableObjectReader<SettingReader, SettingAsset> {
    protected override string SubGameScriptableObjectAssetNameInResources()
    {
        return "SubGameSettingAsset";
    }

    protected override string ScriptableObjectAssetNameInResources()
    {
        return "SettingAsset";
    }
}
