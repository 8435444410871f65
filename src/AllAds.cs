/*
 * A single persistent MonoBehaviour that starts several ad networks and shows their ads on
 * request. Start keeps one copy alive and publishes it as instance. It then reads IDs from
 * IntegrationManager.Instance to set up the AdMob banner and interstitial, Heyzap, the empty
 * analytics hook and Unity Ads. Callers pick a network by passing a string such as "Admob",
 * "Unity" or "Heyzapp", and any other name does nothing. Finished Heyzap incentivized ads lead to
 * ShowReward, which opens a popup and grants the reward.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds;
using GoogleMobileAds.Api;
using System;
using Heyzap;

public class AllAds : MonoBehaviour
{
    /// <summary>
    /// Created by StartAdmobNew only when a banner ID is set, and otherwise null, so ShowBanner and
    /// HideBanner check it first.
    /// </summary>
    GoogleMobileAdBanner bannerNew = null;
    static bool ObjCreated = false;
    /// <summary>
    /// Set only by the copy that survives Start, so it stays null until that Start has run.
    /// </summary>
    public static AllAds instance = null;
    /// <summary>
    /// Overwritten with the controller's current banner list on each HideBanner call.
    /// </summary>
    private List<GoogleMobileAdBanner> listOfBanners = null;

    void Start()
    {
        // ObjCreated is static and survives scene loads. The first copy is kept across scenes and
        // any later copy destroys itself before it touches instance or starts an ad service.
        if (!ObjCreated)
        {
            DontDestroyOnLoad(gameObject);
            ObjCreated = true;
        }
        else
        {
            Destroy(gameObject);
            return;
        }

        // instance is set before the services start, so code they trigger can already reach it.
        instance = this;
        StartAdmobNew();
        StartHeyzApp();

        StartAnalytics();
        StartUnityAds();
    }

    public void StartAdmobNew()
    {
        // Each AdMob format is set up only when its ID is not empty. The interstitial is loaded at
        // once so the first show request can have one ready.
        if (IntegrationManager.Instance.AdmobBannerID != string.Empty)
        {
            AndroidAdMobController.instance.Init(IntegrationManager.Instance.AdmobBannerID);
            bannerNew = AndroidAdMobController.instance.CreateAdBanner(TextAnchor.LowerCenter, GADBannerSize.SMART_BANNER);
        }
        if (IntegrationManager.Instance.AdmobInterstetialID != string.Empty)
        {
            AndroidAdMobController.instance.SetInterstisialsUnitID(IntegrationManager.Instance.AdmobInterstetialID);
            AndroidAdMobController.instance.LoadInterstitialAd();
        }
    }

    public void StartHeyzApp()
    {
        // Heyzap starts only when an ID is set, and video and incentivized ads are fetched
        // straight away.
        if (IntegrationManager.Instance.HeyzappID != string.Empty)
        {
            HeyzapAds.Start(IntegrationManager.Instance.HeyzappID, HeyzapAds.FLAG_NO_OPTIONS);
            HeyzappFetch();
        }
    }

    public void StartAnalytics()
    {
    }

    public void LogEvents()
    {
    }

    public void StartUnityAds()
    {
        // In test mode the ID is checked for empty and passed with the test flag true. Otherwise
        // Initialize gets the ID without that check.
        if (IntegrationManager.Instance.UnityTestAds)
        {
            if (IntegrationManager.Instance.UnityAds != string.Empty)
            {
                UnityEngine.Advertisements.Advertisement.Initialize(IntegrationManager.Instance.UnityAds, true);
            }
        }
        else
            UnityEngine.Advertisements.Advertisement.Initialize(IntegrationManager.Instance.UnityAds);
    }

    public void ShowBanner()
    {
        if (bannerNew != null)
            bannerNew.Show();
    }

    public void HideBanner()
    {
        Debug.Log("HideBanner");
        if (bannerNew != null)
            bannerNew.Hide();
        // Hides every banner the controller holds, not just bannerNew.
        listOfBanners = AndroidAdMobController.Instance.banners;
        for (int i = 0; i < listOfBanners.Count; i++)
        {
            listOfBanners[i].Hide();
        }
    }

    public void ShowStaticAd(string adname)
    {
        if (adname == "Admob")
        {
            AndroidAdMobController.Instance.ShowInterstitialAd();
        }
        else if (adname == "Unity")
        {
            // When Unity Ads has nothing ready, Chartboost's default location is tried instead.
            // After it shows an ad it caches the next one, and if none is cached it only starts
            // caching, so a later call may succeed.
            if (UnityEngine.Advertisements.Advertisement.IsReady())
            {
                UnityEngine.Advertisements.Advertisement.Show();
            }
            else if (ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.Default))
            {
                ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
                ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Default);
            }
            else
            {
                ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Default);
            }
        }
        else if (adname == "Heyzapp")
        {
            HZInterstitialAd.Show();
        }
    }

    /// <summary>
    /// Follows the same path as ShowRewardedVideoAds. Neither passes a result callback, so neither
    /// grants a reward.
    /// </summary>
    public void ShowVideoAds(string adname)
    {
        if (adname == "Unity")
        {
            UnityEngine.Advertisements.Advertisement.Show();
        }
        else if (adname == "Heyzapp")
        {
            HZVideoAd.Show();
        }
    }

    public void ShowRewardedVideoAds(string adname)
    {
        if (adname == "Unity")
        {
            UnityEngine.Advertisements.Advertisement.Show();
        }
        else if (adname == "Heyzapp")
        {
            HZVideoAd.Show();
        }
    }

    public void ShowAdmobInterstetials()
    {
        // Shows the current interstitial, then loads the next one for the following call.
        AndroidAdMobController.Instance.ShowInterstitialAd();
        AndroidAdMobController.instance.LoadInterstitialAd();
    }

    public void ShowAdmobRewardedVideo()
    {
        // Same show-then-reload order as for interstitials, applied to the rewarded video.
        AndroidAdMobController.Instance.ShowRewardedVideo();
        AndroidAdMobController.instance.LoadRewardedVideo();
    }

    public void ShowUnityVideo()
    {
        UnityEngine.Advertisements.Advertisement.Show();
    }

    public void ShowUnityRewardedVideo()
    {
        UnityEngine.Advertisements.Advertisement.Show();
    }

    public void HeyzappFetch()
    {
        // Only the video and incentivized ads are fetched here, not interstitials.
        HZVideoAd.Fetch();
        HZIncentivizedAd.Fetch();
    }

    public void ShowHeyzAppInterstetials()
    {
        HZInterstitialAd.Show();
    }

    public void ShowHeyzAppVideo()
    {
        HZVideoAd.Show();
    }

    public void ShowHeyzAppRewardsVideo()
    {
        HZIncentivizedAd.Show();
    }

    public void LogAnalytics()
    {
    }

    public void IncentivizedHeyApp(string rewardType)
    {
        // Nothing is shown unless an ad is available. The listener keeps rewardType in its
        // closure, and only the "incentivized_result_complete" state grants the reward.
        if (HZIncentivizedAd.isAvailable())
        {
            HZIncentivizedAd.show();
            HZIncentivizedAd.AdDisplayListener listener = delegate (string adState, string adTag)
            {
                if (adState.Equals("fetched_failed"))
                {
                    IntegrationManager.Instance.StatusTextChange("HZ FAiled");
                }
                if (adState.Equals("incentivized_result_complete"))
                {
                    IntegrationManager.Instance.StatusTextChange("HZ Complete");
                    ShowReward(rewardType);
                }
                if (adState.Equals("incentivized_result_incomplete"))
                {
                    IntegrationManager.Instance.StatusTextChange("HZ incomplete");
                }
            };
            HZIncentivizedAd.setDisplayListener(listener);
        }
        else
        {
            IntegrationManager.Instance.StatusTextChange("hz not initialise");
        }
        // Runs on both branches, so a new incentivized ad is requested even when none was
        // available.
        HZIncentivizedAd.fetch();
    }

    void ShowReward(string rewardType)
    {
        // The popup is created before the reward type is checked and is then parented and filled
        // by the matching case.
        GameObject temp = Instantiate(IntegrationManager.Instance.GenericPopUp);
        if (temp == null)
            return;

        switch (rewardType)
        {
            // Places the popup under the object named "Canvas" and uses its GenericPopUp
            // component. This case grants nothing by itself.
            case "LevelContinue":
                temp.transform.SetParent(GameObject.Find("Canvas").transform, false);
                temp.GetComponent<GenericPopUp>().InitPopUp("Continue", "Press button to Continue Level.", "Continue");
                break;
            case "GetEnergy":
                {
                    // Energy is raised only if an EnergySystem exists. The popup goes under the
                    // VehicleSelection in the scene, which must be there.
                    EnergySystem energySys = FindObjectOfType<EnergySystem>();
                    if (energySys != null)
                    {
                        energySys.UpdateEnergy(1f);
                    }
                    VehicleSelection vehicleSelection = FindObjectOfType<VehicleSelection>();
                    temp.transform.SetParent(vehicleSelection.transform, false);
                    temp.GetComponent<PopUp>().InitPopUp("Congratulations", "You have been rewarded with 1 Energy.", "OK", "Destroy");
                    break;
                }
            // Any other rewardType, including null, lands here and calls
            // Constants.SetTotalCash(100).
            default:
                temp.transform.SetParent(GameObject.Find("Canvas").transform, false);
                temp.GetComponent<PopUp>().InitPopUp("Congratulations", "You have been rewarded with 100 Gold.", "Ok", "Destroy");
                Constants.SetTotalCash(100);
                break;
        }
    }

    public void showUnityAdRewarded()
    {
        // Plays the "rewardedVideoZone" placement and matches the result by its enum name. The
        // callback only updates the status text and grants no reward.
        UnityEngine.Advertisements.Advertisement.Show("rewardedVideoZone", new UnityEngine.Advertisements.ShowOptions
        {
            resultCallback = delegate (UnityEngine.Advertisements.ShowResult result)
            {
                if (result.ToString() == "Finished")
                {
                    IntegrationManager.Instance.StatusTextChange("U Finish");
                }
                if (result.ToString() == "Skipped")
                {
                    IntegrationManager.Instance.StatusTextChange("U skip");
                }
                if (result.ToString() == "Failed")
                {
                    IntegrationManager.Instance.StatusTextChange("U Fail");
                }
            }
        });
    }
}
