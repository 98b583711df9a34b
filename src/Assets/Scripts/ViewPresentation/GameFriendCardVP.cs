/*
 * Fills a friend card from NetData.Instant.GameFriends and swaps its challenge button for a delete
 * button in delete mode. The delete button carries the friend's user serial, which OnDeleteFriend
 * reads back from the clicked button to send the remove request behind a loading screen.
 */
using LordeTec;

public class GameFriendCardVP : FriendCardVP
{
    public UIButtonX DeleteButton;

    public bool IsDeleteModeOn;

    private bool gameFriendFirstInit = true;

    public void Set(int index)
    {
        base.Set(NetData.Instant.GameFriends, index);
        DeleteButton.ID = NetData.Instant.GameFriends.userSerial[index];
        // The handler is added only on the first Set, so setting the card again does not add it a
        // second time.
        if (gameFriendFirstInit == true)
        {
            DeleteButton.Clicked += OnDeleteFriend;
            gameFriendFirstInit = false;
        }
    }

    public void EnableDeleteMode()
    {
        ChallengeButton.gameObject.SetActive(false);
        DeleteButton.gameObject.SetActive(true);
        IsDeleteModeOn = true;
    }

    public void DisableDeleteMode()
    {
        ChallengeButton.gameObject.SetActive(true);
        DeleteButton.gameObject.SetActive(false);
        IsDeleteModeOn = false;
    }

    private void OnDeleteFriend()
    {
        PopupManager.Instant.AddLoadingScreen(false);
        NetworkSession.Instant.On_rq_remove_friend(UIButtonX.current.ID);
    }
}
