/*
 * Runs the ending scene: it starts the ending music, shows the stored user name, fades in, types
 * out the epilogue and then plays the scroll animation. When ScrollCompleted is called, the title
 * logo fades out and a closing message appears, and its callback shows the buttons. Both button
 * handlers fade to the "Play" scene. Reset first deletes the coin, tap-count, launch-date, fighter
 * and enemy data, while continue deletes only the enemy data.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class EndingManager : MonoBehaviour
{
    [SerializeField]
    private BaseTextSend textwindow;
    [SerializeField]
    private Animation scroll;
    [SerializeField]
    private UITexture titlelogo;
    [SerializeField]
    private GameObject buttons;
    [SerializeField]
    private UILabel username;

    /* -- Start Process -- */
    IEnumerator Start()
    {
        AudioController.PlayMusic("ED");
        username.text = PlayerPrefs.GetString("ユーザー名");

        yield return StartCoroutine(Singleton<FadeManager>.Instance.Brightly(0.25f));

        yield return StartCoroutine(textwindow.SetText("大学生活も終わり\n俺は無事に大学を卒業する事ができた。\n" +
        "俺はこれから社会人と言う人生を歩む事ととなる。" + "\n\n" +
        "さすがに社会人でリア充なんていないだろう・・・\n今度こそ普通の暮らしができそうだな。\n" +
        "\n" + 
        "俺はそう思っていた。" + 
        "\n\n" +
        "だが、リア充は社会人になっても腐るほど存在した。" + 
        "\n\n" + "つづく", true, null, 0.25f, 2f, 0.1f, false));


        yield return StartCoroutine("IEndingAnimationStart");
        // The scroll starts only after the epilogue text coroutine and the one-frame
        // IEndingAnimationStart have both finished.
        scroll.Play();
    }

    IEnumerator IEndingAnimationStart()
    {
        yield return null;
    }

    /* ---------------------------------
     * Scroll Completed Function
     * Input : None
     * Return : none
     * --------------------------------*/
    public void ScrollCompleted()
    {
        StartCoroutine("IScrollCompleted");
    }

    IEnumerator IScrollCompleted()
    {
        yield return new WaitForSeconds(1.0f);
        float starttime = Time.timeSinceLevelLoad;

        // diff starts at zero, so the loop runs at least once.
        float diff = Time.timeSinceLevelLoad - starttime;

        float Interval = 0.5f;
        while (diff <= Interval)
        {

            diff = Time.timeSinceLevelLoad - starttime;
            // At diff 0.25, t is 0.5 and alpha is 0.5; Mathf.Lerp clamps t to 1, so a last frame
            // past 0.5 seconds still gives alpha 0 and leaves the logo fully transparent.
            float alpha = Mathf.Lerp(1.0f, 0.0f, diff / Interval);
            MyException.SetColor(titlelogo, alpha);
            yield return null;
        }

        yield return StartCoroutine(textwindow.SetText("最後まで遊んでくれてありがとう！", true, () =>
        {
            // The buttons are enabled only through this callback, so they stay hidden until
            // SetText invokes it.
            buttons.SetActive(true);

        }, 0.5f, 1.0f, 0.1f, true));
    }


    /* ---------------------------------
     * Reset Start Function
     * Input : None
     * Return : none
     * --------------------------------*/
    public void OnResetStart()
    {
        AudioController.Play("決定");
        // Save data is deleted before the fade starts.
        SaveDataDelete();
        StartCoroutine(Singleton<FadeManager>.Instance.Darkly("Play", 0.25f, null));
    }

    /* ---------------------------------
     * Continue Function
     * Input : None
     * Return : none
     * --------------------------------*/
    public void OnContinue()
    {
        AudioController.Play("決定");
        // Coins and fighter data are kept; only enemy data is cleared.
        GameDataExtension.DeleteEnemySaveData();
        StartCoroutine(Singleton<FadeManager>.Instance.Darkly("Play", 0.25f, null));
    }

    /* ---------------------------------
     * SaveData Delete Function
     * Input : None
     * Return : none
     * --------------------------------*/
    void SaveDataDelete()
    {
        PlayerPrefs.DeleteKey("総コイン");
        PlayerPrefs.DeleteKey("累計コイン");
        PlayerPrefs.DeleteKey("タップカウント");
        PlayerPrefs.DeleteKey("起動日");
        GameDataExtension.DeleteFighterSaveData();
        GameDataExtension.DeleteEnemySaveData();
    }
}
