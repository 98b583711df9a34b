/*
 * Holds the five child screen views, the sliding container tween, and the bottom bar's tween and
 * transform.
 */
using UnityEngine;

public class ClubMenuVP : ComponentMenuVP {
    [Header("ViewPresentations")]
	public CreationMenuVP CreationMenuVP;
    public NoClubMenuVP NoClubMenuVP;
    public MyClubMenuVP MyClubMenuVP;
    public ClubShopMenuVP ClubShopMenuVP;
    public ManagementMenuVP ManagementMenuVP;

    [Header("Other")]
    public TweenPosition MenuAnimation;

    public TweenPosition BottomTween;
    public Transform BottomTrn;
}
