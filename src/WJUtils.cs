using UnityEngine;

/// <summary>
/// The template framework's object helpers under their old name. GameUtils holds the same ones, so
/// each hands on to it: FindGameObjectByName looks at the direct children only, the others at
/// every depth.
/// </summary>
public static class WJUtils
{
    public static GameObject InstantiatePrefab(string prefabFullpath, GameObject parent)
    {
        return GameUtils.InstantiatePrefab(prefabFullpath, parent);
    }

    public static GameObject FindGameObjectByName(GameObject parent, string name)
    {
        return GameUtils.FindGameObjectByName(parent, name);
    }

    public static GameObject FindGameObjectByNameInAllChildren(GameObject parent, string name)
    {
        return GameUtils.FindGameObjectByNameInAllChildren(parent, name);
    }

    public static T FindComponent<T>(GameObject go, string name) where T : Component
    {
        return GameUtils.FindComponentInChildren<T>(go, name);
    }
}
