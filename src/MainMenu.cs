using UnityEngine;
#if UNITY_IPHONE
using UnityEngine.iOS;
#endif
using DG.Tweening;
using Plugin;

public class MainMenu : MonoBehaviour {

    public void BtnOnePlayer(){
        SoundManager.Instance.PlaySfx(SoundType.Click);
        Singleton<GameManager>.Instance.ChangeGameState(GameState.GamePlay,GameMode.OnePlayer);
        Singleton<UnityAnalytics>.Instance.OnStartMatch(GameMode.OnePlayer);
    }

    public void BtnTwoPlayer(){
        SoundManager.Instance.PlaySfx(SoundType.Click);
        Singleton<GameManager>.Instance.ChangeGameState(GameState.GamePlay,GameMode.TwoPlayer);
        Singleton<UnityAnalytics>.Instance.OnStartMatch(GameMode.TwoPlayer);
    }

    public void BtnMultiplayer(){
        SoundManager.Instance.PlaySfx(SoundType.Click);

        string userID = Singleton<Profile>.Instance.GetUsername();
        if (userID.Equals (string.Empty)) {
            Singleton<GUIManager>.Instance.ShowSignUp(true);
        }else{
        }
    }

    public void BtnShare(){
        SoundManager.Instance.PlaySfx(SoundType.Click);
        Singleton<UnityAnalytics>.Instance.OnClickButton("BtnShare");
    }

    public void BtnSetting(){
        SoundManager.Instance.PlaySfx(SoundType.Click);
        Singleton<GUIManager>.Instance.ShowSetting(true);
        Singleton<UnityAnalytics>.Instance.OnClickButton("BtnSetting");
        Plugin.AdsManager.Instance.ShowInterstitial();
    }

    public void BtnNoAds(){
        SoundManager.Instance.PlaySfx(SoundType.Click);
        Singleton<IAPManager>.Instance.BuyProductID(GameConfig.PRODUCT_ID_NO_ADS);
    }

    public void BtnRestore(){
        SoundManager.Instance.PlaySfx(SoundType.Click);
        Singleton<IAPManager>.Instance.RestorePurchases();
    }

    public void BtnRate(){
        SoundManager.Instance.PlaySfx(SoundType.Click);
        Application.OpenURL("market://details?id=" + GameConfig.PRODUCT_ID_ANDROID);
        Singleton<UnityAnalytics>.Instance.OnClickButton("BtnRate");
    }

    public void BtnMoreGames(){
        SoundManager.Instance.PlaySfx(SoundType.Click);
        Application.OpenURL("market://search?q=pub:" + GameConfig.ANDROID_DEVELOPER);
        Singleton<UnityAnalytics>.Instance.OnClickButton("BtnMoreGames");
    }

	public void OpenFacebookLink(){
        SoundManager.Instance.PlaySfx(SoundType.Click);
		Application.OpenURL (GameConfig.FACEBOOK_LINK);
        Singleton<UnityAnalytics>.Instance.OnClickButton("OpenFacebookLink");
	}

	public void OpenTwitterLink(){
        SoundManager.Instance.PlaySfx(SoundType.Click);
		Application.OpenURL (GameConfig.TWITTER_LINK);
        Singleton<UnityAnalytics>.Instance.OnClickButton("OpenTwitterLink");
	}
}
