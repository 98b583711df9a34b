/*
 * On Awake, sets the attached UIWidget to 1288×808 when ScreenDevice reports the r16x10 ratio
 * type.
 */
using UnityEngine;

public class FullScreenBG : MonoBehaviour {
	
	void Awake () {
		if( ScreenDevice.RatioType == ScreenDevice.RatioTypes.r16x10 )
		{
			GetComponent< UIWidget >().width = 1288;
			GetComponent< UIWidget >().height = 808;
		}
	}
	
	void Start () {
	}

	void Update () {

	}



}
