/*
 * Draws a dark outline sprite under each ball on the UI. Start clones objStrokeSprite once per
 * ball as children of this object, with a scale and alpha that depend on big-table mode and the
 * table name. UpdateStrokePosition must be called from outside to move each outline to its ball's
 * UI position. It hides outlines whose ball object is inactive. strokeList[i] is paired with
 * ballControllers[i] and BPUIHelper.BallToUIPosition(i).
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LordeTec;

public class BallStrokeUI : MonoBehaviour {

    [SerializeField]
    public GameObject objStrokeSprite;

    private static BallStrokeUI _Instant = null;

    List<GameObject> strokeList = new List<GameObject>();
    List<UISprite> uiSpriteList = new List<UISprite>();

    #region INTERFACES
    public static BallStrokeUI Instant
    {
        get { return _Instant; }
    }
    #endregion

    #region Monobehaivor Functions
    void Awake()
    {
        _Instant = this;
    }

	// Use this for initialization
	void Start () {
        CreateBallStroke();
    }
    
    // Update is called once per frame
    void Update () {
        
    }
    void OnDestroy()
    {
        _Instant = null;
    }    
    #endregion
    
    private void CreateBallStroke()
    {
        int ballnum = AGGameManager.Instant.ballsCount;
        
        float ballscale = (float)MatchHelper.GetGameModeBallScale();
		// Uniform outline scale: 1.05 on big tables, otherwise 1.2.
		float ballStrokeScaleFactor = GlobalGameData.Instant.bigTableMode? 1.05f: 1.2f;
        for( int i = 0; i<ballnum ; i++ ) {
            GameObject newstroke = GameObject.Instantiate( objStrokeSprite );
            newstroke.transform.parent = transform;
            newstroke.transform.localPosition = Vector3.zero;
			newstroke.transform.localScale = new Vector3( ballStrokeScaleFactor, ballStrokeScaleFactor, ballStrokeScaleFactor );
            strokeList.Add( newstroke );

            UISprite strokeSprite = newstroke.GetComponent<UISprite>();
            float strokeAlpha = GetBallStrokeAlpha();
            strokeSprite.color = new Color( 0.137254909f, 0.137254909f, 0.137254909f, strokeAlpha ); 
            uiSpriteList.Add( strokeSprite );
        }
    }
    /// <summary>
    /// Gives 1 by default, 0.70 for table_6, and 0.85 for table_8 and table_4. In big-table mode
    /// values of 0.8 and above are capped at 0.8, so 1 and 0.85 both become 0.8. An empty name
    /// returns 1 before that cap applies.
    /// </summary>
    private float GetBallStrokeAlpha()
    {
        float alpha = 1f;
        string tableName = AGGameManager.Instant.GetTableName();
        if( string.IsNullOrEmpty( tableName ) == true ) {return alpha;}
        
        if( tableName == "table_6" ) {
            alpha = 0.70f;
        }
        else if( tableName == "table_8" ) {
            alpha = 0.85f;
        }
        else if( tableName == "table_4" ) {
            alpha = 0.85f;
        }
        if( GlobalGameData.Instant.bigTableMode == true && alpha >= 0.8f ) {
            alpha = 0.8f;
        }
        return alpha;
    }
    public void UpdateStrokePosition()
    {
        // Strokes are created once in Start, so the index guard skips any ball beyond the created
        // count. The UI position is assigned as a world position.
        for( int i = 0 ; i<AGGameManager.Instant.ballControllers.Count ; i++ ) {
            if( AGGameManager.Instant.ballControllers[i].gameObject.activeSelf == false ) {
                if( i < strokeList.Count ) {
                    strokeList[i].SetActive( false );
                }
            }
            else {
                if( i < strokeList.Count ) {
                    if( strokeList[i].activeSelf == false ) {
                        strokeList[i].SetActive( true );
                    }
                    Vector2 uiPos = BPUIHelper.BallToUIPosition( i );
                    strokeList[i].transform.position = uiPos;
                }
            }
        }
    }


}
