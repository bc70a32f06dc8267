/*
 * Overlays stage and chapter transitions with a full-screen background and three labels whose
 * alpha is driven from Time.timeSinceLevelLoad. Setting IsFadeSpriteBGActive shows the background
 * opaque with every label transparent. ILabelFade then fades the chapter, story number and section
 * labels in one after another, holds, and finishes with IFadeBG, which fades the background out
 * and deactivates it. IFadeStart is a separate fade of fadesprite and an optional texture.
 */
using UnityEngine;
using System;
using System.Collections;
using Main;

/// <summary>
/// ステージの切り替わりやチャプターの切り替わりの際の演出
/// </summary>
public class EnemyStageFade : MonoBehaviour
{
  public enum Type : int { Section, Chapter }

  [SerializeField] UISprite fadesprite;           //フェード用のスプライト
  [SerializeField] UISprite fadespritebg;         //フェード用のスプライト背景

  [SerializeField] UILabel storynumber_label;     //◯話ラベル
  [SerializeField] UILabel section_label;         //節ラベル
  [SerializeField] UILabel chapter_label;         //章ラベル

  [SerializeField] GameObject buttons;            //演出後に次へ行くボタン

  public bool IsFadeSpriteBGActive
  {
    get
    {
      return fadespritebg.cachedGameObject.activeSelf;
    }
    set
    {
      // Showing the background makes it opaque and resets all three labels to transparent, so
      // ILabelFade can fade them up from zero.
      MyException.SetColor(fadespritebg, (value == true) ? 1 : 0);
      MyException.SetActive(fadespritebg, value);
      MyException.SetColor(chapter_label, 0);
      MyException.SetColor(storynumber_label, 0);
      MyException.SetColor(section_label, 0);
    }
  }

  public string SectionLabel { set { section_label.text = value; } }
  public string ChapterLabel { set { chapter_label.text = value; } }

  public bool IsButtonActive
  {
    get
    {
      return buttons.activeSelf;
    }
    set
    {
      buttons.SetActive(value);
    }
  }

  void Start()
  {
    MyException.SetActive(fadesprite, false);
    MyException.SetColor(fadesprite, 0);
  }

  //フェードインとフェードアウトを行う
  public IEnumerator IFadeStart(bool _active, float interval, UITexture sprite)
  {
    float starttime = Time.timeSinceLevelLoad;
    float diff = Time.timeSinceLevelLoad - starttime;

    // true fades from 0 to 1 and false from 1 to 0.
    float min = (_active == true) ? 0 : 1;
    float max = (_active == true) ? 1 : 0;

    MyException.SetColor(fadesprite, min);
    MyException.SetActive(fadesprite, true);
    if (sprite != null)
    {
      MyException.SetColor(sprite, min);
      sprite.enabled = true;
    }
    // Lerp clamps t, so the frame where diff passes interval sets exactly max; the loop exits on
    // the following check.
    while (diff <= interval)
    {
      diff = Time.timeSinceLevelLoad - starttime;
      var alpha = Mathf.Lerp(min, max, diff / interval);
      MyException.SetColor(fadesprite, alpha);
      if(sprite != null)
      {
        MyException.SetColor(sprite, alpha);
      }
      yield return null;
    }
    // Only the optional texture is snapped to max and enabled or disabled; fadesprite stays active
    // at its final alpha.
    if(sprite != null)
    {
      MyException.SetColor(sprite, max);
      sprite.enabled = _active;
    }
    yield return null;
  }

  //フェードを終えたときフェードのスプライトを非表示にする
  IEnumerator IFadeBG(float interval)
  {
    float starttime = Time.timeSinceLevelLoad;
    float diff = Time.timeSinceLevelLoad - starttime;

    while (diff <= interval)
    {
      diff = Time.timeSinceLevelLoad - starttime;
      var alpha = Mathf.Lerp(1, 0, diff / interval);
      MyException.SetColor(fadespritebg, alpha);
      yield return null;
    }
    // Forces full transparency before deactivating, since the last Lerp frame may stop short of 0.
    MyException.SetColor(fadespritebg, 0);
    MyException.SetActive(fadespritebg, false);
    yield return null;
  }

  public IEnumerator ILabelFade(string chapter_text, int storynumber, string section_text, float interval = 1f)
  {
    float starttime = Time.timeSinceLevelLoad;
    float diff = Time.timeSinceLevelLoad - starttime;

    chapter_label.text = chapter_text;
    section_label.text = section_text;
    // Callers pass SectionNumber + 1, so section 1 shows 2話.
    storynumber_label.text = PublicMethod.StringBuild(storynumber, "話");

    while (diff <= interval)
    {
      diff = Time.timeSinceLevelLoad - starttime;
      // Every phase runs the full interval, but alpha saturates early: with interval 1, the
      // chapter label is opaque after 0.25 s, the story number after about 0.33 s and the section
      // after 0.5 s, for about 5 s in total including the hold and the background fade.
      var alpha = Mathf.Lerp(0, 1, diff / (interval / 4));
      MyException.SetColor(chapter_label, alpha);
      yield return null;
    }

    starttime = Time.timeSinceLevelLoad;
    diff = Time.timeSinceLevelLoad - starttime;
    while (diff <= interval)
    {
      diff = Time.timeSinceLevelLoad - starttime;
      var alpha = Mathf.Lerp(0, 1, diff / (interval / 3));
      MyException.SetColor(storynumber_label, alpha);
      yield return null;
    }

    starttime = Time.timeSinceLevelLoad;
    diff = Time.timeSinceLevelLoad - starttime;
    while (diff <= interval)
    {
      diff = Time.timeSinceLevelLoad - starttime;
      var alpha = Mathf.Lerp(0, 1, diff / (interval / 2));
      MyException.SetColor(section_label, alpha);
      yield return null;
    }
    yield return new WaitForSeconds(1f);

    yield return StartCoroutine(IFadeBG(interval));
  }
}
