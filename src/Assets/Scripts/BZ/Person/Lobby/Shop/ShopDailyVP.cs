/*
 * View for the daily shop: the buttons, labels, card template and option grid used by
 * ShopDailyController, plus the two top tabs as an array and the refresh-time label.
 */
using UnityEngine;

public class ShopDailyVP : ListVP
{
    [Header("ShopDailyVP")]
    public UIButtonX RefreshButton;
    public UIButtonX PurchaseRefreshButton;
    public UIButtonX LibraryButton;

    public GameObject  templete;
    [Header("OptionItem Grid")]
    public Transform OptionGridTrn;
    
    [Header("TOP Tab Buttons")] 
    public UIButtonX MaterialButton;
    public UIButtonX OptionItemButton;

    [Header("Buttons")]
    public UILabel LimitedLabel;
    public UILabel PurchaseRefreshAmount;
    public UISprite PurchaseRefreshType;

    private UILabel RefreshTimeLabel;

    private UIButtonX[] dailyTopTabs = new UIButtonX[2];
    /// <summary>
    /// Builds the array lazily from MaterialButton and OptionItemButton on the first call. The
    /// order matters: indexes 0 and 1 select the TopTwoTab sprites, and ShowView picks tabs by
    /// index.
    /// </summary>
    public UIButtonX[] DailyTopTabs()
    {
        if (dailyTopTabs[0] != null)
        {
            return dailyTopTabs;
        }
        
        return dailyTopTabs = new[]
        {
            MaterialButton, //소모품
            OptionItemButton, //옵션
        };
    }

    public void SetRenewInfo(string time)
    {
        if (RefreshTimeLabel == null)
        {
            RefreshTimeLabel = transform.Find("RefreshTimeLabel").GetComponent<UILabel>();
        }
        RefreshTimeLabel.text = time;
    }


}
