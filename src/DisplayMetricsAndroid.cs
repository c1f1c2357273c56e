using UnityEngine;

/// <summary>
/// The display density that Android reports in its DisplayMetrics, read through Unity's Java
/// bridge; on other platforms Valid is false.
/// </summary>
public class DisplayMetricsAndroid
{
    public static bool Valid { get; private set; }

    public static float Density { get; private set; }

    static DisplayMetricsAndroid()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject metrics = activity.Call<AndroidJavaObject>("getResources").Call<AndroidJavaObject>("getDisplayMetrics");
            Density = metrics.Get<float>("density");
            Valid = true;
        }
    }
}
