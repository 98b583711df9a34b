/*
 * Shows one received post: sender info and picture, message, remaining time, and the reward icon,
 * amount and amount color chosen from the post's item type. ID holds the post's position in the
 * list. ReceiveButton.ID gets the post serial and ProfileImageButton.ID the sender serial, and
 * ReceivedBG marks posts already received.
 */
using UnityEngine;
using LordeTec;

public class ReceivePostCardVP : ViewPresentation
{
    public UILabel FriendNameLabel;
    public UILabel FriendRankLabel;
    public UILabel FriendLvlLabel;
    public UILabel MessageLabel;
    public UISprite FriendGradeSprite;
    public UISprite ProfileBorder;
    public UITexture FriendProfileImageTexture; 
    public UILabel AmountLabel;
    public UILabel RemainingTimeLabel;
    public UISprite ReceiveImageSprite;
    public UITexture CueTexture;
    public GameObject ReceivedBG;
    public UIButtonX ReceiveButton;
    public UIButtonX ProfileImageButton;

    [HideInInspector]
    public int ID;

    /// <summary>
    /// spriteName and color are fields, so a type not listed in the switch keeps the values from
    /// this card's previous Set, or an empty name and white on first use.
    /// </summary>
    private string spriteName = string.Empty;

    private Color color = Color.white;

    public void Set(PostDatas data, int realIndex)
    {
        FriendNameLabel.text = data.FromNickname;
        FriendRankLabel.text = TableUtil.lvlTable(data.Lvl).lvl_Title;
        FriendLvlLabel.text = data.Lvl.ToString();
        MessageLabel.text = data.Message;
        FriendGradeSprite.spriteName = GeneralUtils.GradeSprite(data.Grade);

        // A sender serial of 0 gets a fixed avatar texture loaded from the asset files instead of
        // a remote picture.
        if (0 == data.FromSerial)
        {
            FriendProfileImageTexture.mainTexture = ScriptSingleton<AssetFiles>.Instant.LoadAsset("GUI/UI_Table/UI_Avatar/GameMaster.png") as Texture2D;
        }
        else
        {
            NetData.Instant.GetOtherPricture(LoginType.Login_Kakao, FriendProfileImageTexture, data.AvatarIndex, data.FromProfileImageUrl);
        }

        GeneralUtils.BorderSetting(true, ProfileBorder, data.fromProfileBorder);

        ProfileImageButton.ID = data.FromSerial;
        AmountLabel.text = "x " + data.ItemAmount;

        // When the message contains a given localized text, a fixed localized string is shown
        // instead of the countdown built from RemainTime.
        if (data.Message.Contains(Localization.Get("22105114")))
        {
            RemainingTimeLabel.text = Localization.Get("22105115");
        }
        else
        {
            RemainingTimeLabel.text = GeneralUtils.ParseRemainingTime(data.RemainTime);
        }

        ID = realIndex;
        // The cue texture is hidden first and shown again only for cue pieces, so a reused card
        // does not keep an earlier cue image.
        CueTexture.gameObject.SetActive(false);

        // PostItemParase maps the post type and item index to a reward kind; each case picks the
        // icon sprite and the amount color.
        switch (ReceivePostMenuModel.PostItemParase(data.PostType, data.ItemIndex))
        {
            case ReceivePostMenuModel.ReceiveItemType.COIN:
                spriteName = "gold";
                color = GeneralUtils.CoinYellow();
                break;

            case ReceivePostMenuModel.ReceiveItemType.CASH:
                spriteName = "rubi";
                color = GeneralUtils.CashGreen();
                break;

            case ReceivePostMenuModel.ReceiveItemType.SILVER_TROPHY:
                spriteName = "silverTrophy";
                color = GeneralUtils.CoinYellow();
                break;

            case ReceivePostMenuModel.ReceiveItemType.GOLD_TROPHY:
                spriteName = "goldTrophy";
                color = GeneralUtils.CoinYellow();
                break;

            case ReceivePostMenuModel.ReceiveItemType.CRYSTAL:
                spriteName = "crystal";
                color = GeneralUtils.CrystalLime();
                break;

            // Cue, character and gacha rewards always show "x 1", whatever ItemAmount holds.
            case ReceivePostMenuModel.ReceiveItemType.CUE:
                spriteName = "cue";
                color = Color.white;
                AmountLabel.text = "x 1";
                break;

            // Cue pieces also show the matching cue texture, taken from the piece's item index,
            // next to the piece icon.
            case ReceivePostMenuModel.ReceiveItemType.CUEPIECE:
                CueTexture.gameObject.SetActive(true);
                CueTexture.mainTexture = LordeTec.CueUtils.CueTextureFromCuePieceIndex(data.ItemIndex);
                spriteName = "cue_piece";
                color = Color.white;
                break;

            // Material, transcend, arena ticket and both cue coupon kinds take the icon of the
            // material table row for ItemIndex and differ only in color.
            case ReceivePostMenuModel.ReceiveItemType.MATERIAL:
                spriteName = TableUtil.materialTable(data.ItemIndex).Icon_Name;
                color = Color.white;
                break;

            case ReceivePostMenuModel.ReceiveItemType.CHARACTER:
                spriteName = "Char_icon";
                color = Color.white;
                AmountLabel.text = "x 1";
                break;

            case ReceivePostMenuModel.ReceiveItemType.GACHA:
                // The gacha coupon icon depends on whether the gacha is for a character or a cue.
                if (data.GachaTypeIsCharacter)
                {
                    spriteName = "gachacoupon_char";
                }
                else
                {
                    spriteName = "gachacoupon_cue";
                }

                color = Color.white;
                AmountLabel.text = "x 1";
                break;

            case ReceivePostMenuModel.ReceiveItemType.TRANSCEND:
                spriteName = TableUtil.materialTable(data.ItemIndex).Icon_Name;
                color = GeneralUtils.TransPuple();
                break;
            case ReceivePostMenuModel.ReceiveItemType.ARENATICKET:
                spriteName = TableUtil.materialTable(data.ItemIndex).Icon_Name;
                color = GeneralUtils.CoinYellow();
                break;
            case ReceivePostMenuModel.ReceiveItemType.CUE_COUPON:
                spriteName = TableUtil.materialTable(data.ItemIndex).Icon_Name;
                color = GeneralUtils.CoinYellow();
                break;
            case ReceivePostMenuModel.ReceiveItemType.CUE_FREE_COUPON_ONCE:
                spriteName = TableUtil.materialTable(data.ItemIndex).Icon_Name;
                color = GeneralUtils.CoinYellow();
                break;
        }

        ReceiveImageSprite.spriteName = spriteName;
        AmountLabel.color = color;
        ReceivedBG.SetActive(data.Received);
        ReceiveButton.ID = data.PostSerial;
    }
}
