using UnityEngine;

public class ColliderName : MonoBehaviour {

	/// <summary>
	/// Holds a name set in the Inspector. This component runs no logic of its own.
	/// </summary>
	[SerializeField]
	public string colliderName;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}



}
