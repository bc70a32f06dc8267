/*
 * A chapter list entry for BossBook, exposing its title label and a number read from its
 * GameObject name.
 */
using UnityEngine;

namespace UIInfo {
    public class ChapterContents : MonoBehaviour {
        [SerializeField]
        UILabel title_label;

        Transform cachetransform;
        int _number;

        public Transform CacheTransform {
            get {
                if (cachetransform == null) {
                    cachetransform = transform;
                }
                return cachetransform;
            }
        }

        /// <summary>
        /// Parsed from the GameObject name on first read, for example "3" gives 3, and BossBook
        /// subtracts 1 to index chapter data. Zero means not yet parsed, so a name that doesn't
        /// parse, or is "0", is parsed again on every read and gives 0.
        /// </summary>
        public int Number {
            get {
                if (_number == 0)
                    int.TryParse(gameObject.name, out _number);
                return _number;
            }
        }

        public string TitleLabel {
            get { return title_label.text; }
            set { title_label.text = value; }
        }
    }
}
