// Stand-in for 2D Toolkit's tk2dSprite: a sprite with an untrimmed size that the scene gives it.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
    public Vector3 size = Vector3.one;

    public Bounds GetUntrimmedBounds() { return new Bounds(Vector3.zero, size); }
}
