/*
 * Drives the cue detail popup. Four ReferenceManager events open it; three of them first set
 * showCurrentData, and two also set the model's current cue, before they share ShowView. InitData
 * passes CurrentCueData and that flag to the cue data view. The effect button runs a timed preview
 * of the cue's evolution effect, whose object is kept on the view and destroyed again in
 * ResetData. Unsubscribe must detach the same four handlers the constructor attached.
 */
using UnityEngine;
using LordeTec;

public class CueDetailPopupController : PopupController {
	private CueDetailPopupVP VP;
	private CueDetailPopupModel Data;
	/// <summary>
	/// Passed to CueDataVP.Set in InitData. ShowView leaves it unchanged, so opening through
	/// OpenCueDetailPopup reuses whatever value the last entry point set.
	/// </summary>
	private bool showCurrentData;

	/// <summary>
	/// The cue the current effect object was built for; when the current cue differs,
	/// OnClickViewEffect rebuilds the effect.
	/// </summary>
	private CueData previousCueData;

	public CueDetailPopupController(CueDetailPopupVP vp) : base (vp) {

		// Subsciption
		ReferenceManager.OpenCueDetailPopup += ShowView;
		ReferenceManager.OpenCueDetailPopupInside += ShowViewInside;
		ReferenceManager.OpenCueDetailFromCueData += ShowViewFromCueData;
		ReferenceManager.OpenCueDetailFromUpgradeMenu += ShowViewFromUpgradeMenu;

		VP = vp;
		VP.DetailButton.Clicked += OnClickViewDetails;
		VP.EffectButton.Clicked += OnClickViewEffect;
		VP.DetailInfoButton.Clicked += OnClickInfo;

		Data = UIModelManager.CueDetailPopup;
	}

	public override void Unsubscribe () {

		// UnSubscription
		ReferenceManager.OpenCueDetailPopup -= ShowView;
		ReferenceManager.OpenCueDetailPopupInside -= ShowViewInside;
		ReferenceManager.OpenCueDetailFromCueData -= ShowViewFromCueData;
		ReferenceManager.OpenCueDetailFromUpgradeMenu -= ShowViewFromUpgradeMenu;

		base.Unsubscribe();
	}

	//이전에 쓰던 인게임_큐정보가 아직 남아있어서 만들었음.
	public void ShowViewInside() {
		showCurrentData = false;
		ShowView();
		VP.EffectButton.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// 상세창에서 사용되는 상세 팝업 보여주기
	/// </summary>
	public void ShowViewFromUpgradeMenu() {
		showCurrentData = false;
		Data.SetCurrentCueData(UIModelManager.UpgradeMenu.CurrentCueData);
		ShowView();
		VP.EffectButton.gameObject.SetActive(false);
	}	

	public void ShowViewFromCueData(CueData cueData) {
		showCurrentData = true;
		Data.SetCurrentCueData(cueData);
		ShowView();
		VP.EffectButton.gameObject.SetActive(false);
	}

	public override void ShowView () {
		VP.EffectButton.gameObject.SetActive(false);
		VP.DetailButton.gameObject.SetActive(false);

		base.ShowView();
	}

	public override void HideView () {
		base.HideView();
	}

	private void OnClickViewDetails() {
		HideView();
		ReferenceManager.ShowLibraryFamilyCueMenu();
	}

	private void OnClickViewEffect() {
		//이전에 큐 데이터를 생성했던 큐 데이터와 같지 않다면 파괴를 해주고,
		if(previousCueData != Data.CurrentCueData)
		{
			NetData.Instant.Destroyer(VP.CueEffect);
			VP.CueEffect = CueUtils.AddCueEffect(VP.CueDataVP.Image.transform, TableUtil.EvolutionTable(Data.CurrentCueData));
			previousCueData = Data.CurrentCueData;
			VP.CueEffectInfoLabel.SetActive(true);
		}

		//파괴를 해주었다면 임시로 다시 생성을 해준다.
		if(VP.CueEffect == null) {
			VP.CueEffect = CueUtils.AddCueEffect(VP.CueDataVP.Image.transform, TableUtil.EvolutionTable(Data.CurrentCueData));
			previousCueData = Data.CurrentCueData;
			VP.CueEffectInfoLabel.SetActive(true);
		}

		// EffectActive is true while the view's timed coroutine runs, so repeated clicks don't
		// start a second one.
		if(!VP.EffectActive && VP.CueEffect != null)
			VP.StartCoroutiner();
	}

	private void OnClickInfo() {
		ReferenceManager.ShowCueInfoPopup();
	}
	
	protected override void InitData() {
		VP.CueDataVP.Set(Data.CurrentCueData, showCurrentData);
		VP.CueEffectInfoLabel.SetActive(false);
	}

	protected override void ResetData () {
		VP.CueEffectInfoLabel.SetActive(false);	
		VP.EffectActive = false;

		if(VP.CueEffect != null)
		{
			NetData.Instant.Destroyer(VP.CueEffect);
		}

		VP.StopCoroutines();

		base.ResetData();
	}
}
