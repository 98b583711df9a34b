/*
 * Shows a full-screen reveal for a newly obtained character, opened by a gacha, a normal or a post
 * event. Each handler first calls ShowView, which clears the stored callback and gacha flag. It
 * then sets the card, level, grade display and title. InitData plays a sound, restarts the line
 * effect, runs the scale tween and spawns a one-shot particle effect that ResetData destroys.
 * Gacha and normal reveals store a callback that runs once the popup hides, for example through
 * the share button.
 */
using UnityEngine;
using LordeTec;

public class CharacterObtainFullPopupController : FSPopupController
{
	private CharacterObtainFullPopupVP VP;

	private GameObject OneShotFXGO;

	private EventDelegate.Callback Callback;
	private bool gachaType = false;

	public CharacterObtainFullPopupController(CharacterObtainFullPopupVP vp) : base(vp)
	{
		ReferenceManager.ReceiveGachaCharacter += ShowGachaCharacter;
		ReferenceManager.ReceiveNormalCharacter += ShowNormalCharacter;
		ReferenceManager.ReceivePostCharacter += ShowPostCharacter;

		VP = vp;
		// UpdateDepth removes itself on its first call, so the particle render-queue change runs
		// once, on the character sprite's first render after construction.
		VP.CharacterCardVP.CharacterSprite.onRender += UpdateDepth;
		VP.ShareButton.Clicked += HideView;
	}

	public override void Unsubscribe()
	{
		ReferenceManager.ReceiveGachaCharacter -= ShowGachaCharacter;
		ReferenceManager.ReceiveNormalCharacter -= ShowNormalCharacter;
		ReferenceManager.ReceivePostCharacter -= ShowPostCharacter;

		base.Unsubscribe();
	}

	public override void ShowView()
	{
        // This reset matters because the handlers call ShowView before setting these fields, so a
        // post reveal after a gacha reveal does not run the old callback.
        gachaType = false;
        Callback = null;
		base.ShowView();
	}

	public override void HideView()
    {
        base.HideView();

        // The callback runs after base.HideView, so it sees the popup already closed.
        if(gachaType && Callback != null)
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

		TweenUtils.Set(VP.CueScaleAnimation, new Vector3(0.6f, 0.6f, 0.6f), Vector3.one, 0.12f, UITweener.Method.EaseIn);

		OneShotFX();
		base.InitData();
	}

	private void OneShotFX()
	{
		OneShotFXGO = NGUITools.AddChild(VP.CharacterCardVP.gameObject, MonoSingleton<NetData>.Instant.Instantiater(VP.OneShotFXPrefab));

		foreach (ParticleSystem particleSystem in OneShotFXGO.transform.GetComponentsInChildren<ParticleSystem>(true))
		{
			// Each particle's start size is scaled by 0.5 * 0.275 = 0.1375, so a size of 2 becomes
			// 0.275.
			particleSystem.startSize = particleSystem.startSize * 0.5f * 0.275f;
		}
		GeneralUtils.SetParticleDepth(VP.CharacterCardVP.CardFrame, OneShotFXGO.transform);
	}

	protected override void ResetData()
	{
		VP.LineFXAnimation.Stop();
		VP.LineFX.SetActive(false);
		VP.CharacterCardVP.DisableParticleFX();

		if (OneShotFXGO != null)
		{
			MonoSingleton<NetData>.Instant.Destroyer(OneShotFXGO);
		}

		base.ResetData();
	}

    #region Callback

    private void UpdateDepth(Material mat)
	{
		// Five queue slots above the sprite's final draw call make the effect renderers under
		// ParticleFX draw after the character image.
		int renderQueue = VP.CharacterCardVP.CharacterSprite.drawCall.finalRenderQueue + 5;
		System.Collections.Generic.List<Renderer> list = new System.Collections.Generic.List<Renderer>();
		GlobalUtility.FindAllRendererTransform(VP.ParticleFX.transform, list);
		foreach (Renderer r in list)
		{
			if (r.material != null)
			{
				r.material.renderQueue = renderQueue;
			}
		}
		VP.CharacterCardVP.CharacterSprite.onRender -= UpdateDepth;
	}

	#endregion

	#region Animation Callback

	private void ShowPostCharacter(int charIndex, int charGrade, int charLevel)
	{
		ShowView();

		VP.CharacterCardVP.SetCharacter(charIndex, charGrade);
		VP.CharacterCardVP.SetCharLevel(charLevel);
		VP.CharacterCardVP.ResizeParticleFX(0.8f);
		SetCharGrade(charGrade);
	}

	private void ShowGachaCharacter(CharacterData data, EventDelegate.Callback callback)
	{
        ShowView();

        gachaType = true;
        Callback = callback;

        VP.CharacterCardVP.SetCharacter(data.charIndex, data.charGrade);
		VP.CharacterCardVP.ResizeParticleFX(0.8f);
		SetCharGrade(data.charGrade);

        VP.Title.text = Localization.Get("22010059");
	}

	private void ShowNormalCharacter(CharacterData data, string Title, EventDelegate.Callback callback)
	{
        ShowView();

        gachaType = true;
        Callback = callback;

        VP.CharacterCardVP.SetCharacter(data.charIndex, data.charGrade);
        VP.CharacterCardVP.SetCharLevel(data.charLevel);
        VP.CharacterCardVP.ResizeParticleFX(0.8f);
        SetCharGrade(data.charGrade);

        if(Title != null)
        {
			VP.Title.text = Title;
        }
        
        else
        {
            VP.Title.text = Localization.Get("22010059");
        }
	}

    void SetCharGrade(int charGrade)
    {
        CharacterUtils.SetCharGrade(VP.CharacterGradeTransform, charGrade);
        VP.CharacterGradeGrid.Reposition();
    }

	#endregion
}
