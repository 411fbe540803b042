/*
 * Draws one rope-like segment from its top, middle and bottom children as a straight line from a
 * start (bottom) to an end (top). The middle sits halfway, is scaled in x to the distance, and all
 * three are rotated to the line's angle. StretchTo keeps the bottom fixed and StretchFrom keeps
 * the top fixed.
 */
using UnityEngine;

public class StretchPartBehaviour : MonoBehaviour
{
    Transform top;
    Transform bottom;
    Transform middle;

    void Awake()
    {
        top = transform.FindChild("top");
        middle = transform.FindChild("middle");
        bottom = transform.FindChild("bottom");
    }

    public void TransformIntoLine(Vector2 start, Vector2 end)
    {
        bottom.position = start;
        top.position = end;
        middle.position = (start + end)/2;

        Vector3 middleScale = middle.localScale;
        float dist = Vector2.Distance(start,end);

        // The 0.001 floor keeps the scale nonzero for zero-length lines such as the one NewStretch
        // creates.
        middleScale.x = Mathf.Max(0.001f, dist);
        middle.localScale = middleScale;

        // The angle points from top back to bottom, e.g. start (0,0) and end (1,0) give 180
        // degrees.
        var angleDeg = Mathf.Atan2(bottom.position.y - top.position.y, bottom.position.x - top.position.x) * Mathf.Rad2Deg;

        bottom.rotation = middle.rotation = top.rotation = Quaternion.Euler(0, 0, angleDeg);
    }

    public void StretchFrom(Vector2 start)
    {
        TransformIntoLine(start, top.position);
    }
    public void StretchTo(Vector2 end)
    {
        TransformIntoLine(bottom.position, end);
    }

    public Vector3 GetStartPosition()
    {
        return bottom.position;
    }

    
}
