/*
 * Checks the menu-side services: buying vehicles and colours, the timed and video free-cash panel,
 * the ad networks behind AllAds and IntegrationManager, and downloading ad settings as XML. It
 * also covers energy refill through notifications, Google Play sign-in, level-based in-app offers
 * and the message popups. Ad, billing, notification and Play services are driven from the test
 * through static members such as HZIncentivizedAd.Close, Chartboost.CompleteRewardedVideo and
 * Advertisement.Close, so each reward path is completed by hand and its effect on cash,
 * PlayerPrefs and popups is asserted. J20 calls Launch partway through to start a second, fresh
 * launch.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Heyzap;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;
using static GamePlayScene;

public class ServicesTests : GameTest
{
    [Fact]
    public void J18_VehicleAndColourPurchase()
    {
        // Vehicle 1 costs 300 and colour 2 costs 100; the others are free.
        var shop = Add<VehicleSelection>();
        shop.vehiclePrices = new[] { 0, 300 };
        shop.colorPrices = new[] { 0, 0, 100 };
        var popUp = shop.purchasingPopUp = Add<PurchasingPopUp>("PurchasePopUp", null, false);
        popUp.msg = Add<Text>();
        popUp.title = Add<Text>();
        popUp.noBtn = Go("No");
        popUp.yesBtn = Go("Yes");
        popUp.backBtn = Go("Back");
        popUp.storeBtn = Go("Store");
        popUp.storePop = Go("StorePopUp", null, false);
        // With 350 cash, buying vehicle 1 asks for confirmation. Yes takes 300, leaving 50, marks
        // the vehicle owned, selects it and closes the popup.
        Constants.SetTotalCash(350);
        shop.activeVehicle = 1;
        shop.BuyPressed(true);
        Assert.Equal("Confirmation", popUp.title.text);
        Assert.True(popUp.yesBtn.activeSelf && popUp.noBtn.activeSelf && !popUp.storeBtn.activeSelf);
        popUp.YesBtnClicked();
        Assert.Equal(50, Constants.GetTotalCash());
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedVehicle"));
        Assert.Equal(1, PlayerPrefs.GetInt("VehicleOwned1"));
        Assert.False(popUp.gameObject.activeSelf);
        // Choosing a free vehicle, or one already owned, selects it at once with no charge and no
        // popup.
        shop.activeVehicle = 0;
        shop.BuyPressed(true);
        Assert.Equal(0, PlayerPrefs.GetInt("SelectedVehicle"));
        shop.activeVehicle = 1;
        shop.BuyPressed(true);
        Assert.True(Constants.GetTotalCash() == 50 && PlayerPrefs.GetInt("SelectedVehicle") == 1 && !popUp.gameObject.activeSelf);

        // Colour 2 costs more than the 50 in hand, so a warning offers the store instead of Yes,
        // and the store button opens the store popup.
        shop.activeColor = 2;
        shop.BuyPressed(false);
        Assert.Equal("Warning", popUp.title.text);
        Assert.True(popUp.storeBtn.activeSelf && popUp.backBtn.activeSelf && !popUp.yesBtn.activeSelf);
        popUp.StoreBtnClicked();
        Assert.True(popUp.storePop.activeSelf);
        Constants.SetTotalCash(50);
        shop.BuyPressed(false);
        popUp.YesBtnClicked();
        Assert.Equal(0, Constants.GetTotalCash());
        Assert.Equal(2, PlayerPrefs.GetInt("SelectedVehicleColor"));
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedVehicle"));
    }

    /// <summary>
    /// Builds a FreeCashPanel with the four named panels, all hidden and each with its own title
    /// text, and runs a frame so the panel shows its initial state.
    /// </summary>
    static FreeCashPanel CashPanel()
    {
        var panel = Add<FreeCashPanel>();
        panel.FreeCashTimeTxt = Add<Text>();
        panel.Panels = new[] { "MainPanel", "TimerRewardPanel_No_Timer", "VideoCashPanel", "TimerRewardPanel_timer_running" }
            .Select(name => new FreeCashPanel.PanelSystem { panel = Go(name, null, false), TitleMsg = Add<Text>() }).ToArray();
        Host.Frame();
        return panel;
    }

    // IntegrationManager with AllAds, the popup prefab and the "Canvas" that rewards open on.
    static IntegrationManager AdServices()
    {
        var services = Add<IntegrationManager>("Services");
        services.status_txt = Add<Text>();
        services.GenericPopUp = PopUpPrefab();
        services.gameObject.AddComponent<AllAds>();
        Go("Canvas");
        return services;
    }

    [Fact]
    public void J19_FreeCashPanel()
    {
        // The menu's cash label lets the test see a reward update it.
        var menu = Add<UIController>();
        menu.totalCash_txt = Add<Text>();
        FreeCashPanel panel = CashPanel();
        // With no LastGameTime stored, the timer reward is ready. Collecting it pays 100, shows
        // panel 1 and starts a 30-minute wait, so a second later the text starts with 00h 29m 5.
        Assert.Equal("Collect!\n100 Cash", panel.FreeCashTimeTxt.text);
        panel.CollectTimerReward();
        Assert.Equal(100, Constants.GetTotalCash());
        Assert.Equal("100", menu.totalCash_txt.text);
        Assert.True(panel.Panels[1].panel.activeSelf);
        Host.Run(1);
        Assert.StartsWith("Collect In:\n00h 29m 5", panel.FreeCashTimeTxt.text);
        // ClosePanel("MainPanel") removes the panel object by the next frame, and Unity's null
        // check then reports it as destroyed.
        panel.ClosePanel("MainPanel");
        Host.Frame();
        Assert.True(panel == null);

        // A LastGameTime 600 seconds old leaves about 19 minutes of the wait. Collecting early
        // shows panel 3 and pays nothing.
        PlayerPrefs.SetString("LastGameTime", DateTime.Now.AddSeconds(-600).ToBinary().ToString());
        panel = CashPanel();
        Host.Frame();
        Assert.StartsWith("Collect In:\n00h 19m 5", panel.FreeCashTimeTxt.text);
        panel.CollectTimerReward();
        Assert.True(panel.Panels[3].panel.activeSelf);
        Assert.Equal(100, Constants.GetTotalCash());

        // The first ShowVideoAd reports that no video is available. The second pays 100 through
        // Chartboost, and once Unity Ads is initialised the third pays 100 through it.
        panel.ShowVideoAd();
        Assert.Equal("Sorry video is not available.", panel.Panels[2].TitleMsg.text);
        panel.ShowVideoAd();
        ChartboostSDK.Chartboost.CompleteRewardedVideo(100);
        Assert.Equal(200, Constants.GetTotalCash());
        Advertisement.Initialize("game");
        panel.ShowVideoAd();
        Advertisement.Close(ShowResult.Finished);
        Assert.Equal(300, Constants.GetTotalCash());
        Assert.Equal("Congratulations you have got 100 golds.", panel.Panels[2].TitleMsg.text);

        // With a Heyzap ID and the ad services running, a completed Heyzap reward video adds
        // another 100.
        PlayerPrefs.SetString("Heyzap", "id");
        AdServices();
        Host.Frame();
        panel.VideoType = FreeCashPanel.videos.HeyzappRewardVideo;
        panel.VideoRewards();
        HZIncentivizedAd.Close(true);
        Assert.Equal(400, Constants.GetTotalCash());

        // A LastGameTime an hour old makes the reward collectable again, and a panel built after
        // collecting shows the full wait restarted.
        PlayerPrefs.SetString("LastGameTime", DateTime.Now.AddHours(-1).ToBinary().ToString());
        CashPanel().CollectTimerReward();
        Assert.StartsWith("Collect In:\n00h 29m 5", CashPanel().FreeCashTimeTxt.text);
    }

    [Fact]
    public void J20_Ads()
    {
        // Without any stored IDs, the Heyzap rewarded ad never becomes available.
        Add<IntegrationManager>().gameObject.AddComponent<AllAds>();
        Host.Frame();
        Assert.False(HZIncentivizedAd.isAvailable());
        // Launch clears the scene and AllAds' static flag, so the IDs set next are read as on a
        // new start.
        Launch();
        foreach (string key in new[] { "AdmobBannerID", "AdmobInterstitials", "Heyzap", "Unity" }) PlayerPrefs.SetString(key, key + "-id");
        IntegrationManager services = AdServices();
        AllAds ads = services.GetComponent<AllAds>();
        GameObject canvas = GameObject.Find("Canvas");
        var shop = Add<VehicleSelection>();
        var energy = Add<EnergySystem>();
        energy.energy_txt = Add<Text>();
        Host.Frame();
        Assert.True(HZIncentivizedAd.isAvailable());
        // A second AllAds does not replace the first as instance.
        Add<AllAds>();
        Host.Frame();
        Assert.Same(ads, AllAds.instance);
        // The AdMob controller receives the stored banner and interstitial IDs and has an
        // interstitial loaded, and Unity Ads is ready outside test mode.
        AndroidAdMobController admob = AndroidAdMobController.Instance;
        Assert.Equal("AdmobBannerID-id", admob.bannerId);
        Assert.Equal("AdmobInterstitials-id", admob.interstitialUnitId);
        Assert.True(admob.interstitialLoaded && Advertisement.IsReady() && !Advertisement.testMode);
        ads.ShowBanner();
        Assert.True(admob.banners.Single().IsVisible);
        ads.HideBanner();
        Assert.False(admob.banners.Single().IsVisible);
        // The test expects two AdMob interstitials from these three calls, one Unity ad, and one
        // Heyzap video and interstitial.
        ads.ShowStaticAd("Admob");
        ads.ShowAdmobInterstetials();
        ads.ShowStaticAd("Admob");
        Assert.Equal(2, admob.interstitialsShown);
        ads.ShowStaticAd("Unity");
        Assert.Equal(1, Advertisement.shown);
        ads.ShowVideoAds("Heyzapp");
        ads.ShowStaticAd("Heyzapp");
        Assert.True(HZVideoAd.shown == 1 && HZInterstitialAd.shown == 1);

        // A completed GetEnergy reward adds 1 energy with a popup under the VehicleSelection. Gold
        // adds 100 with a popup on the canvas, and LevelContinue opens a Continue GenericPopUp as
        // the canvas's second child. An incomplete close pays nothing and reports HZ incomplete.
        ads.IncentivizedHeyApp("GetEnergy");
        HZIncentivizedAd.Close(true);
        Assert.Equal(1, PlayerPrefs.GetFloat("Energy"));
        Assert.Equal("HZ Complete", services.status_txt.text);
        Assert.Equal("You have been rewarded with 1 Energy.", shop.transform.GetChild(0).GetComponent<PopUp>().msg_txt.text);
        ads.IncentivizedHeyApp("Gold");
        HZIncentivizedAd.Close(true);
        Assert.Equal(100, Constants.GetTotalCash());
        Assert.Equal("You have been rewarded with 100 Gold.", canvas.transform.GetChild(0).GetComponent<PopUp>().msg_txt.text);
        ads.IncentivizedHeyApp("LevelContinue");
        HZIncentivizedAd.Close(true);
        Assert.Equal("Continue", canvas.transform.GetChild(1).GetComponent<GenericPopUp>().title.text);
        ads.IncentivizedHeyApp("Gold");
        HZIncentivizedAd.Close(false);
        Assert.Equal("HZ incomplete", services.status_txt.text);
        Assert.Equal(100, Constants.GetTotalCash());
    }

    [Fact]
    public void J21_AdsConfigurationDownload()
    {
        // Binding a listener to port 0 lets the system pick a free port, which the HTTP server
        // then uses.
        var tcp = new TcpListener(IPAddress.Loopback, 0);
        tcp.Start();
        string url = "http://127.0.0.1:" + ((IPEndPoint)tcp.LocalEndpoint).Port + "/";
        tcp.Stop();
        var server = new HttpListener();
        server.Prefixes.Add(url);
        server.Start();
        byte[] xml = Encoding.UTF8.GetBytes("<AdsData><AdID_Android><AdmobBanner>b</AdmobBanner><AdmobInterstitials>i</AdmobInterstitials>"
            + "<Heyzap>h</Heyzap><Unity>u</Unity><Analytics>a</Analytics></AdID_Android><AdSettings><Banner>1</Banner>"
            + "<OnPlay>2</OnPlay><Pause>3</Pause><Home>4</Home><Replay>5</Replay><Exit>6</Exit></AdSettings></AdsData>");
        // The server answers the first request with the XML and the second with 404.
        Task.Run(() =>
        {
            HttpListenerContext ok = server.GetContext();
            ok.Response.OutputStream.Write(xml);
            ok.Response.Close();
            HttpListenerContext missing = server.GetContext();
            missing.Response.StatusCode = 404;
            missing.Response.Close();
        });
        // Console output is captured so that the failed download's ERROR line can be waited for
        // and checked.
        TextWriter stdout = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try
        {
            Add<LoadXML>().url = url + "AdsData.xml";
            // Polls up to 250 frames 20 ms apart, about 5 seconds, until Exit, the last key, is
            // stored. Each XML element lands under its own PlayerPrefs key.
            for (int i = 0; i < 250 && !PlayerPrefs.HasKey("Exit"); i++) { Host.Frame(); Thread.Sleep(20); }
            Assert.Equal(new[] { "b", "i", "h", "u", "a", "1", "2", "3", "4", "5", "6" },
                new[] { "AdmobBannerID", "AdmobInterstitials", "Heyzap", "Unity", "Analytics", "Banner", "OnPlay", "Pause", "Home", "Replay", "Exit" }.Select(k => PlayerPrefs.GetString(k)));

            // A failing second download logs ERROR and keeps the values from the first.
            Add<LoadXML>().url = url + "AdsData.xml";
            for (int i = 0; i < 250 && !log.ToString().Contains("ERROR"); i++) { Host.Frame(); Thread.Sleep(20); }
            Assert.Contains("ERROR", log.ToString());
            Assert.Equal("b", PlayerPrefs.GetString("AdmobBannerID"));
            Assert.Equal("6", PlayerPrefs.GetString("Exit"));
        }
        finally
        {
            // Restoring the console and stopping the server in finally leaves later tests
            // unaffected even when an assertion fails.
            Console.SetOut(stdout);
            server.Stop();
        }
    }

    [Fact]
    public void J22_EnergyRefill()
    {
        var energy = Add<EnergySystem>();
        energy.energy_txt = Add<Text>();
        PlayerPrefs.SetFloat("Energy", 3);
        // Resetting isLoaded before each Add makes each NotificationManager act as on a fresh
        // load.
        NotificationManager.isLoaded = false;
        Add<NotificationManager>();
        Host.Frame();
        Assert.Equal(3, PlayerPrefs.GetFloat("Energy"));
        // Pausing with energy 3 schedules notification 1 for 900 seconds, and resuming cancels it.
        Host.Send("OnApplicationPause", true);
        AndroidNotificationManager notifications = AndroidNotificationManager.Instance;
        Assert.Equal(900, notifications.scheduled.Single(n => n.Id == 1).Time);
        Host.Send("OnApplicationPause", false);
        Assert.Empty(notifications.scheduled);

        // A launch from notification 1 refills energy to 10 and shows it, with nothing left
        // scheduled.
        Host.Send("OnApplicationQuit");
        AndroidNotificationManager.LaunchNotificationId = 1;
        NotificationManager.isLoaded = false;
        Add<NotificationManager>();
        Host.Frame();
        Assert.Equal(10, PlayerPrefs.GetFloat("Energy"));
        Assert.Equal("10", energy.energy_txt.text);
        Assert.Empty(notifications.scheduled);

        PlayerPrefs.SetFloat("Energy", 3);
        // A NowDate 901 seconds in the past also refills energy to 10 on load; the notification
        // delay was 900 seconds.
        PlayerPrefs.SetString("NowDate", DateTime.Now.AddSeconds(-901).ToBinary().ToString());
        AndroidNotificationManager.LaunchNotificationId = -1;
        NotificationManager.isLoaded = false;
        Add<NotificationManager>();
        Host.Frame();
        Assert.Equal(10, PlayerPrefs.GetFloat("Energy"));
    }

    [Fact]
    public void J23_GooglePlaySignIn()
    {
        GooglePlayConnection.DeviceAccount = "player@example.com";
        // PlayServiceStartup is not connected at 0.9 seconds but is at 1.1, and the device account
        // is stored in PlayerGPS.
        Add<PlayServiceStartup>();
        Host.Run(0.9f);
        Assert.NotEqual(GPConnectionState.STATE_CONNECTED, GooglePlayConnection.State);
        Host.Run(0.2f);
        Assert.Equal(GPConnectionState.STATE_CONNECTED, GooglePlayConnection.State);
        Assert.Equal("player@example.com", PlayerPrefs.GetString("PlayerGPS"));

        GooglePlayConnection.State = GPConnectionState.STATE_DISCONNECTED;
        // Once PlayerGPS holds an account, a later start signs in with that stored account rather
        // than the device's.
        GooglePlayConnection.DeviceAccount = "other@example.com";
        Add<PlayServiceStartup>();
        Host.Run(1.1f);
        Assert.Equal("player@example.com", GooglePlayManager.Instance.currentAccount);

        // A stored guest value makes the start use the device account and leaves guest in place.
        PlayerPrefs.SetString("PlayerGPS", "guest");
        GooglePlayConnection.State = GPConnectionState.STATE_DISCONNECTED;
        Add<PlayServiceStartup>();
        Host.Run(1.1f);
        Assert.Equal("other@example.com", GooglePlayManager.Instance.currentAccount);
        Assert.Equal("guest", PlayerPrefs.GetString("PlayerGPS"));
    }

    [Fact]
    public void J24_InAppOffersByLevel()
    {
        Add<IntegrationManager>();
        var offers = Add<LevelManager_Native>();
        var offer = offers.popupgraphics = new LevelManager_Native.PopUpGrahics
        {
            PopUp = Go("Offer", null, false), Title = Add<Text>(), Price = Add<Text>(), Description = Add<Text>(), Buy = Add<Button>(), Cancel = Add<Button>()
        };
        // Level 1 offers a coin bundle and level 2 a return notification, both with a win/loss
        // threshold of 1 and a probability of 1.
        offers.LevelPopUpDeail = new[]
        {
            new LevelManager_Native.LevelBasedPopUp { ShowPopUp = true, WinLoss_Ratio = 1, ShowCoinPopUp = true, CoinProbability = 1, Coin = new LevelManager_Native.InAppsforLevel { BundleID = "coins" } },
            new LevelManager_Native.LevelBasedPopUp { ShowPopUp = true, WinLoss_Ratio = 1, ShowNotification = true, NotificationProbability = 1, NotificatonDetails = new LevelManager_Native.Notifications { NotificationTime = 60, NotificationMessage = "Come back" } }
        };
        AndroidInAppPurchaseManager.Client.Inventory.Products.Add(new GoogleProductTemplate { SKU = "coins", Title = "Coins", LocalizedPrice = "$1", Description = "A bag" });
        Host.Frame();
        // With no results recorded, level 1 shows no offer.
        offers.LevelPopUpManager(1);
        Assert.False(offer.PopUp.activeSelf);
        // Three wins and two losses give a ratio of 3 / 2 = 1.5, which is also saved under
        // WinLostRatio_Level_1. Past the threshold of 1, the coin offer then opens with the
        // product's title, price and description.
        for (int i = 0; i < 3; i++) offers.PostAWin(1);
        offers.PostAFail(1);
        offers.PostAFail(1);
        Assert.Equal(1.5f, offers.GetWinFailRatio(1));
        Assert.Equal(1.5f, PlayerPrefs.GetFloat("WinLostRatio_Level_1"));
        offers.LevelPopUpManager(1);
        Assert.True(offer.PopUp.activeSelf);
        Assert.Equal(new[] { "Coins", "$1", "A bag" }, new[] { offer.Title.text, offer.Price.text, offer.Description.text });
        // Buy starts a purchase of coins, which does not succeed here, and Cancel closes the
        // popup.
        offer.Buy.onClick.Invoke();
        BillingResult result = AndroidInAppPurchaseManager.Client.LastResult;
        Assert.True(result.SKU == "coins" && !result.IsSuccess);
        offer.Cancel.onClick.Invoke();
        Assert.False(offer.PopUp.activeSelf);

        // Two wins and one loss on level 2 give a ratio of 2. This schedules notification 2 with
        // the message and a 60-second delay, and no popup is shown.
        offers.PostAWin(2);
        offers.PostAWin(2);
        offers.PostAFail(2);
        offers.LevelPopUpManager(2);
        AndroidNotificationBuilder notification = AndroidNotificationManager.Instance.scheduled.Single();
        Assert.True(notification.Id == 2 && notification.Message == "Come back" && notification.Time == 60);
        Assert.False(offer.PopUp.activeSelf);
    }

    [Fact]
    public void J25_MessagePopUps()
    {
        var shop = Add<VehicleSelection>();
        shop.carsPanel = Go("Cars", null, false);
        // The popup prefab carries both GenericPopUp and PopUp components.
        GameObject prefab = PopUpPrefab();
        GameObject popUp = UnityEngine.Object.Instantiate(prefab);
        var generic = popUp.GetComponent<GenericPopUp>();
        Host.Frame();
        generic.InitPopUp("Title", "Message", "Ok");
        Assert.Equal(new[] { "Title", "Message", "Ok" }, new[] { generic.title.text, generic.msg.text, generic.btnText.text });
        // Clicking the generic popup's button destroys it, resumes time and reopens the
        // VehicleSelection's cars panel.
        Time.timeScale = 0;
        generic.ButtonCLicked();
        Host.Frame();
        Assert.True(popUp == null && Time.timeScale == 1 && shop.carsPanel.activeSelf);

        PopUp plain = UnityEngine.Object.Instantiate(prefab).GetComponent<PopUp>();
        // The plain popup shows its title, message and button text, and BackBtn removes it by the
        // next frame.
        plain.InitPopUp("Congratulations", "Rewarded", "OK", "Destroy");
        Assert.Equal(new[] { "Congratulations", "Rewarded", "OK" }, new[] { plain.title_txt.text, plain.msg_txt.text, plain.btn_txt.text });
        plain.BackBtn();
        Host.Frame();
        Assert.True(plain == null);
    }
}
