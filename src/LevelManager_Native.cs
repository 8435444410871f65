using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
/// <summary>
/// Keeps one instance alive across scene loads; later copies are destroyed in Awake, so the first
/// one loaded owns the pop-up data.
/// </summary>
public class LevelManager_Native : MonoBehaviour {

    [System.Serializable]
    public class LevelBasedPopUp
    {
        public int Level_Number;
        public bool ShowPopUp;
        public float WinLoss_Ratio;
        public bool ShowCashPopUp;
        public float CashProbability;
        public InAppsforLevel Cash;
        public bool ShowCoinPopUp;
        public float CoinProbability;
        public InAppsforLevel Coin;
        public float NotificationProbability;
        public bool ShowNotification;
        public Notifications NotificatonDetails;
    }

    [System.Serializable]
    public class InAppsforLevel
    {
        public string BundleID;
        public int Amount;

        public InappType type;
    }

    [System.Serializable]
    public class Notifications
    {
        public int NotificationTime;
        public string NotificationMessage;
        public string AwardedItem_Prefs;
        public int AwardedItemAmount;
    }
     public enum InappType { Consumable,NonConsumable};

    [System.Serializable]
    public class PopUpGrahics
    {
        public GameObject PopUp;
        public Text PopUpMessage;
        public Text Price;
        public Text Description;
        public Text Title;
        public Button Buy;
        public Button Cancel;
    }

    public LevelBasedPopUp[] LevelPopUpDeail;
    public PopUpGrahics popupgraphics;

    protected static LevelManager_Native _instance;
    /// <summary>
    /// Static, so it stays set for the whole process; any later instance with this script destroys
    /// itself even if the first one is gone.
    /// </summary>
    private static bool ObjCreated = false;
    public static LevelManager_Native Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<LevelManager_Native>();
            }
            return _instance;
        }
    }
    void Awake()
    {
        if (!ObjCreated)
        {
            DontDestroyOnLoad(gameObject);
            ObjCreated = true;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    // Use this for initialization
    void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void PostAWin(int CurrentLevel)
    {
        // Count starts at zero because GetInt returns 0 for a missing key; each call adds exactly
        // one win for that level.
        PlayerPrefs.SetInt("Level_" + CurrentLevel + "_Win", PlayerPrefs.GetInt("Level_" + CurrentLevel + "_Win")+ 1); 
    }

    public void PostAFail(int CurrentLevel)
    {
        PlayerPrefs.SetInt("Level_" + CurrentLevel + "_Fail", PlayerPrefs.GetInt("Level_" + CurrentLevel + "_Fail") + 1);
    }

    /// <summary>
    /// Returns wins divided by fails, e.g. 6 wins and 4 fails gives 1.5. With no fails it returns 1
    /// and stores nothing.
    /// </summary>
    public float GetWinFailRatio(int CurrentLevel)
    {
        float tempRatio = 0;
        if (PlayerPrefs.GetInt("Level_" + CurrentLevel + "_Fail") > 0) {
            tempRatio = (float)PlayerPrefs.GetInt("Level_" + CurrentLevel + "_Win") / PlayerPrefs.GetInt("Level_" + CurrentLevel + "_Fail");
            // Saved only when there is at least one fail; with zero fails the stored ratio keeps
            // its earlier value.
            PlayerPrefs.SetFloat("WinLostRatio_Level_" + CurrentLevel, tempRatio);
        }
        else { tempRatio = 1; }
        return tempRatio;
    }

    /// <summary>
    /// Shows the purchase pop-up for one SKU. If the SKU is not in the loaded inventory, the texts
    /// keep whatever they showed before.
    /// </summary>
    public void InAppPopUpOnGameOver(string BundleID)
    {
        popupgraphics.PopUp.SetActive(true);
        foreach (GoogleProductTemplate product in AndroidInAppPurchaseManager.Client.Inventory.Products)
        {
            if (product.SKU == BundleID)
            {
                popupgraphics.Title.text = product.Title;
                popupgraphics.Price.text = product.LocalizedPrice.ToString();
                popupgraphics.Description.text = product.Description;
            }
        }
        // Listeners are cleared first so repeated pop-ups do not stack handlers and buy more than
        // once per tap.
        popupgraphics.Buy.GetComponent<Button>().onClick.RemoveAllListeners();
        popupgraphics.Buy.GetComponent<Button>().onClick.AddListener(() => IntegrationManager.Instance.PurchaseConsumable(BundleID));
        
        popupgraphics.Cancel.GetComponent<Button>().onClick.RemoveAllListeners();
        popupgraphics.Cancel.GetComponent<Button>().onClick.AddListener(() => OnCancel());

    }

    public void OnCancel()
    {
        popupgraphics.PopUp.SetActive(false);
    }

       /// <summary>
       /// Level is 1-based; LevelPopUpDeail must hold an entry at Level-1, so level 0 or a level
       /// past the array length throws.
       /// </summary>
       public void LevelPopUpManager(int Level)
        {
         if(LevelPopUpDeail[Level-1].ShowPopUp)
            {
                if(GetWinFailRatio(Level)> LevelPopUpDeail[Level - 1].WinLoss_Ratio)
                {
                      // Probabilities are scaled by 10 and summed; Random.Range's int max is
                      // exclusive, so the +1 makes the roll 1..sum. E.g. coin 0.3, cash 0.5,
                      // notification 0.2 gives a roll of 1..10: 1-3 coin, 4-8 cash, 9-10
                      // notification.
                      int chanceOfOccurrence =  UnityEngine.Random.Range(1, (int)(LevelPopUpDeail[Level - 1].CoinProbability * 10
                                                                                + LevelPopUpDeail[Level - 1].CashProbability*10
                                                                                + LevelPopUpDeail[Level - 1].NotificationProbability*10
                                                                                +1));
                Debug.Log("chanceOfOccurrence ="+chanceOfOccurrence);
                // When a bucket is chosen but its Show flag is off, the method returns without
                // falling through to another offer.
                if (chanceOfOccurrence>=1&&chanceOfOccurrence<= LevelPopUpDeail[Level - 1].CoinProbability * 10)
                {
                    Debug.Log(LevelPopUpDeail[Level - 1].Coin.BundleID);
                    if(LevelPopUpDeail[Level - 1].ShowCoinPopUp)
                    {
                        InAppPopUpOnGameOver(LevelPopUpDeail[Level - 1].Coin.BundleID);
                    }
                    return;
                }else if(chanceOfOccurrence> LevelPopUpDeail[Level - 1].CoinProbability * 10 && chanceOfOccurrence <= (LevelPopUpDeail[Level - 1].CoinProbability + LevelPopUpDeail[Level - 1].CashProbability) * 10)
                    {
                    Debug.Log(LevelPopUpDeail[Level - 1].Cash.BundleID);
                    if (LevelPopUpDeail[Level - 1].ShowCashPopUp)
                    {
                        InAppPopUpOnGameOver(LevelPopUpDeail[Level - 1].Cash.BundleID);
                    }
                    return;
                }
                else
                {
                    if (LevelPopUpDeail[Level - 1].ShowNotification)
                    {
                        LocalNotifications(Level);
                    }
                }
              }
            } 
        }

    
    public void LocalNotifications(int Level)
    {
        // The level number is the notification id, so rescheduling for the same level uses the
        // same id.
        AndroidNotificationBuilder builder = new AndroidNotificationBuilder(Level, Application.productName, LevelPopUpDeail[Level - 1].NotificatonDetails.NotificationMessage, LevelPopUpDeail[Level-1].NotificatonDetails.NotificationTime);
        builder.SetIconName("notification_icon_name");
        builder.SetSoundName("notification_sound_name");
        builder.SetVibration(true);
      SA_Singleton<AndroidNotificationManager>.instance.ScheduleLocalNotification(builder);
    }

    public void SocialSharing()
    {

    }

    }
