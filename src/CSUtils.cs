/*
 * Client helpers: whether this is a debug build, which gates the managers' debug logs.
 */
using UnityEngine;

public static class CSUtils
{
    //! 디버그 빌드면 true
    public static bool IsDebug()
    {
        return Debug.isDebugBuild;
    }
}
