/*
 * Stretches and rotates RT every frame so it forms a line LineWidth thick between the start and
 * end transforms. Start walks up the parent chain to find the enclosing Canvas. That canvas's
 * scaleFactor converts the screen-space distance into canvas units.
 */
using UnityEngine;

public class UILineRenderer : MonoBehaviour
{
    Vector2 StartPos;
    Vector2 EndPos;

    public RectTransform RT;

    public RectTransform img;

    public float LineWidth = 2;

    public RectTransform start;
    public RectTransform end;

    Canvas Canvas;
    void Start()
    {
        Transform currentParent = this.transform.parent;
        // Stops at the nearest ancestor with a Canvas; if none exists, Canvas stays null.
        while (currentParent != null)
        {
            Canvas canvas = currentParent.gameObject.GetComponent<Canvas>();
            if (canvas)
            {
                Canvas = canvas;
                break;
            }
            currentParent = currentParent.parent;
        }
    }
    void Update()
    {
        StartPos = start.position;
        EndPos = end.position;

        int mod = 1;
        // Vector2.Angle is unsigned (0 to 180), so mod supplies the sign depending on which side
        // the end lies.
        if (EndPos.x < StartPos.x)
        {
            mod = -1;
        }

        RT.position = Vector2.Lerp(StartPos, EndPos, 0.5f);

        // Divides by scaleFactor so the width is in canvas units; for example, 200 pixels at
        // scaleFactor 2 gives a width of 100.
        float distance = Vector2.Distance(StartPos, EndPos) / Canvas.scaleFactor;
        RT.sizeDelta = new Vector2(distance, LineWidth);

        float ang = Vector2.Angle(Vector2.up, StartPos - EndPos);
        // Example: start (0,0), end (10,0) gives an angle of 90 with mod 1, so the rotation is
        // 180; end (−10,0) gives mod −1 and a rotation of 0. Both lay the line horizontally.
        RT.rotation = Quaternion.Euler(0, 0, (mod * ang) + 90);
    }
}
