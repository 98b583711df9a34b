/*
 * Opens purchase and character evolution popups as children of this singleton's transform. Each
 * opener creates the prefab, wraps its view component in a controller, passes in the data and
 * shows the view.
 */
using System;
using UnityEngine;

public class PopupMenu : MonoBehaviour
{
	static PopupMenu _Instant = null;
	public static PopupMenu Instant
	{
		get
		{
			return _Instant;
		}
	}

	[Header("Popups")]
	public GameObject PurchasePopup;
	public GameObject PurchaseConfirmPopup;
	UnityEngine.Object CharacterEvolPopup;

	void Awake()
	{
		_Instant = this;
	}

	public void OpenPurchasePopup(int cueIndex, string itemSprite, string itemName, string itemPrice, string moneyType)
	{
		GameObject go = (GameObject)Instantiate(PurchasePopup);
		// Assigning a parent keeps the world transform, so localScale is reset to one afterwards.
		go.transform.parent = this.transform;
		go.transform.localScale = Vector3.one;

		PurchasePopupController vp = new PurchasePopupController(go.GetComponent<PurchasePopupVP>());
		vp.ItemPurchased(cueIndex, itemSprite, itemName, itemPrice, moneyType);

		vp.ShowView();
	}

	public void OpenPurchaseConfirmPopup(string priceLabelText, EventDelegate.Callback acceptCallback)
	{
		// Uses a localized default for the OK label and shows two buttons.
		OpenPurchaseConfirmPopup(priceLabelText, Localization.Get("10200006"), false, acceptCallback);
	}

	public void OpenPurchaseConfirmPopup(string priceLabelText, string btnNameOk, bool isOnebutton, EventDelegate.Callback acceptCallback)
	{
		GameObject go = (GameObject)Instantiate(PurchaseConfirmPopup);
		go.transform.parent = this.transform;
		go.transform.localScale = Vector3.one;

		PurchaseConfirmPopupController vp = new PurchaseConfirmPopupController(go.GetComponent<PurchaseConfirmPopupVP>());
		vp.SetInfo(priceLabelText, btnNameOk, isOnebutton, acceptCallback);

		vp.ShowView();
	}

	public void OpenCharacterEvolPopup(CharacterData selectedCharacter, EventDelegate.Callback acceptCallback)
	{
		// The prefab is loaded once and cached. If loading fails, nothing opens and a later call
		// tries again.
		if (CharacterEvolPopup == null)
		{
			CharacterEvolPopup = ScriptSingleton<AssetFiles>.Instant.LoadAsset("GUI/UI_Lobby/CharacterEvolPopup.prefab");
		}

		if (CharacterEvolPopup != null)
		{
			GameObject go = Instantiate(CharacterEvolPopup) as GameObject;
			go.transform.parent = this.transform;
			go.transform.localScale = Vector3.one;

			CharacterEvolPopupController vp = new CharacterEvolPopupController(go.GetComponent<CharacterEvolPopupVP>());
			vp.SetInfo(selectedCharacter, acceptCallback);
			vp.ShowView();
		}
	}
}
