/*
 * At startup, fetches a settings XML document and copies its values into PlayerPrefs keys that the
 * ad components read, such as adEnable, BannerMode and IconadMode. A saved timestamp throttles the
 * fetches, so within that window the stored prefs stay as they are. Any exception while loading or
 * reading switches to LoadFaild, which writes fallback values.
 */
using UnityEngine;

using System;
using System.Xml;
using System.Text;
using System.IO;

public class LoadXml : MonoBehaviour {

    private XmlDocument doc;
    private String XMLFilePath;
    /// <summary>
    /// Minutes added to the current time before it is compared with the last fetch time; with -1, a
    /// new fetch waits until at least one minute has passed.
    /// </summary>
    public int updateRag = -1;
    public string xmlurl = "http://game-ads.example/fighter/env_a.php";
    private string adEnable;
    private string bannermode;
    private string bigbannermode;
    private string wallmode;
    private int actadRate;

    private XmlNodeList nodeListtext;

    void Awake()
    {
        doc = new XmlDocument();
        // With no resolver, external resources referenced by the document are not fetched.
        doc.XmlResolver = null;
        LoadingXml();
    }

    void LoadingXml()
    {
        StringBuilder codeUrl = new StringBuilder();
        codeUrl.Append(xmlurl);
        codeUrl.Append("?version=");
        codeUrl.Append("103");
        XMLFilePath = codeUrl.ToString();

        Debug.Log("XMLFilePath------------>"+XMLFilePath);

        Debug.Log("LoadXml:"+ XMLFilePath);
        Debug.Log("LoadXml:before_15min="+ System.DateTime.Now.AddMinutes(-1).ToString());
        Debug.Log("LoadXml:before_15min="+ System.DateTime.Now.ToString());
        Debug.Log("LoadXml:prefsdate=" +System.DateTime.Parse(PlayerPrefs.GetString("getSettingXmlTime", "01/01/2000 00:00:00")));
        Debug.Log("compeaaaaaaaaaa="+System.DateTime.Compare(System.DateTime.Now.AddMinutes(updateRag), System.DateTime.Parse(PlayerPrefs.GetString("getSettingXmlTime", "01/01/2000 00:00:00"))));
        // The update is skipped when now plus updateRag is earlier than the saved time: saved
        // 12:00:00, now 12:00:30 and updateRag -1 give 11:59:30, so no update. The default saved
        // value makes a first run fetch when updateRag keeps its default.
        if (System.DateTime.Compare(System.DateTime.Now.AddMinutes(updateRag), System.DateTime.Parse(PlayerPrefs.GetString("getSettingXmlTime", "01/01/2000 00:00:00"))) < 0)
        {

            Debug.Log(" LoadXml:dont update");
            return;
        }

        Debug.Log("LoadXml:start update");
        //更新時間の記録
        PlayerPrefs.SetString("getSettingXmlTime", System.DateTime.Now.ToString());

        // The timestamp is saved before the download, so a failed load also starts the throttle
        // window.
        try
        {
            doc.Load(XMLFilePath);

            //広告可否
            nodeListtext = doc.SelectNodes("settings/adenable");
            // A missing element makes nodeListtext[0] null, so reading InnerText throws and the
            // catch falls back to LoadFaild.
            Debug.Log("adEnable=" + nodeListtext[0].InnerText);
            if (nodeListtext[0].InnerText != null)
            {

                PlayerPrefs.SetString("adEnable", nodeListtext[0].InnerText);
            }

            //特定モードの広告可否
            //バナー広告モード
            nodeListtext = doc.SelectNodes("settings/bannermode");
            Debug.Log("bannermode=" + nodeListtext[0].InnerText);
            if (nodeListtext[0].InnerText != null)
            {
                PlayerPrefs.SetString("BannerMode", nodeListtext[0].InnerText);
            }
            //アイコン広告モード
            nodeListtext = doc.SelectNodes("settings/iconadmode");
            Debug.Log("iconadmode=" + nodeListtext[0].InnerText);
            if (nodeListtext[0].InnerText != null)
            {
                PlayerPrefs.SetString("IconadMode", nodeListtext[0].InnerText);
            }
            //ビッグバナー広告モード
            nodeListtext = doc.SelectNodes("settings/bigbannermode");
            Debug.Log("bigbannermode=" + nodeListtext[0].InnerText);
            if (nodeListtext[0].InnerText != null)
            {
                PlayerPrefs.SetString("BigBannerMode", nodeListtext[0].InnerText);
            }
            //ウォール広告モード
            nodeListtext = doc.SelectNodes("settings/wallmode");
            Debug.Log("wallmode=" + nodeListtext[0].InnerText);
            if (nodeListtext[0].InnerText != null)
            {
                PlayerPrefs.SetString("WallMode", nodeListtext[0].InnerText);
            }
            //actad
            nodeListtext = doc.SelectNodes("settings/actadpackage");
            Debug.Log("actadPackage=" + nodeListtext[0].InnerText);
            PlayerPrefs.SetString("actadPackage", nodeListtext[0].InnerText);
            nodeListtext = doc.SelectNodes("settings/actadrate");
            Debug.Log("actadRate=" + nodeListtext[0].InnerText);
            // actadRate is saved only when the text parses as an int; otherwise the stored value
            // stays as it was.
            if (int.TryParse(nodeListtext[0].InnerText,out actadRate)){
                PlayerPrefs.SetInt("actadRate",actadRate);
            }

            //Interstitial
            nodeListtext = doc.SelectNodes("settings/interstitialmode");
            PlayerPrefs.SetString("Interstitialmode", nodeListtext[0].InnerText);
            Debug.Log("Interstitialmode="+PlayerPrefs.GetString("Interstitialmode", "imobile"));


            //ReviewURL
            nodeListtext = doc.SelectNodes("settings/reviewurl");
            PlayerPrefs.SetString("reviewurl", nodeListtext[0].InnerText);
            Debug.Log("reviewurl="+PlayerPrefs.GetString("reviewurl", "reviewurl->Err"));

            // GameSettings runs inside the same try, so a missing element there also triggers
            // LoadFaild.
            GameSettings();
        }
        catch (IOException)
        {
            LoadFaild();   
        }catch(Exception){
            LoadFaild();
        }

    }

    void GameSettings(){
		int num = 0;
        nodeListtext = doc.SelectNodes("settings/actadratemenu");
        // When parsing fails, num is zero, so actadratemenu is stored as 0.
        int.TryParse(nodeListtext[0].InnerText,out num);
        PlayerPrefs.SetInt("actadratemenu",num);
        Debug.Log("actadratemenu="+PlayerPrefs.GetInt("actadratemenu", 0));


        nodeListtext = doc.SelectNodes("settings/GiftCoin");
        PlayerPrefs.SetString("GiftCoin",nodeListtext[0].InnerText);
        Debug.Log("GiftCoin="+PlayerPrefs.GetString("GiftCoin", "0"));

    }

    /// <summary>
    /// Writes the fallback settings, including keys LoadingXml does not read, such as
    /// interinterval, close_delay_time, tweetcoin and BannerPos.
    /// </summary>
    void LoadFaild(){

        Debug.LogError("LoadXML Error");

		PlayerPrefs.SetInt("actadRate", 0);
        PlayerPrefs.SetString("adEnable", "adon");
        PlayerPrefs.SetString ("BannerMode", "nend");
        PlayerPrefs.SetString ("WallMode", "adcrops");
        PlayerPrefs.SetString("BigBannerMode", "nend");
        PlayerPrefs.SetString("actadPackage", "com.app.supp.aaaaaaa");
        PlayerPrefs.SetString("IconadMode", "nend");
		PlayerPrefs.SetInt("interinterval",5);
		PlayerPrefs.SetString("Interstitialmode", "imobile");
        string reviewurl = string.Empty;
        reviewurl = "https://play.google.com/store/apps/developer?id=Example+Developer";
        // reviewurl is written only when no value exists, so a value saved by an earlier
        // successful load is kept.
        if (!PlayerPrefs.HasKey("reviewurl"))
        {
            PlayerPrefs.SetString("reviewurl", reviewurl);
        }

        PlayerPrefs.SetFloat("close_delay_time", 1.2f);
        PlayerPrefs.SetInt("tweetcoin", 0);
		PlayerPrefs.SetString ("BannerPos","footer");
		PlayerPrefs.SetInt("actadratemenu", 5);
    }

}
