/*
 * Scales a sprite to fit a label's text each time the text changes, using the sprite's starting
 * scale as padding. Example: a text size of (5,1), a label scale of (20,20) and a starting sprite
 * scale of (30,20) give a sprite scale of (130,40,1).
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 라벨 사이즈에 따라 바뀌는 Sprite
/// 사용예: 이모티콘
/// </summary>
public class UILabelFlexibleSprite : MonoBehaviour
{
    public Transform SpriteTransForm;
    public UILabel InputLabel;
    string isChange = string.Empty;
    Vector3 SpriteScale = Vector3.one;

    void Awake()
    {
        if (InputLabel != null)
        {
            // The starting text is recorded here, so no resize happens until the text first
            // changes.
            isChange = InputLabel.text;
        }
        if (SpriteTransForm != null)
        {
            SpriteScale = SpriteTransForm.localScale;
        }
    }

    IEnumerator Start()
    {
        yield return new WaitForSeconds(1);
    }

    void Update()
    {
        if (InputLabel != null && SpriteTransForm != null)
        {
            if (!isChange.Equals(InputLabel.text))
            {                
                Vector3 size = InputLabel.relativeSize;
                SpriteTransForm.localScale = new Vector3((size.x * InputLabel.transform.localScale.x) + SpriteScale.x, (size.y * InputLabel.transform.localScale.y) + SpriteScale.y, 1);
                isChange = InputLabel.text;
            }
        }
    }
}
