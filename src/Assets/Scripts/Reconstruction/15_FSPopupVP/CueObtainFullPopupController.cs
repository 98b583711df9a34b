/*
 * Shows a full-screen reveal for a newly obtained cue, opened by a completed cue-piece event, a
 * gacha event or a post event. Each handler calls ShowView, which clears the callback and gacha
 * flag, and then fills the cue view. The data comes from owned cue data, shop data built from
 * index and grade, or the given data. InitData plays a sound, restarts the line effect and tweens
 * the cue from scale 0.6 to 1.4. Only gacha reveals keep a callback, which runs after the popup
 * hides.
 */
using UnityEngine;
using LordeTec;

public class CueObtainFullPopupController : FSPopupController
{
    private CueObtainFullPopupVP VP;
	private EventDelegate.Callback Callback;
	private bool gachaType = false;

	public CueObtainFullPopupController(CueObtainFullPopupVP vp) : base(vp)
    {
		ReferenceManager.CuePieceCompleteData += ShowCuePieceComplete;
		ReferenceManager.ReceiveGachaCue += ShowGachaCue;
        ReferenceManager.ReceivePostCue += ShowPostCue;

        VP = vp;
        VP.CueObtainVP.Image.onRender += UpdateDepth;
        VP.ShareButton.Clicked += HideView;
	}

	public override void Unsubscribe()
	{
		ReferenceManager.CuePieceCompleteData -= ShowCuePieceComplete;
		ReferenceManager.ReceiveGachaCue -= ShowGachaCue;
        ReferenceManager.ReceivePostCue -= ShowPostCue;

		base.Unsubscribe();
	}

    public override void ShowView()
    {
		gachaType = false;
		Callback = null;

		base.ShowView();
    }

	public override void HideView()
	{
		base.HideView();

		if (gachaType && Callback != null)
		{
			Callback();
		}
	}

    protected override void InitData()
    {
		MonoSingleton<JukeBox>.Instant.Play(UIDefine.SFX_EarnCue, false);
		VP.LineFX.SetActive(true);
		VP.LineFXAnimation.Stop();
		VP.LineFXAnimation.Play();

		TweenUtils.Set(VP.CueScaleAnimation, new Vector3(0.6f, 0.6f, 0.6f), new Vector3(1.4f, 1.4f, 1.4f), 0.12f, UITweener.Method.EaseIn);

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
		int renderQueue = VP.CueObtainVP.Image.drawCall.finalRenderQueue + 5;
		var list = new System.Collections.Generic.List<Renderer>();
		foreach (Renderer r in list)
		{
			if (r.material != null)
			{
				r.material.renderQueue = renderQueue;
			}
		}
		VP.CueObtainVP.Image.onRender -= UpdateDepth;
	}

	#endregion

	#region AnimationCallback

	private void ShowCuePieceComplete(rs_piece_complete data)
	{
		ShowView();

		// The response's item serial is the key into MyCueData, so the completed cue has to be
		// stored there when this event fires.
		VP.CueObtainVP.Set(CueModel.MyCueData[data.itemSerial]);
	}

    private void ShowPostCue(int cueIndex, int cueGrade)
	{
		ShowView();

        VP.CueObtainVP.Set(CueModel.CreateShopCueData(cueIndex, cueGrade));
	}
    
	private void ShowGachaCue(CueData data, EventDelegate.Callback callback)
	{
        ShowView();

        gachaType = true;
        Callback = callback;

        VP.CueObtainVP.Set(data);
	}

	#endregion
}
