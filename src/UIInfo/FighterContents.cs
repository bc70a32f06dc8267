/*
 * A fighter row that formats level, DPS and coin cost into labels and exposes icon, name, button
 * and lock state. Its transform accessors act on the assigned obj rather than on this component's
 * own transform.
 */
using UnityEngine;

namespace UIInfo {
    public class FighterContents : MonoBehaviour {
        [SerializeField]
        Transform obj;
        [SerializeField]
        Icon icons;

        [System.Serializable]
        public class Icon {
            public GameObject newicon_frame;
            public UISprite icon;
            public UILabel question;
        }

        [SerializeField]
        UILabel name_label;
        [SerializeField]
        UILabel level_label;
        [SerializeField]
        UILabel dps_label;
        [SerializeField]
        UILabel requiredcoin_label, button_label;

        [SerializeField]
        GameObject button_lock;

        Transform _cachetransform;
        int _level;
        decimal _dps, _requiredcoin;

        /// <summary>
        /// Filled from obj on first read and reused afterwards.
        /// </summary>
        public Transform CacheTransform {
            get {
                if (_cachetransform == null) {
                    _cachetransform = obj;
                }
                return _cachetransform;
            }
        }

        public Transform Parent {
            get { return CacheTransform.parent; }
            set { CacheTransform.parent = value; }
        }

        public Vector3 LocalScale {
            get { return CacheTransform.localScale; }
            set { CacheTransform.localScale = value; }
        }

        public bool IsActive {
            set { MyException.SetActive(obj, value); }
            get { return obj.gameObject.activeSelf; }
        }

        public bool IsNewIconActive {
            get { return icons.newicon_frame.activeSelf; }
            set { icons.newicon_frame.SetActive(value); }
        }

        public string IconName {
            get { return icons.icon.spriteName; }
            set { icons.icon.spriteName = value; }
        }

        public string NameLabel {
            get { return name_label.text; }
            set { name_label.text = value; }
        }

        public string ButtonLabel {
            get { return button_label.text; }
            set { button_label.text = value; }
        }

        /// <summary>
        /// Read only by the LevelLabel setter to decide when to show "MAX".
        /// </summary>
        public int MaxLevel {
            get; set;
        }

        /// <summary>
        /// Compared with MaxLevel at assignment time, so set MaxLevel first. Example with MaxLevel
        /// 10: 0 or less shows dashes, 10 shows "MAX" and 5 shows "5". The getter returns the
        /// stored number, not the text.
        /// </summary>
        public int LevelLabel {
            get { return _level; }
            set {
                _level = value;

                if (_level <= 0) {
                    level_label.text = "------";
                } else if (LevelLabel == MaxLevel) {
                    level_label.text = "MAX";
                } else {
                    level_label.text = _level.ToString();
                }
            }
        }

        public decimal DpsLabel {
            get { return _dps; }
            set {
                _dps = value;

                // The stored value stays a decimal; only the label text goes through
                // PublicMethod.UnitConvert.
                dps_label.text = PublicMethod.UnitConvert(_dps);
            }
        }

        public decimal RequiredCoinLabel {
            get { return _requiredcoin; }
            set {
                _requiredcoin = value;
                // Zero or a negative cost shows dashes instead of a formatted number.
                if (_requiredcoin > 0) {
                    requiredcoin_label.text = PublicMethod.UnitConvert(_requiredcoin);
                } else {
                    requiredcoin_label.text = "------";
                }
            }
        }

        public bool IsButtonLockActive {
            set { button_lock.SetActive(value); }
            get { return button_lock.activeSelf; }
        }

        public int Number {
            get; set;
        }
    }
}
