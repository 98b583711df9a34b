/*
 * Holds the cue being upgraded, which only SetCurrentCueData can replace, plus loose fields for a
 * material cue's image, grade, name, required count and arena type.
 */
using UnityEngine;

public sealed class UpgradeMenuModel
{
    public LordeTec.CueData CurrentCueData
    {
        get;
        private set;
    }

    public void SetCurrentCueData(LordeTec.CueData cueData)
    {
        this.CurrentCueData = cueData;
    }

    public Texture2D MaterialCueImage;
    public int MaterialCueGradeNumber;
    public string MaterialCueName;
    public int MaterialRequiredNumber;
    public int Arena_Type;
}
