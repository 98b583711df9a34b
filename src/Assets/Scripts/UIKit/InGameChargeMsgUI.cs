/*
 * Pops up a charge message: Show activates the object, restarts every child tweener (inactive ones
 * too) from its start, and schedules Hide after ShowTime seconds; a second Show cancels the
 * earlier Hide, so the full time starts over.
 */
using UnityEngine;

// 게임 중 큐 충전 안내 메시지 : 잠시 보여주고 닫는다
public class InGameChargeMsgUI : MonoBehaviour
{
	private static InGameChargeMsgUI _Instant = null;
	public static InGameChargeMsgUI Instant
	{
		get
		{
			return _Instant;
		}
	}

	public float ShowTime = 2f;

	void Awake()
	{
		_Instant = this;
	}

	void OnDestroy()
	{
		if (_Instant == this)
			_Instant = null;
	}

	public void Show()
	{
		gameObject.SetActive(true);
		foreach (UITweener tween in GetComponentsInChildren<UITweener>(true))
		{
			tween.ResetToBeginning();
			tween.enabled = true;
		}

		CancelInvoke("Hide");
		Invoke("Hide", ShowTime);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
