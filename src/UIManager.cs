/*
 * A singleton that coordinates the info panels. Init puts the coin colliders on the Default layer,
 * finds each panel under info, initializes them and opens the tutorial if it has not been
 * completed. OnMenu opens the chosen panel, closing any other one first, and selecting the open
 * panel closes it. OnMenuClose shuts the current panel and clears MenuActive.
 */
using System.Linq;
using UIInfo;
using UnityEngine;

public class UIManager : Singleton<UIManager>
{
    public bool MenuActive { get; private set; }

    [SerializeField]
    private InfoObject info;
    [SerializeField]
    private ShareInfo shareinfo;
    [SerializeField]
    private GameObject[] coin_collider;

    private FighterInfo fighter;
    private PictureBookInfo picturebook;
    private SettingInfo setting;
    private OtherInfo other;
    private TutorialInfo tutorial;

    private BaseUIInfo infoobj;

    public void Init()
    {
        coin_collider.ToList().ForEach(col =>
        {
            col.layer = LayerMask.NameToLayer("Default");
        });

        fighter = info.GetComponentInChildren<FighterInfo>();
        picturebook = info.GetComponentInChildren<PictureBookInfo>();
        setting = info.GetComponentInChildren<SettingInfo>();
        other = info.GetComponentInChildren<OtherInfo>();
        tutorial = info.GetComponentInChildren<TutorialInfo>();

        info.Init();
        shareinfo.Init();
        // Tutorial Init must run before the IsTutorial check below, because that is where the flag
        // is loaded.
        tutorial.Init();
        setting.Init();

        if (!tutorial.IsTutorial) OnMenu(tutorial);
    }

    public void Run()
    {
        other.Run();
    }

    public void OnMenu(BaseUIInfo selectinfo)
    {
        // Settings and tutorial have close buttons of their own; the shared one shows for the other pages.
        info.IsCloseButtonActive = selectinfo != setting && selectinfo != tutorial;

        // Selecting the panel that is already open acts as a close and skips the open sound.
        if (infoobj != null)
        {
            if (infoobj != selectinfo)
            {
                infoobj.OnMenuClose();
            }
            else
            {
                OnMenuClose();
                return;
            }
        }

        AudioController.Play("決定");

        infoobj = selectinfo;

        // The settings panel leaves the shared title unchanged.
        if (selectinfo != setting)
        {
            info.LogoLabel = infoobj.LogoLabel;
        }

        infoobj.OnMenu();

        MenuActive = true;
    }

    public void OnMenuClose()
    {
        // With nothing open, it returns at once without a sound.
        if (infoobj != null)
        {
            if (infoobj != setting && infoobj != tutorial)
            {
                // GameManager's close hook runs for every panel except settings and tutorial.
                GameManager.Instance.OnMenuCloseAd();
            }
        }
        else
        {
            return;
        }

        AudioController.Play("キャンセル");

        if (infoobj != setting && infoobj != tutorial)
        {
            info.IsCloseButtonActive = false;
        }

        infoobj.OnMenuClose();
        infoobj = null;

        MenuActive = false;
    }


    /// <summary>
    /// Forwards a coin amount to the fighter panel's lock check, which requires Init to have found
    /// that panel.
    /// </summary>
    public void UpDateContents(decimal coin)
    {
        fighter.UpDateContents(coin);
    }
}
