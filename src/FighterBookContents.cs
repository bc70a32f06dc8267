/*
 * Holds one encyclopedia entry's fighter data for FighterBook and controls its icon's overlays.
 */
using UnityEngine;

public class FighterBookContents : MonoBehaviour {
    [SerializeField]
    Icon icon;

    [System.Serializable]
    public class Icon {
        public UISprite fighter;
        public GameObject question, button_lock;
    }

    public string Name{
        get; set;
    }

    public int Number {
        get; set;
    }

    public string Status {
        get; set;
    }

    public string Description {
        get; set;
    }

    public Sprite NomarlTexture {
        get; set;
    }

    public Sprite AttackTexture {
        get; set;
    }

    /// <summary>
    /// Assigning any sprite name also hides the lock and question overlays, so setting it is what
    /// marks the entry unlocked; nothing here shows them again.
    /// </summary>
    public string IconName {
        get { return icon.fighter.spriteName; }
        set {
            icon.fighter.spriteName = value;
            icon.button_lock.SetActive(false);
            icon.question.SetActive(false);
        }
    }

    void Start() {
    }
}
