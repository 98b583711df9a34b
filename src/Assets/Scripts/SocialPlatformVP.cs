/*
 * A view holding the three social share buttons. On awake it shows the two Kakao buttons and hides
 * the Facebook one. SocialButtons builds the button array on first use and returns that cached
 * array afterwards.
 */
using UnityEngine;

public class SocialPlatformVP : ViewPresentation
{
	public UIButtonX KakaotalkButton;
	public UIButtonX KakaoStoryButton;
    public UIButtonX FacebookButton;
    UIButtonX[] buttons = null;


    public UIButtonX[] SocialButtons()
    {
        if (buttons == null)
        {
            // The array order is fixed on first call; later changes to the public fields are not
            // reflected.
            return buttons = new UIButtonX[] { KakaoStoryButton, KakaotalkButton, FacebookButton };
        }

        return buttons;
    }


    protected override void UnityAwake()
    {
        base.UnityAwake();

        KakaoStoryButton.gameObject.SetActive(true);
        KakaotalkButton.gameObject.SetActive(true);
        FacebookButton.gameObject.SetActive(false);
	}
}
