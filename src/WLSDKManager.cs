/*
 * Bridge between Unity and the Android class named in Constants.JAVA_CLASS. The Show methods call
 * its static methods through AndroidJavaClass and keep the IAdCallback they are given; the Java
 * side answers by sending a JSON string to AndroidCallUnity, which parses it into Message and
 * routes it by function name and callbackObj. Rewards are routed by AdRewardType, which callers
 * set just before ShowReward, and not by the stored callback. While isBaibao is true, its default,
 * every show and quit method returns at once.
 */
using LitJson;
using UnityEngine;
using UnityEngine.Events;

public class WLSDKManager : MonoBehaviour
{
    private static WLSDKManager _instance;

    public AndroidJavaClass wlsdkmanagerCls;

    private IAdCallback onBannerCallback;
    private IAdCallback onInterstitialCallback;
    private IAdCallback onRewardCallback;

    private Message message;

    public AndroidJavaClass jc;
    public AndroidJavaObject jo;

    /// <summary>
    /// Read when a reward arrives: 1 revives, 2 skips the level, 3 unlocks a candy set. It is never
    /// reset, so it keeps its last value until the next assignment.
    /// </summary>
    public int AdRewardType;

    /// <summary>
    /// Static, so these counters are shared and survive scene loads but restart from 0 with the
    /// app.
    /// </summary>
    public static int FailedNum;
    public static int SucessdNum;
    public static int InterAdNum;

    private bool BannerIsClose;

    public static WLSDKManager Instance
    {
        get { return _instance; }
    }

    private float CallBannerTime = 13.5f;

    public bool isBaibao = true;

    private WLSDKManager()
    {
    }

    void Awake()
    {
        // A UnityEngine.Object converts to false when it is null or destroyed, so a second manager
        // removes itself immediately.
        if (Instance)
        {
            DestroyImmediate(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);
            _instance = this;
        }

        wlsdkmanagerCls = new AndroidJavaClass(Constants.JAVA_CLASS);
    }

    void Update()
    {
        // On Android, Unity maps the system back button to KeyCode.Escape.
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
        {
            GameQuit();
        }
    }

    public void AndroidCallUnity(string msg)
    {
        // LitJson fills Message's fields from JSON keys of the same names.
        message = JsonMapper.ToObject<Message>(msg);
        string position = message.position;
        string text = message.message;

        switch (message.function)
        {
            case Constants.JAVA_CALLBAK_FUNCTION_ON_AD_FAILED:
                switch (message.callbackObj)
                {
                    case Constants.CALLBACK_OBJ_BANNER:
                        if (onBannerCallback != null) onBannerCallback.OnAdFailed(position, text);
                        break;
                    case Constants.CALLBACK_OBJ_INTERSTITIAL:
                        if (onInterstitialCallback != null) onInterstitialCallback.OnAdFailed(position, text);
                        break;
                    case Constants.CALLBACK_OBJ_REWARD:
                        if (onRewardCallback != null) onRewardCallback.OnAdFailed(position, text);
                        break;
                }
                break;

            case Constants.JAVA_CALLBAK_FUNCTION_ON_AD_REWARD:
                // Values other than 1 to 3 ignore the reward.
                switch (AdRewardType)
                {
                    case 1:
                        GameManager.instance.ReviveCompleted(true);
                        break;
                    case 2:
                        GameManager.instance.HandleSkipLevel(true);
                        break;
                    case 3:
                        CandySetManager.instance.HandleUnlockSet(true);
                        break;
                }
                break;

            case Constants.JAVA_CALLBAK_FUNCTION_ON_AD_SUCCESS:
                switch (message.callbackObj)
                {
                    case Constants.CALLBACK_OBJ_BANNER:
                        if (onBannerCallback != null) onBannerCallback.OnAdSuccess(position, text);
                        break;
                    case Constants.CALLBACK_OBJ_INTERSTITIAL:
                        if (onInterstitialCallback != null) onInterstitialCallback.OnAdSuccess(position, text);
                        break;
                    case Constants.CALLBACK_OBJ_REWARD:
                        if (onRewardCallback != null) onRewardCallback.OnAdSuccess(position, text);
                        break;
                }
                break;

            case Constants.JAVA_CALLBAK_FUNCTION_NO_AD_BANNERCLOSE:
                // ShowBanner sets this true; this message from Java sets it back to false.
                BannerIsClose = false;
                break;
        }
    }

    public void ShowBanner(string position, IAdCallback cb)
    {
        if (isBaibao) return;

        onBannerCallback = cb;
        Debug.Log(position);
        if (wlsdkmanagerCls != null)
        {
            wlsdkmanagerCls.CallStatic(Constants.JAVA_FUNCTION_SHOW_BANNER, position);
            BannerIsClose = true;
            CallBannerTime = 0;
        }
    }

    public void ShowInterstitial(string position, IAdCallback cb, UnityAction action)
    {
        // The early return also skips the action, so with isBaibao true the caller's follow-up
        // never runs.
        if (isBaibao) return;

        // The action runs on every call, but an ad shows only on every third call: calls 1 and 2
        // just count, and call 3 resets the counter and shows.
        action.Invoke();
        InterAdNum++;
        if (InterAdNum == 3)
        {
            InterAdNum = 0;
            // The callback is replaced only on calls that actually show an ad.
            onInterstitialCallback = cb;
            if (wlsdkmanagerCls != null)
            {
                wlsdkmanagerCls.CallStatic(Constants.JAVA_FUNCTION_SHOW_INTERSTITIAL, position);
            }
        }
    }

    public void ShowReward(string position, IAdCallback cb)
    {
        if (isBaibao) return;

        onRewardCallback = cb;
        if (wlsdkmanagerCls != null)
        {
            wlsdkmanagerCls.CallStatic(Constants.JAVA_FUNCTION_SHOW_REWARD, position);
            return;
        }

        // Reached only when the Java class is null, so the player gets a toast instead of an ad.
        GameTools.AndroidToastAdTips();
    }

    public void ShowFullReward(string position, IAdCallback cb, int AdType)
    {
        if (isBaibao) return;

        onRewardCallback = cb;
        // AdType 0 shows on every second call (FailedNum 1 waits, 2 shows and resets); 1 resets
        // SucessdNum and always shows; 2 always shows; any other value stores the callback and
        // shows nothing.
        switch (AdType)
        {
            case 0:
                FailedNum++;
                if (FailedNum == 2)
                {
                    FailedNum = 0;
                    if (wlsdkmanagerCls != null)
                    {
                        wlsdkmanagerCls.CallStatic(Constants.JAVA_FUNCTION_SHOW_FULLREWARD, position);
                    }
                }
                break;
            case 1:
                SucessdNum = 0;
                if (wlsdkmanagerCls != null)
                {
                    wlsdkmanagerCls.CallStatic(Constants.JAVA_FUNCTION_SHOW_FULLREWARD, position);
                }
                break;
            case 2:
                if (wlsdkmanagerCls != null)
                {
                    wlsdkmanagerCls.CallStatic(Constants.JAVA_FUNCTION_SHOW_FULLREWARD, position);
                }
                break;
        }
    }

    public void SpalshAd(string InteAdCodeId, IAdCallback cb)
    {
        if (isBaibao) return;

        if (wlsdkmanagerCls != null)
        {
            wlsdkmanagerCls.CallStatic(Constants.JAVA_FUNCTION_SHOW_XINXILIU, InteAdCodeId);
        }
    }

    /// <summary>
    /// Calls the same Java method as SpalshAd, but also stores cb as the reward callback.
    /// </summary>
    public void showSpalshAd(string InteAdCodeId, IAdCallback cb)
    {
        if (isBaibao) return;

        onRewardCallback = cb;
        if (wlsdkmanagerCls != null)
        {
            wlsdkmanagerCls.CallStatic(Constants.JAVA_FUNCTION_SHOW_XINXILIU, InteAdCodeId);
        }
    }

    public void GameQuit()
    {
        if (isBaibao) return;

        wlsdkmanagerCls.CallStatic(Constants.JAVA_FUNCTION_EXIT_GAME);
    }

    public void Test()
    {
    }

    public void GamePanelClose()
    {
    }

    public void GameQUIT()
    {
        if (isBaibao) return;

        // Clears the "Save" key before exit, as OnApplicationQuit does.
        PlayerPrefs.SetInt("Save", 0);
        wlsdkmanagerCls.CallStatic(Constants.JAVA_FUNCTION_EXIT_GAME);
    }

    void OnDestroy()
    {
    }

    void OnApplicationQuit()
    {
        PlayerPrefs.SetInt("Save", 0);
    }

    public void CallBaners()
    {
        if (isBaibao) return;

        wlsdkmanagerCls.CallStatic(Constants.JAVA_FUNCTION_SHOW_BANNER, Constants.BANNER_AD_POSTION);
    }

    /// <summary>
    /// Field names must match the JSON keys the Java side sends; callbackObj takes the
    /// CALLBACK_OBJ_ constants.
    /// </summary>
    public class Message
    {
        public string function;
        public string message;
        public string position;
        public int callbackObj;
    }

    private enum GameType
    {
        Fuhuo = 0,
        NextLevel_ydjt = 1,
        NextLevel_hlts = 2,
        ZZX = 3,
        GameSucess = 4,
        Daily = 5,
        Shouji = 6,
        BoxGame = 7,
        BombGame = 8,
        Ghost = 9,
    }
}
