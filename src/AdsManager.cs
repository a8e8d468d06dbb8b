using UnityEngine;
using UnityEngine.Advertisements;

namespace Plugin {
    /// <summary>
    /// Shows interstitial ads unless the player removed them; some requests only count.
    /// </summary>
    public class AdsManager : MonoBehaviour {
        public static AdsManager Instance;

        // One interstitial every interstitialCount requests of ShowInterstitialWithCount.
        public int interstitialCount = 3;
        private int m_Requests;

        void Awake(){
            Instance = this;
        }

        public void ShowInterstitial(){
            if(Singleton<Profile>.Instance.RemoveAds) return;
            Advertisement.Show();
        }

        public void ShowInterstitialWithCount(){
            m_Requests ++;
            if(m_Requests % interstitialCount == 0){
                ShowInterstitial();
            }
        }
    }
}
