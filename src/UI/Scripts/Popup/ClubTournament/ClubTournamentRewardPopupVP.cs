/*
 * View for the club tournament reward popup. On each show it downloads the reward info picture
 * into RewardInfoTexture and selects the first tab, and its toggle handler turns on the content
 * panel whose index is taken from the toggle's name.
 */
using UnityEngine;

public class ClubTournamentRewardPopupVP : PopupVP
{

    public Transform[] ToggleTap;
    public Transform[] Content;

    public UITexture RewardInfoTexture;

    public override void Show()
    {
        base.Show();

        LordeTec.NetData.Instant.DownloadPicture(LordeTec.PAM.Instant.GetClubTournamentRewardInfoURL(), RewardInfoTexture);

        ToggleTap[0].GetComponent<UIToggle>().value = true;
    }

    public void Toggle_TapMenu(UIToggle val)
    {
        if (val.value)
        {
            // The index is the part of the name after the first underscore; for example, a toggle
            // named "Tap_1" controls Content[1].
            int index = int.Parse(val.name.Split('_')[1]);
            Content[index].gameObject.SetActive(true);
        }
        else
        {
            int index = int.Parse(val.name.Split('_')[1]);
            Content[index].gameObject.SetActive(false);
        }
    }
}
