/*
 * Lists the message packs for sale as cards under the view's grid, lets the player buy one after a
 * confirm popup, and hides the purchase button of packs already owned. InitData builds the cards
 * once from GetGridItems, and ResetData destroys them. A card's name carries its index into
 * itemDataList, which is how a click finds its product. Purchase results arrive through the
 * NetworkSession event subscribed in the constructor.
 */
using System.Collections.Generic;
using UnityEngine;
using LordeTec;
using static LordeTec.BS_DATA;

public class ShopMessageController : Controller
{
	private ShopMessageVP VP;

	protected List<ChatPackCardVP> gridItemList = new List<ChatPackCardVP>();

	protected List<ShopProductsData> itemDataList;

	/// <summary>
	/// Card and product of the pending purchase; set on click and cleared after the matching
	/// result.
	/// </summary>
	public ChatPackCardVP selectedTarget;

	public ShopProductsData selectedTargetData;

	public ShopMessageController(ShopMessageVP vp)
	{
		this.VP = vp;
		if (MonoSingleton<NetworkSession>.Verify())
		{
			MonoSingleton<NetworkSession>.Instant.Event.rs_purchase_item_event += this.On_rs_purchase_item;
		}
	}

	public override void Unsubscribe()
	{
		if (MonoSingleton<NetworkSession>.Verify())
		{
			MonoSingleton<NetworkSession>.Instant.Event.rs_purchase_item_event -= this.On_rs_purchase_item;
		}
	}

	public override void ShowView()
	{
		if (this.VP != null)
		{
			this.VP.Show();
		}
		base.ShowView();
	}

	public override void HideView()
	{
		base.HideView();
		if (this.VP != null)
		{
			this.VP.Hide();
		}
	}

	protected override void InitData()
	{
		this.CreateGridItem();
	}

	protected override void ResetData()
	{
		this.ClearGridItem();
	}

	protected virtual List<ShopProductsData> GetGridItems()
	{
		List<ShopProductsData> dataList = ScriptSingleton<ShopProducts>.Instant.GetDataList(ESHOP_SHOP_GROUP.NORMAL, ESHOP_SHOP_TYPE.MESSAGEPACK);
		// Products without a sale item serial are dropped, and the rest are sorted by
		// shop_TabOrder ascending, so orders 3, 1, 2 become 1, 2, 3.
		dataList = dataList.FindAll((ShopProductsData p) => p.saleItemSerial > 0L);
		dataList.Sort(delegate(ShopProductsData a, ShopProductsData b)
		{
			if (a.data.shop_TabOrder < b.data.shop_TabOrder)
			{
				return -1;
			}
			return (a.data.shop_TabOrder <= b.data.shop_TabOrder) ? 0 : 1;
		});
		return dataList;
	}

	protected void CreateGridItem()
	{
		// Built only once; ResetData must clear the list before the grid can be rebuilt.
		if (this.gridItemList.Count > 0)
		{
			return;
		}
		this.itemDataList = this.GetGridItems();
		for (int i = 0; i < this.itemDataList.Count; i++)
		{
			ShopProductsData shopProductsData = this.itemDataList[i];
			ChatPackCardVP component = MonoSingleton<NetData>.Instant.Instantiater(this.VP.MessageTemplate).transform.GetComponent<ChatPackCardVP>();
			component.gameObject.SetActive(true);
			component.transform.parent = this.VP.GridTransform;
			component.transform.localScale = Vector3.one;
			// The third underscore-separated part is position i in itemDataList, which
			// OnClickedPurchaseBtn reads back. This format and the list order must stay in step.
			component.name = string.Format("MessagePack_{0}_{1}", shopProductsData.data.index, i);
			component.PurchaseButton.gameObject.SetActive(true);
			component.PurchaseButton.Clicked += this.OnClickedPurchaseBtn;
			this.CheckAlreadyMessagePack(component, shopProductsData);
			this.gridItemList.Add(component);
		}
		this.VP.FullReset();
	}

	protected void ClearGridItem()
	{
		foreach (ChatPackCardVP current in this.gridItemList)
		{
			current.gameObject.SetActive(false);
			MonoSingleton<NetData>.Instant.Destroyer(current.gameObject);
		}
		this.gridItemList.Clear();
	}

	public void CheckAlreadyMessagePack(ChatPackCardVP cardVP, ShopProductsData shopItem)
	{
		// The icon is set only when the message table has the pack. The purchase button hides when
		// the account already owns the pack.
		BS_MESSAGETABLE bS_MESSAGETABLE = TableUtil.messageTable(shopItem.data.shop_MessagePackIndex);
		if (bS_MESSAGETABLE != null)
		{
			cardVP.Set(shopItem.data.shop_MessagePackIndex);
		}
		bool flag = MonoSingleton<NetData>.Instant.AccountProfile.account.myMessagePacks.Contains(shopItem.data.shop_MessagePackIndex);
		cardVP.PurchaseButton.gameObject.SetActive(!flag);
	}

	protected void OnClickedPurchaseBtn()
	{
		this.selectedTarget = NGUITools.FindInParents<ChatPackCardVP>(UIButtonX.current.gameObject);
		// A card named MessagePack_57_2 maps to itemDataList[2].
		this.selectedTargetData = this.itemDataList[int.Parse(this.selectedTarget.name.Split(new char[]
		{
			'_'
		})[2])];
		// Stops here when the player lacks the currency. The purchase packet is sent only from the
		// confirm callback.
		if (GeneralUtils.IsNotEnoughMoney(this.selectedTargetData.data))
		{
			return;
		}
		PopupMenu.Instant.OpenPurchaseConfirmPopup(string.Format(Localization.Get("22000158"), this.selectedTargetData.data.shop_PaymentCost, GeneralUtils.ShopPaymentTypeLocalize(this.selectedTargetData.data.shop_PaymentType)), new EventDelegate.Callback(this.PurchaseOk));
	}

	private void PurchaseOk()
	{
		this.selectedTargetData.SendPurchasePacket();
	}

	private void On_rs_purchase_item(rs_purchase_item Protocol)
	{
		// The loading screen is hidden for every purchase result. The card refreshes only when
		// this view is showing and the result's shop index matches the selected product.
		MonoSingleton<PopupManager>.Instant.HideLoadingScreen();
		if (this.VP != null && this.VP.IsActive && this.selectedTargetData != null && Protocol.shopIndex == this.selectedTargetData.data.index)
		{
			LogFile.Write("Message " + Protocol.shopIndex);
			this.CheckAlreadyMessagePack(this.selectedTarget, this.selectedTargetData);
			this.selectedTarget = null;
			this.selectedTargetData = null;
			MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000131"));
		}
	}
}
