// Plain stand-in for the AppLovin plug-in, an ad service: it shows no ad. It keeps what it was last
// handed and logs each call through Debug.Log.
using UnityEngine;

public static class AppLovin
{
    public static string sdkKey;
    public static bool initialized;
    public static string listener;
    public static string hasUserConsent;
    public static float adX;
    public static float adY;
    public static bool adShown;

    public static void SetSdkKey(string key)
    {
        sdkKey = key;
        Debug.Log("AppLovin: SetSdkKey " + key);
    }

    public static void InitializeSdk()
    {
        initialized = true;
        Debug.Log("AppLovin: InitializeSdk");
    }

    public static void SetUnityAdListener(string gameObjectName)
    {
        listener = gameObjectName;
        Debug.Log("AppLovin: SetUnityAdListener " + gameObjectName);
    }

    public static void SetHasUserConsent(string consent)
    {
        hasUserConsent = consent;
        Debug.Log("AppLovin: SetHasUserConsent " + consent);
    }

    public static void ShowAd(float x, float y)
    {
        adX = x;
        adY = y;
        adShown = true;
        Debug.Log("AppLovin: ShowAd " + x + ", " + y);
    }

    public static void HideAd()
    {
        adShown = false;
        Debug.Log("AppLovin: HideAd");
    }
}
