/*
 * Runs the nickname change popup. It opens on a ReferenceManager event and fills the label with
 * the current nickname. On a tap it rejects empty or unchanged input, asks for confirmation with a
 * shop price when the PAM check returns true, and sends the trimmed name to the server. The server
 * reply arrives through ReferenceManager.NicknameData and is mapped to a toast; result 1 stores
 * the new name and closes the popup.
 */
using UnityEngine;

public class NicknameRegisterPopupController : PopupController
{
    private NicknameRegisterPopupVP VP;

    public NicknameRegisterPopupController(NicknameRegisterPopupVP popupVP) : base(popupVP)
    {
        ReferenceManager.OpenNicknameRegisterPopup += ShowView;
        ReferenceManager.NicknameData += NicknameRegistered;

		VP = popupVP;
        VP.NicknameRegisterButton.Clicked += OnClickNicknameRegisterButton;
	}

	public override void Unsubscribe()
	{
        ReferenceManager.OpenNicknameRegisterPopup -= ShowView;
        ReferenceManager.NicknameData -= NicknameRegistered;
		base.Unsubscribe ();
	}

	public override void ShowView()
	{
		base.ShowView ();
	}

	public override void HideView()
	{
		base.HideView ();
	}

	protected override void InitData()
	{
		base.InitData ();

        // The button is enabled again on each open, because a successful change disables it.
        VP.NicknameRegisterButton.enabled = true;

        VP.NicknameLabel.text = LordeTec.NetData.Instant.AccountProfile.account.nickName;
	}

    /// <summary>
    /// The checks run on the label text as typed, before trimming: empty text and text equal to the
    /// stored nickname each stop with a toast.
    /// </summary>
    void OnClickNicknameRegisterButton()
    {
        // 비어있는지 체크
        if (string.IsNullOrEmpty(VP.NicknameLabel.text))
        {
            PopupManager.Instant.AddToastMsg( null, Localization.Get( "22000124" ) );
            return;
        }

        // 기존입력했던 닉네임과 중복인지 체크
        if (VP.NicknameLabel.text == LordeTec.NetData.Instant.AccountProfile.account.nickName)
        {
            PopupManager.Instant.AddToastMsg( null, Localization.Get( "22044101" ) );
            return;
        }

        //닉네임 변경권 체크
        if (LordeTec.PAM.Instant.isNicknameChangeOnceFree())
        {
            // 코인 재화 있는 일반 상품 그대로 변경권 적용
            var data = ShopProducts.Instant.GetData( 110003 );
            // The price shown is shop_PaymentCost of shop product 110003. Which of the two message
            // formats is used depends on the account's nicknameFree flag.
            string msg;
            if (LordeTec.NetData.Instant.AccountProfile.account.nicknameFree)
            {
                msg = string.Format( Localization.Get( "22044102" ), data.data.shop_PaymentCost );
            }
            else
            {
                msg = string.Format(Localization.Get( "22044100" ), data.data.shop_PaymentCost );
            }
            // The request is sent only if the user confirms; otherwise nothing happens.
            PopupManager.Instant.AddMsgBoxOkCancel( NET_ON_RQ_CREATE_NICKNAME, null, msg, GeneralUtils.OK, GeneralUtils.NO, true, true );
        }
        else
        {
            // 닉네임 변경 서버로 전송
            NET_ON_RQ_CREATE_NICKNAME();
        }
    }

    /// <summary>
    /// The trimmed text is written back to the label before sending, so the label shows exactly
    /// what the server received.
    /// </summary>
    private void NET_ON_RQ_CREATE_NICKNAME()
    {
        // White Space 제거
        VP.NicknameLabel.text = VP.NicknameLabel.text.Trim();
        // 닉네임 변경 서버로 전송
        LordeTec.NetworkSession.Instant.On_rq_create_nickname( VP.NicknameLabel.text );
    }

    void NicknameRegistered( rs_create_nickname Protocol )
    {
        // Result 1 means success. Results 2 to 6 each show a toast, and 6 also opens the cash
        // shop; any other value is ignored.
        switch ( Protocol.result )
        {
            case 1:
                // The button is disabled and the local nickname updated before listeners are
                // notified and the popup hidden, so NicknameChanged handlers read the new name.
                VP.NicknameRegisterButton.enabled = false;
                LordeTec.NetData.Instant.AccountProfile.account.nickName = Protocol.nickName;

                PopupManager.Instant.AddToastMsg( null, Localization.Get( "22000125" ) );

                ReferenceManager.NicknameChanged();
                HideView();

                // 닉네임 변경권 체크
                if ( LordeTec.NetData.Instant.AccountProfile.account.nicknameFree )
                {
                    // After a successful change the nicknameFree flag is cleared, so the next
                    // attempt uses the other confirmation message.
                    LordeTec.NetData.Instant.AccountProfile.account.nicknameFree = false;
                }
                break;

            case 2: // data error
                PopupManager.Instant.AddToastMsg( null, Localization.Get( "22000176" ) );
                break;

            case 3: // 중복입니다.
                PopupManager.Instant.AddToastMsg( null, Localization.Get( "22000126" ) );
                break;

            case 4: // 올바르지 않은 닉네임입니다.
                PopupManager.Instant.AddToastMsg( null, Localization.Get( "22000127" ) );
                break;

            case 5: // 닉네임을 초기화 했습니다.
                PopupManager.Instant.AddToastMsg( null, Localization.Get( "22000128" ) );
                break;

            case 6: // 코인부족
                PopupManager.Instant.AddToastMsg( null, Localization.Get( "22000151" ) );
                ReferenceManager.ShowCashShopPopup();
                break;

            default:
                break;
        }
    }
}
