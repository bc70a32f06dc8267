/*
 * Shows a boss's lines one after another in a text window: it types each line at one character per
 * 0.06 s, holds it for 2 s, then hides the window. Show starts the coroutine by name so that Stop
 * can end it by the same name and then clear the window.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Data;
using static Data.EnemyData;
using UnityEngine;

public class BossSerif : MonoBehaviour {
    [SerializeField]
    Animation serifanima;
    [SerializeField]
    BaseTextSend window;

    Data.EnemyData.Data boss;
    Action serifend;
    Data.EnemyData.Data data;

    void Start() {

    }

    public void Show(Data.EnemyData.Data _data, Action _serifend = null) {
        data = _data;
        serifend = _serifend;

        StartCoroutine("ISerifSend");
    }

    public void Stop() {
        StopCoroutine("ISerifSend");
        window.IsActive = false;
        window.TextLabel = string.Empty;
    }

    void WindowShowCompleted() {
    }

    IEnumerator ISerifSend() {
        window.IsActive = true;

        // Each entry starts from an empty label; with no entries the window is just shown and left
        // up.
        for (int i = 0; i < data.SerifText.Count; i++) {
            string text = data.SerifText[i].Contents;

            window.IsActive = true;
            window.TextLabel = string.Empty;

            for (int j = 0; j < text.Length; j++) {
                window.TextLabel += text[j];

                yield return new WaitForSeconds(0.06f);
            }

            yield return new WaitForSeconds(2f);

            window.IsActive = false;

            // コメントを２つ以上持ってたら次の文字列に差し換え
        }

        yield return null;
    }
}
