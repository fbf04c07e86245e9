/*
 * A UI Graphic that draws nothing: it clears its mesh and ignores dirty marking, so it can occupy
 * a rect without rendering.
 */
using UnityEngine.UI;

public class NonDrawableGraphic : Graphic
{
    public override void SetMaterialDirty() { }
    public override void SetVerticesDirty() { }

    protected override void OnPopulateMesh(VertexHelper vh)
    {
        vh.Clear();
    }
}
