/*
 * Creates and owns the allied fighters and totals their damage rate. Init collects spawn points
 * ordered by name, then runs SetFighter, which recreates each fighter type from its saved count;
 * AddFighter adds one fighter later. Every creation recomputes the total shown in dps_label. Run,
 * IntervalReset and SpeedUp pass the call on to every fighter in the list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class FighterManager : MonoBehaviour
{
	[SerializeField] private GameObject		fighter_prefab;
	[SerializeField] private Transform		positioning;
	[SerializeField] private Transform		poslist_obj;
	[SerializeField]		private UILabel dps_label;

	public GameManager game_manager {
		get;
		private set;
	}
	public decimal DPS {
		get;
		private set;
	}
	public decimal	AllPower {
		get;
		private set;
	}

	private Data.FighterData	fighterdata;
	private List<BaseFighter>	fighter_list = new List<BaseFighter> ();
	private List<Transform>		pos_list = new List<Transform> ();

	public	IEnumerator	Init(GameManager manager)
	{
		game_manager = manager;
		fighterdata = GameDataExtension.Data.FiterDatas;

		// ポジションの初期化
		pos_list.Clear ();
		// Grandchildren of poslist_obj whose names lack "Line" become spawn points. The final sort
		// by name fixes their order across groups, so pos_list[k] pairs with fighter data index
		// k+1.
		foreach (Transform pos in poslist_obj.Cast<Transform>().OrderBy(t => t.name))
		{
			foreach (Transform point in pos.Cast<Transform> ().OrderBy (t => t.name)) {
				if (!point.name.Contains ("Line"))
					pos_list.Add (point);
			}
		}
		pos_list.Sort ((a, b) => a.name.CompareTo(b.name));

		yield return StartCoroutine(SetFighter());
	}

	public	IEnumerator	SetFighter()
	{
		int number = 0;
		// Index 0 is skipped because Player reads that entry, so fighter i uses pos_list[i-1]. A
		// saved count of 3 places three copies on the same point. One type is created per frame.
		for (int i = 1; i < fighterdata.Datas.Length; i++) {
			string num_tag = PublicMethod.StringBuild(fighterdata.Datas[i].Name, "_数");
			int num = PlayerPrefs.GetInt(num_tag, 0);
			FighterCreate(fighterdata.Datas[i], pos_list[number].position, num);
			number++;
			yield return null;
		}
		
		yield return null;
	}

	private void FighterCreate(Data.FighterData.Data data, Vector3 point, int num)
	{
		// A zero or negative count spawns nothing and leaves the totals as they were.
		if (num <= 0)	return;

		for (int j = 0; j < num; j++) {
			BaseFighter fighter = ObjectPool.GetGameObject (data.Prefab).GetComponent<BaseFighter>();
			// Appends the data Number as two digits; for example, 7 gives "07".
			fighter.Name += data.Number.ToString("d2");
			fighter.Init (this, data, positioning, point, game_manager.enemy_manager.CacheEnemyParent);

			fighter_list.Add (fighter);
		}

		SetParams ();
	}

	public	void	SetParams()
	{
		// The totals are rebuilt from zero after each fighter refreshes its own values, so DPS
		// matches the current list.
		AllPower = 0;
		DPS = 0;

		for (int i = 0; i < fighter_list.Count; i++) {
			fighter_list [i].SetParams ();
			AllPower += fighter_list [i].Dps;
		}

		DPS = AllPower;
		dps_label.text = PublicMethod.UnitConvert (DPS);
	}

	public	void	AddFighter(UIInfo.FighterContents contents)
	{
		int number = contents.Number;
		
		// 保存
		string num_tag = PublicMethod.StringBuild (fighterdata.Datas [number].Name, "_数");
		// The saved count is set to 1 rather than increased. The position uses number-1, the same
		// offset SetFighter uses.
		PlayerPrefs.SetInt (num_tag, 1);

		FighterCreate (fighterdata.Datas [number], pos_list [number - 1].position, 1);
	}

	public	void	Run()
	{
		for (int i = 0; i < fighter_list.Count; i++) {
			fighter_list [i].Run ();
		}
	}

	public	void	IntervalReset ()
	{
		for (int i = 0; i < fighter_list.Count; i++) {
			fighter_list[i].IntervalReset();
		}
	}

	public	void	SpeedUp(float rate)
	{
		for (int i = 0; i < fighter_list.Count; i++) {
			fighter_list[i].SpeedUp(rate);
		}
	}
}
