/*
 * Shows tappable pocket call marks during a pool match and records the player's pocket choice.
 * Awake wraps each objCallMark entry in a HoleCallMark whose call ID is its array index, publishes
 * the component through the static Instant, and hides every mark. Releasing a mark goes through
 * Instant to CallMarkPressed. On the local player's turn, that method hides all selectable marks,
 * lights the objMyTurnCallMark entry at the same index and passes the index to BallPoolMatch. The
 * arrays are therefore indexed in the same order.
 */
using UnityEngine;
using System.Collections.Generic;
using LordeTec;

public class RuleCallMarkUI : MonoBehaviour
{
    /// <summary>
    /// Pairs one call-mark object with its index; the object must carry a UIEventListener and a
    /// TweenAlpha, both fetched in Initialize.
    /// </summary>
    private class HoleCallMark
    {
        private GameObject objMark;
        public int callId;
        private UIEventListener eventListener;
        private TweenAlpha tweenAlpha;

        public HoleCallMark()
        {
        }

        public void Initialize(GameObject objMark, int callId)
        {
            this.objMark = objMark;
            this.callId = callId;

            eventListener = this.objMark.GetComponent<UIEventListener>();
            eventListener.onPress += OnCallMarkPress;
            tweenAlpha = this.objMark.GetComponent<TweenAlpha>();
        }

        public void ShowCallMark(bool show)
        {
            objMark.SetActive(show);
            if(show)
            {
                tweenAlpha.enabled = true;
                // Resetting on every show replays the fade from its first frame instead of leaving
                // the mark at its last alpha.
                tweenAlpha.ResetToBeginning();
            }
        }

        public void OnCallMarkPress(GameObject go, bool pressed)
        {
            // Acts on release only, so one tap reports one selection rather than one on press and
            // another on release.
            if(pressed == false)
            {
                RuleCallMarkUI.Instant.CallMarkPressed(callId);
            }
        }

    }

    private static RuleCallMarkUI _Instant = null;
    public static RuleCallMarkUI Instant {
        get { return _Instant; }
    }

    [SerializeField]
    public GameObject[] objCallMark;

    [SerializeField]
    public GameObject[] objMyTurnCallMark;

    [SerializeField]
    public GameObject[] objOtherTurnCallMark;


    private List<HoleCallMark> callMarkList = new List<HoleCallMark>();


    void Awake()
    {
        // Instant is valid from Awake until OnDestroy, which sets it back to null; HoleCallMark
        // relies on it when a mark is released.
        _Instant = this;

        for(int i=0; i<this.objCallMark.Length; i++)
        {
            HoleCallMark holeCallMark = new HoleCallMark();

            holeCallMark.Initialize(this.objCallMark[i], i);

            this.callMarkList.Add(holeCallMark);
            holeCallMark.ShowCallMark(false);
        }

        ShowMyTurnCallMark(false);
        ShowOtherTurnCallMark(false);
    }

    // Use this for initialization
    void Start () 
    {
	}
	
    // Update is called once per frame
    void Update () 
    {
	}

    void OnDestroy()
    {
        _Instant = null;
    }

    public void CallMarkPressed(int callId)
    {
        // Releases during the opponent's turn are ignored and leave the marks as they are.
        if (MatchHelper.isMyTurn() == false)
            return;

        ShowCallMark(false);
        ShowMyTurnCallMark (callId, true);

        BallPoolMatch.Instant.UXCallPocketSelect(callId);
    }

    public void ShowCallMark(bool show)
    {
        foreach(HoleCallMark holeCallMark in this.callMarkList)
        {
            holeCallMark.ShowCallMark(show);
        }
    }





    public void ShowMyTurnCallMark(bool show)
    {
        foreach(GameObject targetObj in this.objMyTurnCallMark)
        {
            targetObj.SetActive(show);
        }
    }

    public void ShowMyTurnCallMark(int callId, bool show)
    {
        // callId indexes this array directly, so an ID beyond its length throws.
        this.objMyTurnCallMark[callId].SetActive(show);
    }









    public void ShowOtherTurnCallMark(bool show)
    {
        foreach(GameObject targetObj in this.objOtherTurnCallMark)
        {
            targetObj.SetActive(show);
        }
    }
    public void ShowOtherTurnCallMark(int callId, bool show)
    {
        this.objOtherTurnCallMark[callId].SetActive(show);
    }




    public void TurnOn()
    {
        ShowCallMark(true);
        ShowMyTurnCallMark(false);
        ShowOtherTurnCallMark(false);
    }

    public void TurnOff()
    {
        ShowCallMark(false);
        ShowMyTurnCallMark(false);
        ShowOtherTurnCallMark(false);
    }
}
