/*
 * Popup view with two purchase offers and a countdown shown by a fill bar and a Korean time label.
 * UnityAwake reads the full limit from PAM once, before the base Awake runs. Each frame, Update
 * redraws the bar and label from AllInPopupRemainingTime, but only while the AllInPopupTimerStart
 * flag shared through the NetData singleton is set. OnApplicationPause clears that flag on pause
 * and sets it on resume, so Update stops redrawing while the app is in the background.
 */
using UnityEngine;

//Popup------------------------------------------------------------
#region 팝업 뷰
////////////////////////////////////////////////////////////////////////////////////////////////////
//모든 VP 에 비지니스 로직 금지, 단순 표현 Widget 대입만 / 표현 갱신용 메소드 한정
public class EventAllInPopupVP : PopupVP
{

    //변수//////////////////////////////////////////
    public GameObject LoadingAnimation;

    public UITexture EventAllInTexture_1;
    public UIButtonX PurchaseButton_1;
    public UILabel PriceLabel_1;
    public UILabel OriginalPriceLabel_1;

    public UITexture EventAllInTexture_2;
    public UIButtonX PurchaseButton_2;
    public UILabel PriceLabel_2;
    public UILabel OriginalPriceLabel_2;
    public UILabel RemainingTimeLabel;
    public UISprite TimeBarSprite;

    /// <summary>
    /// Denominator of the bar's fill ratio; it is zero until UnityAwake sets it.
    /// </summary>
    float fullTime = 0.0f;

    protected override void UnityAwake()
    {
        fullTime = LordeTec.PAM.Instant.GetAllInPopupLimitTime();
        base.UnityAwake();
    }


    void Update()
    {
        
        if (!MonoSingleton<LordeTec.NetData>.Instant.AllInPopupTimerStart)
        {
            return;
        }

        // Remaining over full: for example, 900 left of a 3600 limit gives a fillAmount of 0.25.
        // The label casts the remaining time to long first, which truncates the fraction.
        TimeBarSprite.fillAmount = MonoSingleton<LordeTec.NetData>.Instant.AllInPopupRemainingTime / fullTime;
        RemainingTimeLabel.text = GeneralUtils.ParseTimeKorean((long)MonoSingleton<LordeTec.NetData>.Instant.AllInPopupRemainingTime);

    }

    void OnApplicationPause(bool pauseStatus)
    {
        
        if (pauseStatus)
        {
            if(MonoSingleton<LordeTec.NetData>.Instant.AllInPopupTimerStart)
            {
                MonoSingleton<LordeTec.NetData>.Instant.AllInPopupTimerStart = false;
            }
        }
        else if (!pauseStatus)
        {
            if (!MonoSingleton<LordeTec.NetData>.Instant.AllInPopupTimerStart)
            {
                MonoSingleton<LordeTec.NetData>.Instant.AllInPopupTimerStart = true;
            }
        }
           

    }
}
#endregion 팝업 뷰 END
