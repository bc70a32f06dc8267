/*
 * Drives a three-step boss encyclopedia in a centred scroll view: a chapter list, a section list
 * for the chosen chapter, and a page with the chosen boss's cut-in image and description. Init
 * builds the list entries once, and SetChapterName fills chapter titles from saved progress. The
 * select handlers fill the next page and advance list_count, an index into the scroll view's
 * children sorted left to right; the back and close handlers move it back down. Entries whose
 * title is the placeholder string are treated as locked and ignore taps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Data;
using static Data.EnemyData;
using UIInfo;
using UnityEngine;

public class BossBook : MonoBehaviour {
    [SerializeField]
    UIScrollView scrollview;

    [SerializeField]
    Transform chapter_obj;
    [SerializeField]
    GameObject chapter_contents;
    [SerializeField]
    UIGrid chapter_grid;

    [SerializeField]
    Transform section_obj;
    [SerializeField]
    GameObject section_contents;
    [SerializeField]
    UIGrid section_grid;

    [SerializeField]
    UIData ui_data;

    [SerializeField]
    ShareInfo share;

    UICenterOnChild center;

    /// <summary>
    /// Scroll view pages ordered by x; list_count indexes this list, so the pages must be laid out
    /// left to right in step order.
    /// </summary>
    List<Transform> contents_list = new List<Transform>();
    StageChapter chapter_data;
    List<ChapterContents> chapter_list = new List<ChapterContents>();

    StageSection[] section_data;
    List<SectionContents> section_list = new List<SectionContents>();

    /// <summary>
    /// Increased by one on each successful select, decreased by OnBackButton, reset to 0 by Close.
    /// </summary>
    int list_count;
    /// <summary>
    /// True while the alternate cut-in at index 1 is shown.
    /// </summary>
    bool diff_flag;
    /// <summary>
    /// Index into section_data of the last section tapped, read again by OnDifferenceButton.
    /// </summary>
    int section_number;
    bool isinit;

    int prev_clearnumber;

    [Serializable]
    public class UIData {
        public UILabel chapter_title;
        public UILabel picture_title;
        public UITexture cutin;
        public UILabel description;
        public UILabel diffbutton_label;
    }

    public UITexture Cutin {
        get { return ui_data.cutin; }
    }

    /// <summary>
    /// The Count checks make repeat calls harmless. The chapter list always ends up with five
    /// entries: the template plus four clones whose names are built from i + 1, which
    /// ChapterContents.Number parses back.
    /// </summary>
    public void Init() {
        center = scrollview.GetComponent<UICenterOnChild>();

        if (contents_list.Count == 0) {
            foreach (var t in scrollview.transform.Cast<Transform>().OrderBy(t => t.position.x)) {
                contents_list.Add(t);
            }
        }
        if (chapter_list.Count == 0) {
            var tmp = GameDataExtension.Data.EnemyDatas.Chapter;
            chapter_list.Add(chapter_contents.GetComponent<ChapterContents>());
            for (int i = 1; i < 5; i++) {
                GameObject add = NGUITools.AddChild(chapter_grid.gameObject, chapter_contents);
                add.name = PublicMethod.StringBuild(i + 1);
                chapter_list.Add(add.GetComponent<ChapterContents>());

                // Runs only on the first pass (i = 1), so the section entries are sized by the
                // section count of the chapter at index 1: the template plus Length - 1 clones
                // named "1" upward.
                if (section_list.Count == 0) {
                    var tmp2 = tmp[i].Section;
                    section_list.Add(section_contents.GetComponent<SectionContents>());
                    for (int j = 1; j < tmp2.Length; j++) {
                        GameObject add2 = NGUITools.AddChild(section_grid.gameObject, section_contents);
                        add2.name = j.ToString();
                        section_list.Add(add2.GetComponent<SectionContents>());
                    }
                }
            }
        }
    }

    public void Reposition() {
        chapter_grid.Reposition();
        section_grid.Reposition();
    }

    // 章の表示
    public void SetChapterName() {
        bool clear = PlayerPrefs.GetInt("ゲームクリア", 0) == 1;

        // A finished game reveals every chapter; otherwise the saved chapter number, default 1, is
        // how many are revealed. Example: saved 2 with no clear gives real titles to entries 0 and
        // 1 and the placeholder to the rest.
        int chapter = PlayerPrefs.GetInt("章番号", 1);
        if (chapter > prev_clearnumber) prev_clearnumber = chapter;

        var tmp = GameDataExtension.Data.EnemyDatas.Chapter;

        if (clear) chapter = tmp.Length;

        for (int i = 0; i < tmp.Length && i < chapter_list.Count; i++) {
            if (i < chapter)
                chapter_list[i].TitleLabel = tmp[i].Name;
            else
                chapter_list[i].TitleLabel = "？？？？";
        }
    }

    public void OnChapterSelect(ChapterContents select_chapter) {
        var chapter_data = GameDataExtension.Data.EnemyDatas.Chapter;
        // Number is 1-based, so Number - 1 indexes the chapter data; taps beyond the data or on a
        // hidden title do nothing.
        if (chapter_data.Length <= select_chapter.Number - 1 ||
            select_chapter.TitleLabel == "？？？？")
            return;
        AudioController.Play("決定");

        this.chapter_data = chapter_data[select_chapter.Number - 1];

        ui_data.chapter_title.text = this.chapter_data.Name;

        section_data = this.chapter_data.Section;

        for (int i = 0; i < section_data.Length && i < section_list.Count; i++) {
            // A section's title is shown only when the saved flag keyed by its name plus a suffix
            // equals 1; the others keep the placeholder and stay locked.
            string key = section_data[i].Name + "_天誅";
            bool clear = PlayerPrefs.GetInt(key, 0) == 1;

            section_list[i].NumberLabel = (i + 1).ToString();
            section_list[i].TitleLabel = clear ? section_data[i].Name : "？？？？";
        }
        // Entries left over from a chapter with more sections get the placeholder too, so they
        // can't be selected.
        for (int i = section_data.Length; i < section_list.Count; i++) {
            section_list[i].TitleLabel = "？？？？";
        }

        list_count++;
        center.CenterOn(contents_list[list_count]);
    }

    public void OnSectionSelect(SectionContents select_section) {
        // Used as a 0-based index into section_data.
        section_number = select_section.Number;
        if (section_data.Length <= section_number ||
            select_section.TitleLabel == "？？？？")
            return;

        AudioController.Play("決定");

        var data = section_data[section_number];

        // Each newly opened section starts on the default cut-in, index 0.
        diff_flag = false;
        ui_data.diffbutton_label.color = Color.white;

        ui_data.picture_title.text = section_list[section_number].TitleLabel;
        ui_data.cutin.mainTexture = data.Bosss.Cutin[0].texture;
        ui_data.description.text = section_data[section_number].Bosss.Description;

        list_count++;
        center.CenterOn(contents_list[list_count]);
    }

    /// <summary>
    /// Needs a prior successful OnSectionSelect to have set section_data. Switches between cut-in 0
    /// and 1 and colours the button red while 1 is shown.
    /// </summary>
    public void OnDifferenceButton() {
        AudioController.Play("決定");

        diff_flag = !diff_flag;
        ui_data.diffbutton_label.color = diff_flag ? Color.red : Color.white;

        var data = section_data[section_number];
        ui_data.cutin.mainTexture = data.Bosss.Cutin[diff_flag ? 1 : 0].texture;

    }
    
    public void OnBackButton() {
        AudioController.Play("キャンセル");

        // Clamped so that backing out from the first page stays on page 0.
        list_count = list_count <= 0 ? 0 : list_count-1;
        center.CenterOn(contents_list[list_count]);
    }

    /// <summary>
    /// Resets the cut-in toggle and jumps straight to the first page from any depth.
    /// </summary>
    public void Close() {
        AudioController.Play("キャンセル");

        diff_flag = false;
        ui_data.diffbutton_label.color = Color.white;

        list_count = 0;
        center.CenterOn(contents_list[list_count]);
    }
}
