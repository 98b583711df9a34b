/*
 * Views of the equipment menu. EquipmentButtons returns the tab buttons in cue, message,
 * consumables order, and the menu controller uses that index for its tab controllers.
 */
using UnityEngine;

public class MyEquipmentMenuVP : ComponentMenuVP
{
    public GameObject MyEquipment;
    public TweenPosition MyEquipmentAnimation;

    [Header("TopCategory")]
    public UIButtonX MessageOrderButton;

    [Header("MyEquipmentButtons")]
    public UIButtonX CueButton;
    public UIButtonX MessageButton;
    public UIButtonX ConsumablesButton;

    [Header("ViewPresentations")]
    public UpgradeMenuVP UpgradeMenuVP;
    public TranscendMenuVP TranscendMenuVP;
    public MyEquipmentCueVP MyEquipmentCueVP;
    public MyEquipmentMessageVP MyEquipmentMessageVP;
    public MyEquipmentConsumablesVP MyEquipmentConsumablesVP;

    public const int CategoryCount = 3;
    private UIButtonX[] equipmentButtons = new UIButtonX[CategoryCount];

    public UIButtonX[] EquipmentButtons()
    { 
        // The first call finds the initial array's null slot and builds the real one; later calls
        // return it unchanged, unless CueButton is null.
        return equipmentButtons[0] != null ? equipmentButtons : (equipmentButtons = new UIButtonX[] { CueButton, MessageButton, ConsumablesButton }); 
    }
}
