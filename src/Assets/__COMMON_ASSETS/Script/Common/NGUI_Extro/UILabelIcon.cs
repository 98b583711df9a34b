/*
 * Moves a child sprite, and any objects listed in moveObject, sideways as the width of a child
 * label's text changes, so the icons stay beside the text. Each text change shifts them by the
 * width difference, scaled by the label's transform scale and by a factor chosen from the pivot.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 라벨 사이즈에 따라, 위치에 의존적인 스프라이트를 이동시킴. 사용예: 이모티콘
/// </summary>
public class UILabelIcon : MonoBehaviour
{
    public SpriteDirection direction;
    public GameObject[] moveObject;

    private Transform sprTran;
    private UILabel label;
    private string isChange;
    private float beforeSize;

    public enum SpriteDirection
    {
        None,
        Left,
        Right
    }

    void Awake()
    {
        UISprite spr = gameObject.GetComponentInChildren<UISprite>();
        
        if(spr != null)
        {
            sprTran = spr.transform;
        }
        label = gameObject.GetComponentInChildren<UILabel>();
        isChange = string.Empty;

        beforeSize = 0;
    }

    IEnumerator Start()
    {
        yield return new WaitForSeconds(1);
    }

    void Update()
    {
        if (!isChange.Equals(label.text))
        {
            // Example: with a Left pivot, a width change from 100 to 150 and a label scale of 1,
            // size is -50 and at is -1, so the objects move 50 to the right.
            float size = beforeSize - label.localSize.x;
            float at = 0;
            // Any pivot outside Left, Right and Center, or a Center pivot with direction None,
            // leaves at as 0, so nothing moves.
            if (label.pivot == UIWidget.Pivot.Left)
            {
                at = -1;
            }
            else if (label.pivot == UIWidget.Pivot.Right)
            {
                at = 1;
            }
            else if (label.pivot == UIWidget.Pivot.Center)
            {
                if (direction == SpriteDirection.Left)
                {
                    at = 0.5f;
                }
                else if (direction == SpriteDirection.Right)
                {
                    at = -0.5f;
                }
            }

            if (sprTran != null)
            {
                sprTran.localPosition = new Vector3(sprTran.localPosition.x + size * label.transform.localScale.x * at, sprTran.localPosition.y, sprTran.localPosition.z);  
            }            
            foreach (GameObject e in moveObject)
            {
                if (e != null)
                {
                    e.transform.localPosition = new Vector3(e.transform.localPosition.x + size * label.transform.localScale.x * at, e.transform.localPosition.y, e.transform.localPosition.z);  
                }
            }
            isChange = label.text;
            // beforeSize starts at 0, so the first text change moves the objects by the label's
            // full width.
            beforeSize = label.localSize.x;
        }
    }
}
