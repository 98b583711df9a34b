/*
 * Runs a table-driven tutorial. A tab-separated table is loaded once, grouped by chapter and
 * sorted by step, and each row's action type decides what to show or do. BeginAction starts from
 * the persisted chapter and the in-memory step, ActionStart loads the row, and ActionTutorial
 * dispatches it. A step ends right away, after a timed Invoke, or when a UI click or an outside
 * call such as ChangeSceneComplete or CustomTutorialEnd reaches ActionEnd. ActionEnd advances the
 * step and moves across chapters. When no rows remain, it reports completion and destroys the
 * tutorial UI. Initialize must run before BeginAction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class TutorialManager : MonoSingleton<TutorialManager> {

	/// <summary>
	/// Guards Initialize, so the table is read and the UI prefab is instantiated only on the first
	/// call.
	/// </summary>
	private bool once = true;

	/// <summary>
	/// Maps a chapter number to its rows, sorted by step. CurrentStep indexes this sorted list, not
	/// the step column's value.
	/// </summary>
	private Dictionary<int, List<BS_TUTORIAL>> tableData = new Dictionary<int, List<BS_TUTORIAL>>();

	/// <summary>
	/// Holds the row being run. It starts as the default struct with index 0, which the completion
	/// callbacks treat as no active step.
	/// </summary>
	private BS_TUTORIAL currentTutorialData;
	private bool isExtraTutorialMode = false; //튜토리얼을 마친 후에는 쿠다의 클리어 요구 성공 보상 부근으로 Get Coin 을 가르쳐주기 위해

	//Action Type 별 필요 값들을 세팅하기 위한 전역 변수선언들 -------------------
	//Target 시점, 스크린좌표 타입
	private Transform Target;
	/// <summary>
	/// TargetBackup and TargetTrans hold Target's original parent and local position, saved by
	/// MoveTarget so RollbackTarget can restore them.
	/// </summary>
	private Transform TargetBackup;
	private Vector3 TargetTrans;

	/// <summary>
	/// Holds the group button that receives the click after the player taps the highlighted item in
	/// an ExtraCueLevelupItem step; it is cleared once used.
	/// </summary>
	private UIButtonX ExtraCueLevelupBtn;

	private Transform Center; //본 프로젝트상 Tween.Play 계열, Effect.Visible 계열은 CenterAnchorX 계열의 Pivot을 권장한다.
	private Transform MovePoint;
	private Transform BlackBG;
	private UIButtonX BlackBGBtn;
	private Transform MessageBoxNPC;
	private Transform MessageBoxTop;
	private Transform Arrow;
	private Transform TouchMeBox;
	/// <summary>
	/// Set while OnClickBlackBG is subscribed to BlackBGBtn.
	/// </summary>
	private bool UseBGBtn = false;
	//-------------------------------------------------------------------

	public void Initialize() {
		if(once){
			once = false;
		
			ReadTableData();
			LoadUI();
		}
	}

	/// <summary>
	/// Returns the row at index CurrentStep in the current chapter's list. If the chapter is
	/// missing or the step is past the end, it returns a default struct with index 0, which
	/// ActionStart logs as an error.
	/// </summary>
	private BS_TUTORIAL LoadCurrentData() {
		List<BS_TUTORIAL> list = null;
		if(tableData.TryGetValue(CurrentChapter, out list) && list != null && list.Count > CurrentStep){
			return list[CurrentStep];
		}
		return new BS_TUTORIAL();
	}

	/// <summary>
	/// True while CurrentStep still falls inside the current chapter's list; false when the chapter
	/// has no entry.
	/// </summary>
	private bool IsNextListData() {
		bool result = false;

		List<BS_TUTORIAL> list = null;
		if(tableData.TryGetValue(CurrentChapter, out list) && list != null){
			result = (CurrentStep < list.Count);
		}

		return result;
	}

	/// <summary>
	/// True when the next chapter exists and is allowed: up to chapter 3 in the normal flow, any
	/// chapter in extra mode. For example, finishing chapter 3 normally ends the tutorial even if
	/// chapter 4 rows exist.
	/// </summary>
	private bool IsChapterData() {
		bool result = false;

		List<BS_TUTORIAL> list = null;
		if(tableData.TryGetValue(CurrentChapter + 1, out list)){ //기존 Cap까지만 대응할 것이 아니라, 전체 튜토리얼을 대응하도록 수정, 만약 Extra 모드 였다면 3Cap 이상은 Pass
			if(CurrentChapter + 1 <= 3 || isExtraTutorialMode){
				result = list != null;
			}
			else{
				result = false;
			}
		}

		return result;
	}

	public void BeginAction() {
		if(IsNextListData()){
			IsTutorialMode = true;
			BlackBG.gameObject.SetActive(true); //최초 진행시 튜토리얼 대사 이외 클릭 방지
			ActionStart();
		}
	}

	private void ActionStart() {
		currentTutorialData = LoadCurrentData();
		// Sets the analytics stage: index 2 reports Start, 3 to 57 report Proceeding, and every
		// other index reports End, including 1 and the 0 of a missing row.
		if(currentTutorialData.index == 2){
			FlurryEvent.SendFlurryEvent(TUTORIAL.EventName, TUTORIAL.ParamName, TUTORIAL.Value.Start.ToString());
			FirebaseManager.Instant.Get().SendLogEvent(TUTORIAL.EventName, TUTORIAL.ParamName, TUTORIAL.Value.Start.ToString());
		}
		else if(currentTutorialData.index > 2 && currentTutorialData.index < 58) {
			FlurryEvent.SendFlurryEvent(TUTORIAL.EventName, TUTORIAL.ParamName, TUTORIAL.Value.Proceeding.ToString());
			FirebaseManager.Instant.Get().SendLogEvent(TUTORIAL.EventName, TUTORIAL.ParamName, TUTORIAL.Value.Proceeding.ToString());
		}
		else{
			FlurryEvent.SendFlurryEvent(TUTORIAL.EventName, TUTORIAL.ParamName, TUTORIAL.Value.End.ToString());
			FirebaseManager.Instant.Get().SendLogEvent(TUTORIAL.EventName, TUTORIAL.ParamName, TUTORIAL.Value.End.ToString());
		}

		// A 0 index comes from a missing lookup; the flow stops here and nothing schedules another
		// step.
		if(currentTutorialData.index > 0){
			ActionTutorial();
		}
		else{
			LogFile.Write(string.Format("Tutorial Error : C{0}, S{1}", CurrentChapter, CurrentStep));
		}
	}

	private void ActionTutorial() {
		// Each case ends the step itself (ActionEnd, directly or through Invoke) or waits for a UI
		// click or an outside call. Custom and Pause do neither.
		switch(currentTutorialData.actionType){
		case BS_TUTORIAL.Type.MessageNPC:
			// param1, param2 and param3 are localization keys for the title, the message and the
			// button text.
			ShowMessageNPC(Localization.Get(currentTutorialData.param1), Localization.Get(currentTutorialData.param2), Localization.Get(currentTutorialData.param3), false);
			break;
		case BS_TUTORIAL.Type.MessageNPCWithDia:
			ShowMessageNPC(Localization.Get(currentTutorialData.param1), Localization.Get(currentTutorialData.param2), Localization.Get(currentTutorialData.param3), true);
			break;
		case BS_TUTORIAL.Type.MessageTop:
			ShowMessageTop(Localization.Get(currentTutorialData.param1), true);
			break;
		case BS_TUTORIAL.Type.Arrow:
			// If the path is not found, Target keeps its previous value and the arrow attaches
			// there.
			MoveTarget(currentTutorialData.target);
			// param1 is the arrow direction; param2 and param3 are its local x and y offsets from
			// the target.
			ShowArrow(Target, currentTutorialData.param1, currentTutorialData.param2, currentTutorialData.param3);
			break;
		case BS_TUTORIAL.Type.ArrowWithTouchBox:
			MoveTarget(currentTutorialData.target);
			ShowArrow(Target, currentTutorialData.param1, currentTutorialData.param2, currentTutorialData.param3);
			ShowTouchBox(currentTutorialData.param1);
			break;
		case BS_TUTORIAL.Type.ChangeScene:
			LogFile.Write("ChangeScene : " + currentTutorialData.param1);
			if(!string.IsNullOrEmpty(currentTutorialData.param1)){
				// Falls back to TitleScene when param1 matches no SceneType name exactly; the
				// comparison is case-sensitive.
				AGSceneManager.SceneType value = AGSceneManager.SceneType.TitleScene;

				IEnumerator e = Enum.GetValues(typeof(AGSceneManager.SceneType)).GetEnumerator();
				while(e.MoveNext()){
					if(e.Current.ToString().Equals(currentTutorialData.param1)){
						value = (AGSceneManager.SceneType)e.Current;
						if(value == AGSceneManager.SceneType.LobbyScene){
							LordeTec.GlobalGameData.Instant.matchType = LordeTec.MatchType.Lobby; //그림판 기본
						}
						break;
					}
				}
				AGSceneManager.Instant.ChangeScene(value);
			}

			// With param2 set, the step advances after that many seconds. Without it,
			// ChangeSceneComplete has to be called to advance.
			if(!string.IsNullOrEmpty(currentTutorialData.param2)){
				Invoke("ActionEnd", float.Parse(currentTutorialData.param2));
			}
			break;
		case BS_TUTORIAL.Type.SendPacketCueLevelup:
			LogFile.Write("Send Middle State, Cue LevelUP Clear!");
			LordeTec.NetworkSession.Instant.On_rq_set_event((int)On_rq_set_event_code.cue_levelup_complete);
			ActionEnd(0);
			break;
		case BS_TUTORIAL.Type.Custom:
			//커스텀 모드 처리
			LogFile.Write("Enter Custom Mode.");
			// Nothing advances here; CustomTutorialEnd resumes the flow.
			break;
		case BS_TUTORIAL.Type.Pause:
			LogFile.Write("Pause Mode.");

			//강제로 다른 튜토리얼 플로우에 영향을 미치지 않도록 다음 작업으로 넘긴다.
			BlackBG.gameObject.SetActive(false);
			IsTutorialMode = false;

			//다음 스탭으로 이동, 모드도 수동 튜토리얼 모드로 변경
			CurrentStep++;
			if(!IsNextListData() && IsChapterData()){
				CurrentChapter++;
				CurrentStep = 0;
			}
			break;
		case BS_TUTORIAL.Type.ExtraCueLevelupItem:
			//쿠다레벨업 클리어시 연출
			string[] s_target = currentTutorialData.target.Split('|');

			//	#How to Use
			//	CueLevelUpClear|0|ItemButton2 //선택지가 2개중 2번을 보여준다.
			//	CueLevelUpClear|0|ItemButton3 //선택지가 3개중 3번을 보여준다.

			//인디케이터 Path
			//CueLevelUpClear/UI_CueLevelUp/LevelUp_Panel1/Update_Panel/ItemButton2
			//CueLevelUpClear/UI_CueLevelUp/LevelUp_Panel1/Update_Panel/ItemButton3
			GameObject ctuGo = GameObject.Find(s_target[0]);

			if(ctuGo != null){
				Transform itemGroup = ctuGo.transform.GetChild(int.Parse(s_target[1]));
				if(itemGroup != null){
					Transform itemButton = itemGroup.Find(s_target[2]);
					if(itemButton != null){	
						// OnClickTargetButton later forwards the click to this button on the
						// group, not on the item.
						ExtraCueLevelupBtn = itemGroup.GetComponent<UIButtonX>();

						// The item gets a temporary collider and button so that MoveTarget can
						// subscribe OnClickTargetButton; that handler destroys both again.
						itemButton.gameObject.AddComponent<BoxCollider2D>();
						itemButton.gameObject.AddComponent<UIButtonX>();
						itemButton.gameObject.GetComponent<UISprite>().ResizeCollider();

						MoveTarget(itemButton);
						ShowArrow(Target, currentTutorialData.param1, currentTutorialData.param2, currentTutorialData.param3);
						ShowTouchBox(currentTutorialData.param1);
					}
				}
			}
			break;
		case BS_TUTORIAL.Type.WaitAndNext:
			// param1 is a delay in seconds. If param1 is empty, the step waits with nothing to
			// advance it.
			if(!string.IsNullOrEmpty(currentTutorialData.param1)){
				Invoke("ActionEnd", float.Parse(currentTutorialData.param1));
			}
			break;
		case BS_TUTORIAL.Type.MainLobbyMiddleCheck: 
			//메인로비로 비품으로 진행 & 다운로드가 진행중일 수 있기 때문에 멈춤 현상 처리 -> 그 전에 리뷰팝업을 출력해야한다.
			LogFile.Write("IterateQueue! -> ReviewPopup Record First Time.");
			QueueManager.IterateAfterLoginQueue();
			LogFile.Write("Button Lock!");
			ReferenceManager.StartLockState();

			ActionEnd(0);
			break;
		case BS_TUTORIAL.Type.ScreenAdjust: //On/Off
			if(currentTutorialData.param1.ToLower().Equals("on")){
				// Letterboxes the tutorial camera: y = current / origin becomes the viewport
				// height, and amount centres it vertically. For example, with origin 1.78 and a
				// 4:3 screen (1.33), y ≈ 0.75 and amount ≈ 0.125. On screens wider than origin, y
				// exceeds 1 and amount turns negative.
				float origin = ScreenDevice.GetRatioValue(ScreenDevice.RatioTypes.r16x9);
				float current = (float)Screen.width / (float)Screen.height;
				
				float y = (current / origin);
				float amount = (1f - y) * 0.5f;
				
				Center.parent.GetComponent<Camera>().rect = new Rect(0f, amount, 1f, y);
			}
			else if(currentTutorialData.param1.ToLower().Equals("off")) {
				Center.parent.GetComponent<Camera>().rect = new Rect(0f, 0f, 1f, 1f); //초기화
			}

			// Any other param1 value leaves the camera rect as it is and still advances.
			ActionEnd();
			break;
		case BS_TUTORIAL.Type.BlackBG: //On/Off, Alpha
			if(currentTutorialData.param1.ToLower().Equals("on")){
				EnableBlackBG(true);
			}
			else if(currentTutorialData.param1.ToLower().Equals("off")) {
				EnableBlackBG(false);
			}

			if(!String.IsNullOrEmpty(currentTutorialData.param2)){
				// param2 is an alpha from 0 to 255; for example, "128" gives about 0.5. All four
				// button states get the same colour, so hovering or pressing does not change the
				// background.
				Color color = new Color(0, 0, 0, float.Parse(currentTutorialData.param2)/255f);
				BlackBG.GetComponent<UIButtonX>().defaultColor = color;
				BlackBG.GetComponent<UIButtonX>().disabledColor = color;
				BlackBG.GetComponent<UIButtonX>().hover = color;
				BlackBG.GetComponent<UIButtonX>().pressed = color;
				BlackBG.GetComponent<UIButtonX>().UpdateColor(true);
			}

			ActionEnd(0);
			break;
		case BS_TUTORIAL.Type.PlayEffectSound:
			// param1 names the clip, and param2 has to parse as a float.
			JukeBox.Instant.PlayAudioSource(currentTutorialData.param1, false, float.Parse(currentTutorialData.param2), (int)JukeBox.eAudio.kSFX_3);

			ActionEnd(0);
			break;
		case BS_TUTORIAL.Type.ForceEnterSingleMission:
			// param1 has to parse as an integer, which is passed to EnterSingleMission.
			ReferenceManager.EnterSingleMission(int.Parse(currentTutorialData.param1));

			ActionEnd();
			break;
		case BS_TUTORIAL.Type.SendPacketCharTutorialEnd:
			LordeTec.NetworkSession.Instant.On_rq_set_event((int)On_rq_set_event_code.character_tutorial_complete);
			ActionEnd();
			break;
		case BS_TUTORIAL.Type.SendPacketCharEquip:
			// Only the first character the collection yields gets an equip request; the break ends
			// the loop.
			foreach(CharacterData data in LordeTec.NetData.Instant.MyCharacterData.Values){
				LordeTec.NetworkSession.Instant.On_rq_char_equip(0, data.charSerial);
				break; //파이저만 장착하면 된다.
			}
			ActionEnd();
			break;
		}
	}

	private void ActionEnd() {
		// Waits the default 0.3 seconds before the next row starts.
		ActionEnd(0.3f);
	}

	private void ActionEnd(float delay) {

		// Steps are index-based, so the increment moves to the next entry of the sorted chapter
		// list.
		CurrentStep++;

		if(IsNextListData()){
			Invoke("ActionStart", delay);
		}
		else if(IsChapterData()){
			CurrentChapter++;
			CurrentStep = 0;

			Invoke("ActionStart", delay);
		}
		else{
			// In extra mode the completion event and the conversion reports are skipped. The
			// install link below is sent in both modes.
			if(!isExtraTutorialMode){
				LordeTec.NetworkSession.Instant.On_rq_set_event((int)On_rq_set_event_code.tutorial_complete);
			}
			// Destroy takes effect at the end of the frame, so the reporting below still runs.
			TutorialEndProcess();

			if(!isExtraTutorialMode){
				FirebaseManager.Instant.Get().AdWordsConversionReporter(1);
				FirebaseManager.Instant.Get().SendLogEvent(1, "0");
			}
			//설치추적 앱 -> 서버 -> 앱 구동시 튜토리얼 이벤트 발생시 인입경로키를 Link 하여 체크 처리
			if(LordeTec.NetData.Verify() && !String.IsNullOrEmpty(LordeTec.NetData.Instant.linkKeyValue)){
				LordeTec.NetworkSession.Instant.On_rq_set_installlink(LordeTec.NetData.Instant.linkKeyValue);
			}
			LogFile.Write("Tutorial End!");
		}
	}

	public void TutorialEndProcess() {
		// IsTutorialClear is static state, read by CheckClearCharacterTutorial and the clear
		// properties.
		IsTutorialClear = true; //본 프로젝트 from Title to Game Library, from Game Library to Main Lobby의 전환 흐름으로 보아 히든 이슈 발생
		IsTutorialMode = false;
		// Destroys the first UIRoot above Center, searching inactive parents too, which is the
		// instantiated tutorial prefab; then destroys this object.
		Destroy(Center.GetComponentsInParent<UIRoot>(true)[0].gameObject);
		Destroy(gameObject);
	}

	public void ChangeSceneComplete() {
		//Game Library -> Main Lobby or Title -> Game Library
		if(currentTutorialData.index > 0
		   && currentTutorialData.actionType == BS_TUTORIAL.Type.ChangeScene){
			ActionEnd();
		}
	}

	/*
	 * Custom 튜토리얼이 끝난 뒤, 재개해야할 때 에러 방지용으로 재귀 처리이다. 호출이 지속되며, Client 부하를 줄 수 있으므로 재개에 대하여 명확히 처리하는 것을 권장한다.
	 */
	public void CustomTutorialEnd() {
		// Polls every 0.3 seconds until the running row is a Custom step, then advances. It stops
		// polling when the current row has index 0.
		if(currentTutorialData.index > 0){
			if(currentTutorialData.actionType == BS_TUTORIAL.Type.Custom){
				ActionEnd();
			}
			else{
				Invoke("CustomTutorialEnd", 0.3f);
			}
		}
	}

	public bool CheckClearCharacterTutorial() {
		// IsSingleMissionClear is true whenever IsTutorialClear is, so this returns
		// IsTutorialClear && !IsTutorialCharacterClear.
		if(IsTutorialClear){
			if(IsSingleMissionClear || IsCueLevelUpClear){
				if(!IsTutorialCharacterClear){
					return true;
				}
			}
		}
		return false;
	}

	public void StartExtraTutorial_Character() {
		// Extra mode lets IsChapterData move past chapter 3 and skips the main completion reports
		// in ActionEnd.
		isExtraTutorialMode = true;

		// Builds the table and the UI on first use; otherwise it does nothing.
		Initialize();
		
		CurrentChapter = 4; //4 Chapter는 캐릭터 최초 지정에 대한 안내임으로 고정한다
		CurrentStep = 0;
		
		BeginAction();
	}

	//튜토리얼 진행 및 체크를 위한 프로퍼티들 ------------------------------------------------------------------
	public static int CurrentChapter {
		// Persisted across sessions and defaults to 1 when nothing is stored.
		get { return PlayerPrefsX.GetInt("TutorialChapter", 1); }
		private set { PlayerPrefsX.SetInt("TutorialChapter", value); }
	}

	/// <summary>
	/// Held only in memory, so it starts at 0 in each session.
	/// </summary>
	private int CurrentStep { get; set; }

	public static bool IsTutorialClear { get; set; }

	public static bool IsTutorialCharacterClear { get; set; }

	// 계정 eventMask 의 비트 번호 (rq_set_event)
	public enum TutorialEvent { RECEIVE_GIFT_BOX_ITEM = 1, FINISH_MILESTONE_TUTORIAL = 2, PHASE_UP_CHARACTER = 5, COMPLETETUTORAIL_NORMAL = 6 }

	/// <summary>
	/// True from BeginAction until a Pause step or TutorialEndProcess.
	/// </summary>
	public static bool IsTutorialMode { get; private set; }

	/// <summary>
	/// 한번도 튜토리얼을 하지 않았거나, CurrentChapter가 2(쿠다레벨업) 이상이여 싱글 미션을 클리어 했다면 True를 반환한다.
	/// </summary>
	public static bool IsSingleMissionClear {
		// Equivalent to IsTutorialClear || CurrentChapter != 1, so it is false only while the
		// tutorial is unfinished and still in chapter 1.
		get { return (!IsTutorialClear && CurrentChapter == 1) == false; }
	}

	/// <summary>
	/// 한번도 튜토리얼을 하지 않았거나, CurrentChapter가 2(쿠다레벨업) 이상이여 큐대 레벨업를 클리어 했다면 True를 반환한다.
	/// </summary>
	public static bool IsCueLevelUpClear {
		// True once the tutorial is cleared or the saved chapter is past 2.
		get { return IsTutorialClear || CurrentChapter > 2; }
	}
	//------------------------------------------------------------------------------------------------------

	private void ReadTableData() { //Tutorial은 특수 Patch, BETA에서는 로컬 방식(DocumentPatch) 모두 지원해야 한다.
		List<BS_TUTORIAL> dataList = new List<BS_TUTORIAL>();

		TextAsset textAsset = null;

		// A patched text asset named Tutorial_Table takes precedence. The bundled
		// Table/Tutorial_Table.csv is loaded only when no patch is found.
		if(LordeTec.GlobalGameData.Verify()){
			if(LordeTec.GlobalGameData.Instant.documentPatchDataList != null){
				textAsset = LordeTec.GlobalGameData.Instant.documentPatchDataList.Find(f => f.name.Equals("Tutorial_Table")) as TextAsset;
				if(textAsset != null){
					LogFile.Write("Tutorial Data Patch On Load!");
				}
			}
		}
		
		if(textAsset == null){
			textAsset = AssetFiles.Instant.LoadAsset("Table/Tutorial_Table.csv") as TextAsset;
			LogFile.Write("Tutorial Data Resources On Load!");
		}
		
		//Value
		if(textAsset != null){
			StringReader reader = new StringReader(textAsset.text);
			// The first line is a header and is discarded.
			reader.ReadLine(); //Column Name Skip
			
			string s = string.Empty;
			do {
				s = reader.ReadLine();
				if(!string.IsNullOrEmpty(s)){
					string[] row = s.Split('\t');
					// A row needs exactly nine tab-separated columns and a non-empty index. The
					// first malformed row ends parsing, as does the first empty line, so later
					// rows are dropped. Column 5 is cast to Type by its number.
					if(row.Length == 9 && !string.IsNullOrEmpty(row[0])){
						/*
						index chapter step note type param1 param2 param3 target
						1	1	1	"Common Text Key" 0	"Common Text Key"	""	""	None
						2	1	2	"Common Text Key" 4	"Common Text Key"	""	""	CommonHUD_Panel/TutorialHelpButton?W:200/H:200
						*/
						dataList.Add(new BS_TUTORIAL(
							int.Parse(row[0]), int.Parse(row[1]), int.Parse(row[2]), row[3], (BS_TUTORIAL.Type)int.Parse(row[4]), row[5], row[6], row[7], row[8]));
					}
					else break;
				}
			} while(!string.IsNullOrEmpty(s));
			
			reader.Close();
		}
		
		//Dictionary Update
		for(int i=0; i<dataList.Count; i++){
			BS_TUTORIAL data = dataList[i];
			
			if(!tableData.ContainsKey(data.chapter)){
				tableData.Add(data.chapter, new List<BS_TUTORIAL>());
			}
			
			tableData[data.chapter].Add(data);
		}
		
		foreach(var item in tableData){
			// Sorts each chapter by step in ascending order. Rows with equal steps have no
			// guaranteed order, because List.Sort is unstable.
			item.Value.Sort((BS_TUTORIAL a, BS_TUTORIAL b) => {
				return a.step < b.step ? -1 : a.step > b.step ? 1 : 0;
			});
		}
	}

	private void LoadUI() {
		// The tutorial UI root is kept across scene loads, so it stays present through ChangeScene
		// steps.
		GameObject goUIRoot = Instantiate(AssetFiles.Instant.LoadAsset("GUI/UI_Global/UI Root Tutorial.prefab")) as GameObject;
		DontDestroyOnLoad(goUIRoot);

		// Every later Find path is relative to this anchor.
		Center = goUIRoot.transform.Find("GUICamera/CenterAnchor");

		MovePoint = Center.Find("MovePoint");

		BlackBG = Center.Find("BlackBG"); 
		BlackBGBtn = BlackBG.GetComponent<UIButtonX>();

		MessageBoxNPC = Center.Find("MessageBoxNPC/Tweener");
		// The accept button drives OnClickNPC, which hides the box and advances.
		MessageBoxNPC.Find("AcceptButton").GetComponent<UIButtonX>().Clicked += OnClickNPC;

		MessageBoxTop = Center.Find("MessageBoxTop/Tweener");

		Arrow = Center.Find("Arrow");
		TouchMeBox = Center.Find("TouchMeBox");
	}

	public void EnableBlackBG(bool sw) {
		BlackBG.gameObject.SetActive(sw);
	}

	public void MoveTarget(string target) {
		// GameObject.Find matches only active objects, by name or hierarchy path.
		GameObject targetGo = GameObject.Find(target);
		if(targetGo != null){
			MoveTarget(targetGo.transform);
		}
		else{
			LogFile.Write("Target Path is Bad! :\n" + target);
		}
	}

	public void MoveTarget(Transform target) {
		// Moves the target under MovePoint and gives it MovePoint's layer; RollbackTarget undoes
		// both.
		Target = target;

		//Auto On & 단방향 Event 처리 
		var targetButton = Target.GetComponent<UIButtonX>();
		if(targetButton != null){
			// A button target advances the tutorial on its next click, and OnClickTargetButton
			// removes the subscription.
			targetButton.Clicked += OnClickTargetButton;
		}

		TargetBackup = Target.parent;
		TargetTrans = Target.localPosition;
		Target.parent = MovePoint;

		Target.gameObject.SetActive(false); //Parent 변경에 대한 갱신 처리
		NGUITools.SetLayer(Target.gameObject, MovePoint.gameObject.layer);
		Target.gameObject.SetActive(true); //Parent 변경에 대한 갱신 처리
	}

	public void RollbackTarget() {
		// Clearing TargetBackup makes a second call do nothing until MoveTarget runs again.
		if(Target != null && TargetBackup != null){
			Target.parent = TargetBackup;
			Target.localPosition = TargetTrans;

			Target.gameObject.SetActive(false); //Parent 변경에 대한 갱신 처리
			NGUITools.SetLayer(Target.gameObject, TargetBackup.gameObject.layer);
			Target.gameObject.SetActive(true); //Parent 변경에 대한 갱신 처리

			TargetBackup = null;
		}
	}

	private void OnClickTargetButton() {
		// UIButton.current is the button whose click is being handled.
		UIButtonX button = (UIButtonX)UIButton.current;
		if(button != null){
			button.Clicked -= OnClickTargetButton;
		}

		RollbackTarget();
		HideArrow();
		HideTouchBox();

		// For ExtraCueLevelupItem, the temporary collider and button added in ActionTutorial are
		// removed. The click is then passed to the saved group button, with UIButton.current
		// pointed at it first.
		if(currentTutorialData.index > 0 && currentTutorialData.actionType == BS_TUTORIAL.Type.ExtraCueLevelupItem && ExtraCueLevelupBtn != null){
			Destroy(button.GetComponent<BoxCollider2D>());
			Destroy(button);

			UIButton.current = ExtraCueLevelupBtn;
			ExtraCueLevelupBtn.SendMessage("ButtonClicked");//ScriptLink 처리용 Button Clicked
			ExtraCueLevelupBtn = null;

			ActionEnd(0.6f);//터치시 0.3초동안 TouchMeBox Effect가 페이드 아웃 되므로 충분한 딜레이를 준다.
		}
		else{
			ActionEnd();
		}
	}

	public void ShowMessageNPC(string title, string message, string button, bool isShowDia) {
		MessageBoxNPC.Find("BGObjects/TitleLabel").GetComponent<UILabel>().text = title;
		// Strips double quotes from the table text and turns literal backslash-n pairs into line
		// breaks.
		MessageBoxNPC.Find("MessageLabel").GetComponent<UILabel>().text = message.Replace("\"", string.Empty).Replace(@"\n", "\n");
		MessageBoxNPC.Find("AcceptButton/AcceptButtonLabel").GetComponent<UILabel>().text = button;

		MessageBoxNPC.Find("MoneyDia").gameObject.SetActive(isShowDia);

		MessageBoxNPC.gameObject.SetActive(true);
		MessageBoxNPC.GetComponent<TweenPosition>().ResetToBeginning();
		MessageBoxNPC.GetComponent<TweenPosition>().enabled = true;
		// Registered as one-shot, so the character appears after this tween and the delegate is
		// not kept for later tweens.
		EventDelegate.Add(MessageBoxNPC.GetComponent<TweenPosition>().onFinished, OnFinishTP, true);
	}

	private void OnFinishTP() {
		MessageBoxNPC.Find("Character/BunnyChar").gameObject.SetActive(true);
	}

	public void HideMessageNPC() {
		MessageBoxNPC.Find("Character/BunnyChar").gameObject.SetActive(false);
		MessageBoxNPC.Find("MoneyDia").gameObject.SetActive(false);
		MessageBoxNPC.gameObject.SetActive(false);
	}

	private void OnClickNPC() {
		HideMessageNPC();
		ActionEnd();
	}

	public void ShowMessageTop(string message) {
		ShowMessageTop(message, false);
	}

	/// <summary>
	/// The single-argument overload does not hook the background, so nothing in this class advances
	/// the step from that message.
	/// </summary>
	public void ShowMessageTop(string message, bool useBGBtn) { 
		MessageBoxTop.Find("PopupText").GetComponent<UILabel>().text = message.Replace("\"", string.Empty).Replace(@"\n", "\n");

		//초기 MessageTop 요구시, Touch 이벤트조차 없는 상태를 방지하고자 Active On and Off의 이벤트 처리
		if(useBGBtn){
			UseBGBtn = true;
			BlackBGBtn.Clicked += OnClickBlackBG;
		}

		MessageBoxTop.gameObject.SetActive(true);
		MessageBoxTop.GetComponent<TweenPosition>().ResetToBeginning();
		MessageBoxTop.GetComponent<TweenPosition>().enabled = true;
	}

	public void HideMessageTop() {
		MessageBoxTop.gameObject.SetActive(false);
	}

	private void OnClickBlackBG() {
		UIButtonX button = (UIButtonX)UIButton.current;
		// Removes the one-time subscription made by ShowMessageTop.
		if(button != null && UseBGBtn){
			UseBGBtn = false;
			button.Clicked -= OnClickBlackBG;
		}

		HideMessageTop();
		ActionEnd();
	}

	private Vector3 GetArrow2Angle(string arrow) {
		// Maps a direction word, case-insensitively, to a z rotation. Anything other than left,
		// right or top gets 90 degrees.
		if(arrow.ToLower().Equals("left")){ 
			return new Vector3(0f, 0f, 0f);
		}
		else if(arrow.ToLower().Equals("right")){ //x0 y0 z180
			return new Vector3(0f, 0f, -180f);
		}
		else if(arrow.ToLower().Equals("top")){ //x0 y0 z-90
			return new Vector3(0f, 0f, -90f);
		}
		else{ //x0 y0 z90
			return new Vector3(0f, 0f, 90f);
		}
	}

	public void ShowArrow(Transform target, string arrow, string posX, string posY) {
		// The offset applies in the target's local space. Reparenting to Center afterwards keeps
		// the world position, because setting Transform.parent preserves it.
		Arrow.parent = target;
		Arrow.localPosition = new Vector3(float.Parse(posX), float.Parse(posY));
		Arrow.localEulerAngles = GetArrow2Angle(arrow);

		//CenterAnchor에서 처리되도록 Pivot 변경
		Arrow.parent = Center;

		Arrow.gameObject.SetActive(true);

		// The arrow bobs 5 units each way along its axis over 0.4 seconds; for top, it moves from
		// local y - 5 to y + 5.
		Vector3 vecPivot = Vector3.zero;
		if(arrow.ToLower().Equals("left") || arrow.ToLower().Equals("right")){
			vecPivot.Set(5f, 0f, 0f);
		}
		else{
			vecPivot.Set(0f, 5f, 0f);
		}

		TweenPosition tp = Arrow.GetComponent<TweenPosition>();
		tp.from = Arrow.localPosition - vecPivot;
		tp.to = Arrow.localPosition + vecPivot;
		tp.duration = 0.4f;
		tp.ResetToBeginning();
		tp.enabled = true;
	}

	public void HideArrow() {
		Arrow.gameObject.SetActive(false);
	}

	private Vector3 GetArrow2Offset(string arrow) {
		// Places the touch box to the left of the arrow. With a sprite width of 40, left or right
		// gives x = -(60 + 20) = -80, and other directions give -40.
		UISprite sprite = Arrow.GetComponent<UISprite>();
		
		if(arrow.ToLower().Equals("left") || arrow.ToLower().Equals("right")){
			return new Vector3(-1 * (sprite.width * 1.5f + 20), 0f);
		}
		else{
			return new Vector3(-1 * sprite.width, 0f);
		}
	}

	/// <summary>
	/// Unknown directions fall to the last key, as in GetArrow2Angle.
	/// </summary>
	private string GetArrow2Msg(string arrow) {
		if(arrow.ToLower().Equals("left")){ 
			return Localization.Get("23000017");
		}
		else if(arrow.ToLower().Equals("right")){
			return Localization.Get("23000018");
		}
		else if(arrow.ToLower().Equals("top")){
			return Localization.Get("23000019");
		}
		else{
			return Localization.Get("23000020");
		}
	}

	public void ShowTouchBox(string arrow) {
		ShowTouchBox(arrow, GetArrow2Msg(arrow));
	}

	public void ShowTouchBox(string arrow, string text) {
		// The box is parented to the arrow so it moves with it; HideTouchBox returns it to Center.
		TouchMeBox.parent = Arrow;
		TouchMeBox.localPosition = Vector3.zero;
		TouchMeBox.localPosition += GetArrow2Offset(arrow);

		// Only the first UILabel found, inactive ones included, receives the text.
		TouchMeBox.GetComponentsInChildren<UILabel>(true)[0].text = text;

		TouchMeBox.gameObject.SetActive(true);
	}

	public void HideTouchBox() {
		TouchMeBox.parent = Center;
		TouchMeBox.localPosition = Vector3.zero;

		TouchMeBox.gameObject.SetActive(false);
	}
}

/// <summary>
/// Holds one table row, with fields in the table's column order. param1 to param3 and target mean
/// different things for each action type.
/// </summary>
struct BS_TUTORIAL {
	public int index;
	public int chapter;
	public int step;
	public string  note;
	public Type 	actionType;
	public string param1;
	public string param2;
	public string param3;
	public string target;

	public BS_TUTORIAL(int index, int chapter, int step, string note, Type actionType, string param1, string param2, string param3, string target){
		this.index = index;
		this.chapter = chapter;
		this.step = step;
		this.note = note;
		this.actionType = actionType;
		this.param1 = param1;
		this.param2 = param2;
		this.param3 = param3;
		this.target = target;
	}

	public enum Type {
		MessageNPC = 0,
		MessageNPCWithDia = 1,
		MessageTop = 2,
		Arrow = 3,
		ArrowWithTouchBox = 4,
		ChangeScene = 5, //param1 - To SceneName
		SendPacketCueLevelup = 6,
		Custom = 7, //추가 분기 처리가 필요한 곳에서 사용함 ex) 싱글???모드 선택, 쿠다레벨업에서 코인 아이템 갯수 선택
		Pause = 8,
		ExtraCueLevelupItem = 9,
		WaitAndNext = 10,
		MainLobbyMiddleCheck = 11,
		ScreenAdjust = 12, //-> 모드 No, UI Root 동적 갱신 처리
		BlackBG = 13,
		PlayEffectSound = 14,
		ForceEnterSingleMission = 15,
		SendPacketCharTutorialEnd = 16,
		SendPacketCharEquip = 17
	}
}
