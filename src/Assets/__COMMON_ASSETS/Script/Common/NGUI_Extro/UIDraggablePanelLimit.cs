/*
 * Each frame, checks this object's local position against the threshold of every side whose limit
 * is enabled. Once the position has crossed a threshold, it starts a SpringPanel toward that
 * threshold plus the side's offset, using the given strength.
 */
using UnityEngine;

/// <summary>
/// UIDragPanel을 제한시키는 기능
/// </summary>
public class UIDraggablePanelLimit : MonoBehaviour
{
    public bool leftLimit;
    public float leftCheckValue;
    public float leftOffset;
    public bool rightLimit;
    public float rightCheckValue;
    public float rightOffset;
    public bool topLimit;
    public float topCheckValue;
    public float topOffset;
    public bool bottomLimit;
    public float bottomCheckValue;
    public float bottomOffset;
    public float strength = 10f;
 
    void Update()
    {
        if (leftLimit)
        {
            if (this.transform.localPosition.x > leftCheckValue)
            {
                // Vector3.right times the value sets only x, so the spring target also carries
                // zero y and z. The spring is started again on every frame in which the position
                // stays past the threshold.
                SpringPanel.Begin(this.gameObject, Vector3.right * (leftCheckValue + leftOffset), strength);
            }
        }
        if (rightLimit)
        {
            if (this.transform.localPosition.x < rightCheckValue)
            {
                SpringPanel.Begin(this.gameObject, Vector3.right * (rightCheckValue + rightOffset), strength);
            }
        }
        if (topLimit)
        {
            if (this.transform.localPosition.y > topCheckValue)
            {
                SpringPanel.Begin(this.gameObject, Vector3.up * (topCheckValue + topOffset), strength);
            }
        }
        if (bottomLimit)
        {
            if (this.transform.localPosition.y < bottomCheckValue)
            {
                SpringPanel.Begin(this.gameObject, Vector3.up * (bottomCheckValue + bottomOffset), strength);
            }
        }
    }
}
