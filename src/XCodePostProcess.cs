/*
 * Writes messages to the Unity console, prefixed with "PostProcess: ".
 */
using UnityEngine;

public static class XCodePostProcess
{
    public static void Log(string message)
    {
        Debug.Log("PostProcess: " + message);
    }
}
