/// <summary>
/// Emblem picker cell: Set shows the emblem and stores its index as the button ID; a click raises
/// the highlight alpha to 1, and Disselect drops it to a near-zero alpha rather than 0.
/// </summary>
public class ClubEmblemCardVP : ViewPresentation
{
	public UISprite Selected;
	public UIButtonX SelectedButton;
	public UISprite ClubEmblemSprite;

	protected override void UnityAwake()
	{
		base.UnityAwake();
		SelectedButton.Clicked += OnClickSelectButton;
	}

	void OnClickSelectButton()
	{
		Selected.alpha = 1;
	}

	public void Disselect()
	{
		Selected.alpha = 0.003921569f;
	}

	public void Set(int emblemIndex)
	{
		ClubEmblemSprite.spriteName = GeneralUtils.ClubEmblemSprite(emblemIndex);
		SelectedButton.ID = emblemIndex;
	}
}
