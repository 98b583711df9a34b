using UnityEngine;

public class OtherLeagueInformationPopupVP : PopupVP {

	/// <summary>
	/// Parent of the texts that are filled in hierarchy order from the model's StartIndex.
	/// </summary>
	public GameObject Labels;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
