/*
 * Holds the widgets of the club battle choice menu and fills them in. Show sets the title and
 * picks the club battle status text, pulse and wing effects from the local
 * BattleStatusData.IsActive flag. It also clears the tournament label, subscribes to two network
 * responses and sends their requests. The two response handlers then set the tournament label's
 * pulse, running effect, qualifier badge and text from the server state. Hide removes both
 * handlers. The info button handlers open popups and log the click to Flurry and Firebase.
 */
using UnityEngine;
using LordeTec;

public class ClubBattleChoiceMenuVP : ComponentMenuVP
{

    [Header("Buttons")]
    public UIButtonX ClubTournamentButton;
    public UIButtonX ClubBattleButton;

    [Header("State Label")]
    public UILabel TournamentStateLabel;
    public UILabel ClubBattleStateLabel;
    public GameObject ClubTournamentQualifier;
    public Transform[] ClubRaceWing;

    [Header("Effect")]
    public Transform TournamentRunning;
    public Transform ClubRaceEffect;

    public override void Show()
    {
        base.Show();

        TitleLabel.text = Localization.Get ("22040002");

        // Cleared so text from an earlier showing does not linger. It stays empty if the
        // remain-time response carries a state or subState that NET_RS_CLUBMTR_REMAIN_TIME does
        // not handle.
        TournamentStateLabel.text = string.Empty;


        if (UIModelManager.ClubBattle.BattleStatusData.IsActive)
        {
            ClubBattleStateLabel.text =  Localization.Get ("22040047");
            // Rewinding before enabling makes the alpha pulse start from its first frame on every
            // Show.
            ClubBattleStateLabel.GetComponent<TweenAlpha>().ResetToBeginning();
            ClubBattleStateLabel.GetComponent<TweenAlpha>().enabled = true;

            ClubRaceEffect.gameObject.SetActive(true);

            for (int i=0;i<ClubRaceWing.Length;i++ )
            {
                ClubRaceWing[i].GetComponent<TweenRotation>().enabled = true;
            }
            
        }
        else
        {
            ClubBattleStateLabel.text =  Localization.Get ("22040055");
            // Color.white has alpha 1, which undoes any partial fade the stopped TweenAlpha left
            // on the label.
            ClubBattleStateLabel.color = Color.white;
            ClubBattleStateLabel.GetComponent<TweenAlpha>().enabled = false;

            ClubRaceEffect.gameObject.SetActive(false);

            for (int i=0;i<ClubRaceWing.Length;i++ )
            {
                ClubRaceWing[i].GetComponent<TweenRotation>().enabled = false;
                // The stopped rotation tween would leave each wing at whatever angle it had
                // reached, so the angles are zeroed back to rest.
                ClubRaceWing[i].transform.localEulerAngles = Vector3.zero;
            }

            
        }

        // The handlers are attached before the requests go out so the responses are caught. Each
        // Show adds one subscription and each Hide removes one, so the two calls must stay paired.
        MonoSingleton<NetworkSession>.Instant.Event.rs_clubtm_info_event += NET_RS_CLUBTM_INFO;
        MonoSingleton<NetworkSession>.Instant.Event.rs_clubmtr_remain_time_event += NET_RS_CLUBMTR_REMAIN_TIME;
        MonoSingleton<NetworkSession>.Instant.On_rq_clubtm_info ();
        MonoSingleton<NetworkSession>.Instant.On_rq_clubmtr_remain_time (); 
    }

    public override void Hide()
    {
        base.Hide ();
        MonoSingleton<NetworkSession>.Instant.Event.rs_clubtm_info_event -= NET_RS_CLUBTM_INFO;
        MonoSingleton<NetworkSession>.Instant.Event.rs_clubmtr_remain_time_event -= NET_RS_CLUBMTR_REMAIN_TIME;
    }

    /// <summary>
    /// Opens the tournament reward popup and logs a ClubVS_Tournament click to both analytics
    /// services.
    /// </summary>
    public void OnClick_ClubTournamentInfo()
    {
        ReferenceManager.ShowClubTournamentReward ();

        FlurryEvent.SendFlurryEvent(PLAY.EventName, PLAY.Name.ClubVS_Tournament.ToString(), "Click");
        ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(PLAY.EventName, PLAY.Name.ClubVS_Tournament.ToString(), "Click");
    }

    /// <summary>
    /// Opens the league info popup and logs a ClubVS_Race click to both analytics services.
    /// </summary>
    public void OnClick_ClubBattleInfo()
    {
        ReferenceManager.ShowClubLeagueInfoPopupFromClubBattle();

        FlurryEvent.SendFlurryEvent(PLAY.EventName, PLAY.Name.ClubVS_Race.ToString(), "Click");
        ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(PLAY.EventName, PLAY.Name.ClubVS_Race.ToString(), "Click");
    }

    public void NET_RS_CLUBTM_INFO (rs_clubtm_info Protocol)
    {
        // Any state above 0 counts as a running tournament: the label pulses and the running
        // effect shows. A state of 0 or less stops the pulse and restores full opacity.
        if (Protocol.state > 0 )
        {
            TournamentStateLabel.GetComponent<TweenAlpha>().ResetToBeginning();
            TournamentStateLabel.GetComponent<TweenAlpha>().enabled = true;
            TournamentRunning.gameObject.SetActive(true);
        }
        else
        {
            TournamentStateLabel.GetComponent<TweenAlpha>().enabled = false;
            TournamentStateLabel.color = Color.white;
            TournamentRunning.gameObject.SetActive(false);
        }

        // Both conditions are needed. For example, state 2 with qualifier 1 shows the badge, while
        // state 1 hides it whatever qualifier holds.
        if(Protocol.state > 1 && Protocol.qualifier != 0)
        {
            ClubTournamentQualifier.SetActive(true);
        }
        else
        {
            ClubTournamentQualifier.SetActive(false);
        }
    }

    public void NET_RS_CLUBMTR_REMAIN_TIME(rs_clubmtr_remain_time Protocol)
    {
        // States 0–2 and 7 use fixed strings. States 3–6 share two format keys, with subState 0
        // picking 22040018 and subState 1 picking 22040019. The value passed to the format falls
        // as the state rises: 3→"32", 4→"16", 5→"8", 6→"4". For example, state 5 with subState 1
        // gives key 22040019 formatted with "8". Any other subState leaves the label unchanged.
        switch (Protocol.state) 
        {
        case 0:
            TournamentStateLabel.text = Localization.Get ("22040054");
            break;
        case 1:
            TournamentStateLabel.text = Localization.Get ("22040049");
            break;
        case 2:
            TournamentStateLabel.text = Localization.Get ("22040071");
            break;
        case 3:
            switch (Protocol.subState)
            {
            case 0:
                TournamentStateLabel.text = string.Format(Localization.Get ("22040018"), "32");
                break;
            case 1:
                TournamentStateLabel.text = string.Format(Localization.Get ("22040019"), "32");
                break;
            }
            break;
            
        case 4:
            switch (Protocol.subState)
            {
            case 0:
                TournamentStateLabel.text = string.Format(Localization.Get ("22040018"), "16");
                break;
            case 1:
                TournamentStateLabel.text = string.Format(Localization.Get ("22040019"), "16");
                break;
            }                

            break;
        case 5:
            switch (Protocol.subState)
            {
            case 0:
                TournamentStateLabel.text = string.Format(Localization.Get ("22040018"), "8");
                break;
            case 1:
                TournamentStateLabel.text = string.Format(Localization.Get ("22040019"), "8");
                break;
            }  

            break;
        case 6:
            switch (Protocol.subState)
            {
            case 0:
                TournamentStateLabel.text = string.Format(Localization.Get ("22040018"), "4");
                break;
            case 1:
                TournamentStateLabel.text = string.Format(Localization.Get ("22040019"), "4");
                break;
            }  

            break;
        case 7:
            switch (Protocol.subState)
            {
            case 0:
                // State 7 uses two unformatted keys, again chosen by subState.
                TournamentStateLabel.text = Localization.Get ("22040020");
                break;
            case 1:
                TournamentStateLabel.text = Localization.Get ("22040021");
                break;
            }
            break;
        }
    }
}
