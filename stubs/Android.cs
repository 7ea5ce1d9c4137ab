// Stand-in for the Android side that the game reaches: UnityEngine's AndroidJavaClass and AndroidJavaObject, which
// here reach the C# class of the Java class's full name in this folder by reflection, and plain stand-ins for the
// Java classes themselves: the ad SDK (com.iwolong.ads.unity.PolyProxy), Unity's player activity and the toast.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public class AndroidJavaObject
    {
        object target;
        protected Type type;

        protected AndroidJavaObject() { }
        AndroidJavaObject(object target) { this.target = target; type = target.GetType(); }

        public void Call(string methodName, params object[] args) => Run(methodName, args);
        public void CallStatic(string methodName, params object[] args) => Run(methodName, args);
        public T CallStatic<T>(string methodName, params object[] args) => Wrap<T>(Run(methodName, args));
        public T GetStatic<T>(string fieldName) => Wrap<T>(type.GetField(fieldName).GetValue(null));

        object Run(string methodName, object[] args)
        {
            // Picks the first public method with that name and argument count, ignoring argument
            // types, unlike Unity's AndroidJavaObject, which matches the Java signature built from
            // the arguments.
            var method = type.GetMethods().First(m => m.Name == methodName && m.GetParameters().Length == args.Length);
            return method.Invoke(method.IsStatic ? null : target, args.Select(a => a is AndroidJavaObject j ? j.target : a).ToArray());
        }

        static T Wrap<T>(object value) => typeof(T) == typeof(AndroidJavaObject) && value != null ? (T)(object)new AndroidJavaObject(value) : (T)value;
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
            type = typeof(AndroidJavaClass).Assembly.GetType(className) ?? throw new Exception("java.lang.ClassNotFoundException: " + className);
        }
    }
}

namespace com.iwolong.ads.unity
{
    public static class PolyProxy
    {
        static void Show(string kind, string position) => Console.WriteLine("[ad] " + kind + " " + position);

        public static void showBannerAd(string position) => Show("banner", position);
        public static void showInterstitialAd(string position) => Show("interstitial", position);
        public static void fullRewardAd(string position) => Show("full-screen", position);
        public static void showSpalshAd(string position) => Show("splash", position);
        public static void exitGame() => Application.Quit();

        /// <summary>Shows the rewarded ad as watched to its end and tells the game through UnitySendMessage.</summary>
        public static void showRewardAd(string position)
        {
            Show("rewarded", position);
            com.unity3d.player.UnityPlayer.UnitySendMessage("WLSDKManager", "AndroidCallUnity",
                "{\"function\":\"onReward\",\"message\":\"rewarded\",\"position\":\"" + position + "\",\"callbackObj\":2}");
        }
    }
}

namespace com.unity3d.player
{
    public static class UnityPlayer
    {
        public static readonly android.app.Activity currentActivity = new android.app.Activity();

        public static void UnitySendMessage(string gameObject, string methodName, string message) =>
            GameObject.Find(gameObject)?.SendMessage(methodName, message);
    }
}

namespace android.app
{
    public class Activity
    {
        public void runOnUiThread(AndroidJavaRunnable action) => action();
    }
}

namespace android.widget
{
    public class Toast
    {
        string text;

        /// <summary>
        /// Context and duration are ignored here; on Android a duration of 0 means a short toast.
        /// </summary>
        public static Toast makeText(android.app.Activity context, string text, int duration) => new Toast { text = text };
        public void show() => Console.WriteLine("[toast] " + text);
    }
}
