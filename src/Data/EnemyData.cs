using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

namespace Data
{
	[System.Serializable]
	public class EnemyData
	{
		public enum EnemyType
		{
			Common = 0,
			Boss = 1
		}

		/// <summary>
		/// 各ステージ章
		/// </summary>
		[SerializeField] private StageChapter[] 章;

		/// <summary>
		/// ステージ章の名前
		/// </summary>
		private string[] chapter_names = new string[4]
		{ "中学生編", "高校生編", "大学生編", "天獄編" };

		/// <summary>
		/// Chapter order matches chapter_names. Entries beyond the fourth get no name from Init.
		/// </summary>
		public StageChapter[] Chapter
		{
			get
			{
				return 章;
			}
		}

		public void Init()
		{
			// Null entries are skipped, so gaps in the inspector array do not stop the rest from
			// initialising.
			if(章.Length == 0)
			{
				return;
			}

			for(int i = 0; i < 章.Length && i < chapter_names.Length; i++)
			{
				if(章[i] != null)
				{
					章[i].Init(chapter_names[i]);
				}
			}
		}

		[System.Serializable]
		public class StageChapter
		{
			/// <summary>
			/// 名前
			/// 未使用
			/// </summary>
			[SerializeField] private string 名前;

			/// <summary>
			/// 各ステージ節
			/// </summary>
			[SerializeField] private StageSection[] 節;

			public string Name
			{
				get
				{
					return 名前;
				}
			}

			public StageSection[] Section
			{
				get
				{
					return 節;
				}
			}

			/// <summary>
			/// An empty section list leaves the serialized name in place. Otherwise the passed-in
			/// name replaces it.
			/// </summary>
			public void Init(string _name)
			{
				if(節.Length == 0)
				{
					return;
				}

				名前 = _name;
				foreach(var sec in 節)
				{
					if(sec != null)
					{
						sec.Init();
					}
				}
			}
		}

		[System.Serializable]
		public class StageSection
		{
			/// <summary>
			/// 名前
			/// 未使用
			/// </summary>
			[SerializeField] private string 名前;

			/// <summary>
			/// 雑魚一覧
			/// </summary>
			[SerializeField] private Data[] ザコ;

			/// <summary>
			/// ボス
			/// </summary>
			[SerializeField] private Data ボス;
			
			public string Name
			{
				get
				{
					return 名前;
				}
			}

			public Data[] Commons
			{
				get
				{
					return ザコ;
				}
			}

			public Data Bosss
			{
				get
				{
					return ボス;
				}
			}

			/// <summary>
			/// The common enemy type is forced in code, so a type set in the inspector is
			/// overwritten.
			/// </summary>
			public void Init()
			{
				if(ザコ.Length > 0)
				{
					foreach(var common in ザコ)
					{
						if(common != null)
						{
							common.Init();
							common.Type = EnemyType.Common;
						}
					}
				}

				if(ボス != null)
				{
					ボス.Init();
					ボス.Type = EnemyType.Boss;

					// The section takes the boss's name, so a section without a boss keeps its
					// serialized name.
					名前 = ボス.Name;
				}
			}
		}

		[System.Serializable]
		public class Data
		{
			/// <summary>
			/// 名称
			/// </summary>
			[SerializeField]
			protected string 名称;

			/// <summary>
			/// タイプ
			/// </summary>
			[SerializeField] private EnemyType type;

			/// <summary>
			/// プレハブ
			/// </summary>
			[SerializeField] private GameObject プレハブ;

			/// <summary>
			/// カットイン類
			/// </summary>
			[SerializeField] private Sprite[] カットイン;

			/// <summary>
			/// ボス体力
			/// </summary>
			[SerializeField] private string 体力;

			/// <summary>
			/// 取得コイン
			/// </summary>
			[SerializeField] private string 取得コイン;

			/// <summary>
			/// ずかん用の説明文
			/// </summary>
			[SerializeField][TextArea(1, 5)]
			protected string 図鑑説明;

			/// <summary>
			/// ずかん用のテクスチャ
			/// なみは無しでボスは存在
			/// プレハブから参照
			/// </summary>
			private Sprite テクスチャ = null;

			/// <summary>
			/// 出現時に出すテキスト
			/// </summary>
			[SerializeField]
			protected List<TextContents> 出現時テキスト = new List<TextContents>();

			/// <summary>
			/// 撃破時に出すテキスト
			/// </summary>
			[SerializeField]
			protected List<TextContents> 撃破時テキスト = new List<TextContents>();

			/// <summary>
			/// 吹き出し用テキスト
			/// </summary>
			[SerializeField]
			protected List<TextContents> 吹き出し = new List<TextContents>();

			//この下にゲッター


			/// <summary>
			/// 名前
			/// </summary>
			public string Name
			{
				get
				{
					return 名称;
				}
			}

			/// <summary>
			/// タイプ
			/// </summary>
			public EnemyType Type
			{
				set
				{
					type = value;
				}

				get
				{
					return type;
				}
			}

			/// <summary>
			/// テクスチャ
			/// </summary>
			public Sprite Texture
			{
				// Loaded from the prefab's SpriteRenderer on first use and cached. Init clears the
				// cache.
				get
				{
					if(テクスチャ == null)
					{
						テクスチャ = プレハブ.GetComponent<SpriteRenderer>().sprite;
					}

					return テクスチャ;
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
			/// カットイン類
			/// ボスではない場合はnull
			/// </summary>
			public Sprite[] Cutin
			{
				// Only bosses expose cut-ins. Callers must handle null for common enemies.
				get
				{
					if(type == EnemyType.Boss)
					{
						return カットイン;
					}
					
					return null;
				}
			}

			/// <summary>
			/// 体力
			/// </summary>
			public decimal Life
			{
				// Life and coin are stored as text so they can exceed numeric inspector limits,
				// and are parsed on every read.
				get
				{
					decimal _result = 1;
					if(!decimal.TryParse(体力, NumberStyles.Number, CultureInfo.InvariantCulture, out _result)) _result = 1;
					return _result;
				}
			}

			/// <summary>
			/// 取得コイン
			/// </summary>
			public decimal GetCoin
			{
				get
				{
					decimal _result = 0;
					decimal.TryParse(取得コイン, NumberStyles.Number, CultureInfo.InvariantCulture, out _result);
					return _result;
				}
			}

			/// <summary>
			/// ずかん用の説明文
			/// </summary>
			public string Description
			{
				get
				{
					return 図鑑説明;
				}
			}

			/// <summary>
			/// 出現時に出すテキスト
			/// </summary>
			public List<TextContents> ArrivalText
			{
				get
				{
					return 出現時テキスト;
				}
			}

			/// <summary>
			/// 撃破時に出すテキスト
			/// </summary>
			public List<TextContents> DestoryedText
			{
				get
				{
					return 撃破時テキスト;
				}
			}

			/// <summary>
			/// 吹き出し用テキスト
			/// </summary>
			public List<TextContents> SerifText
			{
				get
				{
					return 吹き出し;
				}
			}

			public void Init()
			{
				テクスチャ = null;
			}
			
			/// <summary>
			/// 名前などをセットする
			/// クエストボイス機能で使用
			/// </summary>
			/// <param name="name"></param>
			/// <param name="life"></param>
			/// <param name="getcoin"></param>
			public void SetParams(string name, string life, string getcoin)
			{
				名称 = name;
				体力 = life;
				取得コイン = getcoin;
			}

			/// <summary>
			/// 説明文をセットする
			/// クエストボイス機能で使用
			/// </summary>
			/// <param name="description"></param>
			public void SetDescription(string description)
			{
				図鑑説明 = description;
			}

			/// <summary>
			/// 出現時テキストをセットする
			/// クエストボイス機能で使用
			/// </summary>
			/// <param name="_arrivaltext"></param>
			public void SetArrivalText(List<TextContents> _arrivaltext)
			{
				出現時テキスト.Clear();
				for(int i = 0; i < _arrivaltext.Count; i++)
				{
					出現時テキスト.Add(_arrivaltext[i]);
				}
			}

			/// <summary>
			/// 撃破時テキストをセットする
			/// クエストボイス機能で使用
			/// </summary>
			/// <param name="_destoryedtext"></param>
			public void SetDestoryedText(List<TextContents> _destoryedtext)
			{
				撃破時テキスト.Clear();
				for(int i = 0; i < _destoryedtext.Count; i++)
				{
					撃破時テキスト.Add(_destoryedtext[i]);
				}
			}

			/// <summary>
			/// 吹き出しセリフをセットする
			/// クエストボイス機能で使用
			/// </summary>
			/// <param name="_seriftext"></param>
			public void SetSerifText(List<TextContents> _seriftext)
			{
				吹き出し.Clear();
				for(int i = 0; i < _seriftext.Count; i++)
				{
					吹き出し.Add(_seriftext[i]);
				}
			}
		}
	}
}
