/*
 * Holds the scene's text windows: entry 0 is returned as the fighter's and entry 1 as the enemy's,
 * so the array needs at least two.
 */
using UnityEngine;

public class TextWindow : MonoBehaviour
{
    [SerializeField]
    private TextSend[] textwindows;

    private void Start()
    {

    }

    public TextSend FighterText { get { return textwindows[0]; } }
    public TextSend EnemyText { get { return textwindows[1]; } }
}
