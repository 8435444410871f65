// Stand-in for the Android native plug-in: its singletons, Google Play sign-in, local notifications,
// AdMob ads and Google Play billing. Nothing reaches a device or a store: each call keeps the plain
// state it changes, and what a device or store would answer is set by the host.
using System;
using System.Collections.Generic;
using UnityEngine;

public class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    static T found;

    // The one T in the scene, made on a new GameObject when there is none.
    public static T Instance
    {
        get
        {
            if (found == null) found = FindObjectOfType<T>() ?? new GameObject(typeof(T).Name).AddComponent<T>();
            return found;
        }
    }

    public static T instance { get { return Instance; } }
}

public enum GPConnectionState { STATE_UNCONFIGURED, STATE_CONNECTING, STATE_CONNECTED, STATE_DISCONNECTED }

public class GooglePlayConnectionResult
{
    public bool IsSuccess;
}

public class GooglePlayConnection : SA_Singleton<GooglePlayConnection>
{
    // The account signed in on the device, set by the host; none makes Connect() fail.
    public static string DeviceAccount;
    public static GPConnectionState State = GPConnectionState.STATE_UNCONFIGURED;
    public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;

    public void Connect() { Connect(DeviceAccount); }

    public void Connect(string account)
    {
        var result = new GooglePlayConnectionResult { IsSuccess = !string.IsNullOrEmpty(account) };
        if (result.IsSuccess)
        {
            State = GPConnectionState.STATE_CONNECTED;
            GooglePlayManager.Instance.currentAccount = account;
        }
        ActionConnectionResultReceived?.Invoke(result);
    }

    internal static void Clear()
    {
        DeviceAccount = null;
        State = GPConnectionState.STATE_UNCONFIGURED;
        ActionConnectionResultReceived = null;
    }
}

public class GooglePlayManager : SA_Singleton<GooglePlayManager>
{
    public string currentAccount;
}

public class AndroidNotificationBuilder
{
    public int Id, Time;
    public string Title, Message, IconName, SoundName;
    public bool Vibration;

    public AndroidNotificationBuilder(int id, string title, string message, int time)
    {
        Id = id;
        Title = title;
        Message = message;
        Time = time;
    }

    public void SetIconName(string name) { IconName = name; }
    public void SetSoundName(string name) { SoundName = name; }
    public void SetVibration(bool vibration) { Vibration = vibration; }
}

public class AndroidNotificationManager : SA_Singleton<AndroidNotificationManager>
{
    // The id of the notification that launched the app, set by the host; -1 when none did.
    public static int LaunchNotificationId = -1;
    public List<AndroidNotificationBuilder> scheduled = new List<AndroidNotificationBuilder>();
    public event Action<int> OnNotificationIdLoaded;

    public void LocadAppLaunchNotificationId() { OnNotificationIdLoaded?.Invoke(LaunchNotificationId); }
    public void ScheduleLocalNotification(AndroidNotificationBuilder builder) { scheduled.Add(builder); }
    public void CancelLocalNotification(int id, bool clearFromPrefs) { scheduled.RemoveAll(n => n.Id == id); }
    public void CancelAllLocalNotifications() { scheduled.Clear(); }
}

public enum GADBannerSize { BANNER, SMART_BANNER }

public class GoogleMobileAdBanner
{
    public TextAnchor anchor;
    public GADBannerSize size;
    public bool IsVisible;
    public void Show() { IsVisible = true; }
    public void Hide() { IsVisible = false; }
}

public class AndroidAdMobController : SA_Singleton<AndroidAdMobController>
{
    public string bannerId, interstitialUnitId;
    public List<GoogleMobileAdBanner> banners = new List<GoogleMobileAdBanner>();
    public bool interstitialLoaded, rewardedVideoLoaded;
    public int interstitialsShown, rewardedVideosShown;

    public void Init(string id) { bannerId = id; }

    public GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size)
    {
        var banner = new GoogleMobileAdBanner { anchor = anchor, size = size };
        banners.Add(banner);
        return banner;
    }

    public void SetInterstisialsUnitID(string id) { interstitialUnitId = id; }
    public void LoadInterstitialAd() { interstitialLoaded = !string.IsNullOrEmpty(interstitialUnitId); }

    public void ShowInterstitialAd()
    {
        if (!interstitialLoaded) return;
        interstitialLoaded = false;
        interstitialsShown++;
    }

    public void LoadRewardedVideo() { rewardedVideoLoaded = true; }

    public void ShowRewardedVideo()
    {
        if (!rewardedVideoLoaded) return;
        rewardedVideoLoaded = false;
        rewardedVideosShown++;
    }
}

public class GoogleProductTemplate
{
    public string SKU, Title, LocalizedPrice, Description;
}

public class AndroidInventory
{
    // What the store lists, filled by the host.
    public List<GoogleProductTemplate> Products = new List<GoogleProductTemplate>();
}

public class BillingResult
{
    public string SKU;
    public bool IsSuccess;
}

public class AndroidInAppPurchaseManager : SA_Singleton<AndroidInAppPurchaseManager>
{
    public AndroidInventory Inventory = new AndroidInventory();
    public BillingResult LastResult;

    public static AndroidInAppPurchaseManager Client { get { return Instance; } }

    // No store can be reached: every purchase answers unpaid.
    public void Purchase(string sku) { LastResult = new BillingResult { SKU = sku, IsSuccess = false }; }
}
