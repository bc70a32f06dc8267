/*
 * Pops up text one character per pooled NumberTextScript, laid out left to right. It waits until
 * every character reports IsFinish, then raises the first one 256 units over about half a second
 * while fading all of them, and returns them to the pool. count caps popups in flight at 10, and
 * calls beyond that are dropped.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// 数値表示
// 右に動いてから上に消える処理

public class PopupDamageGen : BaseObject
{
	[SerializeField]
	private GameObject		textobj = null;

	private int			count = 0;

	private bool			loop = true;

	// Use this for initialization
	public void Init()
	{
		count = 0;
	}
	
	public void Popup(Vector2 screenpos, string text)
	{
		// オーバーヒート
		if(count < 10)
		{
			// Each accepted popup takes one slot, which is released when Execute finishes.
			count++;
			StartCoroutine(Execute(screenpos, text));
		}
	}

	IEnumerator Execute(Vector2 screenpos, string text)
	{
		List<NumberTextScript> texts = new List<NumberTextScript>();

		// AddDamageをバラして出力
		string loopstring = text;
		Transform target = null;

		for(int a = 0; a < loopstring.Length; a++)
		{
			// 表示オブジェクト取得
			NumberTextScript tex = ObjectPool.GetGameObject(textobj).GetComponent<NumberTextScript>();

			// 親移動
			Vector3 p = Vector3.zero;

			// 位置セット
			if(a == 0)
			{
				// The first character goes under this object at screenpos. The later ones are
				// parented to the first, offset by Width times their index, so with width 20 the
				// third sits at x 40 and moving the first moves them all.
				target = tex.CacheTransform;
				tex.SetTransForm(CacheTransform, screenpos);
			}
			else
			{
				tex.SetTransForm(target, p + (Vector3.right * tex.Width * a));
			}
			
			// テキストセット
			tex.Text = loopstring[a].ToString();

			// リスト格納
			texts.Add(tex);

			yield return new WaitForSeconds(0.03f);
		}

		while(!texts.TrueForAll((NumberTextScript t)=>{return t.IsFinish;}))
		{
			yield return null;
		}

		yield return new WaitForSeconds(0.2f);

		// 秒読み開始
		float starttime = Time.timeSinceLevelLoad;

		// 秒読み終了の基準
		float interval = 0.5f;

		// 経過時間取得
		float diff = Time.timeSinceLevelLoad - starttime;

		// 上に移動
		Vector3 p2 = texts[0].LocalPosition + (Vector3.up * 256);
		float dist = Vector3.Distance(p2, texts[0].LocalPosition);

		while(diff <= interval)
		{
			// Moves up dist (256) units per second, so about 128 units over the 0.5 s window.
			texts[0].LocalPosition += Vector3.up * Time.deltaTime * dist;
			float d = Vector3.Distance(p2, texts[0].LocalPosition);

			// 時間監視
			diff = Time.timeSinceLevelLoad - starttime;

			// ターゲットまでの距離が残っていたら
			if((d / dist) >= 0.35f)
			{
				// アルファを0.0にしていく
				for(int a = 0; a < texts.Count; a++)
				{
					// Fading runs only while at least 35% of the distance remains.
					float alpha = Mathf.Lerp(1.0f, 0.0f, diff / interval);
					texts[a].Alpha = alpha;
				}
				
			}
			yield return null;
		}

		// 削除処理
		for(int a = 0; a < texts.Count; a++)
		{
			ObjectPool.ReleaseGameObject(texts[a].CacheGameObject);

			if(a >= 1)
			{
				// Characters after the first were children of the first one, so they are
				// reparented back to this object after release.
				texts[a].Parent = CacheTransform;
			}
		}

		texts.Clear();

		// The check keeps count from going below zero if Init reset it while this popup was
		// running.
		if(count > 0)
		{
			count--;
		}
	}
}
