/*
 * Exposes the game friend menu's widgets and its friend cards, one per child of the wrap content
 * transform.
 */
using UnityEngine;

public class GameFriendMenuVP : WrapContentVP
{
    [Header("Menu")]
    public UIButtonX FriendRegisterButton;
    public GameObject NoFriendLabel;
    public UIButtonX FriendEditButton;

    GameFriendCardVP[] friendCards;
    public GameFriendCardVP[] FriendCards()
    {
        // Built once on first call and cached; children added or removed later are not reflected.
        if (friendCards != null) return friendCards;

        int num = WrapContentTransform.childCount;
        friendCards = new GameFriendCardVP[num];
        for (int i = 0; i < num; i++)
        {
            friendCards[i] = WrapContentTransform.GetChild(i).GetComponent<GameFriendCardVP>();
        }
        return friendCards;
    }
}
