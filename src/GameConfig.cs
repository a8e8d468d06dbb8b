public class GameConfig{
    public static string IOS_DEVELOPER = "YOUR_IOS_DEVELOPER_ID";
    public static string ANDROID_DEVELOPER = "Sample Studio";

    public static string PRODUCT_ID_IOS = "YOUR_IOS_APP_ID";
    public static string PRODUCT_ID_ANDROID = "com.example.stickmansoccer";
    public static string PRODUCT_ID_NO_ADS = "removeads";
    public const string FACEBOOK_LINK = "https://www.facebook.com/samplestudio";
    public const string TWITTER_LINK = "https://twitter.com/samplestudio";
	
	public static string GetMarketUrl(){
        string url = string.Empty;
        #if UNITY_EDITOR || UNITY_ANDROID
            url = "market://details?id=" + PRODUCT_ID_ANDROID;
        #elif UNITY_IOS || UNITY_IPHONE
            url = "itms-apps://itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?type=Purple+Software&id=" + PRODUCT_ID_IOS;
        #endif

        return url;
    }

    public static string GetAppUrl(){
        string url = string.Empty;
        #if UNITY_EDITOR || UNITY_ANDROID
            url = "https://play.google.com/store/apps/details?id=" + PRODUCT_ID_ANDROID;
        #elif UNITY_IOS || UNITY_IPHONE
            url = "itms://itunes.apple.com/WebObjects/MZStore.woa/wa/viewSoftware?id=" + PRODUCT_ID_IOS + "&mt=8";
        #endif

        return url;
    }

    public static string GetDeveloperUrl(){
        string url = string.Empty;
        #if UNITY_EDITOR || UNITY_ANDROID
            url = "market://search?q=pub:" + ANDROID_DEVELOPER;
        #elif UNITY_IOS || UNITY_IPHONE
            url = "itms-apps://search.itunes.apple.com/WebObjects/MZSearch.woa/wa/search?media=software&term=" + IOS_DEVELOPER;
        #endif

        return url;
    }
}
