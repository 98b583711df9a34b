using System;
using UnityEngine;
using Facebook.Unity;

#if UNITY_EDITOR
using UnityEditor;
#endif

public class GenericPopup : MonoBehaviour
{
    public UILabel PopupText;
    public TweenScale TweenScaleStart;
    public TweenScale TweenScaleEnd;
    public TweenAlpha TweenAlpha;

	[Header("1Button")]
	public UIButton ConfirmButton;
    public UILabel ButtonText;

    [Header("2Button")]
    public UIButton DeclineButton;
    public UIButton AcceptButton;
    public UILabel DeclineLabel;
    public UILabel AcceptLabel;

    const float scaleStart = 0.1f;
    private bool playEndAnimation;
	private UIButton activeButton;

    void Awake()
    {
        if (ConfirmButton != null) ConfirmButton.gameObject.SetActive(false);
        if (DeclineButton != null) DeclineButton.gameObject.SetActive(false);
        if (AcceptButton != null) AcceptButton.gameObject.SetActive(false);

        if (ConfirmButton != null) EventDelegate.Add(ConfirmButton.onClick, OnClickButton);
        if (AcceptButton != null) EventDelegate.Add(AcceptButton.onClick, OnClickButton);
        if (DeclineButton != null) EventDelegate.Add(DeclineButton.onClick, OnClickButton);
    }

    void Start()
    {
        MonoSingleton<DepthManager>.Instant.MoveToFront(gameObject, DepthManager.ListCategory.Notification);
        BackButtonManager.Instant.GlobalPopups.Add(this);

        transform.position = Vector3.zero;
        transform.localScale = Vector3.one;
        TweenUtils.Set(TweenScaleStart, new Vector3(scaleStart, scaleStart, scaleStart), Vector3.one, 0.25f, UITweener.Method.BounceIn);
        TweenUtils.Set(TweenAlpha, 0f, 0.6f, 0.25f, UITweener.Method.EaseIn);
    }

    void OnDestroy()
    {
        if (BackButtonManager.Verify() == true)
        {
            if (BackButtonManager.Instant.GlobalPopups.Contains(this))
            {
                BackButtonManager.Instant.GlobalPopups.Remove(this);
            }
        }
    }

    public void Set1Button(string popupText)
    {
        ConfirmButton.gameObject.SetActive(true);

        if (string.IsNullOrEmpty(popupText) == false)
        {
            PopupText.text = popupText;
        }

        ButtonText.text = Localization.Get("12000306");
    }

    public void Set1Button(string popupText, string buttonText, bool playEndAnimation)
    {
        ConfirmButton.gameObject.SetActive(true);

        if (string.IsNullOrEmpty(popupText) == false)
        {
            PopupText.text = popupText;
        }

        if (string.IsNullOrEmpty(buttonText) == false)
        {
            ButtonText.text = buttonText;
        }

        this.playEndAnimation = playEndAnimation;
    }

    public void Set2Button(string popupText)
    {
        DeclineButton.gameObject.SetActive(true);
        AcceptButton.gameObject.SetActive(true);

        if (string.IsNullOrEmpty(popupText) == false)
        {
            PopupText.text = popupText;
        }

        DeclineLabel.text = Localization.Get("12000308");
        AcceptLabel.text = Localization.Get("12000307");
    }

    public void Set2Button(string popupText, string acceptButtonText, string declineButtonText, bool playEndAnimation)
    {
        DeclineButton.gameObject.SetActive(true);
        AcceptButton.gameObject.SetActive(true);

        if (string.IsNullOrEmpty(popupText) == false)
        {
            PopupText.text = popupText;
        }

        if (string.IsNullOrEmpty(acceptButtonText) == false)
        {
            AcceptLabel.text = acceptButtonText;
        }

        if (string.IsNullOrEmpty(declineButtonText) == false)
        {
            DeclineLabel.text = declineButtonText;
        }

        this.playEndAnimation = playEndAnimation;
    }

    public void HideView()
    {
        BackButtonManager.Instant.GlobalPopups.Remove(this);

		if(ConfirmButton.gameObject.activeSelf == true) activeButton = ConfirmButton;
		else activeButton = DeclineButton;

		OnBindingPress(false);
		OnBindingClick();
    }

	#region // Binding

	private void OnBindingPress(bool pressed)
	{
		UICamera.Notify(activeButton.gameObject, "OnPress", pressed);
	}

	private void OnBindingClick()
	{
		UICamera.Notify(activeButton.gameObject, "OnClick", null);
	}

	#endregion

    void OnClickButton()
    {
        BackButtonManager.Instant.GlobalPopups.Remove(this);

        if (playEndAnimation == true)
        {
            AnimationDestroy();
        }
        else
        {
            ImmediateDestroy();
        }
    }

    void ImmediateDestroy()
    {
        Delete();
    }

    void AnimationDestroy()
    {
        foreach (var button in transform.GetComponentsInChildren<UIButton>())
        {
            button.enabled = false;
        }

        TweenUtils.Set(TweenScaleEnd, Vector3.one, new Vector3(scaleStart, scaleStart, scaleStart), 0.25f, UITweener.Method.EaseIn);
        TweenUtils.Set(TweenAlpha, 0.6f, 0f, 0.25f, UITweener.Method.EaseOut);
        EventDelegate.Add(TweenScaleEnd.onFinished, Delete, true);
    }

    void Delete()
    {
        gameObject.SetActive(false);
        Destroy(gameObject);
    }
}
