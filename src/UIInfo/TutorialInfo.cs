/*
 * Runs the tutorial pages. A PlayerPrefs flag set to 1 marks the tutorial as done. Before that,
 * the start button and first background show, and afterwards only the close button does. Init
 * replaces a placeholder in each text label with the saved user name. OnPage moves through
 * page_obj with the index clamped to its bounds.
 */
using UnityEngine;

namespace UIInfo
{
    public class TutorialInfo : BaseUIInfo
    {
        [SerializeField]
        private UIScrollView scrollview;
        [SerializeField]
        private Transform[] page_obj;
        [SerializeField]
        private UILabel[] text_label;
        [SerializeField]
        private GameObject close_button, start_button, firstbg;

        private UICenterOnChild center;
        private int page;

        private bool tutorial;
        public bool IsTutorial { get { return tutorial; } }

        public override void Init()
        {
            center = scrollview.GetComponent<UICenterOnChild>();

            tutorial = PlayerPrefs.GetInt("チュートリアル", 0) == 1;
            // Uses the saved name, or the given fallback string when none is stored.
            var username = PlayerPrefs.GetString("ユーザー名", "あなた");

            foreach(var label in text_label)
            {
                // The placeholder is replaced in place, so a second Init finds nothing left to
                // replace.
                label.text = label.text.Replace("ユーザー名", username);
            }

            ButtonActive();
        }

        private void ButtonActive()
        {
            start_button.SetActive(!tutorial);
            firstbg.SetActive(!tutorial);
            close_button.SetActive(tutorial);
        }

        public override bool OnMenu()
        {
            ButtonActive();
            bool popup = base.OnMenu();
            // The scroll view is reset on every open, while page returns to 0 on close.
            scrollview.ResetPosition();
            return popup;
        }

        public override void OnMenuClose()
        {
            page = 0;
            base.OnMenuClose();
        }

        public void OnPage(string objname)
        {
            if(objname == "Next")
            {
                // Clamped at the last page, so with four pages, "Next" on page 3 stays on 3. Any
                // other name steps back, stopping at 0.
                page = page >= page_obj.Length - 1 ? page_obj.Length - 1 : page + 1;
            }
            else
            {
                page = page <= 0 ? 0 : page - 1;
            }

            center.CenterOn(page_obj[page]);
        }

        public void OnStartButton()
        {
            // The flag is saved at once, but the buttons switch only when ButtonActive next runs
            // on OnMenu.
            PlayerPrefs.SetInt("チュートリアル", 1);
            tutorial = true;
        }
    }
}
