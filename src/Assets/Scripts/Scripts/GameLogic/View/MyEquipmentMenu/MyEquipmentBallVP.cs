/*
 * View for the ball tab; it adds nothing to ListVP.
 */
using UnityEngine;

public class MyEquipmentBallVP : ListVP
{
    #region Serialize members...

    public MyEquipmentBallVP()
    {

    }

    #endregion Serialize members...
}
