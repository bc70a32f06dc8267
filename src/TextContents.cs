/*
 * A serializable name and body pair that can be edited in the inspector; code changes the values
 * only through the constructor or Set, and the properties are read-only.
 */
using UnityEngine;

[System.Serializable]
public class TextContents {
    [SerializeField]
    string 名前欄;

    [SerializeField]
    [TextArea(1, 5)]
    string 内容;

    public TextContents(){
    }

    public TextContents(string name, string contents){
        this.名前欄 = name;
        this.内容 = contents;
    }

    public void Set(string name, string contents){
        this.名前欄 = name;
        this.内容 = contents;
    }

    public string Name{
        get{ return this.名前欄; }
    }

    public string Contents{
        get{ return this.内容; }
    }
}
