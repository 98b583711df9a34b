/*
 * Provides the base for a horizontal carousel of room cards. The constructor calls the view's
 * Init, and subclasses fill GameTableList before calling Init, which creates one card per table.
 * Cards are scaled to 0.4, spaced 470 apart in the grid, named after their table index and
 * recorded in roomMenuByIndex by that index. After creation, the scroll view is reset and the grid
 * repositioned so the cards are laid out from the start. The other overrides only pass through to
 * AnimatedController.
 */
using System.Collections.Generic;
using UnityEngine;
using LordeTec;

public abstract class ScrollMenuController : AnimatedController
{
	public ScrollMenuVP ScrollMenuVP;

	protected List<BS_GAMETABLE> GameTableList = new List<BS_GAMETABLE>();
	protected Dictionary<int, RoomMenuVP> roomMenuByIndex = new Dictionary<int, RoomMenuVP>();

	/// <summary>
	/// Uses InitScale, which is a compile-time constant, so the field can be declared above it.
	/// </summary>
	private Vector3 initialScale = new Vector3(InitScale, InitScale, 0);
	private const float InitScale = 0.4f;
	private const int XDifference = 470;

	protected ScrollMenuController(ScrollMenuVP VP)
	{
		this.ScrollMenuVP = VP;
		this.ScrollMenuVP.Init();
	}

	protected virtual void Init()
	{
		CreateRooms();
	}

	public override void Unsubscribe()
	{
		base.Unsubscribe();
	}

	public override void ShowView()
	{
		this.ScrollMenuVP.Show();
		base.ShowView();
	}

	public override void HideView()
	{
		base.HideView();
	}

	protected override void InitData()
	{
		base.InitData();
	}

	protected override void ResetData()
	{
		base.ResetData();
	}

	private void CreateRooms()
	{
		this.ScrollMenuVP.UIGrid.cellWidth = XDifference;

		// room 생성
		for (int i=0; i< GameTableList.Count; i++)
		{
			var gameTable = GameTableList[i];
			var newMenu = NetData.Instant.Instantiater(this.ScrollMenuVP.RoomTemplate);
			var newMenuTransform = newMenu.transform;

			newMenuTransform.parent = this.ScrollMenuVP.UIGridTransform;
			newMenuTransform.localScale = initialScale;
			newMenuTransform.localPosition = Vector3.zero;
			newMenu.name = gameTable.index.ToString();

			var roomMenuVP = newMenuTransform.GetComponent<RoomMenuVP>();
			// Dictionary.Add throws on a repeated key, so every table index in GameTableList must
			// be unique.
			roomMenuByIndex.Add(gameTable.index, roomMenuVP);
			roomMenuVP.Set(gameTable);
		}

		// Resets the scroll position before laying out the grid, so the new cards start from the
		// beginning.
		this.ScrollMenuVP.UIScrollView.ResetPosition();
		this.ScrollMenuVP.UIGrid.Reposition();
	}
}
