/*
 * Shows the post badge with its count, hiding the badge when the count is zero.
 */
using UnityEngine;

public class PostCountVP : ViewPresentation
{
    public GameObject PostCounter;
    public UILabel PostCountLabel;
    

    public void Set(int postCount)
    {
        if (postCount != 0)
        {
            PostCounter.SetActive(true);
            PostCountLabel.text = postCount.ToString();
        }
        else
        {
            PostCounter.SetActive(false);
            PostCountLabel.text = "0";
        }
    }

    /// <summary>
    /// Unity calls Reset in the editor when the component is added or reset. It fills missing
    /// references with this object and with a child named "PostCountLabel".
    /// </summary>
    void Reset()
    {
        if (!PostCounter)
        {
            PostCounter = gameObject;
        }

        if (!PostCountLabel)
        {
            PostCountLabel = transform.FindChild("PostCountLabel").GetComponent<UILabel>();
        }
    }
}
