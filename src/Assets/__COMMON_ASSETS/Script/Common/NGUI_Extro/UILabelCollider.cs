/*
 * Keeps the BoxCollider on a label sized to the label's text, scaled by rate. It offsets the box's
 * center according to the pivot, so the box covers the text instead of being centered on the pivot
 * point. Awake sizes it once, and Update resizes it only when the text or pivot differs from the
 * values recorded at the last resize. Without both a UILabel and a BoxCollider on this object, it
 * does nothing.
 */
using UnityEngine;

/// <summary>
/// The UILabel 박스 콜라이더를 라벨의 사이즈에 맞게 늘림.
/// </summary>
public class UILabelCollider : MonoBehaviour
{
    UILabel lbl;
    BoxCollider col;
    string lbltext = string.Empty;
    UIWidget.Pivot lblPivot = UIWidget.Pivot.Bottom;

    public Vector2 rate = Vector2.one;

    void Awake()
    {
        lbl = GetComponent<UILabel>();
        col = GetComponent<BoxCollider>();

        ChangeSizeCollider();
        return;
    }

    void Update()
    {
        if (lbl != null && col != null)
        {
            //text의 변화가 있거나, pivot의 변화가 있을 때. 로직을 수행한다.
            if (!lbltext.Equals(lbl.text) || lblPivot != lbl.pivot)            
            {
                ChangeSizeCollider();
            }
        }
    }

    void ChangeSizeCollider()
    {
        if (lbl != null && col != null)
        {
            Vector3 pos = col.center;
            // Example: a Left pivot with relativeSize.x of 100 puts the center at x 50, so the box
            // spans 0 to 100 from the pivot.
            if (lbl.pivot == UIWidget.Pivot.Left || lbl.pivot == UIWidget.Pivot.BottomLeft || lbl.pivot == UIWidget.Pivot.TopLeft)
            {
                pos.x = (lbl.relativeSize.x / 2f);
            }
            else if (lbl.pivot == UIWidget.Pivot.Center || lbl.pivot == UIWidget.Pivot.Bottom || lbl.pivot == UIWidget.Pivot.Top)
            {
                pos.x = 0;
            }
            else if (lbl.pivot == UIWidget.Pivot.Right || lbl.pivot == UIWidget.Pivot.BottomRight || lbl.pivot == UIWidget.Pivot.TopRight)
            {
                pos.x = (lbl.relativeSize.x / 2f) * -1;
            }


            // Top pivots sit on the top edge, so the center moves down by half the height; bottom
            // pivots move it up by the same amount.
            if (lbl.pivot == UIWidget.Pivot.Top || lbl.pivot == UIWidget.Pivot.TopLeft || lbl.pivot == UIWidget.Pivot.TopRight)
            {
                pos.y = (lbl.relativeSize.y / 2f) * -1;
            }
            else if (lbl.pivot == UIWidget.Pivot.Center || lbl.pivot == UIWidget.Pivot.Left || lbl.pivot == UIWidget.Pivot.Right)
            {
                pos.y = 0;
            }
            else if (lbl.pivot == UIWidget.Pivot.Bottom || lbl.pivot == UIWidget.Pivot.BottomLeft || lbl.pivot == UIWidget.Pivot.BottomRight)
            {
                pos.y = (lbl.relativeSize.y / 2f);
            }

            // Depth is fixed at 1; a rate of (1,1) matches the label size exactly.
            col.size = new Vector3(lbl.relativeSize.x * rate.x, lbl.relativeSize.y * rate.y, 1);
            col.center = pos;

            lbltext = lbl.text;
            lblPivot = lbl.pivot;
        }
    }
}
