/*
 * Chooses, when the scene wakes, which ad source drives each slot (icon, banner and big banner)
 * from mode strings stored in PlayerPrefs, then shows or hides those slots on request. Awake
 * caches scene objects, records the display density once, turns adEnable into AdFlg and runs
 * AdControllStart. The per-slot controllers that AdControllStart runs remove unwanted ad objects
 * and start web-view ads. The Show and Hide methods later switch on the same mode fields and rely
 * on references those controllers set. Update opens the app wall when the MoreApp object is
 * tapped.
 */
using UnityEngine;

public class AdManager : Singleton<AdManager>
{

    /// <summary>
    /// Turns on the OnGUI overlay listing the stored ad settings and display metrics.
    /// </summary>
    public bool DebugMode;
    AndroidJavaClass plugin;

    /// <summary>
    /// Per-scene switches: a slot is set up, shown or hidden only when its switch is on.
    /// </summary>
    public bool IconControll;
    public bool BannerControll;
    public bool BigBannerControll;
    
    /// <summary>
    /// Names of the scene objects that web-view ads use as their placement base. The banner names
    /// are passed to AdWebViewBanner.WebViewBannerDisp.
    /// </summary>
    public string TargetIconBaseName;
    public string TargetBannerBaseName;
    public string TargetBigBannerBaseName;



    GameObject MoreAppBtn;
    GameObject TargetIconBase;
    GameObject TargetBannerBase;
    GameObject TargetBigBannerBase;

    //WebViewOb
    AdWebViewIcon adwebviewicon;

    //NendAD
    NendAdIcon nendadicon;
    NendAdBanner nendadbanner;
    NendAdBanner nendadbanner2;
    NendAdBanner nendmiddlebanner;
    NendAdBanner nendbigbanner;

    //imobile
    imobileBanner imobileBanner;
    imobileBigBanner imobileBigBanner ;
    imobileIcon imobileIcon;
    imobileWall imobileWall;

    //WebView
    AdWebViewBanner adwebviewbanner;
    AdWebViewBanner adwebviewfeverbanner;
    AdWebViewBanner adwebviewbigbanner;


    /// <summary>
    /// Read from PlayerPrefs once, in Awake. Every show and hide method does nothing while it is
    /// false.
    /// </summary>
    bool AdFlg;
    bool IconOnFlg;
    /// <summary>
    /// Set only after BannerController has run, which is where nendadbanner and adwebviewbanner are
    /// assigned. AdShowBanner and AdHideBanner require it for that reason.
    /// </summary>
    bool BannerOnFlg;
    bool BigBannerOnFlg;
    
    /// <summary>
    /// Mode strings read from PlayerPrefs. A missing key reads as an empty string, which matches no
    /// case, except IconadMode, which defaults to "nend".
    /// </summary>
    string BannerMode;
    string TitleBannerMode;
    string ResultBannerMode;
    string BigBannerMode;
    string IconadMode;
    string bannerpos;


    //----------

    void Awake()
    {
        // A missing object leaves its field null. The big-banner show and hide calls use
        // imobileBigBanner without a check, while the icon calls check imobileIcon first.
        if (GameObject.Find("imobileBanner"))
        {
            imobileBanner = GameObject.Find("imobileBanner").GetComponent<imobileBanner>();
        }
        if (GameObject.Find("imobileBigBanner"))
        {
            imobileBigBanner = GameObject.Find("imobileBigBanner").GetComponent<imobileBigBanner>();
        }
        if (GameObject.Find("imobileIcon"))
        {
            imobileIcon = GameObject.Find("imobileIcon").GetComponent<imobileIcon>();
        }

        // The display metrics are saved once. Later launches reuse the stored DpiRatio and
        // WebDpiRatio, which the escape icon and banner scripts read.
        if (!PlayerPrefs.HasKey("Dpi"))
        {
            GetDispInfo();
        }

        // Any value other than "adon", including a missing key, disables every ad slot.
        if (PlayerPrefs.GetString("adEnable") == "adon")
        {
            AdFlg = true;
        }
        else
        {
            AdFlg = false;
        }

        if (!AdFlg)
        {
            if (GameObject.Find("MoreApp"))
            {
                MoreAppBtn = GameObject.Find("MoreApp");
                MoreAppBtn.SetActive(false);
            }
        }

        // Runs from Awake, so the ad objects are already removed or tagged before any scene
        // object's Start runs.
        AdControllStart();

    }

    void AdControllStart()
    {
        if (IconControll && AdFlg)
        {
            // The icon slot is set up only if AdNendIcon exists, because IconController reads that
            // object's component in every mode.
            IconadMode = PlayerPrefs.GetString("IconadMode", "nend");
            if (GameObject.Find("AdNendIcon") != null)
            {
                IconOnFlg = true;
                IconController();
            }
        }

        bannerpos = PlayerPrefs.GetString("BannerPos");


        if (BannerControll && AdFlg)
        {
            // BannerMode drives setup and the generic show and hide. The title and result keys are
            // read only by TitleAdHideBanner and ResultAdHideBanner.
            BannerMode = PlayerPrefs.GetString("BannerMode");
            TitleBannerMode = PlayerPrefs.GetString("TitleBannerMode");
            ResultBannerMode = PlayerPrefs.GetString("ResultBannerMode");
            // BannerController reads the NendAdBanner component before its switch, so it is called
            // only when that object exists.
            if (GameObject.Find("NendAdBanner") != null)
            {
                BannerOnFlg = true;
                BannerController();
            };
        }

        // The big-banner show and hide methods test only BigBannerControll and AdFlg. They have no
        // flag of their own to confirm that setup ran.
        if (BigBannerControll)
        {
            if (AdFlg)
            {
                BigBannerMode = PlayerPrefs.GetString("BigBannerMode");
                if (GameObject.Find("AdNendBigBanner") != null)
                {
                    BigBannerOnFlg = true;
                    BigBannerController();
                }
            }
        }
    }

    void Start()
    {
        plugin = new AndroidJavaClass("com.app.supp.shinrun.AdcropsCustomizeDemoActivity");
    }

    // Update is called once per frame
    void Update()
    {
        

        // Only the first touch, on the frame it ends, is raycast, and only against 3D colliders.
        // The MoreApp object therefore needs a collider to be tapped.
        if (Input.touchCount > 0) {
            if (Input.GetTouch(0).phase == TouchPhase.Ended) {
                Ray ray = Camera.main.ScreenPointToRay (Input.GetTouch(0).position);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit) && hit.transform != null)
                {
                    switch(hit.transform.name)
                    {
                        case "MoreApp":
                            Debug.Log("MoreApp == ON");
                            MoreApp();
                            break;
                        default:
                            break;
                    }

                }
            }
        }
    }

    public void MoreApp()
    {

        // Any WallMode other than "appp" makes this do nothing. The wall gets the current Unity
        // activity, read from UnityPlayer.currentActivity.
        if (PlayerPrefs.GetString("WallMode") == "appp")
        {

            AndroidJavaClass plugin = new AndroidJavaClass("com.amoad.amoadsdk.unity.WallPlugin");
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        
            plugin.CallStatic("showWall", activity);
        }

    }


    public void InterstitialShow()
    {
        // Interstitial mode values other than the two listed only log.
        if (PlayerPrefs.GetString("adEnable", "adoff") == "adon")
        {

            switch (PlayerPrefs.GetString("Interstitialmode"))
            {
                case "imobile":
                    if (GameObject.Find("imobileInterstitial"))
                    {
                        // SendMessage "show" goes to the component on that object, by method name.
                        GameObject.Find("imobileInterstitial").SendMessage("show");
                    }
                    break;
                case "goodad":
                    // GoodadShow does no adEnable check of its own; this method is the one that
                    // guards it.
                    GoodadShow();
                    break;
                default:
                    Debug.Log("Interstitial---imobile--show");
                    break;

            }
        }
    }


    public void GoodadShow()
    {
        Debug.Log("Interstitial---Goodad--show");
        AndroidJavaClass plugin = new AndroidJavaClass("jp.actkey.goodad.goodadunity");
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        plugin.CallStatic("goodadon", activity);
    }
        

    //---------       Banner Controll     ---------

    public void BannerController()
    {
        // The component is read first, so the "nend" case keeps it. The other modes destroy the
        // object, and Destroy takes effect at the end of the frame, after which this reference
        // tests as false, as TitleAdHideBanner checks.
        nendadbanner = GameObject.Find("NendAdBanner").GetComponent<NendAdBanner>();
        switch (BannerMode)
        {
            case "nend":
                Debug.Log("AdManager__NEND_Banner_ON");




                break;
            case "imobile":
                Debug.Log("AdManager__imobile_Banner_ON"); 
             
                // In imobile mode only the competing banner object is removed. AdShowBanner and
                // AdHideBanner do nothing for this mode.
                Destroy(GameObject.Find("NendAdBanner"));
                break;
            case "webview":
                Debug.Log("AdManager__WebView_Banner_ON");
         
                Destroy(GameObject.Find("NendAdBanner"));
                // Webview mode requires an AdWebViewBanner object in the scene and places the
                // banner using TargetBannerBaseName.
                adwebviewbanner = GameObject.Find("AdWebViewBanner").GetComponent<AdWebViewBanner>();
                adwebviewbanner.WebViewBannerDisp(TargetBannerBaseName);
                break;
            default:
                break;
        }

    }

    

    //---------       BigBanner Controll     ---------
    public void BigBannerController()
    {
        // Same pattern as BannerController. The imobile show and hide here, however, call the
        // imobileBigBanner cached in Awake.
        nendbigbanner = GameObject.Find("AdNendBigBanner").GetComponent<NendAdBanner>();
        switch (BigBannerMode)
        {
            case "nend":
                Debug.Log("AdManager__NEND_BigBanner_ON");




                break;
            case "imobile":
                Debug.Log("AdManager__imobile_BigBanner_ON"); 
             
                Destroy(GameObject.Find("AdNendBigBanner"));
                break;
            case "webview":
                Debug.Log("AdManager__WebView_BigBanner_ON");
                
                Destroy(GameObject.Find("AdNendBigBanner"));
                adwebviewbigbanner = GameObject.Find("AdWebViewBigBanner").GetComponent<AdWebViewBanner>();
                adwebviewbigbanner.WebViewBannerDisp(TargetBigBannerBaseName);
                break;
            default:
                break;
        }

    }

    //---------       Icon Controll   ------------
    public void IconController()
    {

        // When the named base is not found, TargetIconBase keeps its earlier value, which is null
        // on the first call.
        if (TargetIconBaseName != null)
        {
            if (GameObject.Find(TargetIconBaseName))
            {
                TargetIconBase = GameObject.Find(TargetIconBaseName);
                Debug.Log("AdManager__" + TargetIconBaseName + " == Find == OK");
            }

            // Fetched in every mode. The nend and webview cases of AdShowIcon and AdHideIcon both
            // call it.
            nendadicon = GameObject.Find("AdNendIcon").GetComponent<NendAdIcon>();

            Debug.Log("AdManager__IconAdMode" + PlayerPrefs.GetString("IconadMode"));

            switch (IconadMode)
            {
                case "nend":
                    Debug.Log("AdManager__NendIconOn");


                    break;
                case "imobile":
                        // Removes up to three icon objects by name, skipping any that are absent.
                        if (GameObject.Find("AdNendIcon"))
                        {
                            Destroy(GameObject.Find("AdNendIcon"));
                        }
                        if (GameObject.Find("AdNendIcon2"))
                        {
                            Destroy(GameObject.Find("AdNendIcon2"));
                        }
                        if (GameObject.Find("AdNendIcon3"))
                        {
                            Destroy(GameObject.Find("AdNendIcon3"));
                        }
                    Debug.Log("AdManager__ImobileIconOn");
                    break;
                case "webview":
                    // The webview, rand and default branches all tag TargetIconBase, and do nothing
                    // when the named base was not found.
                    if (TargetIconBase == null) break;
                    TargetIconBase.tag = "webicon";
                  	adwebviewicon = GameObject.Find("AdWebViewIcon").GetComponent<AdWebViewIcon>();
                    adwebviewicon.WebIconDisp(TargetIconBaseName);
                    	Debug.Log("AdManager__WebIconOn");
                    break;
                case "rand":
                        if (TargetIconBase == null) break;
                        // Random.Range with int bounds excludes the upper bound, so randAD is 0, 1
                        // or 2 with equal chance. IconadMode stays "rand", which AdShowIcon and
                        // AdHideIcon match to no case.
                        int randAD = Random.Range(0, 3);
                    switch (randAD)
                    {
                            case 0: //nend
                            // Each tag must exist in the project's tag list, or Unity throws when
                            // it is assigned.
                            TargetIconBase.tag = "Adicon2";
                            Debug.Log("AdManager__NendIconOn");
                            break;
                            case 1: //imobile
                            TargetIconBase.tag = "imobicon";
                            Debug.Log("AdManager__ImobileIconOn");
                            break;
                            case 2: //web
                            TargetIconBase.tag = "webicon";
                            adwebviewicon = GameObject.Find("AdWebViewIcon").GetComponent<AdWebViewIcon>();
                            adwebviewicon.WebIconDisp(TargetIconBaseName);
                            Debug.Log("AdManager__WebIconOn");
                            break;
                        default:
                            break;
                    }

                    break;
                default:
                    if (TargetIconBase == null) break;
                    TargetIconBase.tag = "Adicon2";
                    Debug.Log("AdManager__NendIconOn");
                    break;
            }
        }
        else
        {
            Debug.Log("TargetIconBaseName==Null!!");
        }

    }



    //---------      Show     --------------------

    public void AdShowBanner()
    {
        // Both flags are needed, because nendadbanner and adwebviewbanner are only assigned once
        // BannerController has run.
        if (AdFlg)
        {
            if (BannerControll && BannerOnFlg)
            {
                switch (BannerMode)
                {
                    case "nend":
                        nendadbanner.Show();
                        break;
                    case "imobile":
                        break;
                    case "webview":
                        adwebviewbanner.VisibilityOn();
                        break;
                    default:
                        break;
                }
            }
        }
    }

    public void AdShowBigBanner()
    {
        if (AdFlg)
        {
            if (BigBannerControll)
            {
                switch (BigBannerMode)
                {
                    case "nend":
                        // These references come from BigBannerController and Awake, so the stored
                        // mode must match what setup prepared.
                        nendbigbanner.Show();
                        break;
                    case "imobile":
                        imobileBigBanner.show();
                        break;
                    case "webview":
                        adwebviewbigbanner.VisibilityOn();
                        break;
                    default:
                        break;
                }
            }
        }
    }

    public void AdShowIcon()
    {


        if (AdFlg)
        {
            if (IconControll)
            {
                switch (IconadMode)
                {
                    case "nend":

                        nendadicon.Show();
                        break;
                    case "imobile":
                        // Null-checked because the imobileIcon object may be absent from the
                        // scene.
                        if (imobileIcon != null)
                        {
                            imobileIcon.show();
                        }
                        break;
                    case "webview":
                        // Webview mode shows the nend icon and then the web-view icon, if
                        // IconController created one.
                        nendadicon.Show();
                        if (adwebviewicon != null)
                        {
                            adwebviewicon.VisibilityOn();
                        }
                        break;
                    default:
                        break;
                }
            }
        }

    }

    //---------      Hide     --------------------
    public void AdHideBanner()
    {
        if (AdFlg)
        {
            if (BannerControll && BannerOnFlg)
            {
                Debug.Log("BannerMode == " + BannerMode);
                switch (BannerMode)
                {
                    case "nend":
                        nendadbanner.Hide();
                        break;
                    case "imobile":
                        break;
                    case "webview":
                        adwebviewbanner.VisibilityOff();
                        break;
                    default:
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Uses the title screen's own mode key; it can differ from BannerMode, which prepared the banner
    /// objects, so a banner that BannerMode did not prepare or has destroyed is left alone.
    /// </summary>
    public void TitleAdHideBanner()
    {
        if (AdFlg)
        {
            if (BannerControll)
            {
                Debug.Log("TitleBannerMode == " + TitleBannerMode);
                switch (TitleBannerMode)
                {
                    case "nend":
                        if (nendadbanner)
                        {
                            nendadbanner.Hide();
                        }
                        break;
                    case "imobile":
                        break;
                    case "webview":
                        if (adwebviewbanner)
                        {
                            adwebviewbanner.VisibilityOff();
                        }
                        break;
                    default:
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Same as TitleAdHideBanner but keyed by ResultBannerMode, with the same existence checks.
    /// </summary>
    public void ResultAdHideBanner()
    {
        if (AdFlg)
        {
            if (BannerControll)
            {
                Debug.Log("ResultBannerMode == " + ResultBannerMode);
                switch (ResultBannerMode)
                {
                    case "nend":
                        if (nendadbanner)
                        {
                            nendadbanner.Hide();
                        }
                        break;
                    case "imobile":
                        break;
                    case "webview":
                        if (adwebviewbanner)
                        {
                            adwebviewbanner.VisibilityOff();
                        }
                        break;
                    default:
                        break;
                }
            }
        }
    }

    public void AdHideBigBanner()
    {
        if (AdFlg)
        {
            if (BigBannerControll)
            {
                Debug.Log("BigBannerMode == " + BigBannerMode);
                switch (BigBannerMode)
                {
                    case "nend":
                        nendbigbanner.Hide();
                        break;
                    case "imobile":
                        imobileBigBanner.hide();
                        break;
                    case "webview":
                        adwebviewbigbanner.VisibilityOff();
                        break;
                    default:
                        break;
                }
            }
        }
    }

    public void AdHideIcon()
    {
        if (AdFlg)
        {
            if (IconControll)
            {
                Debug.Log("IconadMode == " + IconadMode);
                switch (IconadMode)
                {
                    case "nend":
                        // Mirrors AdShowIcon case for case.
                        nendadicon.Hide();
                        break;
                    case "imobile":
                        if (imobileIcon)
                        {
                            imobileIcon.hide();
                        }
                        break;
                    case "webview":
                        nendadicon.Hide();
                        if (adwebviewicon != null)
                        {
                            adwebviewicon.VisibilityOff();
                        }
                        break;
                    default:
                        break;
                }
            }
        }
    }



    //画面遷移時のBanner広告の処理を書く場所


    public void SceanMove()
    {
        Debug.Log("SceanMove");

        // Each block keys off its own slot's mode. The first block runs whether or not ads are
        // enabled.
        if (PlayerPrefs.GetString("BannerMode") == "imobile")
        {
            if (GameObject.Find("imobileBanner"))
            {
                Debug.Log("imobileadbanner ==> Hide");
                // The component hides first and then its object is destroyed. After that the
                // cached field refers to a destroyed object; a later call skips the block once
                // Find stops returning the object.
                imobileBanner.hide();
                Destroy(GameObject.Find("imobileBanner"));
            }
        }
        if (AdFlg)
        {
            if (PlayerPrefs.GetString("BigBannerMode") == "imobile")
            {
                if (GameObject.Find("imobileBigBanner"))
                {
                    Debug.Log("imobileadbanner ==> Hide");
                    imobileBigBanner.hide();
                    Destroy(GameObject.Find("imobileBigBanner"));
                }
            }
            if (PlayerPrefs.GetString("IconadMode") == "imobile")
            {
                if (GameObject.Find("imobileIcon"))
                {
                    Debug.Log("imobileIcon ==> Hide");
                    imobileIcon.hide();
                    Destroy(GameObject.Find("imobileIcon"));
                }
            }
        }
    }


    public void IconDestroy()
    {
        
    }



    /// <summary>
    /// Reads Android DisplayMetrics through JNI, stores the density ratios and a device class, and
    /// saves Dpi only on success. If any Java object is missing nothing is saved, so Awake tries
    /// again on the next launch.
    /// </summary>
    private void GetDispInfo()
    {
        AndroidJavaObject dm = new AndroidJavaObject("android.util.DisplayMetrics");
        AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        
        if (obj_Activity == null)
        {
            Debug.Log("aso_Activity object no found!");
        }
        AndroidJavaObject obj_WindowManager = obj_Activity.Call<AndroidJavaObject>("getWindowManager");
        if (obj_WindowManager == null)
        {
            Debug.Log("aso_Window Manager object not found!");
        }
        AndroidJavaObject obj_Display = obj_WindowManager.Call<AndroidJavaObject>("getDefaultDisplay");
        if (obj_Display == null)
        {
            Debug.Log("aso_Display object not found!");
        }

        if(obj_Activity != null && obj_WindowManager != null && obj_Display != null)
        {
            obj_Display.Call("getMetrics", dm);

            int densityDpi = dm.Get<int>("densityDpi");

            float DpiRatio;
            float WebDpiRatio;
            // DpiRatio is about 160/density and WebDpiRatio is density/160. For example, 320 gives
            // 0.5 and 2.0. Densities not listed, such as 213, fall back to 1.0 and 1.0.
            switch (densityDpi)
            {
                case 120: //l
                    DpiRatio = 1.333f;
                    WebDpiRatio = 0.75f;
                    break;
                case 160: //m
                    DpiRatio = 1.0f;
                    WebDpiRatio = 1.0f;
                    break;
                case 240: //h
                    DpiRatio = 0.666f;
                    WebDpiRatio = 1.5f;
                    break;
                case 320: //xh
                    DpiRatio = 0.5f;
                    WebDpiRatio = 2.0f;
                    break;
                case 480: //xxh
                    DpiRatio = 0.333f;
                    WebDpiRatio = 3.0f;
                    break;
                default:
                    DpiRatio = 1.0f;
                    WebDpiRatio = 1.0f;
                    break;
            }

            PlayerPrefs.SetInt("Dpi", densityDpi);
            PlayerPrefs.SetFloat("DpiRatio", DpiRatio);
            PlayerPrefs.SetFloat("WebDpiRatio", WebDpiRatio);

            int widthPixels = dm.Get<int>("widthPixels");
            int heightPixels = dm.Get<int>("heightPixels");
            float dpiX = dm.Get<float>("xdpi");
            float dpiY = dm.Get<float>("ydpi");

            // The diagonal in inches comes from pixels divided by dpi. For example, 1080/400 = 2.7
            // and 1920/400 = 4.8 give about 5.5 inches, so the device is saved as "Mobile"; only
            // diagonals above 6.5 count as "Tablet".
            float fInx = widthPixels / dpiX;
            float fIny = heightPixels / dpiY;
            double dInchs = Mathf.Sqrt(fInx * fInx + fIny * fIny);

            if (dInchs > 6.5)
            {
                PlayerPrefs.SetString("Device", "Tablet");
            }
            else
            {
                PlayerPrefs.SetString("Device", "Mobile");
            }
        }
        else
        {
            return;
        }
    }

    /// <summary>
    /// Draws nine labels 300 px wide, centred at x = width/2 - 150, starting at y = 50 and stepping
    /// down 60 px each.
    /// </summary>
    void OnGUI()
    {
        if (DebugMode)
        {
            GUIStyle guiStyle1 = new GUIStyle();
            guiStyle1.fontSize = 25;
            guiStyle1.alignment = TextAnchor.MiddleCenter;
            guiStyle1.normal.textColor = Color.white;
            guiStyle1.wordWrap  = true;
            
            float _space = 60;

            float _posX;
            float _posY;
            float _w = 300.0f;
            float _h = 40.0f;

            _posY = 50;


            _posX = Screen.width / 2 - _w / 2;
            GUI.Label(new Rect(_posX, _posY, _w, _h), "adEnable == " + PlayerPrefs.GetString("adEnable"), guiStyle1);

            _posY += _space;

            _posX = Screen.width / 2 - _w / 2;
            GUI.Label(new Rect(_posX, _posY, _w, _h), "bannermode == " + PlayerPrefs.GetString("BannerMode"), guiStyle1);

            _posY += _space;

            _posX = Screen.width / 2 - _w / 2;
            GUI.Label(new Rect(_posX, _posY, _w, _h), "bigbannermode == " + PlayerPrefs.GetString("BigBannerMode"), guiStyle1);

            _posY += _space;

            _posX = Screen.width / 2 - _w / 2;
            GUI.Label(new Rect(_posX, _posY, _w, _h), "iconadmode == " + PlayerPrefs.GetString("IconadMode"), guiStyle1);

            _posY += _space;
            _posX = Screen.width / 2 - _w / 2;
            GUI.Label(new Rect(_posX, _posY, _w, _h), "wallmode == " + PlayerPrefs.GetString("WallMode"), guiStyle1);

            _posY += _space;
            _posX = Screen.width / 2 - _w / 2;
            GUI.Label(new Rect(_posX, _posY, _w, _h), "Dpi == " + PlayerPrefs.GetInt("Dpi"), guiStyle1);

            _posY += _space;
            _posX = Screen.width / 2 - _w / 2;
            GUI.Label(new Rect(_posX, _posY, _w, _h), "DpiRatio == " + PlayerPrefs.GetFloat("DpiRatio"), guiStyle1);

            _posY += _space;
            _posX = Screen.width / 2 - _w / 2;
            GUI.Label(new Rect(_posX, _posY, _w, _h), "WebDpiRatio == " + PlayerPrefs.GetFloat("WebDpiRatio"), guiStyle1);

            _posY += _space;
            _posX = Screen.width / 2 - _w / 2;
            GUI.Label(new Rect(_posX, _posY, _w, _h), "Device == " + PlayerPrefs.GetString("Device"), guiStyle1);
            

        }
    }
}
