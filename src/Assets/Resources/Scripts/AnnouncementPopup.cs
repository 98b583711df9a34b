/*
 * Shows a banner that scrolls once across the screen and then destroys itself. Start moves it to
 * the notification layer and runs a 15-second linear slide from x 669 to x -2000, which ends in
 * Delete.
 */
using UnityEngine;

public class AnnouncementPopup : MonoBehaviour
{
	public TweenPosition PositionAnimation;

	public UILabel AnnouncementLabel;

	public UISprite BG;

	public UISprite ClubBattleBG;

	public GameObject ClubBattle;

	public GameObject Race;

	private Vector3 startPos = new Vector3(669f, 0f, 0f);

	private Vector3 endPos = new Vector3(-2000f, 0f, 0f);

	private void Start()
	{
		MonoSingleton<DepthManager>.Instant.MoveToFront(base.gameObject, DepthManager.ListCategory.Notification);
		base.transform.position = Vector3.zero;
		base.transform.localScale = Vector3.one;
		TweenUtils.Set(PositionAnimation, startPos, endPos, 15f, UITweener.Method.Linear);
		PositionAnimation.SetOnFinished(Delete);
	}

	public void SetText(string text)
	{
		AnnouncementLabel.text = text;
		// Anchors are refreshed after the text is set so the backgrounds refit the new label.
		// ClubBattleBG may be unassigned.
		BG.UpdateAnchors();
		if (ClubBattleBG != null)
		{
			ClubBattleBG.UpdateAnchors();
		}
	}

	public void SetAsRace(bool isRace)
	{
		Race.SetActive(isRace);
		ClubBattle.SetActive(!isRace);
	}

	private void Delete()
	{
		base.gameObject.SetActive(value: false);
		Object.Destroy(base.gameObject);
	}
}
