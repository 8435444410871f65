using UnityEngine;

public class PlayServiceStartup : MonoBehaviour {

	// Use this for initialization
	void Start () {

        GooglePlayConnection.ActionConnectionResultReceived += ActionLogin;

        // The 1 second delay lets the connection service set up before the first connect attempt.
        Invoke("Login", 1f);
    }

    void Login() {

        if (GooglePlayConnection.State != GPConnectionState.STATE_CONNECTED)
        {
            // A saved account is used only if it looks like an email address; otherwise the
            // default connect flow runs.
            if (PlayerPrefs.HasKey("PlayerGPS") && PlayerPrefs.GetString("PlayerGPS").Contains("@"))
            {
                SA_Singleton<GooglePlayConnection>.Instance.Connect(PlayerPrefs.GetString("PlayerGPS"));
            }else
            {
                SA_Singleton<GooglePlayConnection>.Instance.Connect();
            }
            
        }


    }

    void OnDestroy() {
        GooglePlayConnection.ActionConnectionResultReceived -= ActionLogin;
    }

    void ActionLogin(GooglePlayConnectionResult result) {

        // Only the first successful account is stored; later sign-ins never replace it.
        if (result.IsSuccess && !PlayerPrefs.HasKey("PlayerGPS"))
        {
            PlayerPrefs.SetString("PlayerGPS", SA_Singleton<GooglePlayManager>.Instance.currentAccount);
        }

    }

}
