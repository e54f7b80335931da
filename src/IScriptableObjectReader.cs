using UnityEngine;

/// <summary>
/// Reads a settings asset from Resources once, by the name the reader gives: the main asset, or the
/// sub-game's where the main one is not shipped.
/// </summary>
public abstract class IScriptableObjectReader<TReader, TAsset>
    where TReader : IScriptableObjectReader<TReader, TAsset>, new()
    where TAsset : ScriptableObject
{
    static TAsset s_asset;

    public static TAsset ScriptableObject
    {
        get
        {
            if (s_asset == null)
            {
                var reader = new TReader();
                s_asset = Resources.Load<TAsset>(reader.ScriptableObjectAssetNameInResources())
                    ?? Resources.Load<TAsset>(reader.SubGameScriptableObjectAssetNameInResources());
            }
            return s_asset;
        }
    }

    protected abstract string ScriptableObjectAssetNameInResources();

    protected abstract string SubGameScriptableObjectAssetNameInResources();
}
