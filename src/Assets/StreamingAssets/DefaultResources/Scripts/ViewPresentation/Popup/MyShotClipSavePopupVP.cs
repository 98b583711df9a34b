/*
 * Holds the shot clip save popup's widgets: the clip template, three share buttons and a reward
 * hint box. The buttons property caches those buttons in a fixed order, which the controller uses
 * as click indices. SetChatBox picks the hint's text and color from the Facebook review state and
 * reward type.
 */
using UnityEngine;

public class MyShotClipSavePopupVP : PopupVP
{
	[Header("ShotClipTemplat")]
	public ShotClipTemplateVP targetShotClip;
	[Header("Buttons")]
	public UIButtonX shareToCafe;
	public UIButtonX shareToFacebook;
	public UIButtonX shareToLocal;

	[Header("RewardGuide")]
	public GameObject chatBox;
	public UILabel chatBoxLable_facebook;

	private UIButtonX[] _buttons;
	public UIButtonX[] buttons
	{
		get
		{
			// The array is built on first access and then reused, so it keeps the buttons assigned
			// at that moment.
			if (_buttons != null)
				return _buttons;

			_buttons = new UIButtonX[]
			{
				shareToCafe,
				shareToFacebook,
				shareToLocal,
			};

			return _buttons;
		}
	}

	public void SetChatBox(bool isOn, int rewardType, int rewardAmount)
	{
		// Before the review is done, the box is always shown with black text, whatever isOn says.
		if (!UIModelManager.ShotClipModel.isFacebookReviewed)
		{
			chatBox.SetActive(true);
			chatBoxLable_facebook.text = "[000000FF]" + Localization.Get("22010123");
			chatBoxLable_facebook.color = new Color32(0, 0, 0, 255);
		}
		else
		{
			chatBox.SetActive(isOn);

			// Types 1 to 3 each use their own text with the value 20; any other type keeps the
			// previous text.
			switch (rewardType)
			{
				case 1:
					chatBoxLable_facebook.text = string.Format(Localization.Get("22010111"), 20);
					break;
				case 2:
					chatBoxLable_facebook.text = string.Format(Localization.Get("22010113"), 20);
					break;
				case 3:
					chatBoxLable_facebook.text = string.Format(Localization.Get("22010115"), 20);
					break;
				default:
					break;
			}

			chatBoxLable_facebook.color = new Color32(255, 255, 255, 255);
		}
		
	}
}
