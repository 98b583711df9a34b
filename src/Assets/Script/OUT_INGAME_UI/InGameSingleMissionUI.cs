/*
 * Mission-stage HUD panel that shows the mission title and description, toggles the remaining-try
 * counter and the hint button, and opens the hint popup on click. Other code reaches it through
 * the static Instant, which Awake sets and OnDestroy clears.
 */
using UnityEngine;

public class InGameSingleMissionUI : MonoBehaviour {
    /// <summary>
    /// Holds the last instance to run Awake. It is null before that and again after any instance is
    /// destroyed, so callers must null-check Instant.
    /// </summary>
    private static InGameSingleMissionUI _Instant = null;
    public static InGameSingleMissionUI Instant {
        get { return _Instant; }
    }
    [SerializeField]
    public UILabel     uiMissionTitle;
    [SerializeField]
    public UILabel     uiMissionDesc;
    [SerializeField]
    public UISprite    uiRemainTryCount;
    [SerializeField]
    public GameObject  objRemainTryCount;
    [SerializeField]
    public UIButtonX   uiHIntButton;

    void Awake(){
        _Instant = this;
    }

	void Start () {
	
	}
	
	void Update () {
	
	}

    void OnDestroy() {
        _Instant = null;
    }

    public void OnClickHint() {
        ReferenceManager.ShowHintPopup();
    }

    public void SetTitle(string title) {
        uiMissionTitle.text = title;
    }

    public void SetDescription(string desc) {
        uiMissionDesc.text = desc;
    }

    public void SetShowRemainTryCount(bool visible) {
        objRemainTryCount.gameObject.SetActive(visible);
    }

    public void SetRemainTryCount(int remaincount) {
        // The sprite name is the prefix followed by the count in decimal, so 3 gives
        // "InGame_Combo_3". The atlas therefore needs a sprite for every count a caller can pass.
        const string strSpriteCombo = "InGame_Combo_";
        uiRemainTryCount.spriteName = strSpriteCombo + remaincount;
    }

    public void ShowHintButton(bool visible) {
        uiHIntButton.gameObject.SetActive(visible);
    }
    
}
