/*
 * Holds the UI root camera and center anchor on an object that survives scene loads. The last one
 * to wake is exposed through the static Instant, which goes back to null when that object is
 * destroyed.
 */
using UnityEngine;

public class GlobalUIRoot : MonoBehaviour
{
    #region - Field
    public Camera rootCamrea;
    public GameObject objCenterAnchor;
    #endregion

    #region - Instance
    static GlobalUIRoot _instance = null;

    public static GlobalUIRoot Instant
    {
        get
        {
            return _instance;
        }
    }
    #endregion

    #region - INSPECTOR
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        _instance = this;
    }

    void Start()
    {
    }

    void Update()
    {
    }

    void OnDestroy()
    {
        _instance = null;
    }
    #endregion
}
