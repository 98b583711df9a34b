/*
 * Shows the upgrade-card shop panel and, on each Show, turns the cue percentage object on or off
 * by a table-info setting. OnClick_ShowCuePercent opens in the browser the cue shop URL taken from
 * the same settings source.
 */
using UnityEngine;
using LordeTec;

public class ShopUpgradeCardsVP : ViewPresentation
{
    public UpgradeCardVP SmallUpgradeCardVP;
    public UpgradeCardVP MediumUpgradeCardVP;

    public GameObject CuePercent;
    
    public override void Show()
    {
        base.Show();
        if (CuePercent != null)
        {
            CuePercent.SetActive(LordeTec.PAM.Instant.isEnableTableInfo());
        }
    }

    public void OnClick_ShowCuePercent()
    {
        Application.OpenURL(LordeTec.PAM.Instant.GetCueShopURL());
    }
}
