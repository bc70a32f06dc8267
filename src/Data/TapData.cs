/*
 * Holds the tap-attack settings: the tap count that triggers the special move, a level-0 entry and
 * per-level entries. Power and Cost parse their strings with the current culture and give 0 when
 * parsing fails.
 */
using UnityEngine;

namespace Data
{
	[System.Serializable]
	public class TapData
	{
		[SerializeField] private int 必殺技発動タップ数;
		[SerializeField] private Data Lv0データ;
		[SerializeField] private Data[] データ;

		public int SpecialTapCount
		{
			get
			{
				return 必殺技発動タップ数;
			}

			set
			{
				// Works as a write-once setter: an assignment takes effect only while the stored
				// count is 0, so a nonzero value from the asset or from an earlier set is kept.
				if(必殺技発動タップ数 == 0)
				{
					必殺技発動タップ数 = value;
				}
			}
		}

		public Data Lv0Data
		{
			get
			{
				return Lv0データ;
			}
		}

		public Data[] Datas
		{
			get
			{
				return データ;
			}
		}

		[System.Serializable]
		public class Data
		{
			/// <summary>
			/// 技名
			/// </summary>
			[SerializeField] private string 名称;

			/// <summary>
			/// テクスチャ
			/// </summary>
			[SerializeField] private Sprite テクスチャ;

			/// <summary>
			/// 攻撃力
			/// </summary>
			public string 攻撃力;

			/// <summary>
			/// 必須コイン
			/// </summary>
			public string 消費コイン;

			/// <summary>
			/// 説明文
			/// </summary>
			[SerializeField, TextArea] private string 説明文;

			/// <summary>
			/// 技名
			/// </summary>
			public string Name
			{
				get
				{
					return 名称;
				}
			}

			/// <summary>
			/// テクスチャ
			/// </summary>
			public Sprite Texture
			{
				get
				{
					return テクスチャ;
				}
			}

			/// <summary>
			/// 攻撃力
			/// </summary>
			public decimal Power
			{
				get
				{
					decimal _power = 0;
					// TryParse sets the out value to 0 on failure, so blank text gives 0 power and
					// 0 cost.
					decimal.TryParse(攻撃力, out _power);
					return _power;
				}
			}

			/// <summary>
			/// 必要コイン
			/// </summary>
			public decimal Cost
			{
				get
				{
					decimal _cost = 0;
					decimal.TryParse(消費コイン, out _cost);
					return _cost;
				}
			}

			/// <summary>
			/// 説明文
			/// </summary>
			public string Description
			{
				get
				{
					return 説明文;
				}
			}
		}
	}
}
