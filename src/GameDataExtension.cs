/*
 * Loads the GameSetting asset, overwrites its fighter and enemy values with parameters from a
 * remote XML document, and clears saved progress from PlayerPrefs. Load fetches the XML into param
 * once. SetGameData then walks the fighter and enemy data, builds a path for each value and reads
 * it through the parse helpers. Any failure while fetching or reading, including a missing node,
 * is caught and logged in Load, and values already set stay in place. The delete methods call Load
 * first when needed, because they take key names from the loaded data.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System;
using System.Xml;
using System.Text;
using System.Globalization;

public class GameDataExtension
{
	public static GameSetting Data { get; private set; }
	public static bool IsLoad { get; private set; }

	private static XmlDocument param = new XmlDocument ();
	public static string path = "https://params-host.example/fighter/params.php";

	/// <summary>
	/// ゲームデータをロード
	/// </summary>
	public static	void	Load()
	{
		// IsLoad is set before the download below, so after one attempt, whether it succeeded or
		// not, later calls return here without fetching again.
		if (IsLoad)			return;

		Data = Resources.Load<GameSetting>("Settings/GameSetting");
		Debug.Log(Data != null ? "GameSetting------->読み込み成功" : "GameSetting------->読み込み失敗");
		Debug.Log ("param-------->" + param);

		try {
			IsLoad = true;
			// With no resolver, external references in the document, such as DTDs and external
			// entities, are not fetched.
			param.XmlResolver = null;
			param.Load(path);

			SetGameData();

			StringBuilder strb = new StringBuilder();
			strb.Append(Path.GetFileName(path));
			strb.Append("------->読み込み成功");
			Debug.Log(strb.ToString());
		}
		catch (System.Exception e) {
			StringBuilder strb = new StringBuilder ();
			strb.AppendLine (e.Message);
			strb.Append(Path.GetFileName(path));
			strb.Append("------->読み込み失敗");
			Debug.LogError(strb.ToString());
		}
	}

	/// <summary>
	/// ゲームデータの設定
	/// </summary>
	private static	void	SetGameData()
	{
		SetTapData ();
		SetFighterData ();
		SetEnemyData ();
	}

	/// <summary>
	/// タップデータの設定
	/// </summary>
	private static	void	SetTapData()
	{
	}

	/// <summary>
	/// 戦闘員のデータ設定
	/// </summary>
	private static	void	SetFighterData()
	{
		// Entry 0 is the player's data. It gets its user name first, then its values are read
		// along with the others.
		Data.FighterData.Data[] datas = Data.FiterDatas.Datas;

		datas [0].SetUserName ();

		for (int i = 0; i < datas.Length; i++) {
			string interval_tag = PublicMethod.StringBuild ("params/fighter/fighter", i , "/interval");
			string power_tag = PublicMethod.StringBuild ("params/fighter/fighter", i , "/power");
			string requiredcoin_tag = PublicMethod.StringBuild ("params/fighter/fighter", i , "/requiredcoin");
			string description_tag = PublicMethod.StringBuild ("params/fighter/fighter", i , "/description");
			string status_tag = PublicMethod.StringBuild ("params/fighter/fighter", i , "/status");
			
			float	interval = SingleParse(interval_tag);
			string[]	power_array = StringParses(power_tag);
			string[]	requiredcoin_array = StringParses(requiredcoin_tag);
			// Replace strips all whitespace from values, so "?" marks a line break; "Fast?Strong"
			// becomes two lines.
			string description = StringParse(description_tag).Replace("?", "\n");
			string status = StringParse(status_tag).Replace("?", "\n");

			datas[i].SetParams(interval, power_array, requiredcoin_array, description, status);
		}
	}

	/// <summary>
	/// 敵データの設定
	/// </summary>
	private static	void	SetEnemyData()
	{
		Data.EnemyData enemy_data = Data.EnemyDatas;

		int chapter_count = 0;
		// The counters advance only on non-null entries, so XML chapter and section numbers are
		// 1-based positions among non-null entries. With chapters [A, null, B], B reads chapter2.
		foreach(Data.EnemyData.StageChapter chapter in enemy_data.Chapter)
		{
			if (chapter != null)
			{
				int section_count = 0;
				foreach(Data.EnemyData.StageSection section in chapter.Section)
				{
					if (section != null)
					{
						SetCommonParams(chapter_count, section_count, section);
						SetBossParams(chapter_count, section_count, section);
						section_count ++;						
					}
				}
				chapter_count ++;
			}
		}
	}

	/// <summary>
	/// 敵パネルのデータ設定
	/// </summary>
	private static	void	SetCommonParams(int chapter_count, int section_count, Data.EnemyData.StageSection section)
	{
		string commons_name_tag = PublicMethod.StringBuild("params/enemy/chapter", chapter_count + 1, "/section", section_count + 1, "/common/name");
		string[] commons_name_array = StringParses(commons_name_tag);
		
		string commons_life_tag = PublicMethod.StringBuild("params/enemy/chapter", chapter_count + 1, "/section", section_count + 1, "/common/life");
		string[] commons_life_array = StringParses(commons_life_tag);
		
		string commons_getcoin_tag = PublicMethod.StringBuild("params/enemy/chapter", chapter_count + 1, "/section", section_count + 1, "/common/getcoin");
		string[] commons_getcoin_array = StringParses(commons_getcoin_tag);
		
		// The loop stops at the shortest of the four arrays. Five commons with four names fill
		// only the first four, and extra XML values are ignored.
		for(int i = 0; i < section.Commons.Length && i < commons_name_array.Length && i < commons_life_array.Length && i < commons_getcoin_array.Length; i++) {
			section.Commons[i].SetParams (commons_name_array [i], commons_life_array [i], commons_getcoin_array [i]);
		}
	}

	/// <summary>
	/// ボスのデータ設定
	/// </summary>
	private static	void	SetBossParams(int chapter_count, int section_count, Data.EnemyData.StageSection section)
	{
		string boss_name_tag = PublicMethod.StringBuild("params/enemy/chapter", chapter_count + 1, "/section", section_count + 1, "/boss/name");
		string boss_name= StringParse(boss_name_tag);
		
		string boss_life_tag = PublicMethod.StringBuild("params/enemy/chapter", chapter_count + 1, "/section", section_count + 1, "/boss/life");
		string boss_life = StringParse(boss_life_tag);
		
		string boss_getcoin_tag = PublicMethod.StringBuild("params/enemy/chapter", chapter_count + 1, "/section", section_count + 1, "/boss/getcoin");
		string boss_getcoin = StringParse(boss_getcoin_tag);

		section.Bosss.SetParams(boss_name, boss_life, boss_getcoin);

		// 説明
		string boss_description_tag = PublicMethod.StringBuild("params/enemy/chapter", chapter_count + 1, "/section", section_count + 1, "/boss/description");
		string boss_description = StringParse(boss_description_tag).Replace("?", "\n");
		section.Bosss.SetDescription (boss_description);

		// 到達テキスト
		string boss_arrivaltext_tag = PublicMethod.StringBuild("params/enemy/chapter", chapter_count + 1, "/section", section_count + 1, "/boss/arrivaltext");
		string[] boss_arrivaltext_array = StringParses (boss_arrivaltext_tag);
		// One list serves all three text groups and is cleared after each setter call, so every
		// group starts empty.
		List<TextContents> list = new List<TextContents> ();
		for(int i = 0; i < boss_arrivaltext_array.Length; i++) {
			// Entries have the form key=text, and entries without '=' are skipped. For "a=b=c",
			// key "a" gets "b" and "c" is dropped.
			string[] parts = boss_arrivaltext_array[i].Split('=');
			if (parts.Length < 2)
				continue;
			string key = parts[0];
			string text = parts[1];
			text = text.Replace("?", "\n");
			list.Add (new TextContents (key, text));
		}
		section.Bosss.SetArrivalText (list);
		list.Clear ();

		// 撃破テキスト
		string boss_destoryedtext_tag = PublicMethod.StringBuild("params/enemy/chapter", chapter_count + 1, "/section", section_count + 1, "/boss/destoryedtext");
		string[] boss_destoryedtext_array = StringParses (boss_destoryedtext_tag);
		for(int i = 0; i < boss_destoryedtext_array.Length; i++) {
			string[] parts = boss_destoryedtext_array[i].Split('=');
			if (parts.Length < 2)
				continue;
			string key = parts[0];
			string text = parts[1];
			text = text.Replace("?", "\n");
			list.Add (new TextContents (key, text));
		}
		section.Bosss.SetDestoryedText (list);
		list.Clear ();

		// 吹き出しテキスト
		string boss_balloontext_tag = PublicMethod.StringBuild("params/enemy/chapter", chapter_count + 1, "/section", section_count + 1, "/boss/balloontext");
		string[] boss_balloontext_array = StringParses (boss_balloontext_tag);
		for(int i = 0; i < boss_balloontext_array.Length; i++) {
			string text = boss_balloontext_array[i];
			text = text.Replace("?", "\n");

			// Balloon lines carry no key, so their index ("0", "1", …) is used as the key.
			list.Add (new TextContents (i.ToString(), text));
		}
		section.Bosss.SetSerifText (list);
		list.Clear ();
		list = null;
	}

	/// <summary>
	/// 戦闘員のセーブデータを削除
	/// </summary>
	public static	void	DeleteFighterSaveData()
	{
		// Load is needed here because the key names come from the fighter names in Data.
		if (!IsLoad) {
			GameDataExtension.Load();
		}

		Data.FighterData.Data[] datas = Data.FiterDatas.Datas;
		for (int i = 0; i < datas.Length; i++) {
			string number_tag = PublicMethod.StringBuild(datas[i].Name, "_数");
			string level_tag = PublicMethod.StringBuild(datas[i].Name, "_レベル");
			string open_tag = PublicMethod.StringBuild(datas[i].Name, "_解放");

			if (PlayerPrefs.HasKey(number_tag))
				PlayerPrefs.DeleteKey(number_tag);

			if (PlayerPrefs.HasKey(level_tag))
				PlayerPrefs.DeleteKey(level_tag);

			if (PlayerPrefs.HasKey(open_tag))
				PlayerPrefs.DeleteKey(open_tag);
		}
	}

	/// <summary>
	/// 敵のセーブデータを削除
	/// </summary>
	public static	void	DeleteEnemySaveData()
	{
		// These fixed keys are deleted before Load, so they are removed whatever the load does.
		PlayerPrefs.DeleteKey("章番号");
		PlayerPrefs.DeleteKey("節番号");
		PlayerPrefs.DeleteKey("ザコ番号");
		PlayerPrefs.DeleteKey("ボス討伐失敗");
		PlayerPrefs.DeleteKey("クリア章番号");

		if (!IsLoad) {
			GameDataExtension.Load();
		}
		
		Data.EnemyData enemy_data = Data.EnemyDatas;
		foreach(Data.EnemyData.StageChapter chapter in enemy_data.Chapter)
		{
			if (chapter != null)
			{
				string start_tag = PublicMethod.StringBuild (chapter.Name, "_スタート");
				if (PlayerPrefs.HasKey (start_tag))
					PlayerPrefs.DeleteKey (start_tag);

				foreach(Data.EnemyData.StageSection section in chapter.Section)
				{
					if (section != null)
					{
						string contact_tag = PublicMethod.StringBuild (section.Name, "_突入");
						if (PlayerPrefs.HasKey (contact_tag))
							PlayerPrefs.DeleteKey (contact_tag);

						string cutin_tag = PublicMethod.StringBuild (section.Name, "_カットイン");
						if (PlayerPrefs.HasKey (cutin_tag))
							PlayerPrefs.DeleteKey (cutin_tag);

						string sectionstart_tag = PublicMethod.StringBuild (section.Name, "_スタート");
						if (PlayerPrefs.HasKey (sectionstart_tag))
							PlayerPrefs.DeleteKey (sectionstart_tag);
					}
				}
			}
		}
	}

	////////////////////////////////////////////////////////// PARSE

	private static	string	TagCreate(params string[] tags)
	{
		StringBuilder strb = new StringBuilder ();
		for (int i = 0; i < tags.Length; i++) {
			strb.Append (tags [i]);
		}
		return strb.ToString ();
	}

	private static	decimal	DecimalParse(string tag)
	{
		// SelectNodes(tag)[0] is null when no node matches, so reading InnerText throws. Text that
		// TryParse rejects yields 0.
		string text = Replace (param.SelectNodes (tag) [0].InnerText);
		decimal num;
		decimal.TryParse (text, NumberStyles.Number, CultureInfo.InvariantCulture, out num);
		return num;
	}

	private static	float	SingleParse(string tag)
	{
		string text = Replace (param.SelectNodes (tag) [0].InnerText);
		float num;
		// AllowThousands lets a single value such as "1,500" read as 1500.
		float.TryParse (text, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out num);
		return num;
	}

	private static	int	IntParse(string tag)
	{
		string text = Replace (param.SelectNodes (tag) [0].InnerText);
		int num;
		int.TryParse (text, out num);
		return num;
	}

	private static	string	StringParse(string tag)
	{
		string text = Replace (param.SelectNodes (tag) [0].InnerText);
		return text;
	}

	private static decimal[] DecimalParses(string tag)
	{
		// The text is split on ',' before parsing, so list items can't use thousands separators;
		// "1,000" becomes 1 and 0. Empty text gives one item, which parses to 0.
		string[] texts = Replace (param.SelectNodes (tag) [0].InnerText).Split (',');
		decimal[] nums = new decimal[texts.Length];
		for (int i = 0; i < texts.Length; i++) {
			decimal.TryParse(texts[i], NumberStyles.Number, CultureInfo.InvariantCulture, out nums[i]);
		}
		return nums;
	}

	private static float[] SingleParses(string tag)
	{
		string[] texts = Replace (param.SelectNodes (tag) [0].InnerText).Split (',');
		float[] nums = new float[texts.Length];
		for (int i = 0; i < texts.Length; i++) {
			float.TryParse(texts[i], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out nums[i]);
		}
		return nums;
	}

	private static int[] IntParses(string tag)
	{
		string[] texts = Replace (param.SelectNodes (tag) [0].InnerText).Split (',');
		int[] nums = new int[texts.Length];
		for (int i = 0; i < texts.Length; i++) {
			// Unlike the other parsers, this overload uses the current culture and plain integer
			// style.
			int.TryParse(texts[i], out nums[i]);
		}
		return nums;
	}

	private static string[] StringParses(string tag)
	{
		string[] texts = Replace (param.SelectNodes (tag) [0].InnerText).Split (',');
		return texts;
	}

	private static string Replace(string text)
	{
		// Removes newlines, spaces, full-width spaces and tabs everywhere, not only at the ends;
		// "1 000" becomes "1000".
		return text.Replace ("\n", string.Empty).Replace (" ", string.Empty).Replace ("　", string.Empty).Replace ("\t", string.Empty);
	}
}
