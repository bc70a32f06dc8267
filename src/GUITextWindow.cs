/*
 * Wraps a label whose setter starts the window animation when non-empty text arrives and the
 * animation isn't already playing; clearing the text leaves the animation running.
 */
using UnityEngine;

[System.Serializable]
public class GUITextWindow {
    // アニメーション
    [SerializeField]
    Animation anima;
    // 文字送りラベル
    [SerializeField]
    UILabel send_label;

    public string SendLabel {
        get { return send_label.text; }
        set{
            send_label.text = value;
            if(!string.IsNullOrEmpty(send_label.text) && !anima.isPlaying){
                anima.Play();
            }
        }
    }

}
