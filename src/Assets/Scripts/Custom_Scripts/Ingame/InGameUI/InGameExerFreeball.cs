/*
 * Keeps four free-ball markers over the table. The FreeballMark1–4 children are cached on the
 * first Update. Each frame, all markers are hidden while the cue or the power bar is dragged or a
 * shot is in progress; otherwise only the first nr markers are shown, each at the UI position of
 * the matching ball index.
 */
using System.Collections.Generic;
using UnityEngine;
using LordeTec;

public class InGameExerFreeball : MonoBehaviour
{
    List<GameObject> markLists = new List<GameObject>();

    private static InGameExerFreeball _Instant = null;
    public static InGameExerFreeball Instant
    {
        get
        {
            return _Instant;
        }
    }

    void Awake()
    {
        _Instant = this;
    }

    // Use this for initialization
    void Start ()
	{
	    
	}
	
	// Update is called once per frame
	void Update ()
	{
	    // Lazy caching in Update; a missing child throws here.
	    if( markLists.Count == 0 )
	    {
            for( int i=0; i<4; i++ )
            {
                string name = string.Format("FreeballMark{0}", i+1);
                Transform markTr = this.transform.FindChild(name);
                markLists.Add(markTr.gameObject);
            }
	    }

	    BallsType nBPTypes = GameManager.Instant.GetBallsType();
        for (int i = 0; i < 4; i++)
	    {
	        if( CueController.Instant.isCueDrag() == true ||
	            CuePowerUI.Instant.isPowerDrag() == true ||
	            MatchHelper.GetMatchState() == MatchState.Shot )
	        {
	            markLists[i].SetActive(false);
	        }
	        else
	        {
	            markLists[i].SetActive(true);
				// Markers at or beyond the ball count stay hidden, e.g. with nr 2, marks 3 and 4
				// are off.
				if (i >= nBPTypes.nr)
                {
					markLists [i].SetActive (false);
				} 
				else 
                {
					markLists [i].transform.position = BPUIHelper.BallToUIPosition(i);
				}
	        }
	    }
    }
   
   
}
