/*
 * Connects the IAPGame controller to the game. Awake hooks the controller's static callbacks, and
 * buy and restore requests pass straight through. A completed purchase or a successful restore
 * sets the profile's RemoveAds flag and saves it. Each outcome builds a native notice message.
 */
using UnityEngine;
using IAPGame;

public class IAPManager : Singleton<IAPManager> {

    void Awake(){
        // Plain assignment replaces any handler set earlier, so only these methods receive the
        // callbacks.
        IAPController.onPurchaseCompleted = OnPurchasedCompleted;
        IAPController.onPurchaseFailed = OnPurchasedFailed;
        IAPController.onRestoreCompleted = OnRestoreCompleted;
    }

    void OnPurchasedCompleted(IAPPack pack){
        Debug.Log("OnPurchasedCompleted");
        MobileNativeMessage msg = new MobileNativeMessage("Notice !","Purchase successful! Thanks for buying ^^");
        RemoveAds ();
    }

    void OnPurchasedFailed(IAPPack pack){
        Debug.Log("OnPurchasedFailed");
        MobileNativeMessage msg = new MobileNativeMessage("Notice !","Purchase failed! You can try this again ^^");
    }

    public void BuyProductID(string productID){
        SingletonTemplate<IAPController>.Instance.BuyProductID(productID);
    }

    public void RestorePurchases(){
        SingletonTemplate<IAPController>.Instance.RestorePurchases();
    }

    public void OnRestoreCompleted(bool result){
        Debug.Log ("OnRestoreCompleted " + result);
        string msg = "Restore purchases successful!";
        // Only a successful restore removes ads; a failure just changes the notice text.
        if (result) {
            msg = "Restore purchases successful!";
            RemoveAds ();
        } else {
            msg = "Restore purchases failed!";
        }

        MobileNativeMessage popup = new MobileNativeMessage("Notice !",msg);
    }

    public void RemoveAds(){
        // Saved right away so the flag is stored with the profile.
        Singleton<Profile>.Instance.RemoveAds = true;
        Singleton<Profile>.Instance.Save ();
    }
}
