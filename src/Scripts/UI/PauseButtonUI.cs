/*
 * Handles the in-match pause and recording buttons: Start hides the Button_Movie child in
 * tutorial, club race and mission modes, OnClickPause opens PauseUI except in tutorial or video
 * replay, and OnClickMovie shows a toast instead of recording when input is blocked or in tutorial
 * or card mode.
 */
using UnityEngine;
using LordeTec;

public class PauseButtonUI : MonoBehaviour
{
    [SerializeField]
    public GameObject                   objPauseUI;
    // Use this for initialization
    void Awake ()
    {
    
    }
    // Use this for initialization
	void Start ()
    {
		Transform findBtn = transform.FindChild( "Button_Movie" );
		if( findBtn != null )
		{
			if( MatchHelper.isTutorialMode() || MatchHelper.isClubRaceMatch() ||MatchHelper.isMissionStage() )
			{
				findBtn.gameObject.SetActive( false );
			}
		}
	}

	// Update is called once per frame
	void Update ()
    {
    }

    /// UI Event handling ///
    public void OnClickPause()
    {
        if( MatchHelper.isTutorialMode() )
            return;

		if( MatchHelper.isVideoReplay() )
			return;
	
		PauseUI.Instant.Show();
    }
	
	public void OnClickMovie()
	{
		// Disable
		if( MatchHelper.isTutorialMode() || !MatchHelper.isUIInputPossible() || MatchHelper.isCardMode() )
		{
			PopupManager.Instant.AddToastMsg(null, Localization.Get("22090038"));			
			return;		
		}
		
		InGameUI.Instant.ShotRecordProc();
	}
}
