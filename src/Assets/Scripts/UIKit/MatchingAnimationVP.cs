/*
 * Plays the matching sequence, a spinning sphere that turns into a spinning coin. On Awake it
 * builds the animator controller in code from two clips whose end events call back into this
 * component. When the enter clip ends, the sphere's rotate state plays and
 * FinishedMatchingAnimation is raised; when the found clip ends, the game starts. Rotation itself
 * is applied each frame in UnityUpdate from two flags that the public steps switch on and off.
 */
using UnityEngine;

// 매칭 연출 (구 -> 동전), 애니메이션 이벤트로 진행을 알린다
public class MatchingAnimationVP : ViewPresentation
{
	public delegate void _FinishedMatchingAnimation();
	public event _FinishedMatchingAnimation FinishedMatchingAnimation;

	public Animator MatchingAnimation;
	public GameObject Sphere3D;
	public GameObject Coin3D;
	public TweenAlpha StarFadeAnimation;
	public float SphereRotationSpeed = 90f;
	public float CoinRotationSpeed = 360f;

	[HideInInspector] public bool MatchFinish;

	private bool sphereRotating;
	private bool coinRotating;

	// 연출 클립의 길이 (초): 끝에서 애니메이션 이벤트가 진행을 알린다
	public float EnterMatchLength = 1f;
	public float FoundMatchLength = 1f;

	// 애니메이터의 클립과 그 이벤트 (Unity의 애니메이션 에셋이 가졌던 것)
	protected override void UnityAwake()
	{
		base.UnityAwake();
		MatchingAnimation.runtimeAnimatorController = new RuntimeAnimatorController
		{
			animationClips = new[]
			{
				Clip(UIDefine.Ani_EnterMatch, EnterMatchLength, "OnEnterMatchAnimationFinished"),
				Clip(UIDefine.Ani_FoundMatch, FoundMatchLength, "OnFoundMatchAnimationFinished"),
			}
		};
	}

	static AnimationClip Clip(string name, float length, string finished)
	{
		var clip = new AnimationClip { name = name, length = length };
		// The event sits at the clip's very end, so the callback fires once the configured length
		// has played; EnterMatchLength and FoundMatchLength take effect only if set before Awake
		// builds the clips.
		clip.AddEvent(new AnimationEvent { time = length, functionName = finished });
		return clip;
	}

	protected override void UnityUpdate()
	{
		base.UnityUpdate();
		if (sphereRotating)
			Sphere3D.transform.Rotate(0f, SphereRotationSpeed * Time.deltaTime, 0f);
		if (coinRotating)
			Coin3D.transform.Rotate(0f, CoinRotationSpeed * Time.deltaTime, 0f);
	}

	public override void Hide()
	{
		sphereRotating = false;
		coinRotating = false;
		MatchFinish = false;
		base.Hide();
	}

	public void EnterMatchAnimation()
	{
		MatchingAnimation.speed = 1f;
		MatchingAnimation.Play(UIDefine.Ani_EnterMatch, -1, 0f);
		sphereRotating = true;
	}

	// Ani_EnterMatch 끝 (애니메이션 이벤트)
	public void OnEnterMatchAnimationFinished()
	{
		MatchingAnimation.Play(UIDefine.Ani_RotateSphere, -1, 0f);
		if (FinishedMatchingAnimation != null)
			FinishedMatchingAnimation();
	}

	// Ani_FoundMatch 끝 (애니메이션 이벤트)
	public void OnFoundMatchAnimationFinished()
	{
		StartGame();
	}

	public void StopRotation()
	{
		sphereRotating = false;
	}

	public void FadeOutStar()
	{
		TweenUtils.Set(StarFadeAnimation, 1f, 0f, 0.3f, UITweener.Method.EaseOut);
	}

	public void SphereToCoin()
	{
		sphereRotating = false;
		Sphere3D.SetActive(false);
		Coin3D.SetActive(true);
	}

	public void MatchFinished()
	{
		MatchFinish = true;
	}

	public void StartCoinRotation()
	{
		coinRotating = true;
	}

	public void StartGame()
	{
		GeneralUtils.GameStart(false, false);
	}
}
