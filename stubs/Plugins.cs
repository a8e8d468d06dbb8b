// Stand-ins for the store plug-in (IAPGame, a billing stand-in that answers unpaid), the native
// popup, the ad service and the analytics service: each prints what a device would show.
using System;
using System.Collections.Generic;
using System.Linq;

namespace IAPGame {
    /// <summary>
    /// One instance of T for the whole program.
    /// </summary>
    public class SingletonTemplate<T> where T : class, new() {
        private static T m_Instance;

        public static T Instance{
            get{
                if(m_Instance == null){
                    m_Instance = new T();
                }
                return m_Instance;
            }
        }
    }

    /// <summary>
    /// A product of the store.
    /// </summary>
    public class IAPPack {
        public string productID;
    }

    /// <summary>
    /// The store: with no payment made it answers that a purchase failed and a restore found
    /// nothing. Only a test's own call sets paid.
    /// </summary>
    public class IAPController {
        public static Action<IAPPack> onPurchaseCompleted;
        public static Action<IAPPack> onPurchaseFailed;
        public static Action<bool> onRestoreCompleted;
        public bool paid;

        public void BuyProductID(string productID){
            Console.WriteLine("[store] buy " + productID);
            IAPPack pack = new IAPPack{ productID = productID };
            if(paid){
                onPurchaseCompleted(pack);
            }else{
                onPurchaseFailed(pack);
            }
        }

        public void RestorePurchases(){
            Console.WriteLine("[store] restore");
            onRestoreCompleted(paid);
        }
    }
}

/// <summary>
/// The device's native popup.
/// </summary>
public class MobileNativeMessage {
    public MobileNativeMessage(string title, string message){
        Console.WriteLine("[popup] " + title + " " + message);
    }
}

namespace UnityEngine.Advertisements {
    /// <summary>
    /// The ad service.
    /// </summary>
    public static class Advertisement {
        public static void Show(){
            Console.WriteLine("[ad] interstitial shown");
        }
    }
}

namespace UnityEngine.Analytics {
    /// <summary>
    /// The analytics service.
    /// </summary>
    public static class Analytics {
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData){
            Console.WriteLine("[analytics] " + customEventName + " " + string.Join(", ", eventData.Select(pair => pair.Key + "=" + pair.Value)));
        }
    }
}
