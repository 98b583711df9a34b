/*
 * Runs two hold-to-rotate buttons that nudge the cue's aim angle through
 * CueController.Instant.AddDeltaTargetAngle, with positive deltas from the left button and
 * negative from the right. A press applies one MIN_DELTA_ANGLE step at once and enters a Press
 * state. Update moves to an Idle state after IDLE_OVER_TIME of holding, and from then on adds a
 * step every frame that grows with hold time. Release applies one last step and returns to None.
 * In, Out and NextTurn switch the buttons on or off and cancel any hold, and a tutorial step waits
 * for a one-second idle hold.
 */
using UnityEngine;
using LordeTec;

public class InGameFineControlUI : MonoBehaviour 
{
	/// <summary>
	/// Seconds a button must stay in a Press state before Update switches it to continuous
	/// rotation.
	/// </summary>
	private const float IDLE_OVER_TIME = 0.1f;
	/// <summary>
	/// Size of the single step applied on press, and the starting size of every idle step.
	/// </summary>
	private const float MIN_DELTA_ANGLE = 0.05f;
	/// <summary>
	/// Cap on the size of one step returned by CalcTargetAngle.
	/// </summary>
	private const float MAX_DELTA_ANGLE = 5f;

	/// <summary>
	/// Press states cover the first IDLE_OVER_TIME of a hold, and the Idle states cover the
	/// continuous rotation after it.
	/// </summary>
	enum FineBtnState
	{
		None = 0,
		LeftPress,
		LeftPressIdle,

		RightPress,
		RightPressIdle,
	};
	
	[SerializeField]
	public GameObject objLeft = null;
	[SerializeField]
	public GameObject objLeftBtn = null;
	[SerializeField]
	public GameObject objRight = null;
	[SerializeField]
	public GameObject objRightBtn = null;

	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so Instant is null before Awake and after
	/// destruction.
	/// </summary>
	private static InGameFineControlUI _Instant = null;
	//↑ 싱글턴 패턴 

	public static InGameFineControlUI Instant
	{
		get
		{
			return InGameFineControlUI._Instant;
		}
	}

	//로직 인터페이스 모음 
	private FineBtnState btnState = FineBtnState.None;
	/// <summary>
	/// Seconds spent in the current state, set to 0 on entering None, a Press state or an Idle
	/// state, so in Idle it counts only the continuous phase.
	/// </summary>
	private float btnStateTime = 0f;

	void Awake()
	{
		InGameFineControlUI._Instant = this;
	}

	// Use this for initialization
	void Start () 
	{
		// Both buttons need a UIEventListener, whose onPress passes true on touch down and false
		// on release.
		UIEventListener left = objLeftBtn.GetComponent<UIEventListener>();
		left.onPress += OnLeftPress;
		UIEventListener right = objRightBtn.GetComponent<UIEventListener>();
		right.onPress += OnRightPress;

		// The buttons stay disabled until In or NextTurn enables them.
		ButtonEnable(false);

		// tutorialData exists only in tutorial mode, and UpdateTutorial does nothing while it is
		// null.
		if (MatchHelper.isTutorialMode())
		{
			tutorialData = new TutorialControlData();
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		float fElapsed = Time.deltaTime;

		switch( btnState )
		{
		case FineBtnState.LeftPress:
		case FineBtnState.RightPress:
			btnStateTime += fElapsed;
			if( btnStateTime >= IDLE_OVER_TIME )
			{
				if( btnState == FineBtnState.LeftPress )
					btnState = FineBtnState.LeftPressIdle;
				else
					btnState = FineBtnState.RightPressIdle;

				btnStateTime = 0;
			}
			break;
		case FineBtnState.LeftPressIdle:
		case FineBtnState.RightPressIdle:
			{
				// Time is added before the step is computed, so each frame of holding gives a
				// larger step, applied every frame.
				btnStateTime += fElapsed;

				//총 각도 계산 
				float fDeltaAngle = CalcTargetAngle();

				if( btnState == FineBtnState.LeftPressIdle )
				{
					CueController.Instant.AddDeltaTargetAngle(fDeltaAngle);
				}
				else
				{
					CueController.Instant.AddDeltaTargetAngle(-fDeltaAngle);
				}
			}
			break;
		}

		//update tutorial..
		UpdateTutorial(fElapsed);
	}

	// func: OnDestroy
	void OnDestroy()
	{
		_Instant = null;
	}

	/// <summary>
	/// A release from LeftPressIdle applies one more step from the current hold time, while a
	/// release from LeftPress adds nothing beyond the first step. Calls blocked by the two checks
	/// are dropped, releases included.
	/// </summary>
	public void OnLeftPress( GameObject go, bool state )
	{
		if (!MatchHelper.isUIInputPossible())
			return;
		
		if (!isButtonTouchActive())
			return;
		
		if (state)
		{
			ChangeBtnState(FineBtnState.LeftPress);
		}
		else
		{
			//총 각도 계산 
			if( btnState == FineBtnState.LeftPressIdle )
			{
				float fDeltaAngle = CalcTargetAngle();
				CueController.Instant.AddDeltaTargetAngle(fDeltaAngle);
			}

			ChangeBtnState(FineBtnState.None);
		}
	}

	/// <summary>
	/// Mirrors OnLeftPress with negated deltas.
	/// </summary>
	public void OnRightPress( GameObject go, bool state )
	{
		if (!MatchHelper.isUIInputPossible())
			return;
		
		if (!isButtonTouchActive())
			return;
		
		if (state)
		{
			ChangeBtnState(FineBtnState.RightPress);
		}
		else
		{
			//총 각도 계산 
			if( btnState == FineBtnState.RightPressIdle )
			{
				float fDeltaAngle = CalcTargetAngle();
				CueController.Instant.AddDeltaTargetAngle(-fDeltaAngle);
			}


			ChangeBtnState(FineBtnState.None);
		}
	}	

	/// <summary>
	/// Step grows linearly with idle time: with an accel value of 2 and btnStateTime 0.5 it is 0.05
	/// + 1.0 = 1.05, and once time times accel reaches 4.95 it stays at 5.
	/// </summary>
	private float CalcTargetAngle()
	{
		float fAccel = PAM.Instant.GetFineControlAccelValue();
		float fDeltaAngle =  MIN_DELTA_ANGLE + (btnStateTime * fAccel);
		if (fDeltaAngle >= MAX_DELTA_ANGLE)
			fDeltaAngle = MAX_DELTA_ANGLE;

		return fDeltaAngle;
	}

	/// <summary>
	/// Entering a Press state applies MIN_DELTA_ANGLE at once, so even a short tap moves the aim.
	/// The Idle states are entered only from Update, which resets the timer itself.
	/// </summary>
	private void ChangeBtnState(FineBtnState state)
	{
		switch( state )
		{
		case FineBtnState.None:
			btnStateTime = 0f;
			break;
		case FineBtnState.LeftPress:
			CueController.Instant.AddDeltaTargetAngle(MIN_DELTA_ANGLE);
			btnStateTime = 0f;
			break;
		case FineBtnState.RightPress:
			CueController.Instant.AddDeltaTargetAngle((float)-MIN_DELTA_ANGLE);
			btnStateTime = 0f;
			break;
		}

		btnState = state;
	}

	/// <summary>
	/// Switching the BoxCollider2D on or off decides whether touches reach the listeners, and the
	/// UIButton state sets the matching normal or disabled look. Both buttons need both components.
	/// </summary>
	private void ButtonEnable(bool enable)
	{
		BoxCollider2D collLeft = objLeftBtn.GetComponent<BoxCollider2D>();
		BoxCollider2D collRight = objRightBtn.GetComponent<BoxCollider2D>();
		
		UIButton btnLeft = objLeftBtn.GetComponent<UIButton>();
		UIButton btnRight = objRightBtn.GetComponent<UIButton>();

		collLeft.enabled = enable;
		collRight.enabled = enable;

		if (enable){
			btnLeft.SetState(UIButtonColor.State.Normal, true);
			btnRight.SetState(UIButtonColor.State.Normal, true);
		}else{
			btnLeft.SetState(UIButtonColor.State.Disabled, true);
			btnRight.SetState(UIButtonColor.State.Disabled, true);

		}
	}
	
	public void In()
	{
		ButtonEnable(true);
		
		ChangeBtnState(FineBtnState.None);
	}
	
	public void Out()
	{
		ButtonEnable(false);
		
		ChangeBtnState(FineBtnState.None);
	}
	
	/// <summary>
	/// Buttons are enabled only on the local player's turn outside replays, the same conditions
	/// isButtonTouchActive checks.
	/// </summary>
	public void NextTurn()
	{
		if (MatchHelper.isMyTurn() && !GameManager.Instant.IsReplaying)
		{
			ButtonEnable(true);
		}
		else
		{
			ButtonEnable(false);
		}
		
		ChangeBtnState(FineBtnState.None);
	}

	/* *********************** tutorial **************************** */
	public class TutorialControlData
	{
		public int tutorialStep = 0;
		public ElapsedTimer timer = new ElapsedTimer();
	};

	TutorialControlData tutorialData;

	/// <summary>
	/// Runs only during the CueFineControl tutorial step: step 0 starts a 0.5 s delay, step 1 shows
	/// the hints, and step 2 waits for a long enough hold.
	/// </summary>
	void UpdateTutorial(float fElapsed)
	{
		if(tutorialData == null || MatchHelper.GetTutorialStep() != MatchTutorialStep.CueFineControl)
			return;
	
		switch( tutorialData.tutorialStep )
		{
		case 0:
			tutorialData.timer.StartTimer(0.5f);
			tutorialData.tutorialStep = 1;
			break;
		case 1:
			tutorialData.timer.UpdateFrame(fElapsed);
			if( tutorialData.timer.isFinish() )
			{
				// 창 켜기 
				MonoSingleton<TutorialManager>.Instant.ShowArrow(objRightBtn.transform, "left", "-100", "0");
				MonoSingleton<TutorialManager>.Instant.ShowTouchBox("left", Localization.Get("23000022"));
				MonoSingleton<TutorialManager>.Instant.ShowMessageTop(Localization.Get("23000021"));

				tutorialData.tutorialStep = 2;
			}
			break;
		case 2:
			if( btnState == FineBtnState.LeftPressIdle || btnState == FineBtnState.RightPressIdle)
			{
				// The idle phase must last one second, after the press phase, to advance the
				// tutorial. Step 3 has no case, so the hints are shown and hidden only once.
				if( btnStateTime >= 1.0f )
				{
					MatchHelper.IncTutorialStep();

					// 창 끄기 
					MonoSingleton<TutorialManager>.Instant.HideMessageTop();
					MonoSingleton<TutorialManager>.Instant.HideArrow();
					MonoSingleton<TutorialManager>.Instant.HideTouchBox();

					tutorialData.tutorialStep = 3;
				}
			}
			break;
		}
	}

	/* ****************************** btn active rule ****************************** */
	private bool isButtonTouchActive()
	{
		//튜토리얼 초기동작 차단 
		if (MatchHelper.isTutorialMode()){
			if (MatchHelper.GetTutorialStep() < MatchTutorialStep.CueFineControl){
				return false;
			}
		}
		
		// 리버스뷰 
		if (!MatchHelper.isMyTurn()){
			return false;
		}

		// 비디오리플레이 
		if (GameManager.Instant.IsReplaying){
			return false;
		}
		
		return true;
	}
}
