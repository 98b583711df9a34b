/// <summary>
/// Popup view with a return button; LoginBonusAniController casts its popup view to this type.
/// </summary>
public class ShopMenuAniVP : PopupVP {

  public UIButtonX ReturnButton;

}
