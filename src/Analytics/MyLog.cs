using UnityEngine;

/// <summary>
/// Coloured debug lines in the console.
/// </summary>
public class MyLog
{
    public enum LogColor
    {
        blue,
        yellow,
    }

    public static void DebugLog(string msg, LogColor color)
    {
        Debug.Log("<color=" + color + ">" + msg + "</color>");
    }
}
