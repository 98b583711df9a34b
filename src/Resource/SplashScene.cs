using UnityEngine;

public class SplashScene : MonoBehaviour {

	/// <summary>
	/// Public constant. Any code that reads or writes this agreement state must use the same
	/// string.
	/// </summary>
	public const string agreementKey = "agreement2";

	// Use this for initialization
	void Start () { 

	}
    
    // Update is called once per frame
    void Update () {
	
	}
}
