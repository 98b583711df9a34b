/*
 * On Start, gives the loading overlay's UIPanel depth 50000 and resets its position and scale.
 */
using UnityEngine;

public class GenericLoading : MonoBehaviour
{
	public UISprite BlackBG;

	public BoxCollider2D BlackBgCollider;

	public GameObject LoadingAnimation;

	private void Start()
	{
		GetComponent<UIPanel>().depth = 50000;
		base.transform.position = Vector3.zero;
		base.transform.localScale = Vector3.one;
	}
}
