/*
 * Builds and keeps up to date a scrolling list of fighter rows, one FighterContents per entry in
 * fighter_data, matched by index. Init reuses the prefab as row 0, clones the rest, then DataSet
 * reads each fighter's saved level and unlock flag from PlayerPrefs to fill cost, DPS, button and
 * visibility. UpDateContents re-checks button locks against a coin amount, and OnLevelUp spends
 * coins to either recruit a fighter or raise its level, saving the result. listcount tracks
 * visible rows, and SetCollider reacts when it grows past three. Init must run first, because
 * every other method indexes contents_list and fighter_data by row number.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace UIInfo
{
    public class FighterInfo : BaseUIInfo
    {
        [SerializeField]
        private UIScrollView scrollview;
        [SerializeField]
        private UIScrollBar scrollbar;
        [SerializeField]
        private FighterContents contents_prefab;
        [SerializeField]
        private UIGrid contents_grid;
        [SerializeField]
        private Player player;
        [SerializeField]
        private FighterManager fighter_manager;

        private Transform contents_parent;

        private List<FighterContents> contents_list = new List<FighterContents>();
        private Data.FighterData.Data[] fighter_data;
        private int listcount;
        private int prev_listcount;

        private bool init_scroll;

        public override void Init()
        {
            fighter_data = GameDataExtension.Data.FiterDatas.Datas;

            contents_parent = contents_grid.transform;

            // Clones are made only on the first Init, and later calls skip to repositioning and a
            // fresh DataSet.
            if (contents_list.Count == 0)
            {
                // The prefab itself serves as row 0 instead of being cloned.
                contents_prefab.Number = 0;
                // MaxLevel is the number of level parameter entries, so the highest valid level
                // index is MaxLevel - 1.
                contents_prefab.MaxLevel = fighter_data[0].LevelParams.Length;
                contents_list.Add(contents_prefab);

                for (int i = 1; i < fighter_data.Length; i++)
                {
                    FighterContents components = NGUITools.AddChild(contents_parent.gameObject, contents_prefab.gameObject).GetComponent<FighterContents>();
                    contents_list.Add(components);
                    contents_list[i].Number = i;
                    // Any "00" in the clone's name is replaced by the index without padding, so
                    // row 3 gets "3".
                    contents_list[i].name = components.name.Replace("00", i.ToString("#,0"));
                    contents_list[i].MaxLevel = fighter_data[i].LevelParams.Length;
                    // Clones start hidden, and DataSet decides their visibility from saved unlock
                    // flags.
                    contents_list[i].IsActive = false;
                }
            }

            contents_grid.Reposition();

            DataSet();
        }

        private void DataSet()
        {
            // Recounted from zero on each call, so a repeated DataSet does not double it.
            listcount = 0;

            for (int i = 0; i < contents_list.Count; i++)
            {
                string iconname = string.Empty;

                if (i == 0)
                {
                    iconname = "アイコン(主人公)";
                }
                else
                {
                    // Other rows use a two-digit index suffix, so row 5 gets "05".
                    iconname = PublicMethod.StringBuild("アイコン(非リア友)", i.ToString("d2"));
                }

                contents_list[i].IconName = iconname;
                // The displayed name is read back below to build PlayerPrefs keys, so saved
                // progress is keyed by fighter name.
                contents_list[i].NameLabel = fighter_data[i].Name;

                int max = contents_list[i].MaxLevel - 1;

                string str = PublicMethod.StringBuild(contents_list[i].NameLabel, "_レベル");
                // Row 0 defaults to level 1 (already owned), while every other row defaults to 0,
                // meaning not yet recruited.
                int level = PlayerPrefs.GetInt(str, i == 0 ? 1 : 0);
                contents_list[i].LevelLabel = level;

                // Indices are clamped at max, and past the top level the cost shows as -1. With
                // MaxLevel 10 (max 9), level 5 uses RequiredCoin(5) and Power(4), while level 10
                // uses Power(9) and a -1 cost.
                if (level > 0)
                {
                    contents_list[i].ButtonLabel = "レベルアップ";
                    decimal reqcoin = fighter_data[i].RequiredCoin(level > max ? max : level);
                    contents_list[i].RequiredCoinLabel = level > max ? -1 : reqcoin;
                    decimal dpsvalue = fighter_data[i].Power(level > max ? max : level - 1) / (decimal)fighter_data[i].Interval;
                    // DPS is power divided by interval, rounded up, so a power of 25 with an
                    // interval of 2 gives 12.5, shown as 13.
                    contents_list[i].DpsLabel = decimal.Ceiling(dpsvalue);
                }
                else
                {
                    // A fighter not yet recruited shows its level-0 cost and level-0 DPS.
                    contents_list[i].ButtonLabel = "仲間を呼ぶ";
                    decimal reqcoin = fighter_data[i].RequiredCoin(0);
                    contents_list[i].RequiredCoinLabel = reqcoin;
                    decimal dpsvalue = fighter_data[i].Power(0) / (decimal)fighter_data[i].Interval;
                    contents_list[i].DpsLabel = decimal.Ceiling(dpsvalue);
                }

                // A row is locked when it costs more than the current coins or is past its top
                // level, and the new icon shows exactly when the row is not locked.
                bool islevellock = contents_list[i].RequiredCoinLabel > GameManager.Instance.Coin || level > max;
                contents_list[i].IsButtonLockActive = islevellock;
                contents_list[i].IsNewIconActive = !islevellock;

                // Raised once any row is affordable, and OnMenu clears it again.
                if (!LogoAnimation && !islevellock)
                {
                    LogoAnimation = true;
                }

                if (i != 0)
                {
                    string key = PublicMethod.StringBuild(contents_list[i].NameLabel, "_解放");
                    // Row 1's unlock flag is written on first run so that it is visible from the
                    // start, and later rows become visible only after OnLevelUp saves their flag.
                    if (i == 1 && !PlayerPrefs.HasKey(key))
                    {
                        PlayerPrefs.SetInt(key, 1);
                    }

                    contents_list[i].IsActive = PlayerPrefs.GetInt(key, 0) == 1;
                }

                // Counts every visible row, row 0 included when active, for SetCollider's
                // threshold.
                if (contents_list[i].IsActive) listcount++;
            }
        }

        /// <summary>
        /// Checks only visible rows, using the same lock rule as DataSet but against the coin value
        /// passed in. The highest level index comes from LevelParams.Length - 1.
        /// </summary>
        public void UpDateContents(decimal coin)
        {
            for (int i = 0; i < contents_list.Count; i++)
            {
                if (contents_list[i].IsActive)
                {
                    bool islevellock = contents_list[i].RequiredCoinLabel > coin || contents_list[i].LevelLabel > fighter_data[i].LevelParams.Length - 1;
                    contents_list[i].IsButtonLockActive = islevellock;
                    contents_list[i].IsNewIconActive = !islevellock;

                    // The flag is raised only while this info is not itself active.
                    if (!LogoAnimation && !islevellock && !IsActive)
                    {
                        LogoAnimation = true;
                    }
                }
            }
        }

        /// <summary>
        /// The row's Number is used as its index into contents_list and fighter_data.
        /// </summary>
        public void OnLevelUp(FighterContents contents)
        {
            int number = contents.Number;
            int level = contents.LevelLabel;

            string str = PublicMethod.StringBuild(contents.NameLabel, "_レベル");

            int max = contents_list[number].MaxLevel - 1;

            // The cost is deducted before either branch runs, and the -1 shown past the top level
            // never reaches here because such rows are locked.
            GameManager.Instance.AddCoin(-contents.RequiredCoinLabel);

            // The recruit path runs when no level has been saved for the fighter yet, while row 0
            // always takes the level-up path.
            if (!PlayerPrefs.HasKey(str) && number != 0)
            {
                AudioController.Play("仲間になった時");

                contents_list[number].ButtonLabel = "レベルアップ";

                fighter_manager.AddFighter(contents);

                PlayerPrefs.SetInt(str, 1);

                contents.LevelLabel = 1;
                // A new recruit is level 1, so the next cost is RequiredCoin(1) and the DPS uses
                // Power(0), as DataSet computes for level 1.
                decimal reqcoin = fighter_data[number].RequiredCoin(1);
                contents_list[number].RequiredCoinLabel = reqcoin;
                decimal dpstext = fighter_data[number].Power(0) / (decimal)fighter_data[number].Interval;
                contents_list[number].DpsLabel = decimal.Ceiling(dpstext);
                bool islock = reqcoin > GameManager.Instance.Coin;
                contents_list[number].IsButtonLockActive = islock;
                contents_list[number].IsNewIconActive = !islock;

                int listcuont = contents_list.Count;
                int index = number + 1;

                // Recruiting the last row has no next row to unlock.
                if (index < listcuont)
                {
                    bool islocktrue = contents_list[index].RequiredCoinLabel > GameManager.Instance.Coin;
                    contents_list[index].IsButtonLockActive = islocktrue;
                    contents_list[index].IsNewIconActive = !islocktrue;

                    // Saving the next row's unlock flag makes DataSet show it on later runs too.
                    string key = PublicMethod.StringBuild(contents_list[index].NameLabel, "_解放");
                    PlayerPrefs.SetInt(key, 1);
                    contents_list[index].IsActive = true;
                    listcount++;
                    // Passing true lets SetCollider scroll to the newly shown row at the end.
                    SetCollider(true);
                }
            }
            else
            {
                AudioController.Play("レベルアップ");

                level++;

                // The new level is saved before the labels are recomputed. For example, with max
                // 9, going from level 9 to 10 sets the cost to -1 and locks the button.
                PlayerPrefs.SetInt(str, level);
                contents.LevelLabel = level;

                decimal reqcoin = fighter_data[number].RequiredCoin(level > max ? max : level);
                contents.RequiredCoinLabel = level > max ? -1 : reqcoin;

                decimal dpsvalue = fighter_data[number].Power(level > max ? max : level - 1);
                dpsvalue = dpsvalue / (decimal)fighter_data[number].Interval;
                contents.DpsLabel = decimal.Ceiling(dpsvalue);

                bool islocktrue = (contents.RequiredCoinLabel > GameManager.Instance.Coin) || level > max;
                contents.IsButtonLockActive = islocktrue;
                contents.IsNewIconActive = !islocktrue;

                // The new level is pushed to the live stats: row 0 goes to the player and the
                // others go to the fighter manager.
                if (number == 0)
                {
                    player.OnSetParams();
                }
                else
                {
                    fighter_manager.SetParams();
                }
            }
        }

        private void SetCollider(bool scroll)
        {
            // Acts only when more than three rows are visible and the count has grown since the
            // last call, so each growth adds a collider once.
            if (listcount > prev_listcount && listcount > 3)
            {
                prev_listcount = listcount;
                NGUITools.AddWidgetCollider(contents_grid.gameObject);
                if (scroll) StartCoroutine("IScrollLast");
            }
        }

        private IEnumerator IScrollLast()
        {
            // Waits 0.1 seconds before moving the scrollbar to its end value of 1.
            yield return new WaitForSeconds(0.1f);
            scrollbar.value = 1;
        }

        public override bool OnMenu()
        {
            if (LogoAnimation) LogoAnimation = false;
            // The collider check runs with scrolling off, and the scroll view is reset only on the
            // first open.
            bool popup = base.OnMenu();

            SetCollider(false);

            if (!init_scroll)
            {
                init_scroll = true;
                scrollview.ResetPosition();
            }

            return popup;
        }

        public override void OnMenuClose()
        {
            base.OnMenuClose();
        }
    }
}
