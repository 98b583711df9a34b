using UnityEngine;

public class BallBehavior : MonoBehaviour {

	Rigidbody body;

	// Use this for initialization
	void Start () {
		body = GetComponent<Rigidbody> ();
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Space))
		{
			// Space sets the z velocity to 64, which is 80 scaled by 0.8.
			float resistance = 0.8f;
			body.velocity = new Vector3(0, 0, 80.0f);
			body.velocity *= resistance;
		}
	}
}
