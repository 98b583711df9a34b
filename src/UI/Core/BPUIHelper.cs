/*
 * Converts positions between the main camera's world space, screen pixels, the UI camera's world
 * space and the table camera's world space, using the cameras held by AGGameManager.Instant. Most
 * conversions go through screen space: one camera projects the point to the screen and the other
 * unprojects it. The ball helpers first fetch a ball from GameManager.Instant and map it to Unity
 * space with BPCoordinateConverter. When a required manager, camera or ball is missing, the
 * methods return zero instead of throwing, so a real origin result cannot be told apart from a
 * failure.
 */
using UnityEngine;

namespace LordeTec
{
    /// <summary>
    /// ui座標 和 地圖座標的轉換
    /// </summary>
    public static class BPUIHelper
    {
        static Vector3 tempPos = Vector3.zero;
        /// <summary>
        /// Scratch vector reused by UIToWorldVector; Vector3 is a struct, so each caller receives
        /// its own copy.
        /// </summary>
        static Vector3 tempV = Vector3.zero;

        /// <summary>
        /// 檢查此物件是否存在
        /// </summary>
        static bool isValidCamera()
        {
            AGGameManager _mg = AGGameManager.Instant;

            if (_mg == null)
                return false;

            // Requires both cameras, even for the conversions that use only one of them.
            if (_mg.mainCamera == null || _mg.uiCamera == null)
                return false;

            return true;
        }
		
		/// <summary>
        /// tableCamera 是否存在
        /// </summary>
        static bool isValidTableCamera()
        {
            AGGameManager _mg = AGGameManager.Instant;

            if (_mg == null)
                return false;

            if (_mg.tableCamera == null)
                return false;

            return true;
        }

        public static Camera GetUICamera()
        {
            return AGGameManager.Instant.uiCamera;
        }

        /// <summary>
        /// 將世界座標座標轉換到 ui 座標上
        /// </summary>
        public static Vector2 WorldToUIPosition(Vector3 worldPos)
        {
            if (!isValidCamera())
                return Vector3.zero;

            Camera _mainCamera = AGGameManager.Instant.mainCamera;
            Camera _uiCamera = AGGameManager.Instant.uiCamera;

            // Assigning to a Vector2 drops the depth, so the UI camera unprojects at z = 0; the
            // return also cuts the result down to x and y.
            Vector2 _screenPos = _mainCamera.WorldToScreenPoint(worldPos);   // 世界座標 轉成 螢幕座標
            Vector3 _uiPos = _uiCamera.ScreenToWorldPoint(_screenPos);       // 螢幕座標 轉換成 ui世界座標
		
            return _uiPos;
        }

        public static Vector2 BallToScreenPosition(int ballIndex)
        {
            if (GameManager.Instant == null)
                return Vector2.zero;

            BallType _ball = GameManager.Instant.GetBall(ballIndex);

            if (_ball == null)
                return Vector2.zero;

            Vector3 _worldPos = BPCoordinateConverter.FooToUnityPosition(_ball);

            if (!isValidCamera())
                return Vector3.zero;

            Camera _mainCamera = AGGameManager.Instant.mainCamera;

            // Returns raw screen pixels, not UI coordinates, and the depth is dropped.
            Vector2 _screenPos = _mainCamera.WorldToScreenPoint(_worldPos);
            return _screenPos;
        }

        /// <summary>
        /// 將 ball 的座標轉換到 ui 座標上
        /// </summary>
        public static Vector2 BallToUIPosition(int ballIndex)
        {
            if (GameManager.Instant == null)
                return Vector2.zero;

            BallType _ball = GameManager.Instant.GetBall(ballIndex);

            if(_ball == null)
                return Vector2.zero;

            Vector3 _worldPos = BPCoordinateConverter.FooToUnityPosition(_ball);
            // Uses the same ball lookup as BallToScreenPosition, then the full world-to-UI path.
            return WorldToUIPosition(_worldPos);
        }

        /// <summary>
        /// 先轉成 unity 座標, 再轉成 ui 座標
        /// </summary>
        public static Vector3 FooToUIPosition(Vect p)
        {
            Vector3 _unityPos = BPCoordinateConverter.FooToUnityPosition(p);
            return WorldToUIPosition(_unityPos);
        }

        /// <summary>
        /// 將 ui 座標座標轉換到 世界 座標上
        /// </summary>
        public static Vector3 UIToWorldPosition(Vector3 uiPos)
        {
            if (!isValidCamera())
                return Vector3.zero;

            Camera _mainCamera = AGGameManager.Instant.mainCamera;
            Camera _uiCamera = AGGameManager.Instant.uiCamera;

            // Here the screen point keeps the UI camera's depth, and the main camera reuses that z
            // as its own unprojection distance.
            Vector3 _screenPos = _uiCamera.WorldToScreenPoint(uiPos);     // ui世界座標 轉換成 螢幕座標
            Vector3 _worldPos = _mainCamera.ScreenToWorldPoint(_screenPos);   // 螢幕座標 轉成 世界座標

            return _worldPos;
        }

        /// <summary>
        /// 將 ui 座標轉換到 世界 方向向量
        /// </summary>
        public static Vector3 UIToWorldVector(Vector2 v)
        {
            // Rotates a 2D UI direction into the horizontal XZ plane without using any camera: (1,
            // 0) becomes (0, 0, 1) and (0, 1) becomes (-1, 0, 0).
            tempV.Set(-v.y, 0, v.x);
            return tempV;
        }

        /// <summary>
        /// 螢幕座標 轉換到 ui 坐標
        /// </summary>
        public static Vector2 ScreenToUIPosition(Vector2 pos)
        {
            if (!isValidCamera())
                return Vector3.zero;

            Camera _uiCamera = AGGameManager.Instant.uiCamera;
            // The Vector2 input widens with z = 0, so the UI camera unprojects at zero depth.
            Vector2 _pos = _uiCamera.ScreenToWorldPoint(pos);
            return _pos;
        }

        /// <summary>
        /// 螢幕座標 轉換到 世界坐標
        /// </summary>
        public static Vector3 ScreenToWorldPosition(Vector3 v)
        {
            if (!isValidCamera())
                return Vector3.zero;

            Camera _mainCamera = AGGameManager.Instant.mainCamera;

            Vector3 _pos = _mainCamera.ScreenToWorldPoint(v);
            // Flattens the result onto the y = 0 plane.
            _pos.y = 0;
            return _pos;
        }

        /// <summary>
        /// 將世界座標座標轉換到 table camera 的 ui 座標上
        /// </summary>
        public static Vector2 WorldToTablePosition(Vector3 worldPos)
        {
            if (!isValidTableCamera())
                return Vector3.zero;

            Camera _mainCamera = AGGameManager.Instant.mainCamera;
            Camera _tableCamera = AGGameManager.Instant.tableCamera;

            // Works like WorldToUIPosition, but the table camera does the unprojecting and the
            // returned Vector2 drops z.
            Vector3 _screenPos = _mainCamera.WorldToScreenPoint(worldPos);   // 世界座標 轉換成 螢幕座標
            Vector3 _tablePos = _tableCamera.ScreenToWorldPoint(_screenPos); // 螢幕座標 轉換成 桌面相機世界座標

            return _tablePos;
        }
    }
}
