/*
 * Shop card for a cue that adds purchase, price, time-limit, deadline, piece-count and hot widgets
 * on top of the stat bars and shared card; it declares fields and no behaviour of its own.
 */
using UnityEngine;
using LordeTec;

public class CueShopCardVP : CueSpecDataVP
{
	[Header("Category")]
	public GameObject Shop;
	public GameObject Trophy;

	[Header("PurchaseButton")]
	public UIButtonX  PurchaseButton;
	public UIButtonX  MultiPurchaseButton;
	public GameObject PermanentCue;
	public UILabel    Price;
	public UISprite   PriceImage;
	public GameObject TempCue;
	public UILabel    TimeLabel;

	[Header("Others")]
	public GameObject Limited;
	public UILabel    LimitedLabel;
	public GameObject Deadline;
	public UILabel    DeadlineLabel;
	public UILabel    SellingPieceCountLabel;
	public UILabel    CurrentPieceCountLabel;
	public GameObject Hot;
	public Transform  PlusEvent;
	[HideInInspector]
	public CuePieceData CuePieceData;
}
