/*
 * Shows short-lived notices above each player for cards gained in a turn and for score cards. Gain
 * notices are batched: StartGainCardNotify destroys any pending notices and records the delay, the
 * Add methods build hidden notice objects in the mine or other grid, and EndGainCardNotify starts
 * a coroutine. That coroutine reveals the notices after the delay, lays out both grids, and
 * destroys the notices after NoticeTime. Score notices follow the same Start, Set, End order but
 * only sum points into two counters, which are shown as "+total" labels.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LordeTec;

// 카드모드 : 턴마다 얻은 카드/카드 점수를 양쪽 플레이어 위에 잠깐 알려준다
public class InGameCardModeDC : MonoBehaviour
{
	/// <summary>
	/// Holds the most recent instance; OnDestroy clears it only while it still points at the
	/// destroyed one, so a newer instance is not wiped.
	/// </summary>
	private static InGameCardModeDC _Instant = null;
	public static InGameCardModeDC Instant
	{
		get
		{
			return _Instant;
		}
	}

	public const string BasicCardSprite = "ingame_card";

	public GameObject FX_Clover;

	[Header("Gain Card Notify")]
	public GameObject NoticeTemplate;
	public UIGrid MyGainGrid;
	public UIGrid OtherGainGrid;

	[Header("Score Card Notify")]
	public UILabel MyScoreLabel;
	public UILabel OtherScoreLabel;

	public float NoticeTime = 2f;

	private List<GameObject> notices = new List<GameObject>();
	private float gainDelay;
	private float scoreDelay;
	private int myScore;
	private int otherScore;
	private bool myScored;
	private bool otherScored;

	void Awake()
	{
		_Instant = this;
		NoticeTemplate.SetActive(false);
		MyScoreLabel.gameObject.SetActive(false);
		OtherScoreLabel.gameObject.SetActive(false);
	}

	void OnDestroy()
	{
		if (_Instant == this)
			_Instant = null;
	}

	#region Gain Card
	public void StartGainCardNotify(float delay)
	{
		gainDelay = delay;
		// Drops notices from an earlier turn, including ones that a running ShowGainNotice
		// coroutine still holds; that coroutine null-checks before destroying them.
		foreach (GameObject notice in notices)
			Destroy(notice);
		notices.Clear();
	}

	public void AddTurnBasicCard(bool isMine, int count)
	{
		AddNotice(isMine, BasicCardSprite, "x" + count);
	}

	public void AddFoulPenaltyCard(bool isMine, int count)
	{
		AddNotice(isMine, BasicCardSprite, "-" + count);
	}

	public void AddFoulOpenCard()
	{
		AddNotice(true, BasicCardSprite, "x1");
	}

	public void AddCardFullNotice(bool isMine)
	{
		AddNotice(isMine, BasicCardSprite, "MAX");
	}

	public void AddCardItem(bool isMine, int runeIndex, int count)
	{
		AddCardItem(isMine, runeIndex, count, false);
	}

	// 룬 카드 : 점수 카드면 + 표시
	public void AddCardItem(bool isMine, int runeIndex, int count, bool isScore)
	{
		BS_MATERIAL rune = TableUtil.materialTable(runeIndex);
		// Falls back to the basic card sprite when the table lookup for the rune index gives null.
		string sprite = rune != null ? rune.Icon_Name : BasicCardSprite;
		AddNotice(isMine, sprite, (isScore ? "+" : "x") + count);
	}

	public void EndGainCardNotify()
	{
		StartCoroutine(ShowGainNotice(gainDelay));
	}

	private void AddNotice(bool isMine, string spriteName, string text)
	{
		UIGrid grid = isMine ? MyGainGrid : OtherGainGrid;
		GameObject notice = Instantiate(NoticeTemplate) as GameObject;
		notice.transform.parent = grid.transform;
		notice.transform.localScale = Vector3.one;
		// Activated briefly because GetComponentInChildren skips inactive objects by default; the
		// notice is hidden again right after until ShowGainNotice reveals it.
		notice.SetActive(true);
		notice.GetComponentInChildren<UISprite>().spriteName = spriteName;
		notice.GetComponentInChildren<UILabel>().text = text;
		notice.SetActive(false);
		notices.Add(notice);
	}

	private IEnumerator ShowGainNotice(float delay)
	{
		yield return new WaitForSeconds(delay);

		// Snapshot of the notices present when the delay ends; only these are shown and destroyed
		// here, and notices added later stay in the list for a later EndGainCardNotify.
		List<GameObject> shown = new List<GameObject>(notices);
		foreach (GameObject notice in shown)
			notice.SetActive(true);
		MyGainGrid.Reposition();
		OtherGainGrid.Reposition();

		yield return new WaitForSeconds(NoticeTime);

		foreach (GameObject notice in shown)
		{
			notices.Remove(notice);
			if (notice != null)
				Destroy(notice);
		}
	}
	#endregion

	#region Score Card
	public void StartScoreCardNotify(float delay)
	{
		scoreDelay = delay;
		myScore = 0;
		otherScore = 0;
		myScored = false;
		otherScored = false;
	}

	/// <summary>
	/// Calls within one round add up: scores 3 then 2 show "+5" over my player.
	/// </summary>
	public void SetMyScoreCardNotify(int score, int cardIndex)
	{
		myScore += score;
		myScored = true;
	}

	public void SetOtherScoreCardNotify(int score, int cardIndex)
	{
		otherScore += score;
		otherScored = true;
	}

	public void EndScoreCardNotify()
	{
		// Nothing is shown when neither side scored since StartScoreCardNotify; the totals go in
		// as arguments, so a new StartScoreCardNotify during the delay does not change what this
		// run shows.
		if (myScored || otherScored)
			StartCoroutine(ShowScoreNotice(scoreDelay, myScored, myScore, otherScored, otherScore));
	}

	private IEnumerator ShowScoreNotice(float delay, bool showMine, int mine, bool showOther, int other)
	{
		yield return new WaitForSeconds(delay);

		// A side that did not score keeps its label hidden, even though its text is still set.
		MyScoreLabel.gameObject.SetActive(showMine);
		MyScoreLabel.text = "+" + mine;
		OtherScoreLabel.gameObject.SetActive(showOther);
		OtherScoreLabel.text = "+" + other;

		yield return new WaitForSeconds(NoticeTime);

		MyScoreLabel.gameObject.SetActive(false);
		OtherScoreLabel.gameObject.SetActive(false);
	}
	#endregion
}
