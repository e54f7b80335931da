/*
 * Restarts the Lua game through XLuaManager in a coroutine, waits one more frame, then raises
 * onStartGameCallback; QuitGame destroys a named root object when one is found.
 */
using System.Collections;
using UnityEngine;

public class GameManager : MonoSingleton<GameManager>
{
    public delegate void OnStartGameCallback();
    public event OnStartGameCallback onStartGameCallback;
    
    public void StartGame(string gameName)
    {
        StartCoroutine(StartGameAsync(gameName));
    }

    IEnumerator StartGameAsync(string gameName)
    {
        yield return MonoSingleton<XLuaManager>.Instance.RestartGame();
        yield return null;
        if (onStartGameCallback != null)
        {
            onStartGameCallback();
        }
    }
    
    public void QuitGame()
    {
        // Find returns only active objects; when none matches, nothing is destroyed.
        GameObject returnRoot = GameObject.Find("_LBLibrarySubGameUnity_");
        if (returnRoot)
        {
            Destroy(returnRoot);
        }
    }
}
