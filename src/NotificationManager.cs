using UnityEngine;
using System;

/// <summary>
/// Survives scene loads as a single instance and refills energy to 10 after 900 seconds away,
/// either through notification id 1 or by comparing saved times.
/// </summary>
public class NotificationManager : MonoBehaviour {

    void Awake ()
    {
     if(!isLoaded)
        {
            DontDestroyOnLoad(this.gameObject);
            isLoaded = true;
        }else
        {
            Destroy(this.gameObject);
        }
    }
    public static bool isLoaded = false;
    public DateTime CurrentTime;
    public DateTime PreviousTime;
    DateTime OldDate;
    DateTime currentDate;
    TimeSpan Difference;

    void OnNotificationIdLoaded(int notificationid)
    {
        // Id 1 is the energy notification scheduled in LaunchNotification, so a launch from it
        // refills energy at once.
        if (notificationid == 1)
        {
            EnergyFullNotification();

            SA_Singleton<AndroidNotificationManager>.Instance.CancelLocalNotification(notificationid, true);

        }
        
       
        // A negative id is taken as a launch not caused by a notification; the refill then rests
        // on elapsed time.
        if (notificationid < 0)
        {
            currentDate = System.DateTime.Now;

            // NowDate holds DateTime.ToBinary as text; Start writes it before this runs, so the
            // parse has a value.
            DateTime oldDate = DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString("NowDate")));
            
            print("oldDate: " + oldDate);



            Difference = currentDate.Subtract(oldDate);

            // 900 seconds matches the notification delay, so a launch without tapping still
            // refills after the same wait.
            if (Difference.TotalSeconds > 900 && PlayerPrefs.GetFloat("Energy") < 10)
            {
                PlayerPrefs.SetFloat("Energy", 10);

                // Throws if no EnergySystem exists in the loaded scene.
                FindObjectOfType<EnergySystem>().UpdateEnergy(10);
            }



            print("diff in T Seconds :  " + Difference.TotalSeconds);
        }

    }
    public void EnergyFullNotification()
    {

        PlayerPrefs.SetFloat("Energy",10);
        FindObjectOfType<EnergySystem>().UpdateEnergy(10);

    }
    void Start ()
    {
       if(!PlayerPrefs.HasKey("NowDate"))
        {
            PlayerPrefs.SetString("NowDate", System.DateTime.Now.ToBinary().ToString());
        }


        // Subscribe before asking for the launch id, or the callback could fire with no handler
        // attached.
        SA_Singleton<AndroidNotificationManager>.instance.OnNotificationIdLoaded += OnNotificationIdLoaded;
        SA_Singleton<AndroidNotificationManager>.instance.LocadAppLaunchNotificationId();

    }
    public void LaunchNotification()
    {
        if (PlayerPrefs.GetFloat("Energy") < 10)
        {
            // Scheduled only when energy is below the cap of 10; fires 900 seconds later.
            AndroidNotificationBuilder builder = new AndroidNotificationBuilder(1, "Energy Reloaded!", "Your Energy is loaded! Missions are organised to complete! Go and get the Command!", 900);
            builder.SetIconName("notification_icon_name");
            builder.SetSoundName("sound_notify");
            builder.SetVibration(true);
            if (SA_Singleton<AndroidNotificationManager>.instance != null)
            {
                SA_Singleton<AndroidNotificationManager>.instance.ScheduleLocalNotification(builder);
            }
        }
       
    }
    void OnApplicationPause(bool pause)
    {
        print("Paused");
        if (pause)
        {
            LaunchNotification();
            // Saving the pause time gives OnNotificationIdLoaded its starting point for the
            // elapsed-time check.
            PlayerPrefs.SetString("NowDate", System.DateTime.Now.ToBinary().ToString());
        }
        else
        {
            // On resume, pending reminders are dropped, since the player is back in the app.
            SA_Singleton<AndroidNotificationManager>.Instance.CancelAllLocalNotifications();
        }
       
    }
    void OnApplicationQuit()
    {
        LaunchNotification();

        PlayerPrefs.SetString("NowDate", System.DateTime.Now.ToBinary().ToString());

    }
}
