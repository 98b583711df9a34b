/*
 * View fields for the login bonus menu: event and normal layout roots, labels, monthly scroll
 * grid, bottom button, last-reward display and stamp effect template.
 */
using UnityEngine;

public class LoginBonusMenuVP : ViewPresentation {

  public GameObject eventType;
  public GameObject normalType;

  public UILabel nomalMainLabel;
  public UILabel eventMainLabel;

  public UIScrollBar panelScrollBar;
  public UIGrid panelGrid;

  public UIButtonX bottomButton;

  public UILabel LastRewardItemName;
  public UnityEngine.GameObject LastRewardItemIcon;

  public GameObject StampFX;
}
