/*
 * Runs a free-reward panel that pays TimerReward once a countdown of TimeInSecondsToRewardAfter
 * seconds ends, and pays for rewarded videos. When a RewardTimer pref exists, Start rebuilds the
 * seconds left from two PlayerPrefs values: RewardTimer (seconds left when last saved) and
 * LastGameTime (a DateTime in binary form). It subtracts the wall-clock time since then, and
 * Update counts down each frame until canCollectReward flips. OpenPanel and ClosePanel show and
 * hide PanelSystem entries by GameObject name and type a title into the shown one. Collecting
 * restarts the countdown, and closing MainPanel saves it and destroys the object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using ChartboostSDK;

public class FreeCashPanel : MonoBehaviour {


    private Animator anim;
    public rewards RewardType;
    public Text FreeCashTimeTxt;
    public tapjoycontents tapjoytype;
    public GameObject TapJoyPanel;
    public videos VideoType;
    /// <summary>
    /// Seconds left until the timer reward can be collected; held at 0 once it can be.
    /// </summary>
    private float rewardTime;
    public float TimeInSecondsToRewardAfter = 1800; // Half an hour
    public int TimerReward = 100;
    public int videoReward = 100;
    public DateTime CurrentTime;
    public DateTime PreviousTime;
    DateTime OldDate;
    DateTime currentDate;

    TimeSpan Difference;
    /// <summary>
    /// Read by Update and CollectTimerReward; while false, Update keeps counting rewardTime down.
    /// </summary>
    bool canCollectReward;

    public PanelSystem[] Panels;
    String tempMsg;

    void Start()
    {

        // ClosePanel removes this handler just before it destroys the object when MainPanel
        // closes.
        Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;


        if (GetComponentInChildren<Animator>())
        {
            anim = GetComponentInChildren<Animator>();
        }

        // First run: no saved countdown, so the reward is available at once and RewardTimer is
        // seeded with the full interval.
        if (!PlayerPrefs.HasKey("RewardTimer"))
        {
            PlayerPrefs.SetFloat("RewardTimer", TimeInSecondsToRewardAfter);
            canCollectReward = true;
            rewardTime = 0;
            FreeCashTimeTxt.text = "Collect!\n" + TimerReward.ToString() + " " + RewardType.ToString();
        }
        else
        {
            currentDate = DateTime.Now;
            // LastGameTime holds DateTime.ToBinary() as a string, so it is parsed to a long and
            // turned back with FromBinary.
            DateTime oldDate = DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString("LastGameTime")));
            Difference = currentDate.Subtract(oldDate);
            // Example: RewardTimer 1800 and 600 s since LastGameTime gives 1200 left; after 2000 s
            // it gives -200, which the else branch clamps to 0 and marks collectable.
            rewardTime = PlayerPrefs.GetFloat("RewardTimer") - Convert.ToSingle(Difference.TotalSeconds);
            if (rewardTime > 0)
            {
                canCollectReward = false;
            }
            else
            {
                canCollectReward = true;
                rewardTime = 0;
                FreeCashTimeTxt.text = "Collect!\n" + TimerReward.ToString() + " " + RewardType.ToString();
            }
        }

        // Only written when missing; it is refreshed when the reward is collected and, while the
        // countdown runs, when MainPanel closes.
        if (!PlayerPrefs.HasKey("LastGameTime"))
        {
            PlayerPrefs.SetString("LastGameTime", System.DateTime.Now.ToBinary().ToString());
        }
        // Difference is only set in the else branch above, so on first run these lines print a
        // zero TimeSpan.
        print("================================================================");
        print("reward time : " + rewardTime);
        print("Last game time : " + PlayerPrefs.GetString("LastGameTime"));
        print("Difference : " + Convert.ToSingle(Difference.TotalSeconds));
        print("Reward Time Pref : " + PlayerPrefs.GetFloat("RewardTimer"));
        print("================================================================");


        OpenPanel("MainPanel");

    }


    void Update()
    {
        if (!canCollectReward)
        {
            if (rewardTime > 0)
                {
                // Time.deltaTime only advances while this object updates; time spent away is made
                // up in Start by the wall-clock subtraction.
                rewardTime -= Time.deltaTime;
                  TimeSpan t = TimeSpan.FromSeconds(rewardTime);
                    // D2 pads each part to two digits; 1200.4 s shows as "00h 20m 00s".
                    FreeCashTimeTxt.text = "Collect In:\n" + string.Format("{0:D2}h {1:D2}m {2:D2}s", t.Hours, t.Minutes, t.Seconds);
                }
            else
            {
                rewardTime = 0;
                FreeCashTimeTxt.text = "Collect!\n" + TimerReward.ToString() + " " + RewardType.ToString();
                canCollectReward = true;
            }     
        }
    }

    #region openclose

    public void OpenPanel(string name)
    {
        // Reset so a panel name with no matching case types an empty title.
        tempMsg = string.Empty;
        foreach (PanelSystem t in Panels)
        {
            if(t.panel.name.Equals(name))
            {
                t.Enable();
                if (name.Equals("TapjoyPanel"))
                {
                    tempMsg = "Complete offers to earn \n Free Gold";
                }
                else if (name.Equals("VideoCashPanel"))
                {
                    tempMsg = "Watch video to earn \n" + videoReward.ToString() + " " + RewardType.ToString();
                }
                else if (name.Equals("TimerRewardPanel_timer_running"))
                {
                    // Copies the countdown text as it is at this moment; the typed message does
                    // not follow later ticks.
                    tempMsg = "Earn " + TimerReward.ToString() + " " + RewardType.ToString() + " FREE! \n" + FreeCashTimeTxt.text + "\n \n Watch Video or Complete offer to earn more Gold";

                } else if (name.Equals("TimerRewardPanel_No_Timer"))
                {
                    // The "30m 00s" here is literal text, not worked out from
                    // TimeInSecondsToRewardAfter.
                    tempMsg = "Congratulations!\n You have earned " + TimerReward.ToString() + " " + RewardType.ToString()+"\nCome back in: \n 30m 00s";
                } else if (name.Equals("MainPanel"))
                {
                    tempMsg = "Free Cash";
                }


                setTitleMessage(t, tempMsg);
            }else
            {
                // MainPanel is never hidden here, so it stays up behind whichever sub-panel is
                // opened.
                if(t.panel.name != "MainPanel")
                        t.Disable();
            }
        }
    }

    public void ClosePanel(string name)
    {
        foreach (PanelSystem t in Panels)
        {
            if (t.panel.name.Equals(name))
            {
                t.Disable();
                // Stops any typeMessage coroutine still typing, whichever panel started it.
                StopAllCoroutines();

                if (name.Equals("MainPanel"))
                {
                    if (anim != null)
                    {
                        anim.SetTrigger("In");
                    }
                    // The countdown is saved only while it runs; when the reward is already
                    // collectable, the stored prefs are left as they are.
                    if (!canCollectReward)
                    {
                        PlayerPrefs.SetString("LastGameTime", System.DateTime.Now.ToBinary().ToString());
                        PlayerPrefs.SetFloat("RewardTimer", rewardTime);
                    }
                    Chartboost.didCompleteRewardedVideo -= didCompleteRewardedVideo;
                    Destroy(gameObject);
                }
            }
        }
    }

    #endregion

    #region tapjoy

    public void TapJoyRewards()
    {
    }

    public void TJPanel(bool enable)
    {
        if (TapJoyPanel != null)
        {
            TapJoyPanel.SetActive(enable);
        }
    }

    #endregion

    #region video

    public void VideoRewards()
    {
        switch (VideoType)
        {
            case videos.UnityRewardVideo:
                ShowVideoAd();
                break;
            case videos.HeyzappRewardVideo:
                AllAds.instance.IncentivizedHeyApp(RewardType.ToString());
                break;
            default:
                break;
        }
    }

    public void ShowVideoAd()
    {
        
        // Unity Ads comes first and Chartboost second; a Chartboost payout arrives through
        // didCompleteRewardedVideo, subscribed in Start.
        if (Advertisement.IsReady("rewardedVideoZone"))
        {

            Advertisement.Show("rewardedVideoZone", new ShowOptions
            {
                resultCallback = result =>
                {
                    string s = result.ToString();
                    // Only a finished view pays; skipped and failed results do nothing.
                    if (s == "Finished")
                    {
                        GiveReward();
                    }
                    if (s == "Skipped")
                    {
                    }
                    if (s == "Failed")
                    {
                    }
                }
            });


        }
        else if (Chartboost.hasRewardedVideo(CBLocation.Default))
        {
            Chartboost.showRewardedVideo(CBLocation.Default);
            // Caches again after showing, so a later request may find a video ready.
            Chartboost.cacheRewardedVideo(CBLocation.Default);
        }
        else
        {
            Chartboost.cacheRewardedVideo(CBLocation.Default);
            // Writes to the third Panels entry by index, so the order of Panels set in the
            // inspector matters here and in GiveReward.
            Panels[2].TitleMsg.text = "Sorry video is not available.";
        }

        Debug.Log("called");
    }

    void didCompleteRewardedVideo(CBLocation location, int reward)
    {
        // The reward amount Chartboost passes in is not used; GiveReward pays its own amount.
        GiveReward();
    }

    void GiveReward()
    {
        // Pays the literal 100; videoReward only appears in the VideoCashPanel title text.
        Constants.SetTotalCash(100);
        Panels[2].TitleMsg.text = "Congratulations you have got 100 golds.";
    }
    #endregion

    #region  timer

    public void CollectTimerReward()
    {
        if (canCollectReward)
        {
            // Both reward types pay TimerReward through the same SetTotalCash call and refresh the
            // same cash UI.
            if (RewardType == rewards.Cash)
            {
                // codes for adding cash
                Constants.SetTotalCash(TimerReward);
                if (FindObjectOfType<UIController>() != null)
                {
                    FindObjectOfType<UIController>().UpdateTotalCashUI();
                }
            }
            else if (RewardType == rewards.Gold)
            {
                Constants.SetTotalCash(TimerReward);
                if (FindObjectOfType<UIController>() != null)
                {
                    FindObjectOfType<UIController>().UpdateTotalCashUI();
                }
            }
            // Restarts the countdown by storing the full interval and the current time; rewardTime
            // then reads back the interval, for example 1800.
            canCollectReward = false;
            PlayerPrefs.SetFloat("RewardTimer", TimeInSecondsToRewardAfter);
            PlayerPrefs.SetString("LastGameTime", System.DateTime.Now.ToBinary().ToString());
            rewardTime = PlayerPrefs.GetFloat("RewardTimer");
            OpenPanel("TimerRewardPanel_No_Timer");
        }
        else
        {
            OpenPanel("TimerRewardPanel_timer_running");
        }


    }

    #endregion

    #region animations

    void setTitleMessage(PanelSystem CurrentPanel, String TitleMessage)
    {
        // The coroutine runs on this MonoBehaviour, which lets ClosePanel's StopAllCoroutines cut
        // it off.
        StartCoroutine(CurrentPanel.typeMessage(TitleMessage));
    }

    #endregion

    #region enums

    public enum rewards
    {
        Cash,
        Gold
    }

    public enum tapjoycontents
    {
        Offerwall,
        Video,
        Interstitial
    }

    public enum videos
    {
        UnityRewardVideo,
        HeyzappRewardVideo
    }
    #endregion

    /// <summary>
    /// Serializable so the inspector can fill the Panels array.
    /// </summary>
    [Serializable]
    public class PanelSystem
    {
        public GameObject panel;
        public Text TitleMsg;
        public float msgSpeed = 0.2f;

        public void Enable()
        {
            panel.SetActive(true);
        }

        public void Disable()
        {
            panel.SetActive(false);
        }

        public IEnumerator typeMessage(string message)
        {
            // Each character is added after msgSpeed seconds, so "Free Cash" (9 characters) takes
            // 1.8 s at the default 0.2.
            TitleMsg.text = string.Empty;
            foreach (char letter in message.ToCharArray())
            {
                yield return new WaitForSeconds(msgSpeed);
                TitleMsg.text += letter;

            }
        }


    }

}
