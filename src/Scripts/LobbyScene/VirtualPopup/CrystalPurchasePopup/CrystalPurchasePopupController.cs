/// <summary>
/// Shows the crystal help popup, whose image is downloaded into the shared model's texture. On
/// opening, and again whenever a download finishes with the model's ID while the popup is active,
/// SetTexture resizes the UITexture to the image and assigns it. It shows the loading animation
/// while the texture is still UIDefine.WhiteTexture, then re-anchors every widget under "Popup" so
/// the layout follows the new size.
/// </summary>
public class CrystalPurchasePopupController : PopupController
{
	private CrystalPurchasePopupVP VP;
	private CrystalPurchasePopupModel Data;

	public CrystalPurchasePopupController(CrystalPurchasePopupVP popupVP) : base(popupVP)
	{
		ReferenceManager.OpenCrystalShopPopup += ShowView;

		// Both subscribing and unsubscribing the download event are skipped when NetData.Verify()
		// fails.
		if (LordeTec.NetData.Verify())
		{
			LordeTec.NetData.FinishedDownload += UpdateCrystalPurchasePopupTexture;
		}

		VP = popupVP;

		Data = UIModelManager.CrystalPurchasePopup;
	}

	public override void Unsubscribe()
	{
		ReferenceManager.OpenCrystalShopPopup -= ShowView;

		if (LordeTec.NetData.Verify())
		{
			LordeTec.NetData.FinishedDownload -= UpdateCrystalPurchasePopupTexture;
		}

		base.Unsubscribe();
	}

	public override void ShowView()
	{
		base.ShowView();
	}

	public override void HideView()
	{
		base.HideView();
	}

	protected override void InitData()
	{
		base.InitData();
		
		SetTexture();
	}

	private void UpdateCrystalPurchasePopupTexture(int id)
	{
		if (IsActive == false)
		{
			return;
		}
		if (id != Data.CrystalInfo.ID)
		{
			return;
		}
		SetTexture();
	}

	private void SetTexture()
	{
		VP.HelpInfoTexture.height = Data.CrystalInfo.Texture.Texture.height;
		VP.HelpInfoTexture.width = Data.CrystalInfo.Texture.Texture.width;
		VP.HelpInfoTexture.mainTexture = Data.CrystalInfo.Texture.Texture;
		
		VP.LoadingAnimation.SetActive(Data.CrystalInfo.Texture.Texture == UIDefine.WhiteTexture);

		// Passing true includes inactive widgets, so hidden parts of the popup are re-anchored as
		// well.
		foreach (var widget in VP.transform.FindChild("Popup").GetComponentsInChildren<UIWidget>(true))
		{
			widget.UpdateAnchors();
		}
	}
}
