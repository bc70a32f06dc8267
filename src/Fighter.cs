/*
 * Runs the basic fighter. Each frame Run checks whether interval seconds have passed since
 * starttime. When they have, it raises activestate and runs a coroutine that moves toward a point
 * above the enemy, returns to initpos, then resets starttime and re-enables the collider.
 * ActiveEnd resets only starttime, so the interval drawn by IntervalReset keeps being reused.
 */
using UnityEngine;
using System;
using System.Collections;
using Main;

//初期戦士のスクリプト
public class Fighter : BaseFighter
{
  public override void Awake()
  {
    base.Awake();
  }

  //初期化処理
  public override void Init(FighterManager _manager, Data.FighterData.Data _data, Transform parent, Vector3 worldpos, Transform _enemy)
  {
    base.Init(_manager, _data, parent, worldpos, _enemy);

    starttime = Time.timeSinceLevelLoad;
  }

  //アクティブステートにさせるかどうかチェックする
  //もしさせる場合はActiveStartメソッドを呼んで自動的に座標を移動する
  public override void Run()
  {
    if(isinit != true) { return; }

    var diff = Time.timeSinceLevelLoad - starttime;
    // activestate keeps a second move coroutine from starting while one is running.
    if (diff >= interval && activestate != true)
    {
      activestate = true;

      ActiveStart();
    }
  }

  void ActiveStart()
  {
    StartCoroutine(IActiveStart());
  }

  //攻撃アクティブステートに移行する、所定のモーションが終わったら通常ステートに戻る
  IEnumerator IActiveStart()
  {
    var move_interavl = 1f;
    var starttime = Time.timeSinceLevelLoad;
    var diff = Time.timeSinceLevelLoad - starttime;
    var target = enemy.position + Vector3.up * UnityEngine.Random.Range(0f, 2f);
    while (diff <= move_interavl)
    {
      diff = Time.timeSinceLevelLoad - starttime;
      // Lerping from the current position each frame eases the fighter in; the return phase
      // divides by 2, so it reaches initpos after 0.5 s and stays there for the remaining half
      // second.
      var movepos = Vector3.Lerp(Position, target, diff / move_interavl);
      Position = movepos;
      yield return null;
    }
    starttime = Time.timeSinceLevelLoad;
    diff = Time.timeSinceLevelLoad - starttime;
    while (diff <= move_interavl)
    {
      diff = Time.timeSinceLevelLoad - starttime;
      var movepos = Vector3.Lerp(Position, initpos, diff / (move_interavl / 2));
      Position = movepos;
      yield return null;
    }
    yield return null;

    ActiveEnd();
  }

  void ActiveEnd()
  {
    starttime = Time.timeSinceLevelLoad;
    activestate = false;
    collider2D.enabled = true;
  }
}
