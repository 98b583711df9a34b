/*
 * View holding the detail popup's exit button, which LoginBonusController wires up.
 */
using UnityEngine;

public class LoginBonusDetailVP : ViewPresentation {

  public UIButtonX detailPopupExitButton;

}
