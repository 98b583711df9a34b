using UnityEngine;

public class AGTableController : MonoBehaviour {

    [SerializeField]
    public MeshRenderer[] hideMeshRenders;	// 關閉時隱藏的桌子部件
	// Use this for initialization
	void Start () {
		// Only the renderers are disabled. The GameObjects stay active.
		foreach(var mr in hideMeshRenders)
        {
            mr.enabled = false;
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
