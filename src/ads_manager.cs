/*
 * Initializes Unity Ads when the platform supports it and offers an interstitial and a rewarded
 * video. A rewarded video watched to the end adds 250 to the saved all_player_money, the same
 * value STATS adds to. Skipped or failed views give nothing.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class ads_manager : MonoBehaviour {
    

    
    // Use this for initialization
    void Start () {
        if (Advertisement.isSupported) {
            Advertisement.Initialize("YOUR_GAME_ID");
        } else {
            Debug.Log("not supported");
        }
	}
	
    public void inter_ads () {
        Advertisement.Show("interse");
    }
    public void ShowRewardedAd () {
        // Nothing is shown, and no callback runs, unless the rewardedVideo placement is ready.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
    }
 void HandleShowResult (ShowResult result) {
        switch (result) {
                case ShowResult.Finished:
                float f = PlayerPrefs.GetFloat("all_player_money");
                    f += 250f;
                    PlayerPrefs.SetFloat("all_player_money", f);
                   
                    
                    break;
                case ShowResult.Skipped:
               
                    break;
                case ShowResult.Failed:
               
                    break;
            }
    }
}
