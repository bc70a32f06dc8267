/*
 * A row with title and number labels whose Number is parsed from the GameObject's name on first
 * read and then cached.
 */
using UnityEngine;

namespace UIInfo
{
    public class SectionContents : MonoBehaviour
    {
        [SerializeField]
        private UILabel title_label, number_label;

        private int _number = -1;
        public int Number
        {
            get
            {
                // -1 marks the value as not yet parsed. A name such as "12" gives 12, while a
                // non-numeric name makes TryParse write 0, which is cached and never parsed again.
                if (_number == -1)
                    int.TryParse(gameObject.name, out _number);

                return _number;
            }
        }

        public string TitleLabel
        {
            get { return title_label.text; }
            set { title_label.text = value; }
        }

        public string NumberLabel
        {
            get { return number_label.text; }
            set { number_label.text = value; }
        }
    }
}
