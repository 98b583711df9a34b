/*
 * Controls a one-shot confirmation popup: SetInfo fills in the text and button layout, and closing
 * the popup destroys its GameObject.
 */
using UnityEngine;

public class PurchaseConfirmPopupController : PopupController
{
	private PurchaseConfirmPopupVP VP;

	public PurchaseConfirmPopupController(PopupVP popupVP) : base(popupVP)
	{
		VP = (PurchaseConfirmPopupVP)popupVP;

		VP.AcceptButton.Clicked += HideView;
	}

	public void SetInfo(string priceLabelText, string btnNameOk, bool isOnebutton = true, EventDelegate.Callback acceptCallback = null)
	{
		// Centers the price text and shows the cancel button only in two-button mode. Accept sits
		// at x 0 alone or x 201 beside cancel, at y -127 in both cases.
		VP.PriceLabel.text = priceLabelText;
		VP.PriceLabel.alignment = NGUIText.Alignment.Center;

		if (acceptCallback != null)
		{
			VP.AcceptButton.Clicked += () =>
			{
				acceptCallback();
			};
		}
  
		VP.AcceptButton.GetComponentInChildren<UILabel>().text = btnNameOk;
		VP.AcceptButton.transform.localPosition = new Vector3(isOnebutton ? 0f : 201f, -127f);

		VP.transform.Find("Popup/CancelButton").gameObject.SetActive(!isOnebutton);
	}

	/// <summary>
	/// Destroys the popup after hiding it, so a controller cannot be shown again once it closes.
	/// </summary>
	public override void HideView()
	{
		base.HideView();
        VP.DestroyPopup();
	}
}
