using System.Collections.Generic;
using UnityEngine;

namespace LordeTec
{
    /// <summary>
    /// Plain class with a lazily created instance. Its per-frame timer only runs through
    /// GlobalInstance.UpdateFrame.
    /// </summary>
    public class GlobalGameData
    {
        public const bool debugMode = true;
		public const bool attachKakao = true;
		public const bool useEveryPlayShare = true;
		public const bool allowGuestAccout = true;
		public const bool autoKakaoLogIn = true;
        public const bool showDebugAlert = false;
		public const bool netErrorMsg = false;

        //frame 설정
        public const int targetFrame = 50;
        public const int lobbyTargetFrame = 30;
        /// <summary>
        /// Matches targetFrame: 1 / 50 = 0.02 seconds per physics step.
        /// </summary>
        public const float fixedDeltaTime = 0.02f;

		public const bool shotClipSave = false;

        public bool isGeoMatch;
        public bool isArenaMatch;
        public bool kakaoLogOut = false;
        public bool guest2facebook = false;
        public bool ingame2reconnect = false;

        /// 1:1 매칭 방 번호
        private int currentRoomIndex;

		/// <summary>
		/// 로컬 게임 결과(PVP)
		/// </summary>
		public bool localGamePlay;
		public bool videoReplay;
		public bool gameReplay;

		/// <summary>
		/// 로컬 게임 체크용 플래그
		/// </summary>
		public GameMode gameMode;

		/// <summary>
		/// 로컬 게임 MatchType 체크용 플래그
		/// </summary>
		public MatchType matchType;
		public BS_MISSIONSTAGE missionStageInfo;

		/// <summary>
		/// 큰 판 플래그
		/// </summary>
		public bool bigTableMode;

		/// <summary>
		/// Document_NewPatch를 적용시키기 위한 파일 리스트
		/// </summary>
		public List<TextAsset> documentPatchDataList;

        /// <summary>
        /// 홈에서 클럽토너 버튼 클릭 후 딜레이를 주기 위한 변수
        /// </summary>
        public bool b_ClubTournamentButtonBlock;
        /// <summary>
        /// Seconds the club tournament button stays blocked after b_ClubTournamentButtonBlock is
        /// set.
        /// </summary>
        const float ClubTournamentButtonDelay = 2.0f;
        float ClubTournamentPassTime;

        /// <summary>
        /// 내가 저장한 샷, 친구가 저장한 샷을 체크해서 싸운 내역이 있는지 확인 하기 위한 로컬 플래그 ( 결과창으로 넘어갈 때 시리얼 아이디는 다시 저장되고 플래그는 초기화 됨 )
        /// </summary>
        public long winSerialID = -1L;

        public LoginType loginType = LoginType.Login_Guest;

        static GlobalGameData _instant = null;

        public static GlobalGameData Instant
        {
            get
            {
                if (_instant == null)
                    _instant = new GlobalGameData();
                return _instant;
            }
        }

        /// <summary>
        /// Reports whether the instance exists without creating it.
        /// </summary>
        public static bool Verify()
        {
            return (_instant != null);
        }

        public int CurrentRoomIndex
        {
            get
            {
                return this.currentRoomIndex;
            }
            // The room number is also pushed to the 1:1 matching UI on every set, even if
            // unchanged.
            set
            {
                this.currentRoomIndex = value;
                UIModelManager.Matching1v1.SetRoomNumber(value);
            }
        }

        /// <summary>
        /// The timer only advances while the block is on. It resets to zero when the block ends, so
        /// any overshoot is discarded. At 30 fps, about 60 frames pass before the button frees.
        /// </summary>
        public void UpdateFrame(float fElapsed)
        {
            if(b_ClubTournamentButtonBlock)
            {
                ClubTournamentPassTime += fElapsed;

                if(ClubTournamentPassTime >= ClubTournamentButtonDelay)
                {
                    b_ClubTournamentButtonBlock = false;
                    ClubTournamentPassTime = 0.0f;
                }
            }
        }
    }
}
