/*
 * A text window built on BaseTextSend with an extra name label, read and written through
 * NameLabel.
 */
using System;
using UnityEngine;

[Serializable]
public class TextSend : BaseTextSend
{
    [SerializeField]
    private UILabel name_label;

    public string NameLabel
    {
        set { name_label.text = value; }
        get { return name_label.text; }
    }
}
