/*
 * Matching sphere: picks the carom or 8-ball material for the current match and runs a countdown
 * in seconds on a label.
 */
using UnityEngine;

// 매칭 구 : 방 종류에 맞는 재질, 올인 카운트다운
public class SphereVP : ViewPresentation
{
	public delegate void _CountdownFinish();
	public event _CountdownFinish CountdownFinish;

	public Renderer SphereRenderer;
	public Material Material8Ball;
	public Material Material3Cushion;
	public UILabel CountdownLabel;

	private bool countdownActive;
	private float countdownTime;

	public void UpdateMaterial()
	{
		SphereRenderer.material = RoomUtils.IsCurrentMatchCarom() ? Material3Cushion : Material8Ball;
	}

	public void StartCountDown(int seconds)
	{
		countdownTime = seconds;
		countdownActive = true;
		CountdownLabel.gameObject.SetActive(true);
		CountdownLabel.text = seconds.ToString();
	}

	protected override void UnityUpdate()
	{
		base.UnityUpdate();
		if (!countdownActive)
			return;

		countdownTime -= Time.deltaTime;
		if (countdownTime > 0f)
		{
			// Rounded up so the label shows the whole seconds left, e.g. 2.3 s shows 3; once the
			// time reaches zero the label hides and CountdownFinish fires once.
			CountdownLabel.text = Mathf.CeilToInt(countdownTime).ToString();
			return;
		}

		countdownActive = false;
		CountdownLabel.gameObject.SetActive(false);
		if (CountdownFinish != null)
			CountdownFinish();
	}
}
