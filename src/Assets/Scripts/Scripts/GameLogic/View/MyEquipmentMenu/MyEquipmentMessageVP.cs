/*
 * View for the message tab; MessageTemplate is cloned for each message pack card.
 */
using UnityEngine;

public class MyEquipmentMessageVP : ListVP
{
    #region Serialize members..

    public GameObject MessageTemplate;

    public MyEquipmentMessageVP()
    {

    }

    #endregion Serialize members..
}
