/*
 * Serializable pairing of a colour category with a colour, editable as a list entry in the
 * Inspector.
 */
using UnityEngine;

[System.Serializable]
public class UIColor
{
    public ColorCategory Category;
    public Color Color;

    public UIColor(ColorCategory category, Color color)
    {
        this.Category = category;
        this.Color = color;
    }
}
