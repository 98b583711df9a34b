/*
 * View for the cue tab; m_ListView is the list view that the cue controller feeds by index.
 */
using UnityEngine;

public class MyEquipmentCueVP : ListVP
{
    #region Serialize members...

    public GameObject CueTemplate;

    [Header("Wrap Cont")]

    public CUIListView m_ListView;

    #endregion Serialize members...

    public MyEquipmentCueVP()
    {

    }
}
