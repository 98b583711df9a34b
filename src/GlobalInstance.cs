/*
 * Lazily creates one instance that runs game startup in a fixed order: asset path, localization
 * table and document, runtime settings, network, then the remaining managers and the saved shot
 * records. After startup, UpdateFrame passes each frame's elapsed time to the shared game data and
 * the scene manager.
 */
using System;
using UnityEngine;

using Facebook;



namespace LordeTec
{
    public class GlobalInstance
    {
        static GlobalInstance _instant = null;

        public static GlobalInstance Instant
        {
            get
            {
                if (_instant == null)
                    _instant = new GlobalInstance();
                return _instant;
            }
        }

        /// <summary>
        /// Reports whether Instant has already created the instance, without creating it.
        /// </summary>
        public static bool Verify()
        {
            return (_instant != null);
        }

        void InitAssetPath()
        {
            ScriptSingleton<AssetFiles>.Instant.SetAssetFilesPath("Assets/[Main]");
        }

        void InitGameTable()
        {
            // 언어 테이블 Localization
            UnityEngine.Object table = ScriptSingleton<AssetFiles>.Instant.LoadAsset("Table/" + ScriptSingleton<PlayerSetting>.Instant.GetSystemLanguage());
            // When no table is found for the system language, localization is not loaded, but the
            // document still initializes.
            if (table != null)
               Localization.Load((TextAsset)table);

            MonoSingleton<Document>.Instant.Initialize();
        }

        void InitGUIManager()
        {

        }

        void InitConfig()
        {
            Input.multiTouchEnabled = false;
            // Allows single touch only, stops running while the app is unfocused, and targets
            // GlobalGameData.targetFrame, which is 50 frames per second.
            Application.runInBackground = false;
            Application.targetFrameRate = GlobalGameData.targetFrame;
        }

        void InitNetwork()
        {
            MonoSingleton<NetworkSession>.Instant.Initialize();

            AssetObject.DontDestroyOnLoad(MonoSingleton<NetworkSession>.Instant.gameObject);

            MonoSingleton<NetData>.Instant.Initialize();
        }

        void InitSingletonManager()
        {
            ScriptSingleton<ResourceManager>.Instant.Initialize();
            ScriptSingleton<AGSceneManager>.Instant.Initialize();
            MonoSingleton<JukeBox>.Instant.Load();
            MonoSingleton<DepthManager>.Instant.Initialize();
			MonoSingleton<FacebookPlatform>.Instant.Initialize();
			MonoSingleton<GooglePlay>.Instant.Initialize();
			ScriptSingleton<ShopProducts>.Instant.Initialize();
            PAM.Instant.Initialize();
            BallMathConverter.Initialize();
            ScriptSingleton<FirebaseManager>.Instant.Initialize();
            ATCkManager.Instant.Initialize();
            // NetData was initialized in InitNetwork, which Initialize runs before this method, so
            // its options can be serialized here.
            MonoSingleton<NetData>.Instant.SerializeOptions();

			ShotRecordManager.Instant.LoadJsonRecord();
		}

		public bool Initialize()
        {
            this.InitAssetPath();

            this.InitGameTable();

            this.InitGUIManager();

            this.InitConfig();

            this.InitNetwork();

            this.InitSingletonManager();

            return true;
        }

        public void UpdateFrame(float fElapsed)
        {
            // Advances the club tournament button block timer, which clears after 2 seconds of
            // accumulated time.
            GlobalGameData.Instant.UpdateFrame(fElapsed);
            ScriptSingleton<AGSceneManager>.Instant.UpdateFrame(fElapsed);
        }

        public void Terminate()
        {

        }
    }
}
