/*
 * A paged panel with a top page, a fighter book and a boss book. UICenterOnChild snaps the scroll
 * view to page_obj entries 0, 1 and 2 respectively. Init must run before any of the page handlers,
 * because it caches the centering component. Each open refreshes both books and returns to page 0,
 * and closing closes both books.
 */
using UnityEngine;

namespace UIInfo
{
    public class PictureBookInfo : BaseUIInfo
    {
        [SerializeField]
        private UIScrollView scrollview;
        [SerializeField]
        private Transform[] page_obj;
        [SerializeField]
        private FighterBook fighter;
        [SerializeField]
        private BossBook boss;

        private bool isinit;
        private UICenterOnChild center;

        public override void Init()
        {
            center = scrollview.GetComponent<UICenterOnChild>();
            fighter.Init();
            boss.Init();

            SetBook();
        }

        private void SetBook()
        {
            fighter.SetBook();
            boss.SetChapterName();
        }

        private void Close()
        {
            fighter.Close();
            boss.Close();
        }

        public override bool OnMenu()
        {
            SetBook();
            bool popup = base.OnMenu();

            // Scroll and book layout are reset only on the first open, while centering on page 0
            // happens on every open.
            if (!isinit)
            {
                isinit = true;
                scrollview.ResetPosition();
                fighter.Reposition();
                boss.Reposition();
            }

            center.CenterOn(page_obj[0]);
            return popup;
        }

        public override void OnMenuClose()
        {
            // The books are closed before the base close runs.
            Close();
            base.OnMenuClose();
        }

        public void OnFighterBook()
        {
            AudioController.Play("決定");
            center.CenterOn(page_obj[1]);
        }

        public void OnBossBook()
        {
            AudioController.Play("決定");
            center.CenterOn(page_obj[2]);
        }

        public void OnBackButton()
        {
            AudioController.Play("キャンセル");
            center.CenterOn(page_obj[0]);
        }
    }
}
