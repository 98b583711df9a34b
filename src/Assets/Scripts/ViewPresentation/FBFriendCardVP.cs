/*
 * Fills a friend card from the NetData.Instant.KAppFriends list and runs the gift-send flow from
 * its button. Set stores the friend's user serial on SendButton. A click reads that serial back
 * through UIButtonX.current into friendSerial. The Facebook app-request callback later uses
 * friendSerial to post the gift request and disable the button.
 */
using System;
using LordeTec;

public class FBFriendCardVP : FriendCardVP
{
    public UIButtonX SendButton;
    public UILabel SendAmount;

    private long friendSerial;
    private bool fbFriendFirstInit = true;

    public void Set(int index)
    {
        base.Set(NetData.Instant.KAppFriends, index);

        // The button stays disabled while the elapsed value is below 86400 (24 × 60 × 60); for
        // example 3600 disables it and 90000 enables it.
        if (NetData.Instant.KAppFriends.elapsePresentTime[index] < 24 * 60 * 60)
        {
            SendButton.Disable();
        }
        else
        {
            SendButton.Enable();
        }

        SendButton.ID = NetData.Instant.KAppFriends.userSerial[index];

        // The click handler is added and the amount label is written only on the first Set. Later
        // calls just refresh the card data and the button ID.
        if (fbFriendFirstInit == true)
        {
            SendButton.Clicked += SendPost;

            SendAmount.text = UIModelManager.SendPostMenu.sentPresentValue.ToString();

            fbFriendFirstInit = false;
        }
    }

    private void SendPost()
    {
        // Once the sent count reaches the total, a toast is shown and nothing is logged or sent.
        if (UIModelManager.SendPostMenu.sentPresentFBFriendCount >= UIModelManager.SendPostMenu.sentTotalFBFriendCount)
        {
            PopupManager.Instant.AddToastMsg(null, Localization.Get("22000316"));
            return;
        }

        FlurryEvent.SendFlurryEvent(LOBBY.Friend.EventName, LOBBY.Friend.Name.Friend_Gift.ToString(), "Click");
        FirebaseManager.Instant.Get().SendLogEvent(LOBBY.Friend.EventName, LOBBY.Friend.Name.Friend_Gift.ToString(), "Click");

        friendSerial = UIButtonX.current.ID;
        SendFBMessage();
    }

    private void SendFBMessage()
    {
        // The invite id is read from kakaoID at the same position that friendSerial holds in
        // userSerial, so the two lists must stay index-aligned.
        var invite_id = NetData.Instant.KAppFriends.kakaoID[NetData.Instant.KAppFriends.userSerial.FindIndex(f => f == friendSerial)].ToString();
        FacebookPlatform.Instant.InviteByAppRequest(invite_id, Localization.Get("22000341"), FacebookSendMessageCallback);
    }

    private void FacebookSendMessageCallback(Facebook.Unity.IResult result)
    {
        // Success needs a non-null, uncancelled result with no error. An uncancelled result with
        // an error gets the second toast, and a null or cancelled result gets the third.
        if (result != null && result.Cancelled == false && String.IsNullOrEmpty(result.Error) == true)
        {
            NetworkSession.Instant.On_rq_send_post(friendSerial);
            SendButton.Disable();
            PopupManager.Instant.AddToastMsg(null, Localization.Get("22000337"));
        }
        else if (result != null && result.Cancelled == false)
        {
            PopupManager.Instant.AddToastMsg(null, Localization.Get("22000338"));
        }
        else
        {
            PopupManager.Instant.AddToastMsg(null, Localization.Get("22000339"));
        }
    }
}
