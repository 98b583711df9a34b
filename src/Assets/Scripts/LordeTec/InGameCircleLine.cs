/*
 * Draws the simulated aim path as small marker quads on a child "Circle" mesh in the GUI layer.
 * RunCircleLine(true) starts per-frame updates. Update splits the simulation points into the
 * current ball's path and the extra view's path, clamps the count to 20, writes quad corners into
 * the pooled entries, and then has GameManager.FillCircleX rebuild the mesh. RunCircleLine(false)
 * or Clear empties the mesh and stops the updates.
 */
using System.Collections.Generic;
using UnityEngine;
using LordeTec;

/* Simulation Aim Circle Line Count 20 logic
*/

namespace LordeTec
{
    public class InGameCircleLine : MonoBehaviour
    {
        public Material TestMaterial;
        public Transform [] Positions;
        public bool extraAim = false;

        /// <summary>
        /// Each circle uses 4 vertices and 6 triangle indices, so the buffers hold 80 and 120.
        /// </summary>
        const int CircleLimit = 20;
        const int CircleVertexBuff = 4*CircleLimit;
        const int CircleTriangleBuff = 6*CircleLimit;
        List<NextCircleUI> poolCircle = new List<NextCircleUI>();

        // CircleLimit 사용시
        Vector3 [] vertices = new Vector3 [CircleVertexBuff];
        Vector2 [] uv = new Vector2 [CircleVertexBuff];
        int [] triangles = new int  [CircleTriangleBuff];
        int circleBuffer = CircleLimit;
        Vector3 dummyPos = new Vector3(0f, 0f, 0f);
        Vector2 [] dummyUV = new Vector2 [4] {
            new Vector2(0f,0f), new Vector2(1f,0f), new Vector2(1f,1f), new Vector2(0f,1f)
        };
        int [] dummyTriangles = new int [6] { 0,2,1,0,3,2 };

        GameObject plane;
        MeshFilter planeMeshFilter;
        Mesh m;

        MeshRenderer planeMeshRenderer;

        /// <summary>
        /// Half-size of each quad, giving a 0.06 square centred on the path point.
        /// </summary>
        const float CircleWidth = 0.03f;

        private bool runCircleLine;
        private int poolActiveCount;

        /// <summary>
        /// Builds the child plane, assigns TestMaterial, sets it 4 units in front on local z, and
        /// pre-allocates all 20 pooled circles.
        /// </summary>
        void Awake()
        {
            m = new Mesh();

            int layer = LayerMask.NameToLayer("GUI");

            plane = new GameObject("Circle");
            planeMeshFilter = (MeshFilter)plane.AddComponent(typeof(MeshFilter));

            planeMeshRenderer = plane.AddComponent(typeof(MeshRenderer)) as MeshRenderer;
            planeMeshRenderer.material = TestMaterial;

            plane.transform.parent = transform;
            plane.layer = layer;
            plane.transform.localPosition = new Vector3(0.0f, 0.0f, -4.0f);

            for(int i=0; i<CircleLimit; i++)
            {
                poolCircle.Add(new NextCircleUI());
            }
        }

        void Update()
        {
            if( runCircleLine)
            {
                if( GameManager.Instant == null )
                {
                    return;
                }

                // 전체 남은 경로
                int totActiveCount = GameManager.Instant.GetSimulActiveCount();

                // extra TV 경로
                int extraActiveCount = GameManager.Instant.GetSimulExtraActiveCount();

                // 현재 공 남은 경로
                int currActiveCount = totActiveCount - extraActiveCount;

                poolActiveCount = 0;
                if( extraAim == false)
                {
                    poolActiveCount = currActiveCount;
                }
                else
                {   // extra TV 경로
                    poolActiveCount = extraActiveCount;
                }

                // Never more than the 20 pooled circles.
                if( poolActiveCount >= CircleLimit)
                {
                    poolActiveCount = CircleLimit;
                }

                List<SimulBallData> dataList = GameManager.Instant.GetSimulDataList();

                // reume 팽창으로 인한 가비지의 발생을 최소화한다., (3배, 남은 공)
                Vector3 pos;
                pos = new Vector3();
                for(int i=0; i<poolActiveCount; i++)
                {
                    if( extraAim == false)
                    {
                        pos.Set((float)dataList[i].r.x, (float)dataList[i].r.y, (float)dataList[i].r.z);
                    }
                    else
                    {   // extra TV 경로
                        // The extra path's points follow the current ball's points in the data
                        // list, so they are read from offset currActiveCount.
                        pos.Set((float)dataList[currActiveCount+i].r.x, (float)dataList[currActiveCount+i].r.y, (float)dataList[currActiveCount+i].r.z);
                    }
                    // Corners run bottom-left, bottom-right, top-right, top-left at z 0.01.
                    poolCircle[i].vertices[0].Set(-CircleWidth + pos.x, -CircleWidth + pos.y, 0.01f );
                    poolCircle[i].vertices[1].Set((CircleWidth) + pos.x, -CircleWidth + pos.y, 0.01f );
                    poolCircle[i].vertices[2].Set((CircleWidth) + pos.x, (CircleWidth) + pos.y, 0.01f );
                    poolCircle[i].vertices[3].Set(-CircleWidth + pos.x, (CircleWidth) + pos.y, 0.01f );
                }

                OverlayMesh();
            }
        }

        void OverlayMesh()
        {
            // With nothing to draw, the mesh is emptied and updates stop.
            if( poolActiveCount == 0 )
            {
                Clear();
            }
            else
            {
                int index = 0;
                int cudbCount = poolActiveCount;

                for( int i=0; i<circleBuffer; ++i)
                {
                    if( i < cudbCount)
                    {
                        for ( int x = 0; x < 4; x++ )
                        {
                            index = i*4+x;
                        }

                        for ( int x = 0; x < 6; x++ )
                        {
                            index = i*6+x;
                        }
                    }
                    else
                    {
                        for ( int x = 0; x < 4; x++ )
                        {
                            index = i*4+x;
                        }

                        for ( int x = 0; x < 6; x++ )
                        {
                            index = i*6+x;
                        }
                    }
                }

                // 사용할때 다른 메쉬도 매쉬가 지속에 추가 되어서 화면이 지저분하게 보이는 경우가 발생하므로
                m.Clear();
                // FillCircleX refills the cleared mesh by reference; extraAim selects which path
                // it draws.
                GameManager.Instant.FillCircleX(ref m, extraAim);

                m.RecalculateNormals();

                planeMeshFilter.mesh = m;
            }
        }

        /// <summary>
        /// Passing false clears the mesh at once. Passing true only sets the flag, so drawing
        /// starts on the next Update.
        /// </summary>
        public void RunCircleLine( bool run)
        {
            if( run == false)
            {
                Clear();
            }
            else
            {
                runCircleLine = true;
            }
        }

        /// <summary>
        /// Empties and re-assigns the mesh and resets the count. Update then does nothing until
        /// RunCircleLine(true) is called.
        /// </summary>
        public void Clear()
        {
            m.Clear();
            planeMeshFilter.mesh = m;
            poolActiveCount = 0;
            runCircleLine = false;
        }
    }
}
