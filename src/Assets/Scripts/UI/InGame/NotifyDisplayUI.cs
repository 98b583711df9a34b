/*
 * Drives the in-game notification layer of a billiards match: the queued banner for turn, foul and
 * opponent-status messages, win/lose and mission results, 3-cushion score pop-ups, extra-time
 * notes, money effects, character-skill and ball-narration pop-ups. Public Show/Play methods
 * switch the child objects on, fill their labels and restart their tweens, while Update advances
 * the result timer, polls the active money effect and keeps the opponent-wait and disconnect
 * banners in step with the match state. Banner messages go through a queue: PlayNotifyText adds to
 * it, ShowPlayText takes the head, and PlayNotifyFinish or PlayNextText moves to the next one. The
 * result states form a one-way chain, and once a win/lose or mission-end state is entered,
 * ChangeState accepts no further state.
 */
using UnityEngine;
using LordeTec;
using System.Collections.Generic;

public class NotifyDisplayUI : MonoBehaviour {

	/// <summary>
	/// Order matters here: isGameOutState treats WinLose and every value declared after it as
	/// terminal, so a new state added below WinLose is terminal as well.
	/// </summary>
	public enum DisplayState{
		Idle,
		DecideBallGrop,
		Success,
		Fail,
	    WinLose,
		MissionEnd,
		WinLoseFinish
	};

	public enum PlayNotifyType{
		None,
		CueBreakBall,
		
		OtherPlayerWait,
		OtherPlayerDisconnect,
		
		Turn,
		FreeBall,
		CueBallNotHit,
		ShotOtherBall,
		CueBallPocket,
		CallPocket,
	};

	public enum NarrationType{
		Happy,
		Sorry,
		Best,
		Flat,
		Smile,
		Good
	};

	public enum ExtraTimeType{
		WinFirst,
		WinSecond
	};

	/// <summary>
	/// Keeps the arguments of the latest money effect so that OnMoneyEffectFinish can still use
	/// them after the effect has finished playing.
	/// </summary>
	public class MoneyEffUnit{
		public long serialID = 0;
		public long takeMoney = 0;
		public long otherMoney = 0;
		public long changeMoney = 0;
		public bool isTableMoneyReset = false;
	};

	[SerializeField]
	public GameObject legendCueAddScore = null;

	[SerializeField]
	public GameObject charSkillNotify = null;

	[SerializeField]
	public GameObject ballGroupText = null;

	[SerializeField]
	public GameObject winText = null;

	[SerializeField]
	public GameObject loseText = null;
	
	[SerializeField]
	public GameObject successText = null;

	[SerializeField]
	public GameObject failText = null;
    
	[SerializeField]
	public GameObject playNotify = null;
    
	[SerializeField]
	public UILabel uiNotifyText = null;

	[SerializeField]
	public GameObject objExtraTime = null;
	
	[SerializeField]
	public GameObject objMoneyEff2 = null;
		
	[SerializeField]
	public GameObject objBallNarration = null;

	/// <summary>
	/// Countdown group under playNotify; TimeSec1 and TimeSec2 show the tens and ones digit of the
	/// opponent's remaining reconnect time.
	/// </summary>
	private GameObject       playNotifyTime;
	private UISprite         compTimeSec1;
	private UISprite         compTimeSec2;
	/// <summary>
	/// Last value written to the digit sprites, so they are only reassigned when the whole-second
	/// value changes.
	/// </summary>
	private int              disconnectRemainTime;

	private GameObject       playNotifyWarning;
				
	/// <summary>
	/// Slide tweens on playNotify; ShowPlayText treats index 1 as the one whose delay holds the
	/// banner on screen.
	/// </summary>
	private TweenPosition[]  playTweenPos;
	/// <summary>
	/// Resting local position of the banner, cached in Awake; ShowPlayText keeps its x and restarts
	/// it at y -380.
	/// </summary>
	private Vector3          oriPlayText = Vector3.zero;
	/// <summary>
	/// Design-time delay of the second tween, restored for ordinary messages after the wait and
	/// disconnect messages have raised it to 300.
	/// </summary>
	private float 			playOutDelayTime = 0;

	/// <summary>
	/// FIFO queue of pending banner messages; PlayNotifyText never adds a type that is already
	/// queued.
	/// </summary>
	private List<PlayNotifyType> playTextList = new List<PlayNotifyType>();
	/// <summary>
	/// Type of the banner currently shown, or None once the queue has run empty.
	/// </summary>
	private PlayNotifyType       currNotifyType = PlayNotifyType.None;
			
	private DisplayState displayState = DisplayState.Idle;
   	/// <summary>
   	/// Shared by every timed state, so starting one result display restarts the countdown for any
   	/// other.
   	/// </summary>
   	private ElapsedTimer timer = new ElapsedTimer();
	private static NotifyDisplayUI _Instant = null;
			
	
	private MoneyEffType moneyEffType = MoneyEffType.EffPlayer;
	private MoneyEffUnit moneyEffUnit = new MoneyEffUnit();
	/// <summary>
	/// Non-null only while a money effect is playing; Update polls it and clears it after calling
	/// OnMoneyEffectFinish.
	/// </summary>
	private NotifyMoneyEffectUI moneyEffectUI = null;


	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so it is null before this component wakes and after
	/// it is destroyed.
	/// </summary>
	public static NotifyDisplayUI Instant
	{
		get{ return _Instant;}
	}
	
	void Awake()
	{
		// The countdown and warning children are optional; if they are missing, their fields stay
		// null.
		Transform hasTimeChild = playNotify.transform.FindChild("PlayNotifyTime");
		if( (hasTimeChild != null) )
		{
			playNotifyTime = hasTimeChild.gameObject;
			
			Transform timeSec1Child = hasTimeChild.FindChild("TimeSec1");
			Transform timeSec2Child = hasTimeChild.FindChild("TimeSec2");
			
			compTimeSec1 = timeSec1Child.GetComponent<UISprite>();
			compTimeSec2 = timeSec2Child.GetComponent<UISprite>();
			playNotifyTime.SetActive(false);
		}
		
		Transform hasWarningChild = playNotify.transform.FindChild("PlayNotifyWarning");
		if( (hasWarningChild != null) )
		{
			playNotifyWarning = hasWarningChild.gameObject;
			playNotifyWarning.SetActive(false);
		}

		oriPlayText = playNotify.transform.localPosition;
		playTweenPos = playNotify.GetComponents<TweenPosition>();
		if(playTweenPos != null){
			// Requires at least two TweenPosition components on playNotify, since index 1 is read
			// directly.
			playOutDelayTime = playTweenPos[1].delay;
		}
		
		// Everything starts hidden; the public Show methods are the only path that turns these
		// objects back on.
		legendCueAddScore.SetActive(false);
		charSkillNotify.SetActive(false);

		ballGroupText.SetActive(false);
		winText.SetActive(false);
		loseText.SetActive(false);
		successText.SetActive(false);
		failText.SetActive(false);
		playNotify.SetActive(false);

		// Assigned last, so callers that reach Instant find the children already cached and
		// hidden.
		_Instant = this;
	}

	// Use this for initialization
	void Start () 
	{
    }
	
	// Update is called once per frame
	void Update () {
	
		// Pressing M shows the foul-guard skill pop-up, which still passes through the AI and
		// FoulGuardInfo checks in ShowCharSkillNotify.
		if(Input.GetKeyDown( KeyCode.M )){
			ShowCharSkillNotify( CHAR_SKILL_TYPE.CHAR_SKILL_FOUL_GUARD );
		}

		float deltaTime = Time.deltaTime;
		switch(displayState){
		// Win/lose and mission end never go back to Idle; they stop at WinLoseFinish, which
		// isGameOutReady reports to callers.
		case DisplayState.WinLose:
		case DisplayState.MissionEnd:
			// WinLose runs 4 s and MissionEnd 2 s, as set in ChangeState.
			timer.UpdateFrame(deltaTime);
			if(timer.isFinish()){
				displayState = DisplayState.WinLoseFinish;
			}
			break;
		case DisplayState.Success:
		case DisplayState.Fail:
			// After the 1.5 s set by ChangeState, the success or fail text is hidden and the state
			// returns to Idle directly, without going through ChangeState.
			timer.UpdateFrame(deltaTime);
			if(timer.isFinish()){
				if(displayState == DisplayState.Success){
					successText.SetActive(false);
				}else{
					failText.SetActive(false);
				}
				displayState = DisplayState.Idle;
			}
			break;
		}
		if(moneyEffectUI != null)
		{
			moneyEffectUI.UpdateFrame(deltaTime);
			if(moneyEffectUI.isFinish())
			{
				// The finish handler reads moneyEffUnit, so the unit must not be overwritten until
				// this has run.
				OnMoneyEffectFinish();		
				moneyEffectUI = null;
			}					
		}
		
		// The narration bubble follows the current cue ball each frame while it is shown; the
		// offsets move it up and to the right of the ball in UI space.
		if(objBallNarration.activeSelf){
			int ballID = MatchHelper.GetCurrCueBallIndex();
			Vector3 ballUIPos = (Vector3)BPUIHelper.BallToUIPosition(ballID);
			ballUIPos.x += 0.35f; // add cueball radius
			ballUIPos.y += 0.17f; // add cueball radius
			objBallNarration.transform.position = ballUIPos;
		}

		// The wait and disconnect banners stay logically current but are only visible while it is
		// the opponent's turn, or while this side waits for the turn or for a shot result.
		if(currNotifyType == PlayNotifyType.OtherPlayerDisconnect)
		{
			Player OPPlayer = MatchHelper.GetPlayer((int)Player.ArrayIndex.ArrayIndex_Opponent);
			if(OPPlayer != null && OPPlayer.NetStatus.netDisconnect)
			{
				MatchState MS = MatchHelper.GetMatchState();
				if( !MatchHelper.isMyTurn() || MS == MatchState.TurnWait || MS == MatchState.ShotResultWait)
				{
					playNotify.SetActive(true);			
				}
				else
				{
					playNotify.SetActive(false);						
				}
				// Refreshes the countdown every frame; the sprites only change when the
				// whole-second value changes.
				RefreshDisconnectTime();	
			}
		}
        else if(currNotifyType == PlayNotifyType.OtherPlayerWait)
		{
			MatchState MS = MatchHelper.GetMatchState();			
			if( !MatchHelper.isMyTurn() || MS == MatchState.TurnWait || MS == MatchState.ShotResultWait)
			{
				playNotify.SetActive(true);			
			}
			else
			{
				playNotify.SetActive(false);						
			}
		}		
	}	

	void OnDestroy()
	{
		_Instant = null;
	}

	/// <summary>
	/// Returns from DecideBallGrop to Idle, unless a terminal result state has already been
	/// entered, in which case ChangeState ignores it.
	/// </summary>
	public void BallGroupDisplayFinish()
	{
		ChangeState( DisplayState.Idle );
    	ballGroupText.SetActive(false);
    }
	
	/// <summary>
	/// Moves the banner to the next queued message. If Update has hidden a wait or disconnect
	/// banner because it is this player's turn, the banner is kept instead of being replaced.
	/// </summary>
	public void PlayNotifyFinish(){
		if( playNotify.activeSelf == false )
		{
			if(currNotifyType == PlayNotifyType.OtherPlayerWait || currNotifyType == PlayNotifyType.OtherPlayerDisconnect )
			{
				return; // always display
			}
		}
		ShowPlayText();
	}
	
	public void PlayExtraTimeFinish(){
		objExtraTime.SetActive(false);
	}
	
	public void LegendCueSkillFinish(){
		legendCueAddScore.SetActive(false);
	}
		
	/// <summary>
	/// Splits the opponent's remaining wait time into two digit sprites, e.g. 27 seconds gives "2"
	/// and "7" and 5 seconds gives "0" and "5".
	/// </summary>
	void RefreshDisconnectTime(){
		
		Player OPPlayer = MatchHelper.GetPlayer((int)Player.ArrayIndex.ArrayIndex_Opponent);

		if(OPPlayer != null)
		{
			PlayerNetStatus NS = OPPlayer.NetStatus;
			if(OPPlayer.NetStatus.netDisconnect)
			{ 
				// The cast drops the fraction, so 27.9 seconds shows as 27.
				int remain = (int)NS.RemainWaitingTime();
				
				if(disconnectRemainTime != remain)
				{
					disconnectRemainTime = remain;
					int ten = disconnectRemainTime / 10;
					int one = disconnectRemainTime % 10;
					compTimeSec1.spriteName = ten.ToString();
					compTimeSec2.spriteName = one.ToString();
				}
			}
		}
	}
		
	bool isGameOutState (){
		// Relies on enum order: WinLose, MissionEnd and WinLoseFinish are the values at or after
		// WinLose.
		if( (int)displayState >= (int)DisplayState.WinLose)
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Once a terminal state is reached, every later request is ignored, so a late Success or
	/// DecideBallGroup cannot cancel a result display. Timed states start the shared timer; Idle
	/// and DecideBallGrop run without one.
	/// </summary>
	private void ChangeState( DisplayState state ){

		if( isGameOutState() ) 
		{
			return;
		}

		switch( state )
		{
		case DisplayState.WinLose:
			timer.StartTimer(4.0f);
			break;
		case DisplayState.MissionEnd:
			timer.StartTimer(2.0f);
			break;
		case DisplayState.Success:
		case DisplayState.Fail:
			timer.StartTimer(1.5f);
			break;
		}
		displayState = state;
	}
		
	/// <summary>
	/// Pops the head of the queue and shows it. If the queue is empty, it clears currNotifyType and
	/// hides the banner, which is how a finished banner sequence ends.
	/// </summary>
	private void ShowPlayText()
	{
		if(playTextList.Count == 0)
		{
			currNotifyType = PlayNotifyType.None;
			playNotify.SetActive(false);			
			return;
		}
		
		string playerNickName = string.Empty;
		// The names are swapped against the helpers: currTurnPlayer holds the previous-turn player
		// and otherPlayer the current-turn player. The nickname prefix comes from the current-turn
		// player.
		Player currTurnPlayer = MatchHelper.GetPrevTurnPlayer();
		Player otherPlayer = MatchHelper.GetCurrTurnPlayer();
		if(otherPlayer != null)
		{

			if(MatchHelper.isExerciseMatch())
			{
				// In exercise matches a fixed localized label replaces the nickname, chosen by
				// whether the current-turn player is the local one.
				playerNickName = ( otherPlayer.arrayIndex == (int)Player.ArrayIndex.ArrayIndex_Local ? Localization.Get("11100053") : Localization.Get("11100054"));
			}
			else
			{			
				playerNickName = otherPlayer.nickName;
			}
		}
		string resultText = string.Empty;
		PlayNotifyType newNotifyType = playTextList[0];
		switch(newNotifyType)
		{
		case PlayNotifyType.CueBreakBall:
			resultText = playerNickName + Localization.Get("11100044");
			break;
		case PlayNotifyType.OtherPlayerWait:
			resultText = Localization.Get("11100045");
			break;
		case PlayNotifyType.OtherPlayerDisconnect:
			resultText = Localization.Get("11110000");
			break;
		case PlayNotifyType.Turn:
			resultText = playerNickName + Localization.Get("11100046");
			break;
		case PlayNotifyType.FreeBall:
			resultText = playerNickName + Localization.Get("11100047");
			break;
		case PlayNotifyType.CueBallNotHit:
			resultText = Localization.Get("11100048");
			break;
		case PlayNotifyType.ShotOtherBall:
			// The ball-group wording depends on the previous-turn player's group, i.e. the player
			// who made the shot.
			if(currTurnPlayer.CurrPlayBallType == PlayBallType.SolidBall)
			{
				resultText = playerNickName + Localization.Get("11100049");
			}
			else
			{
				resultText = playerNickName + Localization.Get("11100050");
			}
			break;
		case PlayNotifyType.CueBallPocket:
			// Uses the previous-turn player's name, replacing the current-turn name set above.
			playerNickName = currTurnPlayer.nickName;
			resultText = playerNickName + Localization.Get("11100051");
			break;
		case PlayNotifyType.CallPocket:
			resultText = Localization.Get("11100052");
			break;
		}
		
		uiNotifyText.text = resultText;
		for(int i = 0 ; i <playTweenPos.Length; i ++ )
		{
			if(i == 1)
			{
				// A 300-second delay on the second tween keeps the wait and disconnect banners up
				// until they are removed explicitly; other types get the saved delay back.
				if(newNotifyType == PlayNotifyType.OtherPlayerWait || newNotifyType == PlayNotifyType.OtherPlayerDisconnect)
				{
					playTweenPos[i].delay = 300;	//inifinity		
				}else{
					playTweenPos[i].delay = playOutDelayTime;		
				}
			}
			playTweenPos[i].enabled = true;
			// Re-enabling and rewinding replays the slide from the start even if the tween was
			// still running for the previous message.
			playTweenPos[i].ResetToBeginning();
		}
		
		playNotify.transform.localPosition = new Vector3(oriPlayText.x, -380, 0);
		playNotify.SetActive(true);
		// The head is removed only after it has been displayed, and currNotifyType is updated last
		// so that the disconnect check below sees the new type.
		playTextList.RemoveAt(0);
		currNotifyType = newNotifyType;
		
		if(currNotifyType == PlayNotifyType.OtherPlayerDisconnect)
		{
			playNotifyTime.SetActive(true);
			RefreshDisconnectTime();			
		}
		else
		{
			playNotifyTime.SetActive(false);			
		}
	}		
		
	/// <summary>
	/// Creates an effect prefab under objMoneyEff2 and draws all its renderers above what is
	/// already there. The queue is the highest found under objMoneyEff2 plus the offset, e.g. 3000
	/// + 5 = 3005. If none is found (negative result), 10500 + offset is used instead.
	/// </summary>
	public void CreateMoneyEffect(string prefabName, Vector3 pos, Vector3 scale, int renderQueueOffset)
	{		
		GameObject go = AssetObject.CreateGameObject(prefabName);
		go.transform.parent = objMoneyEff2.transform;
		go.transform.localPosition = pos;
		go.transform.localScale = scale;
		
		objMoneyEff2.SetActive(true);
		
     	// Measured after the new object is parented, so its own renderers are counted in the
     	// search too.
     	int maxTopQueue =	GlobalUtility.FindAllTopRendererQueueTransform(objMoneyEff2.transform);
		
		if(maxTopQueue < 0)
		{
			maxTopQueue = 10500 + renderQueueOffset;
		}
		else{
			maxTopQueue += renderQueueOffset;
		}
  		List<Renderer> renderList = new List<Renderer>();	
		GlobalUtility.FindAllRendererTransform(go.transform, renderList);
		
		
		foreach(Renderer render in renderList)
		{
			if(render.material != null)
			{
				render.material.renderQueue = maxTopQueue;
			}
		}
	}	
		
	/// <summary>
	/// Shows the legend-cue bonus pop-up with the cue image of whichever side is shooting, then
	/// replays all its position, scale, alpha and rotation tweens from the start.
	/// </summary>
	private void ShowLegendCueAddScoreEffect()
	{
		legendCueAddScore.SetActive(true);

		Transform cueChild = legendCueAddScore.transform.FindChild("CueImage");
		UITexture compCue = cueChild.GetComponent<UITexture>();
		
		if(MatchHelper.isMyTurn())
		{
			compCue.mainTexture = CueModel.MyCue.Image;
		}
		else
		{
			compCue.mainTexture = CueModel.OpponentCue.Image;
		}

		TweenPosition[] tPos = legendCueAddScore.GetComponents<TweenPosition>();
		foreach(TweenPosition aTPos in tPos )
		{
			aTPos.enabled = true;
			aTPos.ResetToBeginning();
		}
		
		TweenScale[] tScale = legendCueAddScore.GetComponents<TweenScale>();
		foreach(TweenScale aTScale in tScale )
		{
			aTScale.enabled = true;
			aTScale.ResetToBeginning();
		}
		TweenAlpha[] tAlpha = legendCueAddScore.GetComponents<TweenAlpha>();
		foreach(TweenAlpha aTAlpha in tAlpha )
		{
			aTAlpha.enabled = true;
			aTAlpha.ResetToBeginning();
		}
		TweenRotation[] tRotation = legendCueAddScore.GetComponents<TweenRotation>();
		foreach(TweenRotation aTRotation in tRotation )
		{
			aTRotation.enabled = true;
			aTRotation.ResetToBeginning();
		}		
	}
		
	/// <summary>
	/// Nothing is shown for an AI turn or when the current-turn player has no FoulGuardInfo. The
	/// label text is only set for the foul-guard skill type; the TurnLabel child is optional.
	/// </summary>
	private void ShowCharSkillNotify(CHAR_SKILL_TYPE skillType)
	{		
		if(MatchHelper.isCurrTurnAIPlayer()){
			return;
		}
		
		Player player = MatchHelper.GetCurrTurnPlayer();

		FoulGuard foulGuard = player.FoulGuardInfo;
		if(foulGuard == null){
			return;
		}
				
		charSkillNotify.SetActive(true);

		Transform charChild = charSkillNotify.transform.FindChild("CharImage");
		UITexture compChar = charChild.GetComponent<UITexture>();
		compChar.mainTexture = foulGuard.portrait;
		
		Transform lableChild = charSkillNotify.transform.FindChild("TurnLabel");
		if(lableChild != null)
		{
			UILabel compLable = lableChild.GetComponent<UILabel>();
			if(skillType == CHAR_SKILL_TYPE.CHAR_SKILL_FOUL_GUARD){
				compLable.text = string.Format(Localization.Get("22010071"), foulGuard.charName);
			}
		}

		TweenPosition[] tPos = charSkillNotify.GetComponents<TweenPosition>();
		foreach(TweenPosition aTPos in tPos )
		{
			aTPos.enabled = true;
			aTPos.ResetToBeginning();
		}
		
		TweenScale[] tScale = charSkillNotify.GetComponents<TweenScale>();
		foreach(TweenScale aTScale in tScale )
		{
			aTScale.enabled = true;
			aTScale.ResetToBeginning();
		}
		TweenAlpha[] tAlpha = charSkillNotify.GetComponents<TweenAlpha>();
		foreach(TweenAlpha aTAlpha in tAlpha )
		{
			aTAlpha.enabled = true;
			aTAlpha.ResetToBeginning();
		}
		TweenRotation[] tRotation = charSkillNotify.GetComponents<TweenRotation>();
		foreach(TweenRotation aTRotation in tRotation )
		{
			aTRotation.enabled = true;
			aTRotation.ResetToBeginning();
		}		
	}
	
	/// <summary>
	/// Runs after a money effect finishes: it refreshes the table money display and, for a player
	/// effect, shows the take-money result on that player's panel. It then spawns the closing chip
	/// burst over the table or over the local (left) or opponent (right) side.
	/// </summary>
	public void OnMoneyEffectFinish()
	{		
		Vector3 pos = Vector3.zero;
        
		if(moneyEffType == MoneyEffType.EffTable)
		{
			InGameWinPrize.Instant.ShowCushion3TableMoneyUI();
			pos = new Vector3(-2.0f, 320f , 0);
		}else{
			
			// A player effect can also reset the table pot, so the table money display is
			// refreshed in that case too.
			if(moneyEffUnit.isTableMoneyReset)
			{
				InGameWinPrize.Instant.ShowCushion3TableMoneyUI();
			}
			
			Player player = LordeTec.MatchHelper.GetPlayerFromSerialID(moneyEffUnit.serialID) ;			
			PlayerUI comp = InGameUI.Instant.GetPlayerUIComponent(player.arrayIndex);
			comp.ShowCushion3TakeMoney(moneyEffUnit.serialID, moneyEffUnit.takeMoney, moneyEffUnit.otherMoney, moneyEffUnit.changeMoney);

			if(player.arrayIndex == (int)Player.ArrayIndex.ArrayIndex_Local)
			{
				pos = new Vector3(-120.0f, 330.0f, 0);
			}else{
				pos = new Vector3(120.0f, 330.0f, 0);			
			}
		}
		
		// The closing burst uses a render-queue offset of 5 so it draws above the effects already
		// under objMoneyEff2.
		CreateMoneyEffect("FX/Particles/InGame_3cushion_chip_last_fx.prefab", pos, new Vector3(20,20,1), 5);
		
	}
		
	
	public void OnBallNarrationFinish()
	{
		objBallNarration.SetActive(false);
	}
	///////////////////////////////////////////////
	
	public void DecideBallGroup(LordeTec.PlayBallType playBallType)
	{
		string msg = string.Empty;
		if(playBallType == LordeTec.PlayBallType.SolidBall)
		{
			msg = Localization.Get("11100042");
		}
		else
		{
			msg = Localization.Get("11100043");
		}
		
		ballGroupText.SetActive(true);
		UILabel comp = ballGroupText.GetComponent<UILabel>();
		comp.text = msg;
		
		ChangeState( DisplayState.DecideBallGrop );
    }
	
	/// <summary>
	/// Only a win plays the impact sound. The 4-second timer that starts here leads to
	/// WinLoseFinish, which isGameOutReady then reports.
	/// </summary>
	public void WinLose( bool win ){
		if( win ) {
			MonoSingleton<JukeBox>.Instant.Play("IMPACT");
			winText.SetActive( true );	
			UILabel comp = winText.GetComponent<UILabel>();
			comp.text = string.Format("{0}!", Localization.Get("11100037"));
		}else{
			loseText.SetActive( true );
			UILabel comp = loseText.GetComponent<UILabel>();
			comp.text = string.Format("{0}!", Localization.Get("11100038"));
		}
		ChangeState( DisplayState.WinLose );
	}

	/// <summary>
	/// Routes a single-player wave result: success shows the next wave number, failure shows the
	/// fail text; both clear after 1.5 s.
	/// </summary>
	public void SuccessFail(bool result, int nextwave)
	{
		if(result)
		{
			SingleNextWave(nextwave);
		}else{
			SingleFail();
		}			
	}
	
	public void SingleFail()
	{
		failText.SetActive(true);
		ChangeState(DisplayState.Fail);
	}
	
	public void SingleNextWave(int nextwave)
	{	
		MonoSingleton<JukeBox>.Instant.Play("IMPACT");
		successText.SetActive(true);
		UILabel comp = successText.GetComponent<UILabel>();
		comp.text = string.Format("{0} {1}", Localization.Get("11100041"), nextwave);
	
		ChangeState(DisplayState.Success);
	}
	
	/// <summary>
	/// Uses the win/lose texts with the mission strings. Its 2-second timer also ends in
	/// WinLoseFinish.
	/// </summary>
	public void MissionComplete( bool success ){
		if( success ) {
			MonoSingleton<JukeBox>.Instant.Play("IMPACT");
			winText.SetActive( true );
			UILabel comp = winText.GetComponent<UILabel>();
			comp.text = string.Format("{0}!",  Localization.Get("11100039"));
		}else{
			loseText.SetActive( true );
			UILabel comp = loseText.GetComponent<UILabel>();
			comp.text = string.Format("{0}!",  Localization.Get("11100040"));
		}
		ChangeState( DisplayState.MissionEnd );
	}
    /// <summary>
    /// Same texts as MissionComplete but leaves displayState unchanged, so it never makes
    /// isGameOutReady true. On success, the unlock popup opens when the win text's scale tween
    /// finishes.
    /// </summary>
    public void MissionCompleteNoTimer(bool success)
    {
        if(success)
	    {
            MonoSingleton<JukeBox>.Instant.Play("IMPACT");
            winText.SetActive(true);
            UILabel comp = winText.GetComponent<UILabel>();
            comp.text = string.Format("{0}!",  Localization.Get("11100039"));

            winText.GetComponent<TweenScale>().AddOnFinished(() => 
            {
                ReferenceManager.ShowContentsUnlockedPopup(ContentsUnlockedPopupModel.ContentUnlockedState.StageClear);
            });
	    }
	    else
	    {
            loseText.SetActive(true);
            UILabel comp = loseText.GetComponent<UILabel>();
            comp.text = string.Format("{0}!", Localization.Get("11100040"));
	    }
   }

	/// <summary>
	/// Admission rules for the banner queue: nothing gets in while a disconnect banner is showing;
	/// a disconnect empties the queue and shows at once; a wait is dropped while a wait or
	/// disconnect is already up; duplicates of a queued type are dropped. Anything else is queued,
	/// and shown right away only if the banner is idle.
	/// </summary>
	public void PlayNotifyText(PlayNotifyType type)
	{
		if(playNotify.activeSelf == true && currNotifyType == PlayNotifyType.OtherPlayerDisconnect ){
			return; // always 
		}
		
		if(type == PlayNotifyType.OtherPlayerDisconnect )
		{
			// Clearing first makes the disconnect the only entry, so ShowPlayText shows it
			// immediately instead of after older messages.
			playTextList.Clear();
			playTextList.Add(type);
    		ShowPlayText();
			return;
		}else if( type == PlayNotifyType.OtherPlayerWait && playNotify.activeSelf ){
			
			if(currNotifyType == PlayNotifyType.OtherPlayerWait || currNotifyType == PlayNotifyType.OtherPlayerDisconnect)
			{
				return;
			}
		}
		
				
      	for(int i = 0; i < playTextList.Count; i ++)
		{	
		    if(playTextList[i] == type)
			{
				return;				
			}		
		}
       
		playTextList.Add(type);
		if(playNotify.activeSelf == false)
		{
    		ShowPlayText();
		}
    }

	/// <summary>
	/// Puts up the disconnect banner and then starts the opponent's reconnect wait with the given
	/// time; from then on Update refreshes the countdown each frame.
	/// </summary>
	public void PlayNotifyTextDisconnect(long waitingTime){
		PlayNotifyText(PlayNotifyType.OtherPlayerDisconnect);
		LordeTec.Player OPPlayer = MatchHelper.GetPlayer((int)Player.ArrayIndex.ArrayIndex_Opponent);		
		OPPlayer.NetStatus.Disconnect(waitingTime);
    }
	
	public void PlayNotifyTextDisconnectWarning(){
    }
	
	/// <summary>
	/// Goes backwards so that RemoveAt does not shift an unchecked entry into the current index and
	/// skip it.
	/// </summary>
	public void RemovePlayNextText(PlayNotifyType type){
		if(playTextList == null || playTextList.Count == 0 )
		{
			return;
		}

		for(int i = playTextList.Count -1; i >= 0 ; i --)
		{
			if(playTextList[i] == type)
			{
				playTextList.RemoveAt(i);
			}		
		}
	}
	
	/// <summary>
	/// Outside race and club-race matches the opponent is marked reconnected first. Any queued wait
	/// or disconnect entries are then dropped, and if one is on screen the banner moves to the next
	/// message.
	/// </summary>
	public void RemovePlayOtherPlayerWaitText(){
		
		if(MatchHelper.isRaceMatch() == false &&
			   MatchHelper.isClubRaceMatch() == false)
		{		
			Player OPPlayer = LordeTec.MatchHelper.GetPlayer((int)LordeTec.Player.ArrayIndex.ArrayIndex_Opponent);
			OPPlayer.NetStatus.Reconnect();
		}
		
		RemovePlayNextText(PlayNotifyType.OtherPlayerWait);
		RemovePlayNextText(PlayNotifyType.OtherPlayerDisconnect);
			
		if(playNotify.activeSelf){
			if(currNotifyType == PlayNotifyType.OtherPlayerWait || currNotifyType == PlayNotifyType.OtherPlayerDisconnect )
			{
				PlayNextText();
			}
		}
	}
	
	/// <summary>
	/// Clearing currNotifyType before hiding stops PlayNotifyFinish from treating the hidden banner
	/// as a wait or disconnect banner that must be kept.
	/// </summary>
	public void PlayNextText(){
		currNotifyType = PlayNotifyType.None; //always show 
        playNotify.SetActive(false);
		ShowPlayText();
	}
		
	/// <summary>
	/// The localized rule text is used as a format string, and its {0} receives the score. A score
	/// of 0 shows no pop-up, though the legend-cue effect may still play. A negative score uses the
	/// foul prefab with a red gradient; a positive score picks the message prefab and sound pitch
	/// from the shooter's cushion combo.
	/// </summary>
	public void Play3CushionResult(LordeTec.Rule3CushionType ruleType, int score, string matchPatternName, bool legendAddScore){
		
		if(legendAddScore)
		{
			ShowLegendCueAddScoreEffect();
		}

		string textRecords = string.Empty;
	
		switch(ruleType)
		{
		case LordeTec.Rule3CushionType.Rule0Cushion:
			textRecords = Localization.Get("11100055");
			break;
		case LordeTec.Rule3CushionType.Rule1Cushion:
			textRecords = Localization.Get("11100056");
			break;
		case LordeTec.Rule3CushionType.Rule2Cushion:
			textRecords = Localization.Get("11100057");
			break;
		case LordeTec.Rule3CushionType.Rule3Cushion:
			textRecords = Localization.Get("11100058");
			break;
		case LordeTec.Rule3CushionType.Rule1OutsideRail:
			textRecords = Localization.Get("11100059");
			break;
		case LordeTec.Rule3CushionType.Rule2OutsideRail:
			textRecords = Localization.Get("11100060");
			break;
		case LordeTec.Rule3CushionType.Rule3OutsideRail:
		case LordeTec.Rule3CushionType.Rule4OutsideRail:
		case LordeTec.Rule3CushionType.Rule5OutsideRail:
		case LordeTec.Rule3CushionType.Rule6OutsideRail:
		case LordeTec.Rule3CushionType.Rule7OutsideRail:
		case LordeTec.Rule3CushionType.Rule8OutsideRail:
		case LordeTec.Rule3CushionType.Rule9OutsideRail:
		case LordeTec.Rule3CushionType.Rule10OutsideRail:
			textRecords = Localization.Get("11100061");
			break;
		case LordeTec.Rule3CushionType.RuleFoul:
			textRecords = Localization.Get("11100063");
			break;
		}
		
		// The pattern name goes on a second line of the same label.
		if(matchPatternName != null && !matchPatternName.Equals(string.Empty))
		{
			textRecords += string.Format("\n{0}", matchPatternName);
		}
		
		if(score != 0)
		{	
			string ResPath = "GUI/UI_InGame/InGame_message_1.prefab";
			if(score < 0)
			{
				ResPath = "GUI/UI_InGame/InGame_3cushion_foul.prefab";
			}
			else
			{
				float nicePitch = 0.6f;
					
				LordeTec.Player CurTurnPlayer = LordeTec.MatchHelper.GetCurrTurnPlayer();
				// Combo 2 picks message_2 at pitch 0.8, combo 3 or more picks message_3 at pitch
				// 1.0, and anything else keeps message_1 at pitch 0.6.
				if(CurTurnPlayer.CushionCombo == 2)
				{
					ResPath = "GUI/UI_InGame/InGame_message_2.prefab";
					nicePitch = 0.8f;
				}
				else if(CurTurnPlayer.CushionCombo >= 3)
				{
					ResPath = "GUI/UI_InGame/InGame_message_3.prefab";
					nicePitch = 1.0f;
				}
				MonoSingleton<JukeBox>.Instant.Play("INGAME_SHOT_NICE", false, nicePitch);
			}			
			
			GameObject r = AssetObject.CreateGameObject( ResPath );
			if( r == null ) { return; }
			r.SetActive(true);
			UILabel notifyText = null;
			
			if(score > 0)
			{
				Transform nText = r.transform.FindChild("InGame_3cushion_1_fx");
				if(nText == null){ return; }
				notifyText = nText.GetComponent<UILabel>();
				if( notifyText == null ){	return; }
			}
			else
			{
				Transform nText = r.transform.FindChild("InGame_3cushion_1_fx"); //foul
				if(nText == null){ return; }
				
				notifyText = nText.GetComponent<UILabel>();
				if( notifyText == null ){	return; }
			}
			
			// Parented and placed only after the label has been found, 100 units above this
			// object's origin.
			r.transform.parent = gameObject.transform;
			r.transform.localPosition = new Vector3( 0f, 100f, 0f );
			r.transform.localScale = Vector3.one;			
			notifyText.text = string.Format(textRecords, score);
			
			if(score < 0)
			{
				notifyText.gradientTop = new Color(1.0f, 0.3f, 0.3f);
				notifyText.gradientBottom = new Color(1.0f, 0.0f, 0.0f);
			}
		}
	}

	/// <summary>
	/// Under 60 seconds the note shows whole seconds, otherwise whole minutes rounded down, e.g.
	/// 45.9 gives 45 seconds and 150 gives 2 minutes. The two description lines depend only on the
	/// type; winSerialID is not read.
	/// </summary>
	public void ShowExtraTimeNotify(ExtraTimeType type, float extraTime, long winSerialID)
	{
		objExtraTime.SetActive(true);
		string timeText = string.Empty;
		string myHost = string.Empty;
		string opponentHost = string.Empty;
		
		if(extraTime < 60.0f)
		{
			timeText = (int)extraTime + Localization.Get("11100064");
		}else{
			int minutList = (int)(extraTime / 60.0f);
			timeText = minutList + Localization.Get("11100065");
		}
		
		switch(type)
		{	
		case ExtraTimeType.WinFirst:
			myHost = Localization.Get("11100066");
			opponentHost = Localization.Get("11100068");
			break;
		case ExtraTimeType.WinSecond:
			myHost = Localization.Get("11100067");
			opponentHost = Localization.Get("11100069");
			break;
		}
	
		Transform groupChild = objExtraTime.transform.FindChild("ExtraTimeGroup");
		Transform noteChild = groupChild.FindChild("TimeNote");
		Transform firstChild = groupChild.FindChild("TimeDesc1");
		Transform secondChild = groupChild.FindChild("TimeDesc2");
		
		noteChild.GetComponent<UILabel>().text = timeText;
		firstChild.GetComponent<UILabel>().text = myHost;
		secondChild.GetComponent<UILabel>().text = opponentHost;
		
		TweenPosition[] tPos = objExtraTime.GetComponents<TweenPosition>();
		foreach(TweenPosition aTPos in tPos )
		{
			aTPos.enabled = true;
			aTPos.ResetToBeginning();
		}
	}
	
	/// <summary>
	/// Stores the arguments in moneyEffUnit before the effect starts, because OnMoneyEffectFinish
	/// reads them later. A new call replaces any effect that is still playing, so its finish
	/// handler is never run.
	/// </summary>
	public void ShowCushion3TakeMoneyEffect2(long serialID, long takeMoney, long otherMoney, long changeMoney, bool tableMoneyReset){
		moneyEffType = MoneyEffType.EffPlayer;
		
		moneyEffUnit.serialID = serialID;
		moneyEffUnit.takeMoney = takeMoney;
		moneyEffUnit.otherMoney = otherMoney;
		moneyEffUnit.changeMoney = changeMoney;
		moneyEffUnit.isTableMoneyReset = tableMoneyReset;
		
		moneyEffectUI = new NotifyMoneyEffectUI();
		moneyEffectUI.ShowCushion3TakeMoneyEffect(objMoneyEff2, serialID, takeMoney, otherMoney, changeMoney, moneyEffType);		
	}
		
	/// <summary>
	/// Table variant: the finish handler only refreshes the table money display, so
	/// isTableMoneyReset is always cleared here.
	/// </summary>
	public void ShowCushion3TableMoneyEffect2(long serialID, long takeMoney, long otherMoney, long changeMoney){
		moneyEffType = MoneyEffType.EffTable;		

		moneyEffUnit.serialID = serialID;
		moneyEffUnit.takeMoney = takeMoney;
		moneyEffUnit.otherMoney = otherMoney;
		moneyEffUnit.changeMoney = changeMoney;
		moneyEffUnit.isTableMoneyReset = false;

		moneyEffectUI = new NotifyMoneyEffectUI();
		moneyEffectUI.ShowCushion3TakeMoneyEffect(objMoneyEff2, serialID, takeMoney, otherMoney, changeMoney, moneyEffType);		
	}

	public void ShowBallNarration(NarrationType type, string msg){
		objBallNarration.SetActive(true);

		Transform msgChild = objBallNarration.transform.FindChild("MsgText");
		UILabel compMsgTxt = msgChild.GetComponent<UILabel>();
		compMsgTxt.text = msg;

		Transform iconChild = objBallNarration.transform.FindChild("MsgIcon");
		UISprite compMsgIcon = iconChild.GetComponent<UISprite>();
		// Good has no case, so the icon keeps whatever sprite it had before.
		switch(type){
			case NarrationType.Best:
				compMsgIcon.spriteName = "BallCat_3";
				break;
			case NarrationType.Flat:
				compMsgIcon.spriteName = "BallCat_1";
				break;
			case NarrationType.Happy:
				compMsgIcon.spriteName = "BallCat_5";
				break;
			case NarrationType.Smile:
				compMsgIcon.spriteName = "BallCat_2";
				break;
			case NarrationType.Sorry:
				compMsgIcon.spriteName = "BallCat_4";
				break;
		}

		TweenScale tScale = objBallNarration.GetComponent<TweenScale>();
		TweenAlpha tAlpha = objBallNarration.GetComponent<TweenAlpha>();
		tScale.enabled = true;
		tScale.ResetToBeginning();
		tAlpha.enabled = true;
		tAlpha.ResetToBeginning();
	}

	public void ShowFoulGuard(){
		MonoSingleton<JukeBox>.Instant.Play("INGAME_SHOT_NICE", false, 0.6f);
		ShowCharSkillNotify( CHAR_SKILL_TYPE.CHAR_SKILL_FOUL_GUARD );
	}

	/// <summary>
	/// True only after a WinLose or MissionComplete timer has run out in Update.
	/// </summary>
	public bool isGameOutReady(){
		return displayState == DisplayState.WinLoseFinish ? true : false;	
	}
	
	// 타이머 사용여부 체크( 필요한 경우 체크하는 함수 )
	public bool isTimerRunning()
	{
		return timer.isActive() && !timer.isFinish();
	}
}
