/*
 * Shows the exit confirmation popup with either a default logo or a randomly chosen
 * cross-promotion image, sized to that texture. Confirming logs analytics events to two services
 * and quits the application. When cross promotion is active, tapping the image launches the
 * promoted app if it is installed; otherwise a market URL is opened for its package name.
 */
using UnityEngine;
using LordeTec;

public class ExitPopupController : ScalePopupController
{
	private CrossPromotionModel CPData;
	private ExitPopupVP VP;

	private Texture2D exitTexture;
	private string crossPromotionOpenURL;
	private string crossPromotionOpenPackage;

	private int CPIndex;

	public ExitPopupController(ExitPopupVP popupVP) : base(popupVP)
	{
		ReferenceManager.OpenExitPopup += ShowView;

		CPData = UIModelManager.CrossPromotionModel;
		VP = popupVP;
		VP.ExitGameButton.Clicked += ExitGame;
		VP.CPButton.Clicked += OnClickCrossPromotionButton;
	}

	public override void Unsubscribe()
	{
		ReferenceManager.OpenExitPopup -= ShowView;

		base.Unsubscribe();
	}

	public override void ShowView()
	{
		base.ShowView();

		SetCrossPromotion();
	}

	public override void HideView()
	{
		base.HideView();
	}

	protected override void InitData()
	{
		base.InitData();
	}

	#region Callbacks

	private void ExitGame()
	{
		HideView();
		FlurryEvent.SendFlurryEvent(GAME_START.EventName, GAME_START.Name.Game_End_Popup_OK.ToString(), "Click");
		ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(GAME_START.EventName, GAME_START.Name.Game_End_Popup_OK.ToString(), "Click");
		Application.Quit();
	}

	#endregion

	private void SetCrossPromotion()
	{
		if (!CPData.CrossPromotionActive)
		{
			exitTexture = CPData.DefaultExitLogoTexture;
		}
		else
		{
			// With int bounds, Random.Range excludes the maximum, so the index runs from 0 to
			// CrossPromotionCount - 1. The texture, link and package lists are all read at that
			// same index.
			CPIndex = Random.Range(0, CPData.CrossPromotionCount);
			exitTexture = CPData.CrossPromotionExitTexture[CPIndex].Texture;
			crossPromotionOpenURL = CPData.CrossPromotionLinkURL[CPIndex];
			crossPromotionOpenPackage = CPData.CrossPromotionMetaData[CPIndex];
		}
		// The widget takes the texture's own pixel size, so each image appears at its native
		// dimensions.
		VP.ExitCPTexture.height = exitTexture.height;
		VP.ExitCPTexture.width = exitTexture.width;
		VP.ExitCPTexture.mainTexture = exitTexture;
	}

	void OnClickCrossPromotionButton()
	{
		if (!CPData.CrossPromotionActive)
			return;

		if (NORDEVEXAndroidManager.Instance.SearchInstalledApp(crossPromotionOpenPackage))
		{
			NORDEVEXAndroidManager.Instance.ExcuteInstalledApp(crossPromotionOpenPackage);
		}
		else
		{
			Application.OpenURL(string.Format("market://details?id={0}", crossPromotionOpenPackage));
		}
	}
}
