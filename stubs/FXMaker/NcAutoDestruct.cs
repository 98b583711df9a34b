// Stand-in for the FXMaker asset's NcAutoDestruct: while enabled, destroys its effect object when its life time has run out.
using UnityEngine;

public class NcAutoDestruct : MonoBehaviour
{
	public float m_fLifeTime = 2f;

	float elapsed;

	void OnEnable()
	{
		elapsed = 0f;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		if (elapsed >= m_fLifeTime)
			Destroy(gameObject);
	}
}
