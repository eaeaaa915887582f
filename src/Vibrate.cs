/*
 * Mirrors the Haptic setting into a static flag each frame so that the static VibrateByTime can
 * check it. Awake caches the current Android activity.
 */
using UnityEngine;


public class Vibrate : MonoBehaviour
{
    static AndroidJavaClass ac = null;  // Android Java类
    static AndroidJavaObject ao = null; // Android Java对象
    static AndroidJavaObject vibrateJar = null;

    [SerializeField] Settings settings;
    public static bool vibrate;
    private void Awake()
    {

        ac = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        ao = ac.GetStatic<AndroidJavaObject>("currentActivity");
        
        vibrateJar = null;
    }

    void Update()
    {
        vibrate = settings.Haptic;
    }

    public static void VibrateByTime(long time)
    {
        // Requests are ignored while the static flag is false.
        if (!vibrate)
        {
            return;
        }
        print("VibrateByTime");

        if (time > 5000)
        {
            Debug.LogError("Time is too long to Vibrate");
            return;
        }
    }
}
