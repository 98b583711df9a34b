/*
 * Shows a full-screen effect after a cue upgrade, opened either by an event or by ShowView with an
 * upgrade type that picks the title. InitData reads the current cue from the shared upgrade menu
 * model, restarts the line effect and tweens the cue from scale 1 to 1.75. The share button closes
 * it.
 */
using UnityEngine;
using LordeTec;

public class CueUpgradeFullPopupController : FSPopupController
{
	private CueUpgradeFullPopupVP VP;
	private UpgradeMenuModel upgradeMenu;

	public CueUpgradeFullPopupController(CueUpgradeFullPopupVP vp) : base(vp)
    {
        ReferenceManager.OpenCueUpgradeFXPopup += ShowView;

        VP = vp;
        VP.CueUpgradeVP.Image.onRender += UpdateDepth;
        VP.ShareButton.Clicked += HideView;

		upgradeMenu = UIModelManager.UpgradeMenu;
	}

	public override void Unsubscribe()
	{
		ReferenceManager.OpenCueUpgradeFXPopup -= ShowView;

		base.Unsubscribe();
	}

    public void ShowView(UpgradeType type)
    {
		// The title is set after ShowView returns. Types other than NORMAL and TRANSCEND leave the
		// label as it was.
		ShowView();

		switch (type)
		{
			case UpgradeType.NORMAL:
				VP.TitleLabel.text = Localization.Get("22000212");
				break;
			case UpgradeType.TRANSCEND:
				VP.TitleLabel.text = Localization.Get("22021004");
				break;
		}
    }

	public override void ShowView()
    {
        base.ShowView();
    }

	public override void HideView()
	{
        base.HideView();
	}

    protected override void InitData()
    {
        // CurrentCueData has to hold the upgraded cue by the time InitData runs, because the view
        // is filled from it here.
        VP.CueUpgradeVP.Set(upgradeMenu.CurrentCueData);

		VP.LineFX.SetActive(true);
		VP.LineFXAnimation.Stop();
		VP.LineFXAnimation.Play();

		TweenUtils.Set(VP.CueScaleAnimation, Vector3.one, Vector3.one * 1.75f, 0.12f, UITweener.Method.EaseIn);

        base.InitData();
    }

    protected override void ResetData()
    {
		VP.LineFXAnimation.Stop();
		VP.LineFX.SetActive(false);

        base.ResetData();
    }

	#region Callback

	private void UpdateDepth(Material mat)
    {
        int renderQueue = VP.CueUpgradeVP.Image.drawCall.finalRenderQueue + 5;
        var list = new System.Collections.Generic.List<Renderer>();
        foreach (Renderer r in list)
        {
            if (r.material != null)
            {
                r.material.renderQueue = renderQueue;
            }
        }
        VP.CueUpgradeVP.Image.onRender -= UpdateDepth;
	}
    #endregion
}
