/*
 * Builds the PvP shop's avatar page: a basic entry plus one grid item per avatar table row, each
 * with an equip, ready or purchase button. InitPage rebuilds the whole grid from the account
 * profile and owned-avatar list, and runs on Show and after each avatar create or set response.
 * Equip clicks send an avatar set request. Purchase clicks store the shop index that
 * SettingButtonState put on the button, ask for confirmation by payment type, and Confirm_Purchase
 * then sends the request. Item names carry the avatar index that the click handlers parse back.
 */
using UnityEngine;
using System.Collections.Generic;
using LordeTec;

public class PvPShopAvatarVP : ListVP
{
    /// <summary>
    /// Button shown on an avatar item; SettingButtonState activates only the child object with the
    /// same name.
    /// </summary>
    enum AvatarState
    {
        READY,
        EQUIP,
        PURCHASE,
    }

    [Header("PvPShopAvatarVP")]
    public Transform AvatarPrefab;

    /// <summary>
    /// Shop product index picked in OnClick_AvatarPurchase and read later by Confirm_Purchase,
    /// since the confirm callback takes no arguments; InitPage resets it to 0.
    /// </summary>
    private int shopIndex = 0;

    public override void Show()
    {
        base.Show();
        // InitPage does nothing while IsActive is false, so it runs after base.Show.
        InitPage();
    }
    public override void Hide()
    {
        base.Hide();
    }

    public void Purchase_Avatar(Transform target)
    {
        int index = -1;
        int.TryParse(target.name, out index);
        if( index == -1) return;
    }
    /// <summary>
    /// Destroys and rebuilds every grid item, so calling it again after an avatar change leaves no
    /// stale entries.
    /// </summary>
    public void InitPage()
    {
        if( !IsActive )
            return;

        Profile MyProfile = MonoSingleton<NetData>.Instant.AccountProfile;
        List<int> MyAvatar = MonoSingleton<NetData>.Instant.MyAvatarList;
        shopIndex = 0;

        //Avatar
        NGUITools.DestroyChildren(GridTransform);

        //facebook profile avatar
        if( !string.IsNullOrEmpty(MyProfile.account.profileURL))
        {
            // The basic entry is named 0_BASIC so OnClick_AvatarEquip can recognize it by the part
            // after the underscore.
            var newItemT = Instantiate<Transform>(AvatarPrefab).transform;
            newItemT.name = "0_BASIC";
            newItemT.gameObject.SetActive(true);
            newItemT.parent = this.GridTransform;
            newItemT.localScale = Vector3.one;

            //타이틀 텍스쳐 정보
            MonoSingleton<NetData>.Instant.DownloadPicture(MyProfile.account.profileURL, newItemT.Find("AvatarImage").GetComponent<UITexture>());

            // The basic entry counts as equipped whenever the account's avatar value is below
            // 4000. It never gets a purchase button, so SettingButtonState never tries to parse
            // BASIC as a number.
            if(MyProfile.account.avatar < 4000)
                SettingButtonState(newItemT, AvatarState.EQUIP);
            else
                SettingButtonState(newItemT, AvatarState.READY);
        }
        else
        {//default_avatar
            var newItemT = Instantiate<Transform>(AvatarPrefab).transform;
            newItemT.name = "0_BASIC";
            newItemT.gameObject.SetActive(true);
            newItemT.parent = this.GridTransform;
            newItemT.localScale = Vector3.one;

            //default
            string iconPath = "GUI/UI_Table/UI_Avatar/BASIC.png";
            newItemT.Find("AvatarImage").GetComponent<UITexture>().mainTexture = ScriptSingleton<AssetFiles>.Instant.LoadAsset(iconPath) as Texture2D;
            newItemT.Find("AvatarName").GetComponent<UILabel>().text = Localization.Get("22240000");

            if(MyProfile.account.avatar < 4000)
                SettingButtonState(newItemT, AvatarState.EQUIP);
            else
                SettingButtonState(newItemT, AvatarState.READY);
        }

        // One item per avatar table row, named with the row's Order padded to two digits and its
        // index, so Order 3 with index 4001 gives 03_4001.
        for(int i = 0; i < MonoSingleton<Document>.Instant.Table.GetDataCount<BS_AVATARTABLE>(); i++)
        {
            var TABLE = MonoSingleton<Document>.Instant.Table.GetData<BS_AVATARTABLE>(i);

            var newItemT = Instantiate<Transform>(AvatarPrefab).transform;
            newItemT.name = string.Format("{0}_{1}", TABLE.Order.ToString("D2"), TABLE.index);
            newItemT.gameObject.SetActive(true);
            newItemT.parent = this.GridTransform;
            newItemT.localScale = Vector3.one;

            //타이틀 텍스쳐 정보
            string iconPath = "GUI/UI_Table/UI_Avatar/" + TABLE.IconName + ".png";
            newItemT.Find("AvatarImage").GetComponent<UITexture>().mainTexture = ScriptSingleton<AssetFiles>.Instant.LoadAsset(iconPath) as Texture2D;
            newItemT.Find("AvatarName").GetComponent<UILabel>().text = Localization.Get(TABLE.NameIndex.ToString());

            // Owned and currently equipped gives EQUIP, owned but not equipped gives READY, and
            // not owned gives PURCHASE.
            if(MyAvatar.Contains(TABLE.index))
            {
                if( MonoSingleton<NetData>.Instant.AccountProfile.account.avatar == TABLE.index)
                    SettingButtonState(newItemT, AvatarState.EQUIP);
                else
                    SettingButtonState(newItemT, AvatarState.READY);
            }
            else
                SettingButtonState(newItemT, AvatarState.PURCHASE);
        }

        // Repositioning happens once after every item is added, and then the scroll view is moved
        // back to its start.
        Grid.Reposition();
        ScrollView.ResetPosition();
    }

    /// <summary>
    /// Sends the avatar set request for the clicked item: 0 for the basic entry, otherwise the
    /// index after the underscore, so 03_4001 requests 4001.
    /// </summary>
    public void OnClick_AvatarEquip(Transform target)
    {
        if( target.name.Split('_')[1] == "BASIC")
        {
            MonoSingleton<NetworkSession>.Instant.On_rq_avatar_set(0);
            return;
        }

        int TableIndex = -1;
        if(target.name.Split('_')[1] != null)
            int.TryParse(target.name.Split('_')[1], out TableIndex);

        // A failed TryParse sets the value to 0, which this check rejects along with negative
        // values.
        if(TableIndex <= 0 )
            return;

        // Only indexes that exist in the avatar table are sent to the server.
        if(TableUtil.AvatarTable(TableIndex) != null)
            MonoSingleton<NetworkSession>.Instant.On_rq_avatar_set(TableIndex);
    }

    public void OnClick_AvatarPurchase(UIButtonX target)
    {

        // The button's ID is the shop product index stored by SettingButtonState; 0 means none was
        // assigned, so the click is ignored.
        if(target.ID == 0)
            return;

        if(TableUtil.shopTable( (int)target.ID ) == null)
            return;

        shopIndex = (int)target.ID;

        var TABLE = TableUtil.shopTable(shopIndex);
        // Stops before any popup when GeneralUtils judges that the player can't afford the
        // product.
        if( GeneralUtils.IsNotEnoughMoney(TABLE))
            return;

        // Each payment type has its own confirm text formatted with the cost; any other type shows
        // no popup, so nothing is bought.
        if(TABLE.shop_PaymentType == BS_DATA.ESHOP_PAYMENT_TYPE.GOLD)
        {
            MonoSingleton<PopupManager>.Instant.AddMsgBoxOkCancel(
                new EventDelegate.Callback(Confirm_Purchase),
                null,
                string.Format( Localization.Get("22010042"), TABLE.shop_PaymentCost),
                false,
                false
                );
        }
        else if(TABLE.shop_PaymentType == BS_DATA.ESHOP_PAYMENT_TYPE.GEM)
        {
            MonoSingleton<PopupManager>.Instant.AddMsgBoxOkCancel(
                new EventDelegate.Callback(Confirm_Purchase),
                null,
                string.Format( Localization.Get("22000152"), TABLE.shop_PaymentCost),
                false,
                false
                );
        }
        else if(TABLE.shop_PaymentType == BS_DATA.ESHOP_PAYMENT_TYPE.CRYSTAL)
        {
            MonoSingleton<PopupManager>.Instant.AddMsgBoxOkCancel(
                new EventDelegate.Callback(Confirm_Purchase),
                null,
                string.Format( Localization.Get("22030527"), TABLE.shop_PaymentCost),
                false,
                false
                );
        }
        else if(TABLE.shop_PaymentType == BS_DATA.ESHOP_PAYMENT_TYPE.SILVER_TROPHY)
        {
            MonoSingleton<PopupManager>.Instant.AddMsgBoxOkCancel(
                new EventDelegate.Callback(Confirm_Purchase),
                null,
                string.Format( Localization.Get("22230001"), TABLE.shop_PaymentCost),
                false,
                false
                );
        }
        else if(TABLE.shop_PaymentType == BS_DATA.ESHOP_PAYMENT_TYPE.GOLD_TROPHY)
        {
            MonoSingleton<PopupManager>.Instant.AddMsgBoxOkCancel(
                new EventDelegate.Callback(Confirm_Purchase),
                null,
                string.Format( Localization.Get("22230002"), TABLE.shop_PaymentCost),
                false,
                false
                );
        }
    }

    /// <summary>
    /// Runs when the player accepts the confirm popup; the loading screen it shows is hidden in
    /// NET_RS_AVATAR_CREATE.
    /// </summary>
    void Confirm_Purchase()
    {
        MonoSingleton<PopupManager>.Instant.AddLoadingScreen(true);
        MonoSingleton<NetworkSession>.Instant.On_rq_purchase_item(0, shopIndex);

        // Both analytics events log the product's shop_CueIndex under the avatar-buy event name.
        FlurryEvent.SendFlurryEvent(LOBBY.Mystatus.EventName, LOBBY.Mystatus.Name.Mystatus_Avatar_Buy.ToString(), TableUtil.shopTable(shopIndex).shop_CueIndex.ToString());
        ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(LOBBY.Mystatus.EventName, LOBBY.Mystatus.Name.Mystatus_Avatar_Buy.ToString(), TableUtil.shopTable(shopIndex).shop_CueIndex.ToString());
    }

    /// <summary>
    /// Purchase result handler: rebuilds the page from current NetData, notifies listeners through
    /// ReferenceManager, shows a toast and hides the loading screen.
    /// </summary>
    public void NET_RS_AVATAR_CREATE(rs_avatar_create Protocol)
    {
        if( !IsActive )
            return;

        InitPage();
        ReferenceManager.AvatarChanged();
        MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000105"));
        MonoSingleton<PopupManager>.Instant.HideLoadingScreen();
    }
    /// <summary>
    /// Avatar set result handler: rebuilds the page so the EQUIP state follows the newly set
    /// avatar, without a toast.
    /// </summary>
    public void NET_RS_AVATAR_SET(rs_avatar_set Protocol)
    {
        if( !IsActive )
            return;

        InitPage();
        ReferenceManager.AvatarChanged();
    }

    /// <summary>
    /// Shows only the one of the READY, EQUIP and PURCHASE children that matches the state; for
    /// PURCHASE it also fills in the matching shop product.
    /// </summary>
    void SettingButtonState(Transform target, AvatarState state)
    {
        target.Find("READY").gameObject.SetActive(state == AvatarState.READY);
        target.Find("EQUIP").gameObject.SetActive(state == AvatarState.EQUIP);
        target.Find("PURCHASE").gameObject.SetActive(state == AvatarState.PURCHASE);

        if( state != AvatarState.PURCHASE )
            return;

        // Takes the avatar index from the item name, so 03_4001 gives 4001; only table rows reach
        // this point, because the basic entry never gets PURCHASE.
        int index = int.Parse(target.name.Split('_')[1]);
        {
            var Products = ScriptSingleton<ShopProducts>.Instant.GetDataList(BS_DATA.ESHOP_SHOP_GROUP.NORMAL, BS_DATA.ESHOP_SHOP_TYPE.AVATAR);
            for(int i = 0; i < Products.Count; i++)
            {
                // The first NORMAL avatar product whose shop_AvatarIndex matches supplies the
                // button ID, payment sprite and price; if none matches, the button keeps the
                // prefab's ID.
                if(Products[i].data.shop_AvatarIndex == index)
                {
                    target.Find("PURCHASE").GetComponent<UIButtonX>().ID = Products[i].data.index;
                    target.Find("PURCHASE/PriceType").GetComponent<UISprite>().spriteName = GeneralUtils.ShopPaymentTypeSprite(Products[i].data.index);
                    target.Find("PURCHASE/PriceNum").GetComponent<UILabel>().text = Products[i].data.shop_PaymentCost.ToString();

                    break;
                }
            }
        }
    }
}
