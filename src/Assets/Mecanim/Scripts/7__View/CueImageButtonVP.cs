/*
 * Shows a cue's profile image on a removable slot; isSet records whether the slot holds a cue, and
 * Hide clears it.
 */
using UnityEngine;
using LordeTec;

public class CueImageButtonVP : ViewPresentation
{
	[HideInInspector]
	public bool     isSet;
	public UITexture  CueImage;
	public UIButtonX  RemoveButton;

	public void Set(CueData cueData)
	{
		Show();
		RemoveButton.ID = cueData.Serial;

        // The image path is built from the cue index, so index 1003 loads 1003.png from that
        // folder.
        string cueImagepath = "GUI/UI_Table/UI_CueProfile/" + cueData.Index + ".png";
		CueImage.mainTexture = ScriptSingleton<AssetFiles>.Instant.LoadAsset(cueImagepath) as Texture2D;

		isSet = true;
	}

	public void RemoveParts()
	{
		Hide();
	}

	public override void Hide()
	{
		isSet = false;
		base.Hide();
	}
}
