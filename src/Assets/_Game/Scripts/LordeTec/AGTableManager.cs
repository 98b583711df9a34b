/*
 * Sets up the table objects for the current game mode and keeps one shadow sprite per ball. Awake
 * publishes the instance, and Start creates the shadows and turns off the table objects the mode
 * does not use. UpdateShadowPosition then moves each shadow, using the ball at the same index in
 * AGGameManager.Instant.ballControllers.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace LordeTec
{
    public class AGTableManager : MonoBehaviour
    {
        private static AGTableManager _Instant = null;
        public static AGTableManager Instant
        {
            get
            {
                return _Instant;
            }
        }

        /// <summary>
        /// Instant stays null until Awake runs and goes back to null in OnDestroy, so callers must
        /// check it.
        /// </summary>
        void Awake()
        {
            _Instant = this;
        }
        [SerializeField]
        public Transform ballShadowsParent;
        [SerializeField]
        public GameObject ballShadowPrefab;
        [NonSerialized]
        public List<GameObject> shadowList = new List<GameObject>();

        [SerializeField]
        public GameObject holeInRail;
        [SerializeField]
        public GameObject tableCTHole;
        [SerializeField]
        public GameObject tableCBHole;
        [SerializeField]
        public GameObject tableColliWall;
        [SerializeField]
        public GameObject tableColliHole;
        [SerializeField]
        public GameObject tableColli3CushionWall;


        void Start()
        {
            CreateBallShadow();
            // Outside Mode8Pool the hole and plain wall objects are turned off; in Mode8Pool only
            // the three-cushion wall collider is.
            if (GlobalGameData.Instant.gameMode != GameMode.Mode8Pool) 
            {
                holeInRail.SetActive(false);
                tableCTHole.SetActive(false);
                tableCBHole.SetActive(false);
                tableColliWall.SetActive(false);
                tableColliHole.SetActive(false);
            } else {
                tableColli3CushionWall.SetActive(false);
            }

        }

        // Update is called once per frame
        void Update()
        {

        }

        void OnDestroy()
        {
            _Instant = null;
        }

        void FixedUpdate()
        {

        }

        /// <summary>
        /// Creates ballsCount shadows in index order, so shadowList[c] pairs with the ball at index
        /// c. Each shadow is scaled by the game mode's ball scale.
        /// </summary>
        void CreateBallShadow()
        {
            int counts = AGGameManager.Instant.ballsCount;
            
            for (int c = 0; c < counts; ++c)
            {
                GameObject ballShadows = null;
                ballShadows = GameObject.Instantiate(ballShadowPrefab);

                ballShadows.transform.parent = ballShadowsParent;
                ballShadows.transform.localPosition = Vector3.zero;
                Vector3 scale = ballShadows.transform.localScale * (float)MatchHelper.GetGameModeBallScale();
                ballShadows.transform.localScale = scale;
                var img = ballShadows.GetComponent<SpriteRenderer>();
                var color = new Color(img.color.r, img.color.g, img.color.b, GetBallStrokeAlpha());
                
                shadowList.Add(ballShadows);


            }

        }

        /// <summary>
        /// Maps a few table names to an alpha. table_6 gives 0.7, table_8 and table_4 give 0.85,
        /// and any other or empty name gives 1.0.
        /// </summary>
        private float GetBallStrokeAlpha()
        {
            float alpha = 1.0f;
            string tableName = AGGameManager.Instant.GetTableName();
            if (string.IsNullOrEmpty(tableName)) return alpha;
            
            if (tableName == "table_6")
            {
                alpha = 0.7f;
            }
            else if (tableName == "table_8")
            {
                alpha = 0.85f;
            }
            else if (tableName == "table_4")
            {
                alpha = 0.85f;
            }
            return alpha;
        }
        
        /// <summary>
        /// Each shadow is pushed away from the table point of
        /// BPCoordinateConverter.FooToUnityCenterPosition() by 1.3% of the ball's distance from
        /// that point. Example: for a ball 10 units away along x, the shadow lands 0.13 further
        /// out. A hidden ball hides its shadow. The loop needs shadowList to have at least as many
        /// entries as ballControllers.
        /// </summary>
        public void UpdateShadowPosition()
        {
            Vector3 contactPoint = BPCoordinateConverter.FooToUnityCenterPosition();
            Vector3 worldToTablePos = (Vector3)BPUIHelper.WorldToTablePosition(contactPoint);
            for (int c = 0; c < AGGameManager.Instant.ballControllers.Count; ++c)
            {
                if (AGGameManager.Instant.ballControllers[c].gameObject.activeSelf == false)
                {
                    shadowList[c].SetActive(false);
                    continue;
                }
                else
                {
                    if (shadowList[c].activeSelf == false)
                    {
                        shadowList[c].SetActive(true);
                    }
                }

                Vector3 ballWToT = (Vector3)BPUIHelper.WorldToTablePosition(AGGameManager.Instant.ballControllers[c].transform.position);
                float ballScale = Vector3.Distance(ballWToT, worldToTablePos);
                Vector3 dirStoB = ballWToT - worldToTablePos;
                dirStoB.Normalize();

                shadowList[c].transform.position = ballWToT + dirStoB * ballScale * 0.013f;
            }
        }




    }
}
