using System.Collections;
using UnityEngine;

public class OpeningManager : MonoBehaviour {
    // テクスチャと会話を格納した構造体
    [System.Serializable]
    public class Opening {
        public Sprite texture;
        [TextArea()]
        public string text;
    }

    [SerializeField]
    private Opening[] opening;
    [SerializeField]
    private UI2DSprite sprite;
    [SerializeField]
    private UIFont font;
    [SerializeField]
    private BaseTextSend textwindow;
    [SerializeField]
    private GameObject skipbutton;

    private string user_name;
    private bool font_change, sendstop, opend;
    private int count;

    IEnumerator Start(){
        sendstop = false;

        if(PlayerPrefs.GetInt("オープニング", 0) == 1){
            skipbutton.SetActive(true);
        }

        user_name = PlayerPrefs.GetString("ユーザー名", "あなた");

        AudioController.PlayMusic("OP");
        yield return StartCoroutine(Singleton<FadeManager>.Instance.Brightly(0.25f));
        yield return StartCoroutine("IOpeningStart");
    }

    IEnumerator IOpeningStart(){
        for(int i = 0; i < opening.Length; i++){
            sprite.sprite2D = opening[i].texture;

            if(i >= 3 && !font_change){
                AudioController.PlayMusic("OP_プレイ中");
                font_change = true;
                textwindow.TextFont = font;
            }

            string tmp = opening[i].text.Replace("ユーザー名", user_name);
            yield return StartCoroutine(textwindow.SetText(tmp, true, null, 0.25f, 2.5f, 0.06f, false));

            while(sendstop){
                yield return null;
            }

            textwindow.TextLabel = string.Empty;
        }

        opend = true;
        yield return new WaitForSeconds(0.1f);

        MyException.SetActive(Singleton<FadeManager>.Instance.NowLoadingLabel, true);
        yield return StartCoroutine(
            Singleton<FadeManager>.Instance.Darkly(
                "Play",
                0.25f,
                () => PlayerPrefs.SetInt("オープニング", 1)
                )
            );
    }

    public void OnOpeningSkip(){
        AudioController.Play("決定");
        StopAllCoroutines();

        MyException.SetActive(Singleton<FadeManager>.Instance.NowLoadingLabel, true);
        StartCoroutine(Singleton<FadeManager>.Instance.Darkly("Play", 0.25f, null));
    }

    public void NextText(){
        if(opend)
            return;

        sendstop = !sendstop;

        if(sendstop){
            textwindow.SetTextButton(null);
        }
    }
}

public class TitleManager : MonoBehaviour {
    public bool actpackage_view;
    [SerializeField]
    private GameObject inputscreen;
    [SerializeField]
    private UILabel username_label;
    [SerializeField]
    private GameObject[] screen;
    [SerializeField]
    private ActPackage actpackage;

    public bool IsInputActive {
        set {
            screen[0].SetActive(value);
            screen[1].SetActive(!value);
        }
    }

    // Use this for initialization
    IEnumerator Start() {
        #if !UNITY_EDITOR
        if (actpackage.EnableDisplay() && !actpackage.ViewStat && actpackage_view) {
            actpackage.Display();
        } 
        #endif

        // タイトルBGMの再生
        FadeManager.LoadingStart();
        yield return new WaitForSeconds(0.5f * 1);
        FadeManager.LoadingStop();
        AudioController.PlayMusic("タイトル");

        yield return StartCoroutine(Singleton<FadeManager>.Instance.Brightly(0.25f));
    }
    public void OnActPackageClose() {
        AudioController.Play("キャンセル");
        actpackage.Close();
    }

    public void OnStart() {
        // 決定音
        AudioController.Play("決定");

        //　ユーザー名が登録されてなかったら名前登録、されていたら画面遷移
        if (!PlayerPrefs.HasKey("ユーザー名")) {
            inputscreen.SetActive(true);
        }
        else {
            StartCoroutine(Singleton<FadeManager>.Instance.Darkly("Opening", 0.25f, null));
        }
    }

    public void OnUserNameEnter(UIInput input) {
        // 決定音
        AudioController.Play("決定");

        username_label.text = input.value.Replace("\n", string.Empty);

        IsInputActive = false;
    }

    public void OnYesNo(string objname) {
        // 決定音
        if (objname == "Yes") {
            AudioController.Play("決定");
            PlayerPrefs.SetString("ユーザー名", username_label.text);

            StartCoroutine("IOpeningTransition");
        }
        else {
            AudioController.Play("キャンセル");
            IsInputActive = true;
        }
    }

    IEnumerator IOpeningTransition() {
        yield return StartCoroutine(Singleton<FadeManager>.Instance.Darkly("Opening", 0.25f, null));
    }
}
