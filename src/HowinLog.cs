/*
 * Static logging helpers that join their arguments with spaces before writing to the Unity
 * console.
 */
using UnityEngine;

/// <summary>
/// 游戏日志：参数以空格连接后写入 Debug.Log / Debug.LogError
/// </summary>
public static class HowinLog
{
    public static void Log(params object[] messages)
    {
        Debug.Log(Join(messages));
    }

    public static void Error(params object[] messages)
    {
        Debug.LogError(Join(messages));
    }

    private static string Join(object[] messages)
    {
        // A null array logs "null".
        return messages == null ? "null" : string.Join(" ", messages);
    }
}
