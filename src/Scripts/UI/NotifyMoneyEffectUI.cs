/*
 * Plays a coin-reward animation: a burst of money sprites flies in from one side while a counter
 * counts up to a target sum, then the coins and the counter fly out and the sequence ends.
 * ShowCushion3TakeMoneyEffect clears the queues and sets the target, after which the caller drives
 * UpdateFrame each frame and polls isFinish. UpdateFrame steps effState through In, Idle,
 * MoneyOut, NumOutWait, NumOut and Finish, with stateTimer timing each wait. Coins are queued as
 * CreateUnit entries and spawned after their delays, and each spawn queues a DestroyUnit that
 * later starts the exit tween on that same object.
 */
using UnityEngine;
using System.Collections.Generic;
using LordeTec;

public class NotifyMoneyEffectUI
{
	GameObject objParent = null;
	
	/// <summary>
	/// A pending coin spawn: currTime grows by each frame's elapsed time until it reaches
	/// delayTime, then a coin is spawned from the side given by leftToRight.
	/// </summary>
	public class CreateUnit
	{
		public float delayTime;
		public float currTime;
		public bool leftToRight;
	}
	
	/// <summary>
	/// A spawned coin waiting for its exit tween; currTime only advances in the MoneyOut state, so
	/// delayTime counts from the start of that state.
	/// </summary>
	public class DestroyUnit
	{
		public float delayTime;
		public float currTime;
		public bool leftToRight;
		public GameObject objEff = null;
	}
	
	public enum EffState
	{
		In,
		Idle,
		MoneyOut,
		NumOutWait,
		NumOut,
		Finish
	};
	/// <summary>
	/// Starts at In; each Update helper moves it one step forward when its timer or queue runs out.
	/// </summary>
	EffState effState = EffState.In;
	
	MoneyEffType moneyEffType = MoneyEffType.EffPlayer;
	
	/// <summary>
	/// The counter display, built once by the parameterless CreateMoneyEffect; UpdateMoneyNumber
	/// does nothing while it is null, so counting starts with the first coin.
	/// </summary>
	GameObject objNumEff = null;
	float currMoneyNum = 0;
	/// <summary>
	/// Exit target of the most recent coin tween, reused as the counter's exit target so the number
	/// flies to where the coins went.
	/// </summary>
	Vector3 destroyNumEffPos = Vector3.zero;
	/// <summary>
	/// Twelve digit objects and three separator objects, added in child-name order; in
	/// SetMoneyValue index 0 holds the ones digit.
	/// </summary>
	List<GameObject> objNums = new List<GameObject>();
	List<GameObject> objNumMarks = new List<GameObject>();
	
	List<CreateUnit> createUnits = new List<CreateUnit>();
	List<DestroyUnit> destroyUnits = new List<DestroyUnit>();
	
	// Resource NumUI
	List<UISprite> uiCompNums = new List<UISprite>();
	List<UISprite> uiCompNumMarks = new List<UISprite>();
	
	/// <summary>
	/// Default step and target; ShowCushion3TakeMoneyEffect overwrites both, setting the step to
	/// one twenty-first of the target.
	/// </summary>
	float incMoneyNum = 10.0f;
	float goalMoneyNum = 50.0f;
	
	/// <summary>
	/// numTimer paces counter ticks; stateTimer times the waits between states and is restarted at
	/// each transition.
	/// </summary>
	ElapsedTimer numTimer = new ElapsedTimer();
	ElapsedTimer stateTimer = new ElapsedTimer();
	
	/// <summary>
	/// Spawns one coin under objParent at the top left or right, optionally tweens it toward a
	/// random point near the center, raises it above the parent's renderers and queues its exit.
	/// Each call gives the new DestroyUnit a delay of 0.1 s per unit already queued, so four coins
	/// leave at 0, 0.1, 0.2 and 0.3 s into MoneyOut.
	/// </summary>
	public void CreateMoneyEffect( string prefabName, int renderQueueOffset, bool tweenReset, bool leftToRight )
	{
		// Create Money
		Vector3 initPos = Vector3.zero;
		Vector3 initScale = Vector3.one;
		float initAlpha = 0.3f;
		
		// Create Pos
		if( leftToRight )
		{
			initPos = new Vector3( -120.0f, 360.0f, 0.0f );
			initScale = new Vector3( 0.1f, 0.1f, 0.1f );
		}
		else
		{
			initPos = new Vector3( 120.0f, 360.0f, 0.0f );
			initScale = new Vector3( 0.1f, 0.1f, 0.1f );
		}

		GameObject objEff = AssetObject.CreateGameObject( prefabName );

		// objParent must already be set, which ShowCushion3TakeMoneyEffect does before any coin is
		// queued.
		objEff.transform.parent = objParent.transform;
		objEff.transform.localPosition = initPos;
		objEff.transform.localScale = initScale;
		
		NcAutoDestruct autoDest = objEff.GetComponent<NcAutoDestruct>();
		// Auto-destruct stays off while the coin is on screen; DestroyMoneyEffect turns it back on
		// when the exit tween starts.
		autoDest.enabled = false;
		
		// Money
		if( tweenReset )
		{
			float moveTime = 0.4f;
			float randDistY = 0.0f;
			
			// Pos
			TweenPosition tweenPos = objEff.GetComponent<TweenPosition>();
			tweenPos.enabled = true;
			// The prefab's tween is restarted from its beginning before new ends and duration are
			// set.
			tweenPos.ResetToBeginning();
			tweenPos.duration = moveTime;
			
			// The target lands 40 to 60 units up and within 10 units of the center line, for
			// example (-3.2, 47.5, 0).
			randDistY = UnityEngine.Random.Range(-10.0f, 10.0f );
			float mult = 40.0f + UnityEngine.Random.Range( 0.0f, 20.0f);
			
			// Right To Left
			if( leftToRight == true )
			{
				tweenPos.from = initPos;
				tweenPos.to = new Vector3(randDistY, mult, 0.0f );
			}
			else
			{
				tweenPos.from = initPos;
				tweenPos.to = new Vector3(randDistY, mult, 0.0f );
			}
			
			// Alpha
			TweenAlpha tweenAlpha = objEff.GetComponent<TweenAlpha>();
			tweenAlpha.enabled = true;
			tweenAlpha.ResetToBeginning();
			tweenAlpha.duration = moveTime;
			tweenAlpha.from = initAlpha;
			tweenAlpha.to = 1.0f;
			
			// Scale
			float randSize = UnityEngine.Random.Range(0.6f, 1.2f);
			TweenScale tweenScale = objEff.GetComponent<TweenScale>();
			tweenScale.enabled = true;
			tweenScale.ResetToBeginning();
			tweenScale.duration = moveTime;
			tweenScale.from = initScale;
			tweenScale.to = new Vector3( randSize, randSize, randSize );
		}	
		
		// Set RenderQueue
		int newRdQueue = GlobalUtility.FindAllTopRendererQueueTransform( objParent.transform );
		if( newRdQueue < 0 )
		{
			newRdQueue = 10500 + renderQueueOffset;
		}
		else
		{
			newRdQueue += renderQueueOffset;
		}
		
		List<Renderer> rendList = new List<Renderer>();
		GlobalUtility.FindAllRendererTransform( objEff.transform, rendList );
		
		foreach( Renderer rend in rendList )
		{
			// Renderers without a material are skipped.
			if( rend.material != null )
			{
				rend.material.renderQueue = newRdQueue;	
			}
		}
		
		// Add Destroy Unit
		DestroyUnit destroyUnit = new DestroyUnit();
		destroyUnit.currTime = 0.0f;
		destroyUnit.delayTime = destroyUnits.Count * 0.1f;
		destroyUnit.leftToRight = leftToRight;
		destroyUnit.objEff = objEff;

		destroyUnits.Add( destroyUnit );
	}
	
	/// <summary>
	/// Starts a coin's 0.4 s exit from its current position and scale, fading to half alpha and
	/// shrinking to 0.3. For player effects it heads to the side opposite its entry, (120, 350) or
	/// (-120, 350); for other types every coin goes to (0, 330).
	/// </summary>
	public void DestroyMoneyEffect( GameObject objEff, bool leftToRight )
	{
		Vector3 initPos = Vector3.zero;
		Vector3 initScale = Vector3.one;
		
		initPos = objEff.transform.localPosition;
		initScale = objEff.transform.localScale;
		
		NcAutoDestruct autoDest = objEff.GetComponent<NcAutoDestruct>();
		autoDest.enabled = true;
		
		// Money
		float moveTime = 0.4f;
		// Pos
		TweenPosition tweenPos = objEff.GetComponent<TweenPosition>();
		tweenPos.enabled = true;
		tweenPos.ResetToBeginning();
		tweenPos.duration = moveTime;
	
		if( moneyEffType == MoneyEffType.EffPlayer )
		{
			// Right To Left
			if( leftToRight == true )
			{
				tweenPos.from = initPos;
				tweenPos.to = new Vector3(120.0f, 350.0f, 0.0f );
			}
			else
			{
				tweenPos.from = initPos;
				tweenPos.to = new Vector3(-120.0f, 350.0f, 0.0f );
			}
		}
		else
		{
			tweenPos.from = initPos;
			tweenPos.to = new Vector3(0.0f, 330.0f, 0.0f );
		}
				
		// Each call overwrites this, so the counter follows the last coin to start its exit.
		destroyNumEffPos = tweenPos.to;
		
		// Alpha
		TweenAlpha tweenAlpha = objEff.GetComponent<TweenAlpha>();
		tweenAlpha.enabled = true;
		tweenAlpha.ResetToBeginning();
		tweenAlpha.duration = moveTime;
		tweenAlpha.from = 1.0f;
		tweenAlpha.to = 0.5f;
		
		// Scale
		float randSize = UnityEngine.Random.Range(0.6f, 1.2f);
		TweenScale tweenScale = objEff.GetComponent<TweenScale>();
		tweenScale.enabled = true;
		tweenScale.ResetToBeginning();
		tweenScale.duration = moveTime;
		tweenScale.from = initScale;
		tweenScale.to = new Vector3( 0.3f, 0.3f, 0.3f );
	}
	
	/// <summary>
	/// Counts the decimal digits of the absolute value by repeated division by 10; 0 counts as one
	/// digit and 12345 gives 5.
	/// </summary>
	int GetNumericCount( int money )
	{
		int count = 1;
		
		int checkMoney = Mathf.Abs(money);
		
		if( checkMoney == 0 )
		{
			return count;
		}
		else
		{
			while( true )
			{
				checkMoney /= 10;
				if( checkMoney == 0 )
				{
					return count;
				}
				
				count++;
			}
		}
	}
	
	/// <summary>
	/// Builds the counter display once: it looks up children MoneyValue1 to MoneyValue12 and
	/// MoneyMark1 to MoneyMark3 in that order, hides them, and places the display under objParent
	/// at (0, -40) with its tweens and auto-destruct off until DestroyMoneyEffect() starts its
	/// exit. Every named child must exist in the prefab, because the lookup result is used without
	/// a check.
	/// </summary>
	void CreateMoneyEffect()
	{
		if( objNumEff != null )
			return;
				
		objNumEff = AssetObject.CreateGameObject( "GUI/UI_InGame/InGame_Take_Money.prefab" );

		// find money numbers
		string transformTag = string.Empty;
		for( int i=1; i<=12; ++i )
		{
			transformTag = "MoneyValue" + i;
			
			Transform trans = objNumEff.transform.FindChild( transformTag );
			UISprite comp = trans.GetComponent<UISprite>();
			
			objNums.Add( trans.gameObject );
			uiCompNums.Add( comp );
			trans.gameObject.SetActive( false );
		}
		
		// find money numbers 'dot'
		for( int i=1; i<=3; ++i )
		{
			transformTag = "MoneyMark" + i;
			
			Transform trans = objNumEff.transform.FindChild( transformTag );
			UISprite comp = trans.GetComponent<UISprite>();
			
			objNumMarks.Add( trans.gameObject );
			uiCompNumMarks.Add( comp );
			trans.gameObject.SetActive( false );
		}
		
		// ui setting
		objNumEff.transform.parent = objParent.transform;
		objNumEff.transform.localPosition = new Vector3(0.0f, -40.0f, 0.0f );
		objNumEff.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f );
		
		NcAutoDestruct autoDest = objNumEff.GetComponent<NcAutoDestruct>();
		TweenPosition tweenPos = objNumEff.GetComponent<TweenPosition>();
		TweenAlpha tweenAlpha = objNumEff.GetComponent<TweenAlpha>();
		TweenScale tweenScale = objNumEff.GetComponent<TweenScale>();

		autoDest.enabled = false;
		tweenPos.enabled = false;
		tweenAlpha.enabled = false;
		tweenScale.enabled = false;
	}
	
	/// <summary>
	/// Starts the counter's 0.4 s exit from its current place and scale toward destroyNumEffPos,
	/// fading to 0.1 alpha and shrinking to 0.3, with auto-destruct turned back on.
	/// </summary>
	void DestroyMoneyEffect()
	{
		NcAutoDestruct autoDest = objNumEff.GetComponent<NcAutoDestruct>();
		TweenPosition tweenPos = objNumEff.GetComponent<TweenPosition>();
		TweenAlpha tweenAlpha = objNumEff.GetComponent<TweenAlpha>();
		TweenScale tweenScale = objNumEff.GetComponent<TweenScale>();
		
		float moveTime = 0.4f;
		
		autoDest.enabled = true;

		tweenPos.enabled = true;
		tweenPos.ResetToBeginning();
		tweenPos.duration = moveTime;

		tweenAlpha.enabled = true;
		tweenAlpha.ResetToBeginning();
		tweenAlpha.duration = moveTime;

		tweenScale.enabled = true;
		tweenScale.ResetToBeginning();
		tweenScale.duration = moveTime;
		
		tweenPos.from = objNumEff.transform.localPosition;
		tweenPos.to = destroyNumEffPos;
		tweenAlpha.from = 1.0f;
		tweenAlpha.to = 0.1f;
		tweenScale.from = objNumEff.transform.localScale;
		tweenScale.to = new Vector3( 0.3f, 0.3f, 0.3f );
	}
	
	/// <summary>
	/// Lays the digits out right to left: index 0, the ones digit, sits at the largest x, and each
	/// later digit sits 40 units further left, with a separator and an extra gap before indices 4,
	/// 6 and 8.
	/// </summary>
	void SetMoneyValue( int money )
	{
		int[]	fontMarkings	= { 5, 8, 11, 15 };
		
		string valueTxt = GeneralUtils.GetCoinText( money );
		int validDigit = GetNumericCount( money );
		
		// get count of rows who need dissolution
		int rowCount = 0;
		// rowCount counts the marks in fontMarkings that are not above the digit count; 6 digits
		// pass 5 but stop at 8, so rowCount is 1.
		foreach( int mark in fontMarkings )
		{
			if( mark > validDigit )
				break;

			rowCount++;
		}

		// set start coordinate of horizontal axis
		float posXDelta = 40.0f;
		// The starting x centers the run and shifts it right by 25 per counted mark; for 6 digits
		// it is 5 * 40 / 2 + 25 = 125.
		float posX = (validDigit-1) * posXDelta / 2.0f;
		posX += rowCount * 25.0f;

		int idx = 0;

		// inactive all dissolution sprites
		foreach( GameObject obj in objNumMarks )
			obj.SetActive(false);

		// render money data to each sprites
		for( idx=0; idx<12; ++idx )
		{
			if( idx >= validDigit )
			{
				objNums[idx].SetActive(false);
			}
			else
			{
				// check if 'objNumMarks' were pushed out from where they were
				bool shouldbeGap = (idx == 4 || idx == 6 || idx == 8);
				
				// display a sprite only when a value was set
				if( idx == 4 )
				{
					posX -= 10.0f;
					
					objNumMarks[0].SetActive(true);
					objNumMarks[0].transform.localPosition = new Vector3( posX, 0.0f, 0.0f );
					objNumMarks[0].transform.localScale = Vector3.one;
				}
				else if( idx == 6 )
				{
					posX -= 10.0f;
					objNumMarks[1].SetActive(true);
					objNumMarks[1].transform.localPosition = new Vector3( posX, 0.0f, 0.0f );
					objNumMarks[1].transform.localScale = Vector3.one;
				}
				else if( idx == 8 )
				{
					posX -= 10.0f;
					objNumMarks[2].SetActive(true);
					objNumMarks[2].transform.localPosition = new Vector3( posX, 0.0f, 0.0f );
					objNumMarks[2].transform.localScale = Vector3.one;
				}

				// Tracing 6 digits: indices 0 to 3 land at 125, 85, 45 and 5; at index 4 the
				// separator goes to -45, the gap moves the digit to -85, and index 5 lands at
				// -125.
				if( shouldbeGap ) posX -= posXDelta;
				
				objNums[idx].SetActive(true);
				objNums[idx].transform.localPosition = new Vector3( posX, 0.0f, 0.0f );
				objNums[idx].transform.localScale = Vector3.one;

				posX -= posXDelta;
				
				// divide to extract units digit
				int digit = money % 10;
				uiCompNums[idx].spriteName = "InGame_Combo_" + digit;
				money = money / 10;
			}
		}
	}
	
	/// <summary>
	/// Iterates backward so removing a due unit does not skip the next one. The first unit to come
	/// due also builds the counter and starts its 0.05 s tick timer before its own coin spawns.
	/// </summary>
	void UpdateCreateUnit( float fElasped )
	{
		for( int i=createUnits.Count-1; i >= 0 ; --i )
		{
			createUnits[i].currTime += fElasped;
			
			if( createUnits[i].currTime >= createUnits[i].delayTime )
			{
				if( objNumEff == null )
				{
					CreateMoneyEffect();
					numTimer.StartTimer( 0.05f );
				}
				CreateMoneyEffect( "GUI/UI_InGame/InGame_Money_Effect.prefab", 0, true, createUnits[i].leftToRight );
				createUnits.Remove( createUnits[i] );
			}
		}
	}
	
	/// <summary>
	/// Adds incMoneyNum on each 0.05 s tick and redraws; the last tick clamps to goalMoneyNum so
	/// the display ends on the exact target despite float error. With a goal of 2100 the step is
	/// 100, and counting ends after 21 ticks, about 1.05 s, followed by a 0.4 s Idle wait.
	/// </summary>
	void UpdateMoneyNumber( float fElapsed )
	{
		if( objNumEff == null )
			return;

		// A goal of zero or less is already met, so the state moves to Idle without drawing a
		// number.
		if( currMoneyNum >= goalMoneyNum )
		{
			stateTimer.StartTimer( 0.4f );
			effState = EffState.Idle;
			return;
		}
		
		numTimer.UpdateFrame( fElapsed );
		if( numTimer.isFinish() )
		{
			currMoneyNum += incMoneyNum;
			
			if( currMoneyNum >= goalMoneyNum )
			{
				currMoneyNum = goalMoneyNum;
				stateTimer.StartTimer( 0.4f );
				effState = EffState.Idle;
			}
			
			SetMoneyValue( (int)currMoneyNum );

			numTimer.Reset();
		}
	}
	
	/// <summary>
	/// Starts each coin's exit once its delay has passed; when no units remain, the state moves to
	/// NumOutWait with a 0.1 s wait.
	/// </summary>
	void UpdateDestoryUnit( float fElapsed )
	{
		for( int i=destroyUnits.Count-1; i >= 0; --i )
		{
			destroyUnits[i].currTime += fElapsed;
			
			if( destroyUnits[i].currTime >= destroyUnits[i].delayTime )
			{
				DestroyMoneyEffect( destroyUnits[i].objEff, destroyUnits[i].leftToRight );
				destroyUnits.Remove( destroyUnits[i] );
			}
		}
		
		if( destroyUnits.Count == 0 )
		{
			stateTimer.StartTimer( 0.1f );
			effState = EffState.NumOutWait;
		}
	}
	
	/// <summary>
	/// After the 0.1 s wait, starts the counter's exit and allows 0.5 s in NumOut before Finish.
	/// </summary>
	void UpdateDestoryNumMoney( float fElasped )
	{
		stateTimer.UpdateFrame( fElasped );
		if( stateTimer.isFinish() == true )
		{
			DestroyMoneyEffect();
			stateTimer.StartTimer( 0.5f );
			effState = EffState.NumOut;
		}
	}
	
	void UpdateNumOut( float fElapsed )
	{
		stateTimer.UpdateFrame( fElapsed );
		if( stateTimer.isFinish() )
		{
			effState = EffState.Finish;
		}
	}
	
	/// <summary>
	/// Runs only the current state's work; in In, coin spawning and counting both run in the same
	/// frame, and Finish does nothing.
	/// </summary>
	public void UpdateFrame( float fElapsed )
	{
		if( effState == EffState.In )
		{
			UpdateCreateUnit( fElapsed );
			UpdateMoneyNumber( fElapsed );
		}
		else if( effState == EffState.Idle )
		{
			stateTimer.UpdateFrame( fElapsed );
			if( stateTimer.isFinish() )
			{
				effState = EffState.MoneyOut;
			}
		}
		else if( effState == EffState.MoneyOut )
		{
			UpdateDestoryUnit( fElapsed );
		}
		else if( effState == EffState.NumOutWait )
		{
			UpdateDestoryNumMoney( fElapsed );
		}
		else if( effState == EffState.NumOut )
		{
			UpdateNumOut( fElapsed );
		}
	}
	
	/// <summary>
	/// Sets up a run: clears both queues, picks the entry side, queues four coins 0.1 s apart and
	/// sets the counter target to changeMoney. A player at arrayIndex 0 with EffPlayer, or at
	/// arrayIndex 1 with any other type, gets right to left; every other case gets left to right.
	/// </summary>
	public void ShowCushion3TakeMoneyEffect( GameObject parent, long serialID, long takeMoney, long otherMoney, long changeMoney, MoneyEffType effType )
	{
		createUnits.Clear();
		destroyUnits.Clear();
		
		objParent = parent;
		
		// Set Player Guess
		Player getPlayer = MatchHelper.GetPlayerFromSerialID( serialID );
		bool leftToRight = true;
		
		if( effType == MoneyEffType.EffPlayer )
		{
			if( getPlayer.arrayIndex == 0 )
				leftToRight = false;
		}
		else
		{
			if( getPlayer.arrayIndex == 1 )
				leftToRight = false;
		}
		
		float createDelayTime = 0;
		for( int i=0; i<4; ++i )
		{
			CreateUnit unit = new CreateUnit();
			unit.currTime = 0.0f;
			unit.delayTime = createDelayTime;
			unit.leftToRight = leftToRight;

			createUnits.Add( unit );

			createDelayTime += 0.1f;
		}
		
		currMoneyNum = 0;
		goalMoneyNum = changeMoney;
		incMoneyNum = goalMoneyNum / 21.0f;
		moneyEffType = effType;
	}
	
	public bool isFinish()
	{
		if( effState == EffState.Finish )
		{
			return true;
		}
		
		return false;
	}	
}
