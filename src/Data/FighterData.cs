/*
 * Holds serializable fighter definitions: a prefab, an id, an action interval and per-level
 * strings for attack power and required coins. FighterData.Init passes each fighter's index to
 * Data.Init, which writes the level labels. Power and RequiredCoin parse the level strings with
 * the invariant culture and fall back to 1 on failure, so a blank or malformed entry reads as 1
 * rather than 0. SetParams overwrites the interval, the level strings and the texts in place.
 */
using UnityEngine;
using System.Globalization;

namespace Data
{
	[System.Serializable]
	public class FighterData
	{
		/// <summary>
		/// ファイター
		/// </summary>
		[SerializeField] private Data[] ファイターデータ;

		public Data[] Datas
		{
			get
			{
				return ファイターデータ;
			}
		}

		public void Init()
		{
			// An empty array returns at once. Otherwise every element gets Init with its array
			// position.
			if(ファイターデータ.Length == 0)
			{
				return;
			}

			for(int i = 0; i < ファイターデータ.Length; i++)
			{
				ファイターデータ[i].Init(i);
			}
		}

		[System.Serializable]
		public class Data
		{
			/// <summary>
			/// 名前
			/// 使われない予定
			/// </summary>
			[SerializeField]
			private string 名前;

			/// <summary>
			/// プレハブ
			/// </summary>
			[SerializeField]
			private GameObject プレハブ;

			/// <summary>
			/// 識別番号
			/// ファイターマネージャで使用
			/// </summary>
			[SerializeField]
			private int 識別番号;

			/// <summary>
			/// 攻撃間隔
			/// </summary>
			[SerializeField] private float 行動間隔;

			/// <summary>
			/// 強さ
			/// </summary>
			[SerializeField]
			private Level[] レベル;

			/// <summary>
			/// 説明文
			/// </summary>
			[SerializeField][TextArea(1, 5)]
			private string 説明文;

			/// <summary>
			/// ステータス
			/// </summary>
			[SerializeField][TextArea(1, 5)]
			private string ステータス;

			/// <summary>
			/// 名前
			/// </summary>
			public string Name
			{
				get
				{
					return 名前;
				}
			}

			/// <summary>
			/// プレハブ
			/// </summary>
			public GameObject Prefab
			{
				get
				{
					return プレハブ;
				}
			}

			/// <summary>
			/// 識別番号
			/// </summary>
			public int Number
			{
				get
				{
					return 識別番号;
				}
			}

			public Level[] LevelParams
			{
				get
				{
					return レベル;
				}
			}

			/// <summary>
			/// 攻撃力
			/// </summary>
			/// <param name="number"></param>
			/// <returns></returns>
			public decimal Power(int number)
			{
				// number indexes the level array directly, so it must lie in 0..Length-1. Under
				// NumberStyles.Number the text "1,500" parses as 1500, and "abc" gives 1.
				decimal _result = 1;
				if(!decimal.TryParse(レベル[number].攻撃力, NumberStyles.Number, CultureInfo.InvariantCulture, out _result)) _result = 1;
				return _result;
			}

			public float Interval
			{
				get
				{
					return 行動間隔;
				}
			}

			/// <summary>
			/// 必須コイン
			/// </summary>
			/// <param name="number"></param>
			/// <returns></returns>
			public decimal RequiredCoin(int number)
			{
				decimal _result = 1;
				if(!decimal.TryParse(レベル[number].必須コイン, NumberStyles.Number, CultureInfo.InvariantCulture, out _result)) _result = 1;
				return _result;
			}

			/// <summary>
			/// 説明文
			/// </summary>
			public string DescriptionText
			{
				get
				{
					return 説明文;
				}
			}

			public string StatusText
			{
				get
				{
					return ステータス;
				}
			}

			/// <summary>
			/// 識別番号に合わせて初期化される
			/// </summary>
			public void Init(int number)
			{
				if(レベル.Length == 0)
				{
					return;
				}

				for(int i = 0; i < レベル.Length; i++)
				{
					// Labels come from the array position, not from number: index 0 becomes "Lv.1"
					// and index 2 becomes "Lv.3".
					レベル[i].lv = PublicMethod.StringBuild("Lv.", i + 1);
				}
			}

			/// <summary>
			/// ファイターにセーブしたユーザー名をセット
			/// </summary>
			public void SetUserName()
			{
				// Uses the saved user name, or the default string if none is stored.
				名前 = PlayerPrefs.GetString("ユーザー名", "主人公");
			}

			public void SetParams(float _interval, string[] _power, string[] _requiredcoin, string _description, string statustext)
			{
				行動間隔 = _interval;
				// Copies only as many levels as the shorter of the two arrays holds. Levels past
				// that count keep their old strings.
				for(int i = 0; i < _power.Length && i < _requiredcoin.Length; i++)
				{
					レベル[i].攻撃力 = _power[i];
					レベル[i].必須コイン = _requiredcoin[i];
				}
				説明文 = _description;
				ステータス = statustext;
			}

			[System.Serializable]
			public class Level
			{
				public string lv;
				public string 攻撃力;
				public string 必須コイン;
			}
		}

	}
}
