/*
 * Two-sided card for a chat message pack: Set fills the front with the pack's title, image, price
 * and ownership and the back with preview messages, and the preview and message buttons flip it.
 * Each flip is two 0.2-second rotations, 0 to 90 degrees then 90 to 180 with Front and Back
 * swapped at the midpoint, or the reverse, and inAnimation blocks new flips until FinishAnimation
 * runs.
 */
using System.Collections.Generic;

using UnityEngine;
using LordeTec;

/// <summary>
/// Chat pack card view.
/// </summary>

public class ChatPackCardVP : MonoBehaviour
{
	[Header("Animation")]
	public TweenRotation FrontToMiddle;
	public TweenRotation MiddleToBack;
	public GameObject Front;
	public GameObject Back;
	public UIButtonX PreviewButton;
	public UIButtonX ChatPackMessageButton;

	[Header("Information")]
	public UILabel TitleLabel;
	public UILabel PriceLabel;
	public UISprite MoneySprite;
	public UITexture MainImage;
	public UIButtonX PurchaseButton;
	public UILabel OwnedLabel;
	public Transform BackSidePreviewMessages;

	[Header("Order Controller")]
	public Transform LeftButton;
	public Transform RightButton;
	
	bool inAnimation;

	Vector3 startPos = Vector3.zero;
	Vector3 midPos = new Vector3(0, 90, 0);
	Vector3 endPos = new Vector3(0, 180, 0);

	void Awake()
	{
		EventDelegate.Add(PreviewButton.onClick, RotateAnimation);
		EventDelegate.Add(ChatPackMessageButton.onClick, ReturnAnimation);
	}

	public void Set(int tableIndex)
	{
		Set(tableIndex, false);
	}

	public void Set(int tableIndex, bool isShopMesssgePack)
	{
		// The message table row gives a shop index that keys both the message list and the shop
		// row; entry 0 of the list is the pack itself and the rest are previews.
		int msgIndex = TableUtil.messageTable(tableIndex).ShopIndex;
		List<BS_MESSAGETABLE> messageTableDic = TableUtil.messageTableDics[msgIndex];
		BS_SHOPTABLE shopTableDic = TableUtil.shopTable(msgIndex);
		
		TitleLabel.text = Localization.Get(messageTableDic[0].Dialogue.ToString());
		OwnedLabel.text = GeneralUtils.ItemOwned(MonoSingleton<NetData>.Instant.AccountProfile.account.myMessagePacks.Contains(tableIndex));
		PurchaseButton.gameObject.SetActive(isShopMesssgePack);

		// Without a shop row the price and payment sprite keep whatever they last showed.
		if(shopTableDic != null)
		{
			MoneySprite.spriteName = GeneralUtils.ShopPaymentTypeSprite(shopTableDic.index);
			PriceLabel.text = shopTableDic.shop_PaymentCost.ToString();
		}

		UILabel[] messageLabels = BackSidePreviewMessages.GetComponentsInChildren<UILabel>(true);
		UITexture[] messageIcons = BackSidePreviewMessages.GetComponentsInChildren<UITexture>(true);

		MainImage.mainTexture = GeneralUtils.IconTexture(messageTableDic[0]) as Texture2D;

		// All preview slots are hidden first so a reused card shows none left from an earlier
		// pack.
		for(int i = 0; i < messageLabels.Length; i++)
		{
			messageLabels[i].gameObject.SetActive(false);
		}

		for(int i = 0; i < messageLabels.Length; i++)
		{
			messageIcons[i].gameObject.SetActive(false);
		}

		// Entry i fills slot i - 1; e.g. a list of 4 entries fills slots 0 to 2 and leaves the
		// rest hidden, so there must be at least Count - 1 slots.
		for(int i = 1; i < messageTableDic.Count; i++)
		{
			messageLabels[i - 1].gameObject.SetActive(true);
			messageIcons[i - 1].gameObject.SetActive(true);
			messageLabels[i - 1].text = Localization.Get(messageTableDic[i].Dialogue.ToString());
			messageIcons[i - 1].mainTexture = GeneralUtils.IconTexture(messageTableDic[i]);
		}
	}

	void RotateAnimation()
	{
		if(inAnimation)
			return;

		TweenUtils.Set(FrontToMiddle, startPos, midPos, 0.2f, UITweener.Method.Linear);
		// EventDelegate.Set replaces the finish callback, which matters because each tween is
		// reused with a different callback when flipping back.
		EventDelegate.Set(FrontToMiddle.onFinished, SecondRotateAnimation);
		inAnimation = true;
	}
	
	void SecondRotateAnimation()
	{
		Front.SetActive(false);
		Back.SetActive(true);
		TweenUtils.Set(MiddleToBack, midPos, endPos, 0.2f, UITweener.Method.Linear);
		EventDelegate.Set(MiddleToBack.onFinished, FinishAnimation);
	}

	void ReturnAnimation()
	{
		if(inAnimation)
			return;

		TweenUtils.Set(MiddleToBack, endPos, midPos, 0.2f, UITweener.Method.Linear);
		EventDelegate.Set(MiddleToBack.onFinished, SecondReturnAnimation);
		inAnimation = true;
	}

	void SecondReturnAnimation()
	{
		Front.SetActive(true);
		Back.SetActive(false);
		TweenUtils.Set(FrontToMiddle, midPos, startPos, 0.2f, UITweener.Method.Linear);
		EventDelegate.Set(FrontToMiddle.onFinished, FinishAnimation);
	}

	void FinishAnimation()
	{
		inAnimation = false;
	}
}
