/*
 * Recolours an optional button and label together. The default colour and the label colour are
 * always set, and the ColorMode flags choose whether the hover and pressed colours follow.
 */
using UnityEngine;
using System;

public class NGUIButtons : MonoBehaviour
{
    [SerializeField]
    private UIButton button;
    [SerializeField]
    private UILabel label;

    [Flags]
    public enum ColorMode
    {
        Nomal = 1 << 0,
        Hover = 1 << 1,
        Pressed = 1 << 2,
        /// <summary>
        /// Each member is a single bit, so modes can be combined with |, and All sets all three
        /// bits.
        /// </summary>
        All = Nomal | Hover | Pressed,
    }

    public void SetColor(Color color, ColorMode mode = ColorMode.Nomal)
    {
        if (button != null)
        {
            button.defaultColor = color;
            // Each flag is tested on its own. With the default Nomal mode, only defaultColor and
            // the label change, and with All, hover and pressed change as well.
            if((mode & ColorMode.Hover) == ColorMode.Hover) button.hover = color;
            if ((mode & ColorMode.Pressed) == ColorMode.Pressed) button.pressed = color;
        }

        if (label != null) label.color = color;
    }
}
