/*
 * Runs the club management screen, where the club's name, description, notice, auto-join setting
 * and emblem are edited, or the club is left. Save sends an info change request, plus an emblem
 * change request when the emblem was edited. Results come back through ReferenceManager events and
 * are handled only while this screen is active. Success clears the matching flag in the shared
 * ManagementMenuModel, which ClubMenuController reads to decide whether leaving needs
 * confirmation. A successful leave switches the club menu to the no-club screen through
 * ReferenceManager.
 */
using UnityEngine;
using LordeTec;

public class ManagementMenuController : Controller
{
    ManagementMenuVP VP;
    /// <summary>
    /// The same model instance ClubMenuController reads through UIModelManager.ManagementMenu.
    /// </summary>
    ManagementMenuModel Data;
    MyClubMenuModel MyClubData;

    ManagementListController managementListController;
    ManagementInfoController managementInfoController;

    public ManagementMenuController(ManagementMenuVP vp)
    {
        ReferenceManager.GuildInfoChangeData += ChangeClubInfoResult;
        ReferenceManager.LeaveGuildData += DisassembleClubResult;
        ReferenceManager.GuildEmblemChangeData += ChangeClubEmblemResult;

        Data = UIModelManager.ManagementMenu;
        MyClubData = UIModelManager.MyClub;
        VP = vp;
        VP.SaveButton.Clicked += OnClickSaveClubInfo;
        VP.DisassembleButton.Clicked += OnClickDisassembleClubInfo;

        managementListController = new ManagementListController(VP.ManagementListVP);
        managementInfoController = new ManagementInfoController(VP.ManagementInfoVP);

    }

    public override void Unsubscribe()
    {
        ReferenceManager.GuildInfoChangeData -= ChangeClubInfoResult;
        ReferenceManager.LeaveGuildData -= DisassembleClubResult;
        ReferenceManager.GuildEmblemChangeData -= ChangeClubEmblemResult;

        managementListController.Unsubscribe();
        managementInfoController.Unsubscribe();
    }

    public override void ShowView()
    {
        ScriptSingleton<GlobalChattingManager>.Instant.Close();
        VP.Show();
        base.ShowView();

        // The save button is moved based on the player's role. The agent check runs second, so its
        // position wins if both serials match. Someone who is neither leader nor agent keeps the
        // button's current position.
        if (UIModelManager.MyClub.MyClubData.LeaderSerial == MonoSingleton<NetData>.Instant.GetMySerialID())
        {
            VP.SaveButton.transform.localPosition = new Vector2(486, -290);
        }
        if (UIModelManager.MyClub.MyClubData.AgentSerial == MonoSingleton<NetData>.Instant.GetMySerialID())
        {
            VP.SaveButton.transform.localPosition = new Vector2(726, -290);
        }
        // The agent does not get the leave button; everyone else does.
        VP.DisassembleButton.gameObject.SetActive(UIModelManager.MyClub.MyClubData.AgentSerial != MonoSingleton<NetData>.Instant.GetMySerialID());

    }

    protected override void InitData()
    {
        // Only the info flag is reset here; IsEmblemEdited keeps its value.
        Data.IsDataEdited = false;
        managementListController.ShowView();
        managementInfoController.ShowView();
    }

    public override void HideView()
    {
        base.HideView();
        VP.Hide();
    }

    private void OnClickSaveClubInfo()
    {
        // The info request is always sent, even when only the emblem changed; the auto-join bool
        // is sent as a byte.
        MonoSingleton<NetworkSession>.Instant.On_rq_guild_change_info(VP.ManagementInfoVP.ClubName.text, VP.ManagementInfoVP.ClubDescriptionLabel.text, VP.ManagementInfoVP.ClubNoticeLabel.text, (byte)GeneralUtils.BoolToInt(VP.ManagementInfoVP.IsAutoJoin));
        if (Data.IsEmblemEdited)
        {
            if (VP.ManagementInfoVP.Emblem == 0)
            {
                // An emblem value of 0 is replaced by 1001 and written back to the view before the
                // request.
                VP.ManagementInfoVP.Emblem = 1001;
            }
            MonoSingleton<NetworkSession>.Instant.On_rq_guild_change_emblem(VP.ManagementInfoVP.Emblem);
        }
    }

    private void ChangeClubInfoResult(rs_guild_change_info data)
    {
        if (IsActive == false)
        {
            return;
        }
        // Only result 0 clears the edited flag. Codes 1 to 6 show a message and keep the edits
        // pending, and any other code does nothing.
        switch (data.result)
        {
            case 0:
                Data.IsDataEdited = false;
                MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000469"));
                break;
            case 1:
                MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000470"));
                break;
            case 2:
                MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000471"));
                break;
            case 3:
                MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000472"));
                break;
            case 4:
                MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000473"));
                break;
            case 5:
                MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000474"));
                break;
            case 6:
                MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000475"));
                break;
        }
    }

    private void ChangeClubEmblemResult(rs_guild_change_emblem data)
    {
        if (IsActive == false)
        {
            return;
        }
        // Codes 1 and 2 show the same messages as the info change result; only 0 clears
        // IsEmblemEdited.
        switch (data.result)
        {
            case 0:
                Data.IsEmblemEdited = false;
                MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000713"));
                break;
            case 1:
                MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000470"));
                break;
            case 2:
                MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000471"));
                break;
            case 3:
                MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000714"));
                break;
        }
    }

    private void OnClickDisassembleClubInfo()
    {
        // The OK action is the leave request itself; cancel does nothing.
        MonoSingleton<PopupManager>.Instant.AddMsgBoxOkCancel(MonoSingleton<NetworkSession>.Instant.On_rq_leave_guild, null, Localization.Get("22000476"), GeneralUtils.OK, GeneralUtils.NO, true, true);
    }

    private void DisassembleClubResult(rs_leave_guild Data)
    {
        if (IsActive == false)
        {
            return;
        }
        switch (Data.result)
        {
            case 0:
                MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000477"));
                // After a successful leave, ReferenceManager is told to switch from management to
                // the no-club screen.
                ReferenceManager.ShowNoClubMenuFromClubManagement();
                break;
            case 1:
                MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000478"));
                break;
            case 2:
                MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000479"));
                break;
			case 3:
				MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000597"));
				break;
            case 4:
                MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000690"));
                break;
            case 7:
                MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000719"));
                break;
            // Codes 5, 6 and any other value fall through to a debug popup.
            default:
                GeneralUtils.DebugPopup("처리되지 않은 rs_leave_guild Result 값");
                break;
        }
    }

    protected override void ResetData()
    {

    }

}
