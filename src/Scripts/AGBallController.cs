/*
 * Records the object's starting world position and caches its Rigidbody once, in Awake.
 */
using UnityEngine;

/// <summary>
/// 現在沒用到 這個物件
/// </summary>
public class AGBallController : MonoBehaviour
{
    public int id = 0;
    public Transform ballReflaction = null;

    Rigidbody body = null;
    Vector3 initPos = Vector3.zero;
    Vector3 initVelocity = Vector3.zero;
    Vector3 currVelocity = Vector3.zero;

    void Awake()
    {
        // Taken in Awake, before Start, so it is the scene-placed position.
        initPos = transform.position;
        body = gameObject.GetComponent<Rigidbody>();
    }

	void Start ()
    {
    }

	void Update ()
    {
    }

    void FixedUpdate()
    {
    }
}
