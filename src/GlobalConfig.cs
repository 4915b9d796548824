/*
 * Client settings read from the engine: whether the client runs on a phone.
 */
using UnityEngine;

public static class GlobalConfig
{
    //! 폰이면 true
    public static bool IsSmartPhone()
    {
        return Application.isMobilePlatform;
    }
}
