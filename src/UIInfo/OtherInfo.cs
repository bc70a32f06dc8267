/*
 * Shows play statistics from GameManager: total time, tap count and total coins. The labels are
 * refreshed each time the menu opens and on every Run call, so values can update while the panel
 * is shown.
 */
using UnityEngine;

namespace UIInfo
{
    public class OtherInfo : BaseUIInfo
    {
        [SerializeField]
        private UILabel totaltime, tapcount, totalcoin;

        public override void Init()
        {

        }

        private void SetLabel()
        {
            totaltime.text = MyException.CountToTime(GameManager.Instance.GameTimer);
            // The "#,0" format adds group separators, so 12345 shows as 12,345 in a culture that
            // groups with commas.
            tapcount.text = GameManager.Instance.TapCount.ToString("#,0");
            totalcoin.text = GameManager.Instance.TotalCoin.ToString("#,0");
        }

        public override bool OnMenu()
        {
            SetLabel();
            bool popup = base.OnMenu();
            return popup;
        }

        public override void OnMenuClose()
        {
            base.OnMenuClose();
        }

        public void Run()
        {
            SetLabel();
        }
    }
}
