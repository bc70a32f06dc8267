/*
 * Holds the shared menu frame: a close button, a title label and the list of info panels. Init
 * hides the close button, then calls Init on every panel and deactivates any panel that is active.
 */
using System.Linq;
using UnityEngine;

namespace UIInfo
{
    public class InfoObject : MonoBehaviour
    {
        [SerializeField]
        private BaseUIInfo[] infos;
        [SerializeField]
        private GameObject close;
        [SerializeField]
        private UILabel logo_label;

        public bool IsCloseButtonActive
        {
            get { return close.activeSelf; }
            set { close.SetActive(value); }
        }

        public string LogoLabel
        {
            get { return logo_label.text; }
            set { logo_label.text = value; }
        }

        public BaseUIInfo[] Infos { get { return infos; } }

        public void Init()
        {
            if (IsCloseButtonActive) IsCloseButtonActive = false;
            // Each panel is initialized before it is deactivated.
            infos.ToList().ForEach(info =>
            {
                info.Init();
                if (info.IsActive) info.IsActive = false;
            });
        }
    }
}
