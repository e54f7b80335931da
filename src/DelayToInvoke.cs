/*
 * Coroutine helper that waits the given seconds of scaled game time and then runs the action once;
 * it must be started with StartCoroutine.
 */
using System;
using System.Collections;
using UnityEngine;

public class DelayToInvoke : MonoBehaviour
{
    
    public static IEnumerator DelayToInvokeDo(System.Action action, float delaySeconds)
    {
        yield return new WaitForSeconds(delaySeconds);
        action();
    }
}
