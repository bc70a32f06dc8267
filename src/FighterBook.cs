/*
 * Builds a fighter encyclopedia grid from fighter data and shows a detail page for a tapped icon.
 * Init creates one entry per fighter from data index 1 on, reusing the template for the first.
 * SetBook unlocks entries from saved flags. OnFighterIcon fills the detail page and scrolls to
 * page_obj[1], where OnChangeTexture flips the image between normal and attack sprites until
 * OnBackPage or Close returns to page_obj[0].
 */
using System.Collections.Generic;
using static Data.FighterData;
using UnityEngine;

public class FighterBook : MonoBehaviour {
    [SerializeField]
    UIScrollView scrollview;

    [SerializeField]
    FighterBookContents contents;
    [SerializeField]
    GameObject contents_parent;

    UIGrid grid;

    [SerializeField]
    Transform[] page_obj;
    [SerializeField]
    Picture picture;

    Data.FighterData.Data[] fighter;

    UICenterOnChild center;

    /// <summary>
    /// Icon last opened; OnChangeTexture reads its sprites, so OnFighterIcon must run first.
    /// </summary>
    FighterBookContents touch_icon;
    /// <summary>
    /// True while the attack sprite is shown.
    /// </summary>
    bool change_flag;

    List<FighterBookContents> contents_list = new List<FighterBookContents>();

    [System.Serializable]
    public class Picture {
        public UI2DSprite fighter;
        public UILabel name_label, status, description, change_text;
    }

    public void Init() {
        center = scrollview.GetComponent<UICenterOnChild>();
        grid = contents_parent.GetComponent<UIGrid>();

        fighter = GameDataExtension.Data.FiterDatas.Datas;

        // Runs once. Data index 0 gets no entry: the template shows fighter[1], and the clones for
        // i = 2 upward take Number i - 1 and names "01", "02" and so on, so each entry's Number is
        // its data index minus one.
        if (contents_list.Count == 0) {
            contents_list.Add(contents);

            contents_list[0].Name = fighter[1].Name;
            contents_list[0].Number = 0;
            contents_list[0].Status = fighter[1].StatusText;
            contents_list[0].Description = fighter[1].DescriptionText;
            contents_list[0].gameObject.name = "00";

            BaseFighter bf = fighter[1].Prefab.GetComponent<BaseFighter>();
            Sprite nomaltexture = bf.CacheTextures;
            Sprite[] attacktexture = bf.AttackTextures;

            contents_list[0].NomarlTexture = nomaltexture;
            // Only the first attack sprite is kept for the detail page.
            contents_list[0].AttackTexture = attacktexture[0];

            for (int i = 2; i < fighter.Length; i++) {
                FighterBookContents tmp =
                    NGUITools.AddChild(contents_parent, contents.gameObject)
                                   .GetComponent<FighterBookContents>();
                tmp.gameObject.name = (i - 1).ToString("d2");
                tmp.Number = i - 1;
                tmp.Name = fighter[i].Name;

                bf = fighter[i].Prefab.GetComponent<Fighter01>();

                nomaltexture = bf.CacheTextures;
                attacktexture = bf.AttackTextures;

                tmp.NomarlTexture = nomaltexture;
                tmp.AttackTexture = attacktexture[0];
                tmp.Status = fighter[i].StatusText;
                tmp.Description = fighter[i].DescriptionText;

                contents_list.Add(tmp);
            }
        }
    }

    public void Reposition() {
        grid.Reposition();
    }

    public void SetBook() {
        for (int i = 0; i < contents_list.Count; i++) {
            // An entry unlocks when the saved flag keyed by its fighter name plus a suffix is 1.
            // Its sprite name ends in its 1-based position as two digits, for example entry 0 gets
            // "01". Locked entries are left untouched, so this never re-locks one.
            string key = contents_list[i].Name + "_数";
            bool clear = PlayerPrefs.GetInt(key, 0) == 1;

            if (clear)
                contents_list[i].IconName = "アイコン(非リア友)" + (i+1).ToString("d2");
        }
    }

    public void OnFighterIcon(FighterBookContents icon) {
        AudioController.Play("決定");

        picture.fighter.sprite2D = icon.NomarlTexture;
        picture.name_label.text = icon.Name;

        picture.description.text = icon.Description;
        picture.status.text = icon.Status;

        touch_icon = icon;
        picture.change_text.color = Color.white;
        // Each newly opened icon starts on its normal sprite.
        change_flag = false;

        center.CenterOn(page_obj[1]);
    }

    public void OnBackPage() {
        AudioController.Play("キャンセル");

        center.CenterOn(page_obj[0]);
    }

    /// <summary>
    /// Same as OnBackPage, including its cancel sound.
    /// </summary>
    public void Close() {
        OnBackPage();
    }

    public void OnChangeTexture() {
        AudioController.Play("決定");

        change_flag = !change_flag;

        picture.change_text.color = change_flag ? Color.red : Color.white;

        var tmp = change_flag ? touch_icon.AttackTexture : touch_icon.NomarlTexture;
        picture.fighter.sprite2D = tmp;
    }
}
