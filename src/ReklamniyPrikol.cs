/*
 * Drives mobile ads: Start initialises the SDK and preloads an interstitial, and ShowInterstitial
 * shows it before reloading "SampleScene". ShowReward attaches the rewarded-video handlers, loads
 * the video for the requested id, blocks input behind the Wait overlay and polls every 0.1 s until
 * the video is ready to show. MoneyID carries the pending reward from LoadReward to the rewarded
 * handler: -1 reloads the run to continue, and 0 or 1 pays into the matching sc shop entry. The
 * closed and failed handlers detach all three handlers and reset or stop the flow.
 */
using System;
using UnityEngine;
using System.Collections;
using GoogleMobileAds.Api;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ReklamniyPrikol : MonoBehaviour
{
    /// <summary>
    /// Shop entries indexed by MoneyID when a coin reward pays out.
    /// </summary>
    public ShopScript[] sc;

    private InterstitialAd ad;
    private RewardBasedVideoAd rewardBasedVideo;

    private const string appId = "YOUR_ADMOB_APP_ID";
    private const string GameInterstitial = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";
    private const string InterstitialTest = "ca-app-pub-3940256099942544/1033173712";

    private const string ContinueAfterDeath = "YOUR_ADMOB_CONTINUE_REWARD_UNIT_ID";
    private const string ContinueAfterDeathTest = "ca-app-pub-3940256099942544/5224354917";

    private const string SmallMoney = "YOUR_ADMOB_SMALL_MONEY_REWARD_UNIT_ID";
    private const string SmallMoneyTest = "ca-app-pub-3940256099942544/5224354917";

    private const string MnogoMoney = "YOUR_ADMOB_BIG_MONEY_REWARD_UNIT_ID";
    private const string MnogoMoneyTest = "ca-app-pub-3940256099942544/5224354917";
    

    public static ReklamniyPrikol reklama;

    /// <summary>
    /// Pending reward: -1 means continue after death, 0 or 1 indexes sc. It is set to -1 in Start
    /// and again after each rewarded video closes.
    /// </summary>
    public int MoneyID;

    /// <summary>
    /// Polling coroutine, kept so that it can be stopped from inside itself or when loading fails.
    /// </summary>
    IEnumerator showing;

    void Start()
    {
        MoneyID = -1;
        reklama = GetComponent<ReklamniyPrikol>();
        MobileAds.Initialize(appId);
        rewardBasedVideo = RewardBasedVideoAd.Instance;
        LoadInterstitial();
    }

    public void LoadInterstitial()
    {
        ad = new InterstitialAd(GameInterstitial);
        AdRequest request = new AdRequest.Builder().Build();
        ad.LoadAd(request);
    }

    public void LoadReward(int id)
    {
        // The request id maps to MoneyID: 0 gives -1 (continue), 1 gives 0 and 2 gives 1.
        string adId = string.Empty;
        if(id == 0)
        {
            MoneyID = -1;
            adId = ContinueAfterDeath;
        }
        else if(id == 1)
        {
            MoneyID = 0;
            adId = SmallMoney;
        }
        else if(id == 2)
        {
            MoneyID = 1;
            adId = MnogoMoney;
        }
        AdRequest request = new AdRequest.Builder().Build();
        rewardBasedVideo.LoadAd(request, adId);
    }

    public void ShowInterstitial()
    {
        // If no interstitial has loaded, the ad is destroyed and the scene reloads at once.
        // Otherwise the reload waits for OnAdClosed.
        if (ad.IsLoaded())
        {
            ad.Show();
            ad.OnAdClosed += this.OnAdClosed;
        }
        else
        {
            ad.Destroy();
            SceneManager.LoadScene("SampleScene");
        }
    }

    public void ShowReward(int adID)
    {

        // Handlers are attached on each show and removed in both the closed and the failed
        // handlers, so repeated shows do not stack them.
        rewardBasedVideo.OnAdRewarded += this.HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdClosed += this.HandleRewardBasedVideoClosed;
        rewardBasedVideo.OnAdFailedToLoad += this.HandleRewardBasedVideoFailedToLoad;


        LoadReward(adID);

        // Input stays blocked and Wait stays visible until the video closes, or until loading
        // fails.
        GameTools.GameT.ClickAc(false);
        GameTools.GameT.Wait.SetActive(true);

        showing = Show(rewardBasedVideo);
        StartCoroutine(showing);


    }

    public void OnAdClosed(object sender, EventArgs args)
    {
        ad.Destroy();
        SceneManager.LoadScene("SampleScene");
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        // A continue reward reloads the run through GameT.Reload().
        if (MoneyID == -1)
        {
            GameTools.GameT.Reload();
        }
        else
        {
            // The per-entry watch count is stored under the entry's name text. With AdsCout 3,
            // rewards show 1/3, then 2/3, and the third one reaches the limit.
            PlayerPrefs.SetInt(sc[MoneyID].Name.text, PlayerPrefs.GetInt(sc[MoneyID].Name.text) + 1);
            sc[MoneyID].Cout.text = PlayerPrefs.GetInt(sc[MoneyID].Name.text) + "/" + sc[MoneyID].AdsCout;
            if (PlayerPrefs.GetInt(sc[MoneyID].Name.text) == sc[MoneyID].AdsCout)
            {
                // Timestamp stored as year:month:day:hour:minute:second, which ShopScript.Start
                // splits on ':'.
                PlayerPrefs.SetString(sc[MoneyID].Name.text + "m", DateTime.Now.Year + ":" + DateTime.Now.Month + ":" + DateTime.Now.Day + ":" + DateTime.Now.Hour + ":" + DateTime.Now.Minute + ":" + DateTime.Now.Second);
                sc[MoneyID].transform.GetChild(5).GetComponent<Button>().interactable = false;
                sc[MoneyID].Cout.text = "Go back tomorrow";
                // The count is forced to 7, the value ShopScript.Start reads as the locked state,
                // and AdsMoney coins are paid once.
                PlayerPrefs.SetInt(sc[MoneyID].Name.text, 7);
                PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + sc[MoneyID].AdsMoney);
                GameTools.GameT.ShopP.transform.GetChild(3).GetComponent<Text>().text = PlayerPrefs.GetInt("Coins").ToString();
            }
        }
    }



    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        GameTools.GameT.Wait.SetActive(false);
        // Input is re-enabled here only after a continue reward.
        if (MoneyID == -1)
        {
            GameTools.GameT.ClickAc(true);
        }
        MoneyID = -1;

        rewardBasedVideo.OnAdFailedToLoad -= this.HandleRewardBasedVideoFailedToLoad;
        rewardBasedVideo.OnAdRewarded -= this.HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdClosed -= this.HandleRewardBasedVideoClosed;
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        rewardBasedVideo.OnAdFailedToLoad -= this.HandleRewardBasedVideoFailedToLoad;
        rewardBasedVideo.OnAdRewarded -= this.HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdClosed -= this.HandleRewardBasedVideoClosed;
        // Polling stops, the SDK's error message is written into the Wait overlay and that
        // overlay's inner child 1 is shown. Wait itself stays active.
        StopCoroutine(showing);
        GameTools.GameT.Wait.transform.GetChild(0).transform.GetChild(0).gameObject.GetComponent<Text>().text = args.Message;
        GameTools.GameT.Wait.transform.GetChild(0).transform.GetChild(1).gameObject.SetActive(true);
    }

    IEnumerator Show(RewardBasedVideoAd ad)
    {
        while (true)
        {
            if (ad.IsLoaded())
            {
                ad.Show();
                // Stopping its own enumerator ends the loop at the next yield, so Show is called
                // once.
                StopCoroutine(showing);
            }
            yield return new WaitForSeconds(0.1f);
        }
    }
}
