using UnityEngine;
using System.Collections;
using System.Xml;

public class LoadXML : MonoBehaviour {
    public string url = "https://ads-config.example/AdsData.xml";
    // Use this for initialization
    IEnumerator Start()
    {
        // Fetched on every start; on any error the values stored earlier in PlayerPrefs are left
        // as they were.
    WWW www = new WWW(url);
        yield return www;

        if (www.error==null)
        {
            Debug.Log("Loaded following XML " + www.data);

            XmlDocument xmlDoc = new XmlDocument();
            // A null resolver stops the parser from fetching external entities or DTDs that the
            // downloaded XML names.
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(www.data);

            ProcessIDS(xmlDoc.SelectNodes("AdsData/AdID_Android"));
            ProcessAdsSettings(xmlDoc.SelectNodes("AdsData/AdSettings"));

        }
        else
        {
            Debug.Log("ERROR: " + www.error);
        }
        www.Dispose();
    }



    /// <summary>
    /// Each child element must exist; SelectSingleNode returns null for a missing one and reading
    /// InnerText then throws, which stops the rest of the processing.
    /// </summary>
    void ProcessIDS(XmlNodeList nodes)
    {
        // With several AdID_Android nodes, the last one wins because each overwrites the same
        // keys.
        foreach (XmlNode node in nodes)
        {
            Debug.Log("AdmobBannerID = "+node.SelectSingleNode("AdmobBanner").InnerText);
            PlayerPrefs.SetString("AdmobBannerID",node.SelectSingleNode("AdmobBanner").InnerText);

            Debug.Log("Admob InterStetials = " + node.SelectSingleNode("AdmobInterstitials").InnerText);
            PlayerPrefs.SetString("AdmobInterstitials" , node.SelectSingleNode("AdmobInterstitials").InnerText);

            Debug.Log("Heyzap = " + node.SelectSingleNode("Heyzap").InnerText);
            PlayerPrefs.SetString("Heyzap", node.SelectSingleNode("Heyzap").InnerText);

            Debug.Log("Unity = " + node.SelectSingleNode("Unity").InnerText);
            PlayerPrefs.SetString("Unity", node.SelectSingleNode("Unity").InnerText);

            Debug.Log("Analytics = " + node.SelectSingleNode("Analytics").InnerText);
            PlayerPrefs.SetString("Analytics", node.SelectSingleNode("Analytics").InnerText);
            
        }

    }
    /// <summary>
    /// Same rules as ProcessIDS: every listed child is required, and later nodes overwrite earlier
    /// ones.
    /// </summary>
    void ProcessAdsSettings(XmlNodeList nodes)
    {
        foreach (XmlNode node in nodes)
        {
            Debug.Log("Banner ="+ node.SelectSingleNode("Banner").InnerText );
            PlayerPrefs.SetString("Banner", node.SelectSingleNode("Banner").InnerText);

            Debug.Log("OnPlay =" + node.SelectSingleNode("OnPlay").InnerText);
            PlayerPrefs.SetString("OnPlay", node.SelectSingleNode("OnPlay").InnerText);

            Debug.Log("Pause =" + node.SelectSingleNode("Pause").InnerText);
            PlayerPrefs.SetString("Pause", node.SelectSingleNode("Pause").InnerText);

            Debug.Log("Home =" + node.SelectSingleNode("Home").InnerText);
            PlayerPrefs.SetString("Home", node.SelectSingleNode("Home").InnerText);

            Debug.Log("Replay =" + node.SelectSingleNode("Replay").InnerText);
            PlayerPrefs.SetString("Replay", node.SelectSingleNode("Replay").InnerText);

            Debug.Log("Exit =" + node.SelectSingleNode("Exit").InnerText);
            PlayerPrefs.SetString("Exit", node.SelectSingleNode("Exit").InnerText);
        }

    }




}
