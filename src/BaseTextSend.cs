/*
 * Types a string into a label one character at a time inside a show, hold and hide coroutine, and
 * lets a button cut the typing short. SetText caches the text and runs the sequence. SetTextButton
 * raises IsSendStop, which the typing loop checks before each character, and writes the whole
 * cached text at once. In the text a '$' pauses one second and a '#' prints nothing, and a '#' as
 * the last character also shortens the closing hold.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class BaseTextSend {
    [SerializeField]
    protected GameObject textwindow;
    [SerializeField]
    protected UILabel text_label;

    /// <summary>
    /// Last text given to SetText; SetTextButton does nothing until one non-empty call has stored
    /// it.
    /// </summary>
    string cache_text = string.Empty;

    public bool IsActive {
        get { return textwindow.activeSelf; }
        set {
            textwindow.SetActive(value);
        }
    }

    public UIFont TextFont {
        set { text_label.bitmapFont = value; }
    }

    public string TextLabel {
        get { return text_label.text; }
        set { text_label.text = value; }
    }

    /// <summary>
    /// Set by SetTextButton; cleared by SetText when it starts and when the typing loop sees it.
    /// </summary>
    public bool IsSendStop{ get; private set; }

    /// <summary>
    /// Example with send true and text "Hi$#": wait show_interval, add "H" and "i" with
    /// send_interval after each, wait 1s on '$', skip '#', then hold only 0.1s because the last
    /// character is '#'. With send false the raw text, markers included, appears at once.
    /// </summary>
    public virtual IEnumerator SetText(string textdata, bool send, System.Action action, 
                                       float show_interval, float delete_interval, float send_interval = 0.05f, bool active = false){
        // A null or empty text ends at once, without touching the window and without calling
        // action.
        if(string.IsNullOrEmpty(textdata))
            yield break;

        cache_text = textdata;
        IsSendStop = false;
        text_label.text = string.Empty;

        if(!textwindow.activeSelf)
            textwindow.SetActive(true);

        yield return new WaitForSeconds(show_interval);

        string last = textdata[textdata.Length-1].ToString();

        if(send){
            for(int i = 0; i < textdata.Length; i++){
                // A stop request ends the coroutine here, so the closing hold, the hide and action
                // are all skipped.
                if(IsSendStop){
                    IsSendStop = false;
                    yield break;
                }

                bool wait = textdata[i].ToString() == "$";

                if(wait){
                    textdata.Replace("$", string.Empty);
                    yield return new WaitForSeconds(1f);
                }else{
                    // '#' is skipped with no delay; a newline is appended silently, and every
                    // other character plays the typing sound.
                    if(textdata[i].ToString() == "#") continue;
                    if(textdata[i] != '\n'){
                        AudioController.Play("文字送り");
                    }

                    text_label.text += textdata[i].ToString();
                    yield return new WaitForSeconds(send_interval);
                }
            }
        }else{
            text_label.text = textdata;
        }

        if(last != "#"){
            yield return new WaitForSeconds(delete_interval);
        }else{
            yield return new WaitForSeconds(0.1f);
        }

        // With active true the final text and the window stay up; otherwise the label is cleared
        // and the window hidden before action runs.
        text_label.text = !active ? string.Empty : text_label.text;

        if(textwindow.activeSelf)
            textwindow.SetActive(active);
        

        if(action != null)
            action.Invoke();

        yield return null;
    }

    public void SetTextButton(System.Action action){
        if(string.IsNullOrEmpty(cache_text))
            return;

        // The running SetText loop sees this flag on its next character and exits.
        IsSendStop = true;
        // Both markers are stripped so the label matches what full typing would have shown.
        text_label.text = cache_text.Replace("$", string.Empty).Replace("#", string.Empty);
        if(action != null)
            action.Invoke();

    }
}
