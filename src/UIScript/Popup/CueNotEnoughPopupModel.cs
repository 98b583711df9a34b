/*
 * A model with no data; its constructor only runs an empty UnitTest hook.
 */
using UnityEngine;
using LordeTec;

public sealed class CueNotEnoughPopupModel
{
    public CueNotEnoughPopupModel()
    {
        this.UnitTest();
    }

    private void UnitTest() { }
}
