/*
 * Holds the two game list views, the two room objects and the two tab buttons that the area-select
 * controller swaps between.
 */
using UnityEngine;

public class FriendAreaSelectPopupVP : PopupVP
{
    [Header("ViewPresentations")]
    public Select8Ball1v1FriendVP Select8Ball1v1FriendVP;
    public Select3Cushion1v1FriendVP Select3Cushion1V1FriendVP;

    [Header("Category")]
    public GameObject _8BallRoom;
    public GameObject _3CushionRoom;

    [Header("Buttons")]
    public UIButtonX _8BallButton;
    public UIButtonX _3CushionButton;
}
