/*
 * Shows Android toast messages. AndroidToast takes Unity's current activity and, on that
 * activity's UI thread, makes and shows a toast with duration 0. AndroidToastAdTips shows one
 * fixed message.
 */
using UnityEngine;

public class GameTools
{
    public static void AndroidToastAgain(string message)
    {
        AndroidToast(message);
    }

    public static void AndroidToastAdTips()
    {
        AndroidToast("广告还没有准备好，请稍后再试！");
    }

    private static void AndroidToast(string message)
    {
        AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");

        activity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
        {
            new AndroidJavaClass("android.widget.Toast").CallStatic<AndroidJavaObject>("makeText", activity, message, 0).Call("show");
        }));
    }
}
