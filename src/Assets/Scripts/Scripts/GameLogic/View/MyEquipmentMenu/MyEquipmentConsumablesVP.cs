/*
 * View for the consumables tab; MaterialTemplate is cloned for each material card.
 */
using UnityEngine;

public class MyEquipmentConsumablesVP : ListVP
{
    #region Serialize members...

    public GameObject MaterialTemplate;

    public MyEquipmentConsumablesVP()
    {

    }

    #endregion Serialize members...
}
