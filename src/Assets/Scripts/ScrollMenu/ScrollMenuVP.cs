/*
 * Holds the scroll panel, grid, card prefab and view Init hook that ScrollMenuController uses to
 * build carousels.
 */
using UnityEngine;

public abstract class ScrollMenuVP : ViewPresentation
{
	public Transform ScrollMenu;
	public UIPanel ScrollMenuPanel;
	public UIScrollView UIScrollView;
	public Transform UIGridTransform;
    public UIGrid UIGrid;

    [Header("Prefab")]
    public GameObject RoomTemplate;

	public abstract void Init();
}
