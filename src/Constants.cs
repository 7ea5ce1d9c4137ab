/// <summary>
/// Shared string and int constants for the Android ad bridge: ad position identifiers, the Java
/// class and static method names that WLSDKManager calls through AndroidJavaClass, the function
/// names it expects back in Message.function, and the callbackObj codes that tell it which ad kind
/// a reply concerns.
/// </summary>
public class Constants
{
    public const string TD_APPID = "YOUR_TD_APP_ID";
    public const string TD_CHANNEL = "ExampleChannel";
    public const string SpalshAdPostion = "YOUR_SPLASH_AD_POSITION";
    public const string BANNER_AD_POSTION = "YOUR_BANNER_AD_POSITION";
    public const string INTERT_SOUND_AD_POSTION = "YOUR_INTERSTITIAL_SOUND_AD_POSITION";
    public const string INTERT_COLOR_AD_POSTION = "YOUR_INTERSTITIAL_AD_POSITION";
    public const string INTERT_RESTART_AD_POSTION = "YOUR_INTERSTITIAL_AD_POSITION";
    public const string INTERT_LEVELNEXT_AD_POSTION = "YOUR_INTERSTITIAL_AD_POSITION";
    public const string FULLAD_FAILED_AD_POSTION = "YOUR_FULL_AD_POSITION";
    public const string FULLAD_SUCESS_AD_POSTION = "YOUR_FULL_AD_POSITION";
    public const string FULLAD_FAILED_AD_POSTION_GAILV = "YOUR_FULL_AD_POSITION";
    public const string FULLAD_PAUSE_AD_POSTION = "YOUR_FULL_PAUSE_AD_POSITION";
    public const string REWARD_LEVEL_AD_POSTION = "YOUR_REWARD_AD_POSITION";
    /// <summary>
    /// Loaded in WLSDKManager.Awake; every CallStatic goes through this class.
    /// </summary>
    public const string JAVA_CLASS = "com.iwolong.ads.unity.PolyProxy";
    /// <summary>
    /// Compared in a switch against Message.function in AndroidCallUnity, so these must match
    /// exactly what the Java side sends.
    /// </summary>
    public const string JAVA_CALLBAK_FUNCTION_ON_AD_FAILED = "onAdFailed";
    public const string JAVA_CALLBAK_FUNCTION_ON_AD_SUCCESS = "onAdSuccess";
    public const string JAVA_CALLBAK_FUNCTION_ON_AD_REWARD = "onReward";
    public const string JAVA_CALLBAK_FUNCTION_NO_AD_BANNERCLOSE = "BannerClose";
    public const string JAVA_FUNCTION_INIT_SDK = "initSDK";
    public const string JAVA_FUNCTION_GAME_OBJECT = "";
    public const string JAVA_FUNCTION_ON_JAVA_CALL_BACK = "OnJavaCallback";
    /// <summary>
    /// Passed to CallStatic as method names; a name that does not exist on the Java class fails
    /// only at runtime.
    /// </summary>
    public const string JAVA_FUNCTION_SHOW_BANNER = "showBannerAd";
    public const string JAVA_FUNCTION_SHOW_INTERSTITIAL = "showInterstitialAd";
    public const string JAVA_FUNCTION_SHOW_REWARD = "showRewardAd";
    public const string JAVA_FUNCTION_SHOW_FULLREWARD = "fullRewardAd";
    public const string JAVA_FUNCTION_LOGIN = "login";
    public const string JAVA_FUNCTION_EXIT_GAME = "exitGame";
    public const string JAVA_FUNCTION_SHOW_XINXILIU = "showSpalshAd";
    /// <summary>
    /// Compared against Message.callbackObj; AndroidCallUnity routes only codes 0 to 2, so replies
    /// carrying the other codes are ignored.
    /// </summary>
    public const int CALLBACK_OBJ_BANNER = 0;
    public const int CALLBACK_OBJ_INTERSTITIAL = 1;
    public const int CALLBACK_OBJ_REWARD = 2;
    public const int CALLBACK_OBJ_SPLASH = 3;
    public const int CALLBACK_OBJ_PERMISSION = 4;
    public const int CALLBACK_OBJ_GAMECENTER = 5;
}
