/*
 * Keeps the client's copy of account, character, match, tournament, ranking, mission and social
 * data, filled in by server response handlers that Awake attaches to NetworkSession events and
 * OnDestroy detaches. Most handlers either copy protocol fields into private state, which
 * read-only properties expose, or hand the protocol on to ReferenceManager, UIModelManager,
 * CueModel and similar models. Login runs in a fixed order: connect, then handshake (which
 * installs the session key), then version check, then register or login. Update drives frame-based
 * countdowns. Account identifiers are stored in PlayerPrefsX as integer arrays, and downloaded
 * pictures are cached by URL.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace LordeTec
{
    /// <summary>
    /// The class is reached through NetData.Instant, and several of its own handlers use that path
    /// too, so there is only one set of these fields to reason about. Handlers change shared
    /// collections in place: for example, the character dictionary, the serial set and the
    /// index-grade list are kept in step by the load, create and destroy handlers together, and the
    /// equip handlers then read those collections. When changing one handler, check which other
    /// handlers read the same field.
    /// </summary>
    public class NetData : MonoSingleton<NetData>
    {
        /**
         *  GameData
         */

        private int charTableListsCount;
        /// <summary>
        /// Holds the list that cueTableList returns. charTableListsCount is a separate field
        /// returned by CharTableListCount; it is not computed from this list's Count.
        /// </summary>
        private List<BS_CHAR> charTableLists = new List<BS_CHAR>();

        /// <summary>
        /// PlayerPrefs key names for the two account identifiers. SaveBytesArray stores the number
        /// of 32-bit words under the bare key and each word under the key followed by "(i)", and
        /// the load and read helpers use the same layout.
        /// </summary>
        private const string publicKey = "public id";
        private const string privateKey = "private id";
        /// <summary>
        /// Four 32-bit words. It serves as the key for the XTEA calls on account data and as the
        /// source of the AES default key string. Awake allocates it through CreateHandShakeKey, and
        /// SetHandShakeKey overwrites words 0 and 1 when the server's handshake arrives.
        /// </summary>
        private uint[] keyHandShake;

        // For Room protocol
        public bool maintenancePacketReceived = false;

        // For Login
        public int versionState = 0; // Lastest, Out of date, Version Mismatch,..
        /// <summary>
        /// Set by Login_rs_version when the second entry of the server's version lists is newer
        /// than the local major.minor. It is separate from versionState, so an upgrade can be
        /// recommended while the version state is still 1.
        /// </summary>
        public bool recommendUpgrade = false;

        /// <summary>
        /// Public field with no writer or reader in this class; any use of it happens elsewhere.
        /// </summary>
        public uint localCrcPatchValue;

        // For Rank timer
        float deltaTime;
        /// <summary>
        /// Remaining rank time as the client shows it. Update recomputes it every frame while
        /// rankTimerStart is true.
        /// </summary>
        public long clientRankTime;
        /// <summary>
        /// The time value from the last rs_update_timer of type 1. Update subtracts elapsed seconds
        /// from it to get clientRankTime.
        /// </summary>
        long serverRankTime;
        /// <summary>
        /// Seconds accumulated since that packet, as a float. Lobby_rs_update_timer resets it to 0
        /// so every new server value starts a fresh countdown.
        /// </summary>
        float timePassed;
        /// <summary>
        /// Turned on by the first type-1 timer packet. Nothing in this class turns it off, so the
        /// rank countdown keeps running, and can go below zero, until a new packet resets it.
        /// </summary>
        bool rankTimerStart = false;

        // For Free coin timer
        public long clientFreeCoinTime;
        /// <summary>
        /// Public clientFreeCoinTime and this private counterpart are not written in this class.
        /// </summary>
        long serverFreeCoinTime;

        /// <summary>
        /// Null unless a rejoinable match or an observer match-info packet has arrived. Login and
        /// ClearReconnectMatch reset it to null. The in-game and pre-score handlers check it for
        /// null before use, but the two rejoin handlers assume it was already created.
        /// </summary>
        private MatchRejoinInfo matchRejoin;
        private ChampionMatchInfo champMatchInfo;
        public int TournamentMatchNum;
        public long TournamentWinnerSerial;
        public float saveLocalX;
        public int saveRoundId;
        public bool isSeasonCampionReplay;
        /// <summary>
        /// Matches the seven-slot tournamentInfo array. CheckWinner treats slots 0 to 3 as the
        /// first round, 4 and 5 as the second round and 6 as the final: slot 4 is fed by 0 and 1,
        /// slot 5 by 2 and 3, and slot 6 by 4 and 5.
        /// </summary>
        private const int tournamentMatchSize = 7;
        /// <summary>
        /// Set from the length of the group user list in Lobby_rs_group_match_user_info, and
        /// overwritten directly by Lobby_rs_group_match_user_count.
        /// </summary>
        public int GroupMatchUserCount;
        /// <summary>
        /// Both scores are copied from the win counts in the pvp match-info packets. Nothing else
        /// here changes them.
        /// </summary>
        public int myMatchScore;
        public int opponentMatchScore;
        /// <summary>
        /// Display string of the prize. The entry-fee and rejoin handlers always overwrite it. The
        /// match-info handlers fill it from the game table only when it is empty, so a value
        /// already set by an entry-fee packet is kept.
        /// </summary>
        public string MatchPrizeMoney;
        public long MatchEntryFee;
        /// <summary>
        /// Backing field of PostCount. Write through the property so that ReferenceManager is told
        /// about the change.
        /// </summary>
        private int postCount;
        public bool QueueChatPackShop;
        public LoginBonusCheckData LoginBonusData;
        public rs_check_attendance save_rs_check_attendance;
        /// <summary>
        /// Lobby_rs_facebook_friend_list appends to this object without a null check, so it must be
        /// assigned before that packet arrives. Lobby_rs_facebook_friend_list_end does check for
        /// null.
        /// </summary>
        public KakaoAppFriends KAppFriends;
        /// <summary>
        /// Created on the first rs_friend_list. The handlers here only append to its lists and
        /// never clear them, so every page received adds its entries to what is already there.
        /// </summary>
        public GameFriends GameFriends;
        public bool isPayUser;
        /// <summary>
        /// Countdown for the all-in popup, in seconds. Update decreases it only while
        /// AllInPopupTimerStart is true, and resets it from PAM.Instant.GetAllInPopupLimitTime()
        /// when it runs out.
        /// </summary>
        public float AllInPopupRemainingTime;
        public bool AllInPopupTimerStart;
        /// <summary>
        /// While true, Update counts RqPostCountTimer down. When it passes zero, Update sets
        /// RqPostCountAllowedToSend back to true and stops the timer.
        /// </summary>
        public bool RqPostCountTimerStart;
        /// <summary>
        /// Set only by Lobby_rs_pvp_leave, and reset to false whenever a new match-info packet
        /// arrives.
        /// </summary>
        public bool OpponentLeft;
        /// <summary>
        /// The last announcement packet. Global_announce_data also resets both counters below and
        /// rebuilds the two text lists from it.
        /// </summary>
        public rs_announce_data queuedAnnounceData;
        public bool queuedGlobalAnnounceDataExists;
        public bool queuedLocalAnnounceDataExists;
        /// <summary>
        /// Both counters are reset to 0 on every new announcement packet. Nothing in this class
        /// increments them.
        /// </summary>
        public int queuedAnnouncePlayedMessagesCount;
        public int queuedAnnounceTotalPlayCount;
        /// <summary>
        /// While true, Update adds frame time to announcementTimePassed. When the loop time is
        /// exceeded, Update turns this flag off itself, so whoever wants another cycle must set it
        /// again.
        /// </summary>
        public bool announcementTimerStart;
        private float announcementTimePassed;
        /// <summary>
        /// Chooses where Lobby_rs_guild_info sends its data after the first packet:
        /// ReceivedOtherGuildData when true, ReceivedGuildData when false.
        /// </summary>
        public bool isOtherGuildInfo;
        public bool isClubBattleProcessing;
        public int shotClipShareType;

        /// <summary>
        /// Owned characters keyed by charSerial. Lobby_rs_char_Load keeps it in step with
        /// mycharSerials by removing any key that the set does not contain, and the equip routines
        /// flip isEquip on these entries in place.
        /// </summary>
        private Dictionary<long, CharacterData> myCharacterData = new Dictionary<long, CharacterData>();
        public HashSet<long> mycharSerials = new HashSet<long>();
        /// <summary>
        /// Each UpdateData call appends charIndex + charGrade * 10000 here, for example index 1005
        /// at grade 2 gives 21005. The list is cleared only when a load page with pageIndex 0
        /// arrives.
        /// </summary>
        public BetterList<int> myCharIndexGradeSet = new BetterList<int>();

        public bool isFirstCharLoad = true;

        /// <summary>
        /// Use counts keyed by charIndex, not by serial, so two copies of the same character share
        /// one count.
        /// </summary>
        private Dictionary<int, int> charSkillUseCount = new Dictionary<int, int>();

        /// <summary>
        /// Raw account identifier bytes. Registration, SerializeAccount(false) and the SetString
        /// methods replace or refill them, and SerializeAccount(true) writes them to PlayerPrefs.
        /// </summary>
        public List<sbyte> publicId = new List<sbyte>();
        public List<sbyte> privateId = new List<sbyte>();
        private Profile accountProfile = new Profile();
        private UserInfo userInfo = new UserInfo();
        private MatchInfo matchInfo = new MatchInfo();
        private MatchPlayerInfo matchPlayer1 = new MatchPlayerInfo();
        private MatchPlayerInfo matchPlayer2 = new MatchPlayerInfo();
        private ClubMatchInfo clubMatchInfo = new ClubMatchInfo();
        private List<LuckyGauge> luckyGaugeValues = new List<LuckyGauge>();
        private ArenaMatchInfoData arenaMatchInfo = new ArenaMatchInfoData();
        private MatchInfoObserver matchInfoObserver = new MatchInfoObserver();
        private Dictionary<long, ClubTournamentUserInfo> clubTournamentUserInfo = new Dictionary<long, ClubTournamentUserInfo>();
        public rs_clubmtr_match_info clubTournamentMatchInfo = new rs_clubmtr_match_info();
        public long saveMyBestRecord = long.MaxValue;
        public List<byte> tmMetaData = new List<byte>();
        private List<sbyte> player1CardList = new List<sbyte>();
        private List<sbyte> player2CardList = new List<sbyte>();
        /// <summary>
        /// Indices, as the comment in SerializeOptions gives them: [0] BGM, [1] SFX, [2] gesture
        /// tutorial, [3] rotation. SerializeOptions replaces the whole array with the stored or
        /// default one, so the four-element array made here is only used before that call.
        /// </summary>
        public bool[] BasicOptionState = new bool[4];
        /// <summary>
        /// Indexed by the CommunityOption enum below, which names only indices 0 and 1.
        /// SerializeOptions always stores four flags.
        /// </summary>
        public bool[] CommunityOptionState = new bool[4];
        public enum CommunityOption { TYPE_ANNOUNCEMENT = 0, TYPE_AD3TIMES = 1 }
        private KakaoAppFriendsRawData kakaoAppFriendsRawData = new KakaoAppFriendsRawData();
        private KakaoNoAppFriends kakaoNoAppFriends = new KakaoNoAppFriends();
        private List<MyCueData> myCueData = new List<MyCueData>();
        private TournamentMatchInfo tournamentMatchInfo = new TournamentMatchInfo();
        private GroupPlayerInfo groupMatchPlayerInfo = new GroupPlayerInfo();
        /// <summary>
        /// Seven bracket slots, null until Initialize or a Tournament-mode
        /// Lobby_rs_group_match_user_info fills them. SortInfo, CheckWinner and
        /// Lobby_rs_tournament_result dereference the slots, so one of those two calls must come
        /// first.
        /// </summary>
        private TournamentInfo[] tournamentInfo = new TournamentInfo[7];
        /// <summary>
        /// One list and one own-ranking entry per rank type 0 to 3. A rankType outside that range
        /// would index past the end of these arrays.
        /// </summary>
        private RankingsList[] RankingsList = new RankingsList[4];
        private Ranking[] myRankings = new Ranking[4];
        /// <summary>
        /// Number of rs_rb_ranklist packets seen per rank type since the last reset.
        /// Lobby_rs_rb_ranklist uses it to tell list pages from the own-rank packet.
        /// </summary>
        private int[] ProtocolIndex = new int[4];
        /// <summary>
        /// Mission stages by group id. Lobby_rs_load_mission_stages rebuilds a group's list, and
        /// Lobby_rs_mission_stage_complete updates or appends one stage.
        /// </summary>
        public Dictionary<int, List<MissionStage>> MissionStages = new Dictionary<int, List<MissionStage>>();
        public List<int> MyAvatarList = new List<int>();
        /// <summary>
        /// Rebuilt by Login_rs_login_data_event from the event page types of the last login event
        /// packet, with no duplicates.
        /// </summary>
        public List<long> OnePlusOneEventList = new List<long>();
        /// <summary>
        /// Throttle length in seconds for post-count requests. Update counts it down and puts 60
        /// back when it expires, so every throttle period lasts 60 seconds.
        /// </summary>
        public float RqPostCountTimer = 60f;
        public bool RqPostCountAllowedToSend = true;
        private string maintenanceMessage = string.Empty;
        /// <summary>
        /// Flags 0 to 3 come from bits 1, 2, 4 and 8 of the server's stageFlag. Flag 4 is always
        /// written as false.
        /// </summary>
        public bool[] LobbyBlock = new bool[5];
        public bool DisableInviteNickname = true;
        public string linkKeyValue = string.Empty;
        /// <summary>
        /// Filled by Global_announce_data, with type-0 texts in the global list and type-1 texts in
        /// the local list. Both lists are cleared on every announcement packet.
        /// </summary>
        public BetterList<string> queuedGlobalAnnounceDataTexts = new BetterList<string>();
        public BetterList<string> queuedLocalAnnounceDataTexts = new BetterList<string>();
        /// <summary>
        /// True until the first rs_guild_info arrives. That first packet is always taken as the
        /// player's own guild, whatever isOtherGuildInfo says.
        /// </summary>
        private bool isFirstMyGuildLoad = true;
        public ShotClipConfig shotClipConfig = new ShotClipConfig();
        public ShotMetaData latestShotMetaData = new ShotMetaData();
        /// <summary>
        /// Textures keyed by their URL, shared by DownPicture and DownPictureLocalCache. Entries
        /// are only added here, and both coroutines check for the key again before Add because
        /// Dictionary.Add throws on a duplicate key.
        /// </summary>
        private Dictionary<string, Texture2D> cachedImages = new Dictionary<string, Texture2D>();

        /// <summary>
        /// Private so that no other class can build a second instance with new.
        /// </summary>
        private NetData()
        {
        }

        /// <summary>
        /// Returns the field itself rather than a copy, so changes a caller makes to the list are
        /// seen by everyone else who reads it.
        /// </summary>
        public List<BS_CHAR> cueTableList()
        {
            return charTableLists;
        }

        public int CharTableListCount()
        {
            return charTableListsCount;
        }

        /// <summary>
        /// These three properties return the live collections. Code that edits them must keep the
        /// dictionary keys and the serial set matching, as Lobby_rs_char_Load does.
        /// </summary>
        public Dictionary<long, CharacterData> MyCharacterData { get { return myCharacterData; } }
        public HashSet<long> MycharSerials { get { return mycharSerials; } }
        public BetterList<int> MyCharIndexGradeSet { get { return myCharIndexGradeSet; } }

        /// <summary>
        /// Uses the table row cached on the character when there is one. Otherwise it looks the row
        /// up by charIndex, and returns 10 when that lookup finds nothing. A null data argument
        /// throws, because data.tableChar is read before any check.
        /// </summary>
        public int GetMaxCharSkillCount(CharacterData data)
        {
            if (data.tableChar == null)
            {
                BS_CHAR table = TableUtil.CharTable(data.charIndex);
                return table == null ? 10 : table.Daily_Count;
            }
            else
                return data.tableChar.Daily_Count;
        }

        /// <summary>
        /// Returns 0 for a null character or for an index with no entry. TryGetValue also leaves
        /// count at 0 when the key is missing.
        /// </summary>
        public int GetCharSkillUseCount(CharacterData data)
        {
            int count = 0; 
            if (data != null && charSkillUseCount != null)
                charSkillUseCount.TryGetValue(data.charIndex, out count);
            return count;
        }

        /// <summary>
        /// Inserts the count or overwrites it; a repeated index replaces the earlier value.
        /// </summary>
        public void SetCharSkillUseCount(int characterIndex, int useCount)
        {
            if (charSkillUseCount.ContainsKey(characterIndex))
                charSkillUseCount[characterIndex] = useCount;
            else
                charSkillUseCount.Add(characterIndex, useCount);
        }

        /// <summary>
        /// Character lists arrive in pages. A page with pageIndex 0 clears the three collections;
        /// every page then adds its serials and inserts or updates one entry per serial. Because
        /// mycharSerials is cleared only on page 0, entries from earlier pages survive later pages:
        /// page 0 with {A, B} followed by page 1 with {C} leaves all three. The removal pass
        /// afterwards only drops dictionary entries whose serial is not in the set.
        /// </summary>
        public void Lobby_rs_char_Load(rs_char_load Protocol)
        {
            int charCnt = Protocol.charSerial.Count;

            // pageIndex 0 marks a fresh list, so old characters and old index-grade keys go away
            // before the new data is added.
            if (Protocol.pageIndex == 0)
            {
                myCharacterData.Clear();
                mycharSerials.Clear();
                myCharIndexGradeSet.Clear();
            }

            for (int i = 0; i < charCnt; i++)
            {
                long charSerial = Protocol.charSerial[i];
                mycharSerials.Add(charSerial);

                // New serials get a new CharacterData. Existing ones are refreshed in place
                // through the load overload of UpdateData, which also appends their index-grade
                // key again.
                if (!myCharacterData.ContainsKey(charSerial))
                {
                    CharacterData data = new CharacterData();
                    myCharacterData.Add(charSerial, UpdateData(Protocol, data, i));
                }
                else
                {
                    myCharacterData[charSerial] = UpdateData(Protocol, myCharacterData[charSerial], i);
                }
            }


            // Copies the keys first because removing from a Dictionary while enumerating its own
            // Keys throws InvalidOperationException.
            var charDatas = new List<long>(myCharacterData.Keys);
            for (var i = 0; i < charDatas.Count; i++)
            {
                var key = charDatas[i];
                if (!mycharSerials.Contains(key))
                    myCharacterData.Remove(key);
            }
        }

        /// <summary>
        /// Runs after the last page. It recomputes every isEquip flag from the equipped serial
        /// list, and only then tells ReferenceManager that the list has loaded, so readers see the
        /// final flags.
        /// </summary>
        public void Lobby_rs_char_Load_end(rs_char_load_end Protocol)
        {
            UpdateEquip();

            ReferenceManager.ReceivedCharListLoad();
        }

        /// <summary>
        /// Adds a single new character in the same way as one entry of a load page. UpdateData
        /// leaves isEquip false, and nothing here recomputes equip flags.
        /// </summary>
        public void Lobby_rs_char_create(rs_char_create Protocol)
        {
            CharacterModel characterModel = UIModelManager.CharModel;

            mycharSerials.Add(Protocol.charSerial);
            if (!myCharacterData.ContainsKey(Protocol.charSerial))
            {
                CharacterData newCharData = new CharacterData();
                myCharacterData.Add(Protocol.charSerial, UpdateData(Protocol, newCharData));
            }
            else
                myCharacterData[Protocol.charSerial] = UpdateData(Protocol, myCharacterData[Protocol.charSerial]);
        }

        public void Lobby_rs_char_deconstruct(rs_char_deconstruct Protocol)
        {
        }
        /// <summary>
        /// Result 0 means success. Any other result only hides the loading screen and returns, so
        /// the block below runs only on success. On success it writes the new level and experience
        /// into the cached entry, leaves the loading screen as it is, and asks for the full
        /// character list again; that list comes back through Lobby_rs_char_Load.
        /// </summary>
        public void Lobby_rs_char_enhance(rs_char_enhance Protocol)
        {
            if (Protocol.result != 0) // 0이 성공
            {
                PopupManager.Instant.HideLoadingScreen();
                return;
            }

            // Always true at this point because of the early return above. A serial that is not
            // cached is only logged, and the reload request is still sent.
            if (Protocol.result == 0)
            {
                if (myCharacterData.ContainsKey(Protocol.charSerial))
                {
                    CharacterData charData = myCharacterData[Protocol.charSerial];
                    charData.charLevel = Protocol.charLevel;
                    charData.charExp = Protocol.charExp;
                    myCharacterData[Protocol.charSerial] = charData;
                }
                else
                {
                    Debug.Log("myCharacterData = " + Protocol.charSerial);
                }

                // The reload brings every character again, so any field not set here, such as
                // MaxExp, is refreshed by UpdateData when the pages arrive.
                NetworkSession.Instant.On_rq_char_load();
            }
        }

        /// <summary>
        /// Hides the loading screen before it checks the result. On success it fetches the entry
        /// with the dictionary indexer, which throws KeyNotFoundException if the serial is not
        /// cached. The enhance handler checks ContainsKey first; this one does not.
        /// </summary>
        public void Lobby_rs_char_upgrade(rs_char_upgrade Protocol)
        {
            PopupManager.Instant.HideLoadingScreen();
            if (Protocol.result == 0)
            {
                // Grade must be assigned before Name, MaxLvl and MaxExp, because those are
                // computed from the entry. Experience is reset to 0 before the next-level
                // experience is looked up.
                CharacterData charData = myCharacterData[Protocol.charSerial];
                charData.charGrade = Protocol.charGrade;
                charData.charExp = 0;
                charData.Name = CharacterUtils.CharacterName(charData);
                // Maximum level is ten per grade: grade 4 gives 40, the same rule UpdateData uses.
                charData.MaxLvl = charData.charGrade * 10;
                charData.MaxExp = CharacterUtils.GetNextLvlExp(charData);
                charData.Owned = true;

                NetworkSession.Instant.On_rq_char_load(); // 임시 확인용
            }
        }

        /// <summary>
        /// Removing a serial that is not present is harmless for both collections. The index-grade
        /// list keeps its entry until the next page-0 load.
        /// </summary>
        public void Lobby_rs_char_destroy(rs_char_destroy Protocol)
        {
            PopupManager.Instant.HideLoadingScreen();
            mycharSerials.Remove(Protocol.charSerial);
            if (myCharacterData.ContainsKey(Protocol.charSerial))
                myCharacterData.Remove(Protocol.charSerial);
        }

        /* ========== 캐릭터들 장착 송수신 =========== */
        public void Lobby_rs_char_equip(rs_char_equip Protocol)
        {
            // Result codes from the server: 0 equipped, 1 character not owned, 2 already equipped,
            // 3 bad slot, 4 grade too low, 5 not enough resources, 6 same character index already
            // in the slot. Only results 0 to 2 call ReceivedCharEquip. Every path, including
            // unknown codes, ends by hiding the loading screen and requesting a fresh character
            // list.
            PopupManager.Instant.HideLoadingScreen();
            switch (Protocol.result)
            {
                case 0: // Success Equip Char
                    string msg = string.Empty;
                    // Runs before the slot is overwritten on the next line, because the else
                    // branch of this overload reads the serial that currently sits in equipSlot.
                    UpdateEquip(Protocol);
                    // Writes the new serial into the slot given by the server. An equipSlot
                    // outside the list's range throws ArgumentOutOfRangeException.
                    accountProfile.account.equippedcharSerial[Protocol.equipSlot] = Protocol.charSerial;
                    ReferenceManager.ReceivedCharEquip();
                    break;
                // Cases 1 and 2 show a toast and still call ReceivedCharEquip. Cases 3 to 6 only
                // show a toast.
                case 1: // Not Have Character
                    msg = Localization.Get("22010019");
                    PopupManager.Instant.AddToastMsg(null, msg);
                    ReferenceManager.ReceivedCharEquip();
                    break;
                case 2: // Already Equip
                    msg = Localization.Get("22010020");
                    PopupManager.Instant.AddToastMsg(null, msg);
                    ReferenceManager.ReceivedCharEquip();
                    break;
                // A bad slot produces only a toast; it does not call ReceivedCharEquip.
                case 3: // Invalid Equip Slot
                    msg = Localization.Get("22010021");
                    PopupManager.Instant.AddToastMsg(null, msg);
                    break;
                case 4: // Need Higher Grade(Here for Not Evolution)
                    // Reads rareness through the indexer, so the serial must be cached. Rareness
                    // 1, 3, 4 and 5 each have their own message; any other value shows nothing.
                    int rareness = myCharacterData[Protocol.charSerial].Rareness;
                    if (rareness == 1)
                    {
                        msg = Localization.Get("22010022");
                        PopupManager.Instant.AddToastMsg(null, msg);
                    }
                    if (rareness == 3)
                    {
                        msg = Localization.Get("22010023");
                        PopupManager.Instant.AddToastMsg(null, msg);
                    }
                    if (rareness == 4)
                    {
                        msg = Localization.Get("22010024");
                        PopupManager.Instant.AddToastMsg(null, msg);
                    }
                    if (rareness == 5)
                    {
                        msg = Localization.Get("22010025");
                        PopupManager.Instant.AddToastMsg(null, msg);
                    }
                    break;
                case 5: // Not enough resource
                    msg = Localization.Get("22010031");
                    PopupManager.Instant.AddToastMsg(null, msg);
                    break;
                case 6: // Same Character Index in Same Equip Slot
                    msg = Localization.Get("22010020");
                    PopupManager.Instant.AddToastMsg(null, msg);
                    break;
                default:
                    Debug.LogError("rs_char_quip not available - " + Protocol.result);
                    break;
            }
            // The loading screen was already hidden at the top of the method; this second call and
            // the reload request run for every result code.
            PopupManager.Instant.HideLoadingScreen();
            NetworkSession.Instant.On_rq_char_load();
        }
        /// <summary>
        /// Replaces the equipped list with the one from the server. It does not touch isEquip on
        /// cached characters; those flags are recomputed from this list by UpdateEquip() when
        /// Lobby_rs_char_Load_end runs.
        /// </summary>
        public void Lobby_rs_equip_info(rs_equip_info Protocol)
        {
            accountProfile.account.equippedcharSerial = Protocol.charSerial;
            ReferenceManager.ReceivedEquipInfo(Protocol);
        }

        /// <summary>
        /// The two lists are parallel. If their lengths differ, the whole packet is ignored rather
        /// than partly applied. When an index appears twice, the later count wins because each
        /// entry overwrites the previous one.
        /// </summary>
        public void Lobby_rs_char_skill_use_count(rs_char_skill_use_count Protocol)
        {
            if (Protocol.charIndex.Count == Protocol.useCount.Count)
            {
                // 캐릭터 별 기술 사용 횟수를 딕셔너리 형태로 저장합니다
                for (int i = 0; i < Protocol.charIndex.Count; i++)
                {
                    if (charSkillUseCount.ContainsKey(Protocol.charIndex[i]))
                        charSkillUseCount[Protocol.charIndex[i]] = Protocol.useCount[i];
                    else
                        charSkillUseCount.Add(Protocol.charIndex[i], Protocol.useCount[i]);
                }

            }
        }

        /// <summary>
        /// Copies the i-th element of each parallel list in the load packet into charData and
        /// returns the same object. When no table row exists for the index, charData comes back
        /// unchanged; for a new entry that means a default CharacterData is stored under the
        /// serial.
        /// </summary>
        private CharacterData UpdateData(rs_char_load data, CharacterData charData, int i)
        {
            BS_CHAR table = TableUtil.CharTable(data.charIndex[i]);
            // Index and grade are assigned first because CharacterName, CharEvolutionTable, the
            // skill lookups and GetNextLvlExp all read them from charData.
            if (table != null)
            {
                charData.charSerial = data.charSerial[i];
                charData.charIndex = data.charIndex[i];
                charData.charGrade = data.charGrade[i];
                charData.charLevel = data.charLevel[i];
                charData.charExp = data.charExp[i];
                charData.createDate = data.createDate[i];
                charData.charType = table.Speciality_ID;
                charData.CharacterType = (CharacterType)(table.Speciality_ID);
                charData.Name = CharacterUtils.CharacterName(charData);
                charData.Introduction = TableUtil.CharEvolutionTable(charData).Desc_Name;
                charData.ActiveSkill = CharacterUtils.GetCharActiveSkill(charData);
                charData.PassiveSkill = CharacterUtils.GetCharPassiveSkill(charData);
                charData.Rareness = table.Rareness;
                // Same level cap rule as the upgrade handler: grade times ten, so grade 3 caps at
                // level 30.
                charData.MaxLvl = charData.charGrade * 10;    // 만렙은 등급 별로 다르다
                charData.MaxExp = CharacterUtils.GetNextLvlExp(charData);
                charData.Owned = true;
                charData.isFocusStatus = false;
                charData.isMaterialStatus = false;
                charData.isEquip = false;

                // Packs index and grade into one int, grade times 10000 plus index: index 2001 at
                // grade 3 gives 32001. The packing keeps separate characters apart only while
                // charIndex stays below 10000.
                MyCharIndexGradeSet.Add(charData.charIndex + charData.charGrade * 10000);
            }
            else
            {
                // Only a debug message is shown; the character keeps whatever fields it had
                // before.
                PopupManager.Instant.AddDebugMsg("UpdateData Table Null Error");
            }

            return charData;
        }

        /// <summary>
        /// Does the same mapping as the load overload, but for the single-valued create packet,
        /// whose fields are named grade, level and exp.
        /// </summary>
        private CharacterData UpdateData(rs_char_create data, CharacterData charData)
        {
            BS_CHAR table = TableUtil.CharTable(data.charIndex);
            if (table != null)
            {
                charData.charSerial = data.charSerial;
                charData.charIndex = data.charIndex;
                charData.charGrade = data.grade;
                charData.charLevel = data.level;
                charData.charExp = data.exp;
                charData.createDate = data.createDate;
                charData.charType = table.Speciality_ID;
                charData.CharacterType = (CharacterType)(table.Speciality_ID);
                charData.Name = CharacterUtils.CharacterName(charData);
                charData.Introduction = TableUtil.CharEvolutionTable(charData).Desc_Name;
                charData.ActiveSkill = CharacterUtils.GetCharActiveSkill(charData);
                charData.PassiveSkill = CharacterUtils.GetCharPassiveSkill(charData);
                charData.Rareness = table.Rareness;
                charData.MaxLvl = charData.charGrade * 10;    // 만렙은 등급 별로 다르다
                charData.MaxExp = CharacterUtils.GetNextLvlExp(charData);
                charData.Owned = true;
                charData.isFocusStatus = false;
                charData.isMaterialStatus = false;
                charData.isEquip = false;

                MyCharIndexGradeSet.Add(charData.charIndex + charData.charGrade * 10000);
            }
            else
            {
                PopupManager.Instant.AddDebugMsg("UpdateData Table Null Error");
            }
            return charData;
        }

        /// <summary>
        /// Recomputes every isEquip flag from scratch. Each cached character is set to false first,
        /// then set to true if its serial appears anywhere in equippedcharSerial. A null equipped
        /// list leaves every character unequipped.
        /// </summary>
        public void UpdateEquip()
        {
            foreach (var data in myCharacterData.Values)
            {
                data.isEquip = false;
                // Checked for each character, so a null list simply skips the inner loop and
                // leaves the false set above.
                if (accountProfile.account.equippedcharSerial != null)
                {
                    // 장착 캐릭터의 serial값과 현재값을 비교 맞으면 장착된 상태로 변경함
                    for (int i = 0; i < accountProfile.account.equippedcharSerial.Count; ++i)
                    {
                        if (accountProfile.account.equippedcharSerial[i] == data.charSerial)
                        {
                            data.isEquip = true;
                        }
                    }
                }
            }

        }

        /// <summary>
        /// When the serial is cached, it marks that character as equipped; the loop after it leaves
        /// every other entry with the flag it already had. When the serial is not cached, it clears
        /// the flag of the character currently stored in equipSlot, which the caller replaces right
        /// after this call.
        /// </summary>
        public void UpdateEquip(rs_char_equip Protocol)
        {
            if (myCharacterData.ContainsKey(Protocol.charSerial))
            {
                myCharacterData[Protocol.charSerial].isEquip = true;
                foreach (var data in myCharacterData.Values)
                {
                    if (data.isEquip)
                        continue;
                    data.isEquip = false;
                }
            }
            else
            {
                // Reads the slot before Lobby_rs_char_equip overwrites it. A slot index outside
                // the list throws here as well.
                long charSerial = accountProfile.account.equippedcharSerial[Protocol.equipSlot];
                if (myCharacterData.ContainsKey(charSerial))
                    myCharacterData[charSerial].isEquip = false;
            }
        }

        /// <summary>
        /// Rebuilds the flags from the packet: serials in the list are set to true and every other
        /// cached character is set to false. List.Contains makes this a linear search for each
        /// character.
        /// </summary>
        public void UpdateEquip(rs_char_exchange_equip Protocol)
        {
            for (int i = 0; i < Protocol.charSerial.Count; i++)
            {
                if (myCharacterData.ContainsKey(Protocol.charSerial[i]))
                    myCharacterData[Protocol.charSerial[i]].isEquip = true;
            }

            // The second pass skips the serials flagged above, so a character stays equipped only
            // if the packet lists it.
            foreach (var data in myCharacterData.Values)
            {
                if (Protocol.charSerial.Contains(data.charSerial))
                    continue;
                data.isEquip = false;
            }
        }
        /// <summary>
        /// Hides the loading screen first. A null packet returns before any state change and
        /// without calling ReceivedCharEquip. Otherwise the result codes mean the same as in
        /// Lobby_rs_char_equip, and every non-null packet ends with ReceivedCharEquip, whatever the
        /// result.
        /// </summary>
        public void Lobby_rs_char_exchange(rs_char_exchange_equip Protocol)
        {
            PopupManager.Instant.HideLoadingScreen();

            // The null case exits early, so the switch below can read Protocol.result safely.
            if (Protocol == null)
            {
                return;
            }

            switch (Protocol.result)
            {
                case 0:
                    {
                        string msg = string.Empty;

                        // The equipped list is replaced before the flags are rebuilt, so both
                        // describe the same set of serials when ReceivedCharEquip runs.
                        accountProfile.account.equippedcharSerial = Protocol.charSerial;
                        UpdateEquip(Protocol);

                        break;
                    }
                case 1: // Not Have Character
                    {
                        string msg = Localization.Get("22010019");
                        PopupManager.Instant.AddToastMsg(null, msg);

                        UnityEngine.Debug.LogError("rs_char_exchange_equip not have character error - " + Protocol.result);

                        break;
                    }
                case 2: // Already Equip
                    {
                        string msg = Localization.Get("22010020");
                        PopupManager.Instant.AddToastMsg(null, msg);

                        UnityEngine.Debug.LogError("rs_char_exchange_equip character already equip error - " + Protocol.result);

                        break;
                    }
                case 3: // Invalid Equip Slot
                    {
                        string msg = Localization.Get("22010021");
                        PopupManager.Instant.AddToastMsg(null, msg);

                        UnityEngine.Debug.LogError("rs_char_exchange_equip equip slot error - " + Protocol.result);

                        break;
                    }
                case 4:
                    {
                        // Shows one toast per listed character whose rareness has a message, so a
                        // swap that involves two low-rareness characters shows two toasts. Each
                        // serial is read through the indexer and must be cached.
                        for (int i = 0; i < Protocol.charSerial.Count; i++)
                        {
                            int rareness = myCharacterData[Protocol.charSerial[i]].Rareness;
                            if (rareness == 1)
                            {
                                string msg = Localization.Get("22010022");
                                PopupManager.Instant.AddToastMsg(null, msg);
                            }
                            else if (rareness == 3)
                            {
                                string msg = Localization.Get("22010023");
                                PopupManager.Instant.AddToastMsg(null, msg);
                            }
                            else if (rareness == 4)
                            {
                                string msg = Localization.Get("22010024");
                                PopupManager.Instant.AddToastMsg(null, msg);
                            }
                            else if (rareness == 5)
                            {
                                string msg = Localization.Get("22010025");
                                PopupManager.Instant.AddToastMsg(null, msg);
                            }
                        }

                        UnityEngine.Debug.LogError("rs_char_exchange_equip need more higher grade cue error - " + Protocol.result);
                        break;
                    }
                case 5:
                    {
                        string msg = Localization.Get("22010031");
                        PopupManager.Instant.AddToastMsg(null, msg);

                        Debug.LogError("rs_char_exchange_equip resource error - " + Protocol.result);
                        break;
                    }
                case 6:
                    {
                        string msg = Localization.Get("22010020");
                        PopupManager.Instant.AddToastMsg(null, msg);

                        Debug.LogError("rs_char_exchange_equip same index character already equip error - " + Protocol.result);
                        break;
                    }
                default:
                    Debug.LogError("rs_char_exchange_equip not available - " + Protocol.result);
                    break;
            }

            // Second hide of the loading screen; together with the notify below, it runs for every
            // result code.
            PopupManager.Instant.HideLoadingScreen();
            ReferenceManager.ReceivedCharEquip();
        }
        /* ========== 캐릭터 관련 송수신 끝 =========== */

        public int PostCount
        {
            // Reads the stored count with no side effect. Only the setter below notifies.
            get { return postCount; }
            // Every assignment, including one that does not change the value, calls
            // ReceivedPostCountUpdate. Global_new_post's PostCount++ goes through this setter, so
            // it notifies too.
            set
            {
                postCount = value;
                ReferenceManager.ReceivedPostCountUpdate();
            }
        }

        /// <summary>
        /// Set to false when a connection opens and to true when the handshake response arrives, so
        /// it tells whether the session key has been installed on the current connection.
        /// </summary>
        public bool IsReceiveHandShake
        {
            get;
            set;
        }

        /// <summary>
        /// These properties return the stored objects themselves, so callers change NetData's state
        /// when they change the returned object.
        /// </summary>
        public Profile AccountProfile { get { return accountProfile; } }
        public MatchInfo MatchData { get { return matchInfo; } }
        public MatchPlayerInfo MatchPlayer1 { get { return matchPlayer1; } }
        public MatchPlayerInfo MatchPlayer2 { get { return matchPlayer2; } }
        /// <summary>
        /// May be null; check it before use. The game and pre-score handlers here do that.
        /// </summary>
        public MatchRejoinInfo MatchRejoin { get { return matchRejoin; } }
        public ClubMatchInfo ClubMatchData { get { return clubMatchInfo; } }
        public List<LuckyGauge> LuckyGaugeLists { get { return luckyGaugeValues; } }
        public UserInfo UserInfo { get { return userInfo; } }
        public TournamentInfo[] TournamentInfo { get { return tournamentInfo; } }
        public GroupPlayerInfo GroupPlayerInfo { get { return groupMatchPlayerInfo; } }
        public KakaoNoAppFriends KNoAppFriends { get { return kakaoNoAppFriends; } }
        public KakaoAppFriendsRawData KAppFriendsRawData { get { return kakaoAppFriendsRawData; } }
        public List<MyCueData> MyCueDatas { get { return myCueData; } }
        public ChampionMatchInfo ChampMatchInfo { get { return champMatchInfo; } }
        public ArenaMatchInfoData ArenaMatchInfo { get { return arenaMatchInfo; } }
        public Dictionary<long, ClubTournamentUserInfo> ClubTournamentUserInfo { get { return clubTournamentUserInfo; } }

        /// <summary>
        /// Attaches handlers only when the session is already activated; otherwise none are
        /// attached. CreateHandShakeKey runs in either case, so keyHandShake is allocated before
        /// any handshake can write into it.
        /// </summary>
        void Awake()
        {
            // Add Event.
            if (NetworkSession.Instant.isActivated())
            {
                // The connected callback starts the login chain: it loads stored IDs and sends the
                // handshake request.
                NetworkSession.Instant.EventConnected += Login_network_connected;

                // Packet Register
                NetworkSession.Instant.Event.rs_under_maintenance_event += Login_rs_maintenance;
                // Each handler attached here has a matching -= in OnDestroy; when adding a new
                // one, add both.
                NetworkSession.Instant.Event.rs_handshake_event += Login_rs_handshake;
                NetworkSession.Instant.Event.rs_version_event += Login_rs_version;
                NetworkSession.Instant.Event.rs_regist_account_event += Login_rs_regist_account;
                NetworkSession.Instant.Event.rs_login_event += Login_rs_login;
                NetworkSession.Instant.Event.rs_login_event_data_event += Login_rs_login_data_event;
                NetworkSession.Instant.Event.rs_pvp_ready_event += Lobby_rs_pvp_ready;
                NetworkSession.Instant.Event.rs_pvp_rejoinable_match_event += Reconnect_rs_pvp_rejoinable_match;
                NetworkSession.Instant.Event.rs_pvp_rejoin_match_event += Reconnect_rs_pvp_rejoin_match;
                NetworkSession.Instant.Event.rs_pvp_rejoin_match_b_event += Reconnect_rs_pvp_rejoin_b_match;
                NetworkSession.Instant.Event.rs_server_features_event += Lobby_rs_server_features;
                NetworkSession.Instant.Event.rs_champ_match_info_event += Lobby_rs_champ_match_info;
                NetworkSession.Instant.Event.rs_pvp_match_info_event += Lobby_rs_pvp_match_info;
                NetworkSession.Instant.Event.rs_pvp_match_info_b_event += Lobby_rs_pvp_match_info_b;
                NetworkSession.Instant.Event.rs_pvp_card_list_event += Lobby_rs_pvp_card_list;
                NetworkSession.Instant.Event.rs_pvp_closed_event += Lobby_rs_pvp_closed;
                NetworkSession.Instant.Event.rs_pvp_leave_event += Lobby_rs_pvp_leave;
                NetworkSession.Instant.Event.rs_pvp_unregister_event += Lobby_rs_pvp_unregister;
                NetworkSession.Instant.Event.rs_user_update_event += Update_rs_user_update;
                NetworkSession.Instant.Event.rs_user_info_event += Lobby_rs_user_info;
                NetworkSession.Instant.Event.rs_item_sale_data_list_end_event += Lobby_rs_item_sale_data_list_end;
                NetworkSession.Instant.Event.rs_create_nickname_event += Lobby_nickname_created;
                NetworkSession.Instant.Event.rs_use_coupon_event += Lobby_use_coupon;

                NetworkSession.Instant.Event.rs_stage_event_group_data_event += Lobby_rs_stage_event_group_data;
                NetworkSession.Instant.Event.rs_stage_event_data_event += Lobby_rs_stage_event_data;

                NetworkSession.Instant.Event.rs_tournament_match_info_event += Lobby_rs_tournament_match_info;
                NetworkSession.Instant.Event.rs_group_match_user_info_event += Lobby_rs_group_match_user_info;
                NetworkSession.Instant.Event.rs_group_match_user_count_event += Lobby_rs_group_match_user_count;
                NetworkSession.Instant.Event.rs_tournament_result_event += Lobby_rs_tournament_result;

                NetworkSession.Instant.Event.rs_check_attendance_event += Lobby_rs_check_attendance;
                NetworkSession.Instant.Event.rs_register_attendance_event += Lobby_rs_register_attendance;
                NetworkSession.Instant.Event.rs_stage_list_event += Lobby_rs_stage_list;
                NetworkSession.Instant.Event.rs_friend_list_event += Lobby_rs_friend_list;
                NetworkSession.Instant.Event.rs_friend_list_end_event += Lobby_rs_friend_list_end;
                NetworkSession.Instant.Event.rs_invite_friend_nickname_event += Lobby_invite_friend_nickname;
                NetworkSession.Instant.Event.rs_facebook_friend_list_event += Lobby_rs_facebook_friend_list;
                NetworkSession.Instant.Event.rs_facebook_friend_list_end_event += Lobby_rs_facebook_friend_list_end;
                NetworkSession.Instant.Event.rs_message_pack_load_event += Lobby_rs_message_pack_load;
                NetworkSession.Instant.Event.rs_rb_ranklist_event += Lobby_rs_rb_ranklist;
                NetworkSession.Instant.Event.rs_rb_weekresult_event += Lobby_rs_rb_weekresult;
                NetworkSession.Instant.Event.rs_cue_load_event += Lobby_rs_cue_load;
                NetworkSession.Instant.Event.rs_cue_load_end_event += Lobby_rs_cue_load_end;
                NetworkSession.Instant.Event.rs_cue_create_event += Lobby_rs_cue_create;
                NetworkSession.Instant.Event.rs_cue_change_event += Lobby_rs_cue_change;
                NetworkSession.Instant.Event.rs_cue_destroy_event += Lobby_rs_cue_destroy;
                NetworkSession.Instant.Event.rs_message_pack_create_event += Lobby_rs_message_pack_create;
                NetworkSession.Instant.Event.rs_material_create_event += Lobby_rs_material_create;
                NetworkSession.Instant.Event.rs_material_update_event += Lobby_rs_material_update;
                NetworkSession.Instant.Event.rs_material_load_event += Lobby_rs_material_load;
                NetworkSession.Instant.Event.rs_piece_create_event += Lobby_rs_piece_create;
                NetworkSession.Instant.Event.rs_piece_update_event += Lobby_rs_piece_update;
                NetworkSession.Instant.Event.rs_piece_load_event += Lobby_rs_piece_load;
                NetworkSession.Instant.Event.rs_piece_complete_event += Lobby_rs_piece_complete;
                NetworkSession.Instant.Event.rs_purchase_item_event += Lobby_rs_purchase_item;
                NetworkSession.Instant.Event.rs_reward_item_list_event += Lobby_rs_reward_item_list;
                NetworkSession.Instant.Event.rs_confirm_inapp_result_event += Confirm_inapp_result;
                NetworkSession.Instant.Event.rs_cue_enhance_event += Lobby_rs_cue_enhance;
                NetworkSession.Instant.Event.rs_cue_advstat_enhance_event += Lobby_rs_cue_advstat_enchance;
                NetworkSession.Instant.Event.rs_cue_advstat_enhance_auto_event += Lobby_rs_cue_advstat_enchance_auto;
                NetworkSession.Instant.Event.rs_cue_upgrade_event += Lobby_rs_cue_upgrade;
                NetworkSession.Instant.Event.rs_cue_deconstruct_event += Lobby_rs_cue_deconstruct;

                NetworkSession.Instant.Event.rs_update_timer_event += Lobby_rs_update_timer;
                NetworkSession.Instant.Event.rs_pvp_rematch_event += Lobby_rs_pvp_rematch;
                NetworkSession.Instant.Event.rs_rb_confirm_weekresult_event += Lobby_rs_confirm_weekresult;
                NetworkSession.Instant.Event.rs_confirm_daily_rank_reward_event += Lobby_rs_confirm_dailyrank_reward;
                NetworkSession.Instant.Event.rs_pvp_entry_fee_event += Lobby_rs_pvp_entry_fee;
                NetworkSession.Instant.Event.rs_my_league_status_event += Lobby_rs_my_league_status;
                NetworkSession.Instant.Event.rs_level_up_event += Lobby_rs_level_up;
                NetworkSession.Instant.Event.rs_race_match_info_event += Lobby_rs_race_match_info;
                NetworkSession.Instant.Event.rs_race_result_event += Lobby_rs_race_result;
                NetworkSession.Instant.Event.rs_pvp_match_score_event += Lobby_rs_pvp_match_score;
                NetworkSession.Instant.Event.rs_load_mission_stages_event += Lobby_rs_load_mission_stages;
                NetworkSession.Instant.Event.rs_mission_stage_complete_event += Lobby_rs_mission_stage_complete;
                NetworkSession.Instant.Event.rs_send_chat_event += Lobby_rs_send_chat;

                NetworkSession.Instant.Event.rs_new_post_event += Global_new_post;
                NetworkSession.Instant.Event.rs_announce_data_event += Global_announce_data;
                NetworkSession.Instant.Event.rs_messagebox_event += Global_rs_messagebox;
                NetworkSession.Instant.Event.rs_allin_event += Global_rs_allin;
                NetworkSession.Instant.Event.rs_invite_link_event += Global_rs_invite_link;
                NetworkSession.Instant.Event.rs_set_installlink_event += Global_rs_set_installlink;
                NetworkSession.Instant.Event.rs_invite_info_event += Global_rs_invite_info;

                // Game Event
                NetworkSession.Instant.Event.rs_pvp_turn_start_event += Game_rs_pvp_turn_start;
                NetworkSession.Instant.Event.rs_pvp_shot_b_event += Game_rs_pvp_shot_b;
                NetworkSession.Instant.Event.rs_pvp_shot_result_b_event += Game_rs_pvp_shot_resultb;

                NetworkSession.Instant.Event.rs_unregist_account_event += RS_Unregister_account;
                // Club Network Event
                NetworkSession.Instant.Event.rs_create_guild_event += Lobby_rs_create_guild;
                NetworkSession.Instant.Event.rs_join_guild_event += Lobby_rs_join_guild;
                NetworkSession.Instant.Event.rs_guild_member_list_event += Lobby_rs_guild_member_list;
                NetworkSession.Instant.Event.rs_guild_member_list_end_event += Lobby_rs_guild_member_list_end;
                NetworkSession.Instant.Event.rs_kick_guild_member_event += Lobby_rs_kick_guild_member;
                NetworkSession.Instant.Event.rs_leave_guild_event += Lobby_rs_leave_guild;
                NetworkSession.Instant.Event.rs_guild_invite_event += Lobby_rs_guild_invite;
                NetworkSession.Instant.Event.rs_delegate_master_event += Lobby_rs_delegate_master;
                NetworkSession.Instant.Event.rs_guild_change_info_event += Lobby_rs_guild_change_info;
                NetworkSession.Instant.Event.rs_guildlist_event += Lobby_rs_guildlist;
                NetworkSession.Instant.Event.rs_guild_info_event += Lobby_rs_guild_info;
                NetworkSession.Instant.Event.rs_guild_search_name_event += Lobby_rs_guild_search_name;
                NetworkSession.Instant.Event.rs_guild_history_event += Lobby_rs_guild_history;
                NetworkSession.Instant.Event.rs_donate_guild_event += Lobby_rs_donate_guild;
                NetworkSession.Instant.Event.rs_league_match_info_event += Lobby_rs_league_match_info;
                NetworkSession.Instant.Event.rs_guild_status_event += Lobby_rs_guild_status;
                NetworkSession.Instant.Event.rs_guild_change_emblem_event += Lobby_rs_guild_change_emblem;
                NetworkSession.Instant.Event.rs_guild_league_info_event += Lobby_rs_guild_league_info;
                NetworkSession.Instant.Event.rs_league_guildlist_event += Lobby_rs_league_guildlist;
                NetworkSession.Instant.Event.rs_league_guild_score_event += Lobby_rs_league_guild_score;
                NetworkSession.Instant.Event.rs_league_match_register_event += Lobby_rs_league_match_register;

                // Cue Character Register
                NetworkSession.Instant.Event.rs_char_load_event += Lobby_rs_char_Load;
                NetworkSession.Instant.Event.rs_char_load_end_event += Lobby_rs_char_Load_end;
                NetworkSession.Instant.Event.rs_char_create_event += Lobby_rs_char_create;
                NetworkSession.Instant.Event.rs_char_deconstruct_event += Lobby_rs_char_deconstruct;
                NetworkSession.Instant.Event.rs_char_enhance_event += Lobby_rs_char_enhance;
                NetworkSession.Instant.Event.rs_char_upgrade_event += Lobby_rs_char_upgrade;
                NetworkSession.Instant.Event.rs_char_destroy_event += Lobby_rs_char_destroy;
                NetworkSession.Instant.Event.rs_char_equip_event += Lobby_rs_char_equip;
                NetworkSession.Instant.Event.rs_char_skill_use_count_event += Lobby_rs_char_skill_use_count;
                NetworkSession.Instant.Event.rs_equip_info_event += Lobby_rs_equip_info;
                NetworkSession.Instant.Event.rs_char_exchange_equip_event += Lobby_rs_char_exchange;
                // Race Mode Lucy Gauge
                NetworkSession.Instant.Event.rs_pvp_lucky_gauge_event += Game_rs_pvp_lucky_gauge;
                NetworkSession.Instant.Event.rs_pvp_char_info_event += Game_rs_pvp_char_info;
                // Launching File of External Links to Redirect
                NetworkSession.Instant.Event.rs_redirect_event_event += Login_rs_redirect_event;
                // Shot Clip Register
                NetworkSession.Instant.Event.rs_shot_clip_info_event += SetShopClipPopupConfig;
                NetworkSession.Instant.Event.rs_shot_clip_shared_event += ReceiveShopClipSharedResult;

                //Championship
                NetworkSession.Instant.Event.rs_champ_ranklist_event += Lobby_rs_champ_ranklist;
                NetworkSession.Instant.Event.rs_champ_weekresult_event += Lobby_rs_champ_weekresult;
                // Cue transcend
                NetworkSession.Instant.Event.rs_cue_transcend_event += Lobby_rs_cue_transcend;
                //new arena register
                NetworkSession.Instant.Event.rs_arena_group_data_event += Lobby_rs_arena_group_data;
                NetworkSession.Instant.Event.rs_arena_data_event += Lobby_rs_arena_data;
                NetworkSession.Instant.Event.rs_arena_info_event += Lobby_rs_arena_info;
                NetworkSession.Instant.Event.rs_arena_rank_list_event += Lobby_rs_arena_rank_list;
                //new ClubTournament register
                NetworkSession.Instant.Event.rs_clubtm_pre_scroe_event += Lobby_rs_clubtm_pre_score;
                NetworkSession.Instant.Event.rs_pvp_match_info_observer_event += Lobby_rs_pvp_match_info_observer;
                NetworkSession.Instant.Event.rs_clubtm_info_event += Lobby_rs_clubtm_info;
                NetworkSession.Instant.Event.rs_clubmtr_user_info_event += Lobby_rs_clubmtr_user_info;
                NetworkSession.Instant.Event.rs_clubmtr_match_info_event += Lobby_rs_clubmtr_match_info;
                //new avatar register
                NetworkSession.Instant.Event.rs_avatar_load_event += Lobby_rs_avatar_load;
                NetworkSession.Instant.Event.rs_avatar_create_event += Lobby_rs_avatar_create;
                // 빌링 결제내역
                NetworkSession.Instant.Event.rs_inapp_purchase_info_event += Lobby_rs_inapp_purchase_info;

            }
            // Allocated after the subscriptions but within the same call, before any packet can be
            // handled.
            CreateHandShakeKey();
        }

        /// <summary>
        /// Detaches the same handlers Awake attached, but only if NetworkSession.Verify() succeeds,
        /// so that Instant is not touched when the session singleton cannot be verified.
        /// </summary>
        void OnDestroy()
        {
            // Same activation test as in Awake, so detaching only happens when attaching could
            // have happened.
            if (NetworkSession.Verify() && NetworkSession.Instant.isActivated())
            {
                NetworkSession.Instant.EventConnected -= Login_network_connected;

                // Packet Register
                NetworkSession.Instant.Event.rs_under_maintenance_event -= Login_rs_maintenance;
                NetworkSession.Instant.Event.rs_handshake_event -= Login_rs_handshake;
                NetworkSession.Instant.Event.rs_version_event -= Login_rs_version;
                NetworkSession.Instant.Event.rs_regist_account_event -= Login_rs_regist_account;
                NetworkSession.Instant.Event.rs_login_event -= Login_rs_login;
                NetworkSession.Instant.Event.rs_login_event_data_event -= Login_rs_login_data_event;
                NetworkSession.Instant.Event.rs_server_features_event -= Lobby_rs_server_features;
                NetworkSession.Instant.Event.rs_pvp_ready_event -= Lobby_rs_pvp_ready;
                NetworkSession.Instant.Event.rs_pvp_rejoinable_match_event -= Reconnect_rs_pvp_rejoinable_match;
                NetworkSession.Instant.Event.rs_pvp_rejoin_match_event -= Reconnect_rs_pvp_rejoin_match;
                NetworkSession.Instant.Event.rs_pvp_rejoin_match_b_event -= Reconnect_rs_pvp_rejoin_b_match;
                NetworkSession.Instant.Event.rs_champ_match_info_event -= Lobby_rs_champ_match_info;
                NetworkSession.Instant.Event.rs_pvp_match_info_event -= Lobby_rs_pvp_match_info;
                NetworkSession.Instant.Event.rs_pvp_match_info_b_event -= Lobby_rs_pvp_match_info_b;
                NetworkSession.Instant.Event.rs_pvp_card_list_event -= Lobby_rs_pvp_card_list;
                NetworkSession.Instant.Event.rs_pvp_closed_event -= Lobby_rs_pvp_closed;
                NetworkSession.Instant.Event.rs_pvp_leave_event -= Lobby_rs_pvp_leave;
                NetworkSession.Instant.Event.rs_pvp_unregister_event -= Lobby_rs_pvp_unregister;
                NetworkSession.Instant.Event.rs_user_update_event -= Update_rs_user_update;
                NetworkSession.Instant.Event.rs_user_info_event -= Lobby_rs_user_info;
                NetworkSession.Instant.Event.rs_item_sale_data_list_end_event -= Lobby_rs_item_sale_data_list_end;
                NetworkSession.Instant.Event.rs_create_nickname_event -= Lobby_nickname_created;
                NetworkSession.Instant.Event.rs_use_coupon_event -= Lobby_use_coupon;

                NetworkSession.Instant.Event.rs_stage_event_group_data_event -= Lobby_rs_stage_event_group_data;
                NetworkSession.Instant.Event.rs_stage_event_data_event -= Lobby_rs_stage_event_data;

                NetworkSession.Instant.Event.rs_tournament_match_info_event -= Lobby_rs_tournament_match_info;
                NetworkSession.Instant.Event.rs_group_match_user_info_event -= Lobby_rs_group_match_user_info;
                NetworkSession.Instant.Event.rs_group_match_user_count_event -= Lobby_rs_group_match_user_count;
                NetworkSession.Instant.Event.rs_tournament_result_event -= Lobby_rs_tournament_result;

                NetworkSession.Instant.Event.rs_check_attendance_event -= Lobby_rs_check_attendance;
                NetworkSession.Instant.Event.rs_register_attendance_event -= Lobby_rs_register_attendance;
                NetworkSession.Instant.Event.rs_stage_list_event -= Lobby_rs_stage_list;
                NetworkSession.Instant.Event.rs_friend_list_event -= Lobby_rs_friend_list;
                NetworkSession.Instant.Event.rs_friend_list_end_event -= Lobby_rs_friend_list_end;
                NetworkSession.Instant.Event.rs_invite_friend_nickname_event -= Lobby_invite_friend_nickname;
                NetworkSession.Instant.Event.rs_facebook_friend_list_event -= Lobby_rs_facebook_friend_list;
                NetworkSession.Instant.Event.rs_facebook_friend_list_end_event -= Lobby_rs_facebook_friend_list_end;
                NetworkSession.Instant.Event.rs_message_pack_load_event -= Lobby_rs_message_pack_load;
                NetworkSession.Instant.Event.rs_rb_ranklist_event -= Lobby_rs_rb_ranklist;
                NetworkSession.Instant.Event.rs_rb_weekresult_event -= Lobby_rs_rb_weekresult;
                NetworkSession.Instant.Event.rs_cue_load_event -= Lobby_rs_cue_load;
                NetworkSession.Instant.Event.rs_cue_load_end_event -= Lobby_rs_cue_load_end;
                NetworkSession.Instant.Event.rs_cue_create_event -= Lobby_rs_cue_create;
                NetworkSession.Instant.Event.rs_cue_change_event -= Lobby_rs_cue_change;
                NetworkSession.Instant.Event.rs_cue_destroy_event -= Lobby_rs_cue_destroy;
                NetworkSession.Instant.Event.rs_message_pack_create_event -= Lobby_rs_message_pack_create;
                NetworkSession.Instant.Event.rs_material_create_event -= Lobby_rs_material_create;
                NetworkSession.Instant.Event.rs_material_update_event -= Lobby_rs_material_update;
                NetworkSession.Instant.Event.rs_material_load_event -= Lobby_rs_material_load;
                NetworkSession.Instant.Event.rs_piece_load_event -= Lobby_rs_piece_load;
                NetworkSession.Instant.Event.rs_piece_create_event -= Lobby_rs_piece_create;
                NetworkSession.Instant.Event.rs_piece_update_event -= Lobby_rs_piece_update;
                NetworkSession.Instant.Event.rs_piece_complete_event -= Lobby_rs_piece_complete;
                NetworkSession.Instant.Event.rs_purchase_item_event -= Lobby_rs_purchase_item;
                NetworkSession.Instant.Event.rs_cue_enhance_event -= Lobby_rs_cue_enhance;
                NetworkSession.Instant.Event.rs_cue_advstat_enhance_event -= Lobby_rs_cue_advstat_enchance;
                NetworkSession.Instant.Event.rs_cue_advstat_enhance_auto_event -= Lobby_rs_cue_advstat_enchance_auto;
                NetworkSession.Instant.Event.rs_cue_upgrade_event -= Lobby_rs_cue_upgrade;
                NetworkSession.Instant.Event.rs_cue_deconstruct_event -= Lobby_rs_cue_deconstruct;
                NetworkSession.Instant.Event.rs_reward_item_list_event -= Lobby_rs_reward_item_list;
                NetworkSession.Instant.Event.rs_confirm_inapp_result_event -= Confirm_inapp_result;

                NetworkSession.Instant.Event.rs_update_timer_event -= Lobby_rs_update_timer;
                NetworkSession.Instant.Event.rs_pvp_rematch_event -= Lobby_rs_pvp_rematch;
                NetworkSession.Instant.Event.rs_rb_confirm_weekresult_event -= Lobby_rs_confirm_weekresult;
                NetworkSession.Instant.Event.rs_confirm_daily_rank_reward_event -= Lobby_rs_confirm_dailyrank_reward;
                NetworkSession.Instant.Event.rs_pvp_entry_fee_event -= Lobby_rs_pvp_entry_fee;
                NetworkSession.Instant.Event.rs_my_league_status_event -= Lobby_rs_my_league_status;
                NetworkSession.Instant.Event.rs_level_up_event -= Lobby_rs_level_up;
                NetworkSession.Instant.Event.rs_race_match_info_event -= Lobby_rs_race_match_info;
                NetworkSession.Instant.Event.rs_race_result_event -= Lobby_rs_race_result;
                NetworkSession.Instant.Event.rs_pvp_match_score_event -= Lobby_rs_pvp_match_score;
                NetworkSession.Instant.Event.rs_load_mission_stages_event -= Lobby_rs_load_mission_stages;
                NetworkSession.Instant.Event.rs_mission_stage_complete_event -= Lobby_rs_mission_stage_complete;
                NetworkSession.Instant.Event.rs_send_chat_event -= Lobby_rs_send_chat;

                NetworkSession.Instant.Event.rs_new_post_event -= Global_new_post;
                NetworkSession.Instant.Event.rs_announce_data_event -= Global_announce_data;
                NetworkSession.Instant.Event.rs_messagebox_event -= Global_rs_messagebox;
                NetworkSession.Instant.Event.rs_allin_event -= Global_rs_allin;
                NetworkSession.Instant.Event.rs_invite_link_event -= Global_rs_invite_link;
                NetworkSession.Instant.Event.rs_set_installlink_event -= Global_rs_set_installlink;
                NetworkSession.Instant.Event.rs_invite_info_event -= Global_rs_invite_info;

                // Game Event
                NetworkSession.Instant.Event.rs_pvp_turn_start_event -= Game_rs_pvp_turn_start;
                NetworkSession.Instant.Event.rs_pvp_shot_b_event -= Game_rs_pvp_shot_b;
                NetworkSession.Instant.Event.rs_pvp_shot_result_b_event -= Game_rs_pvp_shot_resultb;

                NetworkSession.Instant.Event.rs_unregist_account_event -= RS_Unregister_account;
                // Club Network Event
                NetworkSession.Instant.Event.rs_create_guild_event -= Lobby_rs_create_guild;
                NetworkSession.Instant.Event.rs_join_guild_event -= Lobby_rs_join_guild;
                NetworkSession.Instant.Event.rs_guild_member_list_event -= Lobby_rs_guild_member_list;
                NetworkSession.Instant.Event.rs_guild_member_list_end_event -= Lobby_rs_guild_member_list_end;
                NetworkSession.Instant.Event.rs_kick_guild_member_event -= Lobby_rs_kick_guild_member;
                NetworkSession.Instant.Event.rs_leave_guild_event -= Lobby_rs_leave_guild;
                NetworkSession.Instant.Event.rs_guild_invite_event -= Lobby_rs_guild_invite;
                NetworkSession.Instant.Event.rs_delegate_master_event -= Lobby_rs_delegate_master;
                NetworkSession.Instant.Event.rs_guild_change_info_event -= Lobby_rs_guild_change_info;
                NetworkSession.Instant.Event.rs_guildlist_event -= Lobby_rs_guildlist;
                NetworkSession.Instant.Event.rs_guild_info_event -= Lobby_rs_guild_info;
                NetworkSession.Instant.Event.rs_guild_search_name_event -= Lobby_rs_guild_search_name;
                NetworkSession.Instant.Event.rs_guild_history_event -= Lobby_rs_guild_history;
                NetworkSession.Instant.Event.rs_donate_guild_event -= Lobby_rs_donate_guild;
                NetworkSession.Instant.Event.rs_league_match_info_event -= Lobby_rs_league_match_info;
                NetworkSession.Instant.Event.rs_guild_status_event -= Lobby_rs_guild_status;
                NetworkSession.Instant.Event.rs_guild_change_emblem_event -= Lobby_rs_guild_change_emblem;
                NetworkSession.Instant.Event.rs_guild_league_info_event -= Lobby_rs_guild_league_info;
                NetworkSession.Instant.Event.rs_league_guildlist_event -= Lobby_rs_league_guildlist;
                NetworkSession.Instant.Event.rs_league_guild_score_event -= Lobby_rs_league_guild_score;
                NetworkSession.Instant.Event.rs_league_match_register_event -= Lobby_rs_league_match_register;

                // Cue Character Register
                NetworkSession.Instant.Event.rs_char_load_event -= Lobby_rs_char_Load;
                NetworkSession.Instant.Event.rs_char_load_end_event -= Lobby_rs_char_Load_end;
                NetworkSession.Instant.Event.rs_char_create_event -= Lobby_rs_char_create;
                NetworkSession.Instant.Event.rs_char_deconstruct_event -= Lobby_rs_char_deconstruct;
                NetworkSession.Instant.Event.rs_char_enhance_event -= Lobby_rs_char_enhance;
                NetworkSession.Instant.Event.rs_char_upgrade_event -= Lobby_rs_char_upgrade;
                NetworkSession.Instant.Event.rs_char_destroy_event -= Lobby_rs_char_destroy;
                NetworkSession.Instant.Event.rs_char_equip_event -= Lobby_rs_char_equip;
                NetworkSession.Instant.Event.rs_char_skill_use_count_event -= Lobby_rs_char_skill_use_count;
                NetworkSession.Instant.Event.rs_equip_info_event -= Lobby_rs_equip_info;
                NetworkSession.Instant.Event.rs_char_exchange_equip_event -= Lobby_rs_char_exchange;
                // Race Mode Lucy Gauge
                NetworkSession.Instant.Event.rs_pvp_lucky_gauge_event -= Game_rs_pvp_lucky_gauge;
                NetworkSession.Instant.Event.rs_pvp_char_info_event -= Game_rs_pvp_char_info;
                // Shot Clip Register
                NetworkSession.Instant.Event.rs_shot_clip_info_event -= SetShopClipPopupConfig;
                NetworkSession.Instant.Event.rs_shot_clip_shared_event -= ReceiveShopClipSharedResult;
                // Cue transcend
                NetworkSession.Instant.Event.rs_cue_transcend_event -= Lobby_rs_cue_transcend;
                //new arena register
                NetworkSession.Instant.Event.rs_arena_group_data_event -= Lobby_rs_arena_group_data;
                NetworkSession.Instant.Event.rs_arena_data_event -= Lobby_rs_arena_data;
                NetworkSession.Instant.Event.rs_arena_info_event -= Lobby_rs_arena_info;
                NetworkSession.Instant.Event.rs_arena_rank_list_event -= Lobby_rs_arena_rank_list;
                //new ClubTournament register
                NetworkSession.Instant.Event.rs_clubtm_pre_scroe_event -= Lobby_rs_clubtm_pre_score;
                NetworkSession.Instant.Event.rs_pvp_match_info_observer_event -= Lobby_rs_pvp_match_info_observer;
                NetworkSession.Instant.Event.rs_clubtm_info_event -= Lobby_rs_clubtm_info;
                NetworkSession.Instant.Event.rs_clubmtr_user_info_event -= Lobby_rs_clubmtr_user_info;
                NetworkSession.Instant.Event.rs_clubmtr_match_info_event -= Lobby_rs_clubmtr_match_info;
                //new avatar register
                NetworkSession.Instant.Event.rs_avatar_load_event -= Lobby_rs_avatar_load;
                NetworkSession.Instant.Event.rs_avatar_create_event -= Lobby_rs_avatar_create;

                NetworkSession.Instant.Event.rs_inapp_purchase_info_event -= Lobby_rs_inapp_purchase_info;

            }
        }

        /// <summary>
        /// Runs four independent frame-time countdowns. Each is active only while its own start
        /// flag is true, and each one turns its own flag off.
        /// </summary>
        void Update()
        {
            // Frame time is read once per frame, so all timers advance by the same amount.
            deltaTime = Time.deltaTime;
            if (rankTimerStart)
            {
                timePassed += deltaTime;
                // The cast drops the fractional seconds: with a server time of 3600 and 2.7
                // seconds passed, clientRankTime becomes 3600 - 2 = 3598.
                clientRankTime = serverRankTime - (long)timePassed;
            }

            // When the accumulated time exceeds the display loop time, it either starts iterating
            // the announcement queue in the lobby or only marks global data as pending elsewhere.
            // It then resets and stops itself.
            if (announcementTimerStart)
            {
                announcementTimePassed += deltaTime;

                // Uses a strict greater-than, so the loop runs once the elapsed time has gone past
                // the limit, not when it first equals it.
                if (announcementTimePassed > UIDefine.AnnouncementDisplayLoopTime)
                {
                    if (GeneralUtils.CurrSceneLobby())
                    {
                        ReferenceManager.StartIterateAnnouncementQueue();
                    }
                    else
                    {
                        // Outside the lobby nothing is shown. The pending flag keeps the data for
                        // later, when the lobby is current.
                        queuedGlobalAnnounceDataExists = true;
                    }
                    // Reset and stop happen together; the next cycle needs announcementTimerStart
                    // set to true again.
                    announcementTimePassed = 0;
                    announcementTimerStart = false;
                }
            }

            // Counts down from AllInPopupRemainingTime. Once it drops below zero, the popup is
            // hidden and the timer is re-armed with the full limit for next time, but left
            // stopped.
            if (AllInPopupTimerStart)
            {
                AllInPopupRemainingTime -= deltaTime;
                if (0f > AllInPopupRemainingTime)
                {
                    ReferenceManager.HideEventAllInPopup();
                    // Reloading the limit here means the next start does not begin from a negative
                    // value.
                    AllInPopupRemainingTime = PAM.Instant.GetAllInPopupLimitTime();
                    AllInPopupTimerStart = false;
                }
            }

            // Once 60 seconds have passed, the post-count request is allowed again; until then
            // RqPostCountAllowedToSend keeps whatever value the sender gave it.
            if (RqPostCountTimerStart)
            {
                RqPostCountTimer -= deltaTime;
                if (0f > RqPostCountTimer)
                {
                    RqPostCountAllowedToSend = true;
                    RqPostCountTimer = 60f;
                    RqPostCountTimerStart = false;
                }
            }
        }

        #region -- AES Encryption --

        /// <summary>
        /// Allocates the four-word key. SetHandShakeKey later replaces words 0 and 1, and words 2
        /// and 3 keep the values assigned here for the whole session.
        /// </summary>
        private void CreateHandShakeKey()
        {
            // placeholder key values
            keyHandShake = new uint[] { 0x00, 0x00, 0x00000000, 0x00000000 };
        }

        /// <summary>
        /// Turns the four key words into text. Each word becomes 4 bytes in the machine's byte
        /// order, BitConverter.ToString writes them as dash-separated hex pairs, and the groups are
        /// joined with dashes: 16 bytes give 47 characters. On a little-endian machine a word
        /// 0x01020304 appears as "04-03-02-01".
        /// </summary>
        public string GetStringKey()
        {
            string sKey = string.Empty;
            for (int i = 0; i < 4; ++i)
            {
                // BitConverter.GetBytes follows BitConverter.IsLittleEndian, so the same key gives
                // a different string on a big-endian platform.
                byte[] btIndex = System.BitConverter.GetBytes(keyHandShake[i]);
                if (sKey.Length == 0)
                {
                    sKey = System.BitConverter.ToString(btIndex);
                }
                else
                {
                    sKey = sKey + "-" + System.BitConverter.ToString(btIndex);
                }
            }
            return sKey;
        }

        /// <summary>
        /// Copies the first two server values into key words 0 and 1; each ushort widens to a uint
        /// no larger than 65535. A list with fewer than two entries leaves those words unchanged.
        /// The AES default key is set from the current words in either case.
        /// </summary>
        public void SetHandShakeKey(List<ushort> key)
        {
            // Only the first two entries are used; extra ones are ignored.
            if (key.Count > 1)
            {
                keyHandShake[0] = key[0];
                keyHandShake[1] = key[1];
            }

            // Runs even when the key list was too short, so AES always gets a key string built
            // from whatever the four words hold at this moment.
            AESENC.AES.SetDefaultKey(GetStringKey());
        }
        #endregion

        /// <summary>
        /// Reinterprets the bytes as 32-bit words, decrypts the first eight words as four XTEA
        /// blocks of two words each using keyHandShake, and returns the bytes. Words after the
        /// eighth are passed through unchanged. The input must be a multiple of 4 bytes and at
        /// least 32 bytes long, or BlockCopy or the loop throws.
        /// </summary>
        private List<sbyte> GetDecryptedAccount(List<sbyte> acc)
        {
            sbyte[] data = acc.ToArray();
            uint[] uIntData = new uint[data.Length / 4];
            // Copies data.Length bytes into an array sized by integer division, so a length that
            // is not a multiple of four overruns the destination and makes BlockCopy throw.
            System.Buffer.BlockCopy(data, 0, uIntData, 0, data.Length);
            // i steps 0, 2, 4, 6: each pair of words forms one block, which covers words 0 to 7.
            for (int i = 0; i < 8; i += 2)
            {
                XTEA.Decryption(ref uIntData[i], ref uIntData[i + 1], keyHandShake);
            }

            // The output has the same length as the input, because it is rebuilt from the full
            // word array.
            sbyte[] retData = new sbyte[uIntData.Length * 4];
            System.Buffer.BlockCopy(uIntData, 0, retData, 0, retData.Length);
            return new List<sbyte>(retData);
        }

        /// <summary>
        /// Reads the word count stored under the key and then each word, and returns the bytes.
        /// Returns null when no count is stored or the count is zero. The result is always a whole
        /// number of words, so padding comes back too: 10 bytes saved as 3 words load back as 12
        /// bytes, the last two being zero.
        /// </summary>
        private List<sbyte> LoadBytesArray(string key)
        {
            int length = PlayerPrefsX.GetInt(key, 0);
            if (length <= 0)
                return null;

            // A word that is missing under its indexed key reads as 0 because of the default
            // passed to GetInt.
            uint[] dataList = new uint[length];
            for (int i = 0; i < dataList.Length; i++)
            {
                int value = PlayerPrefsX.GetInt(string.Format(key + "({0})", i), 0);
                dataList[i] = (uint)value;
            }

            // Casting int to uint keeps the bit pattern, so negative stored ints come back as the
            // same raw bytes.
            sbyte[] retData = new sbyte[dataList.Length * 4];
            System.Buffer.BlockCopy(dataList, 0, retData, 0, retData.Length);
            return new List<sbyte>(retData);
        }

        /// <summary>
        /// Packs the bytes into whole words, writes each word under key + "(i)", and writes the
        /// count last. Words left over from an earlier, longer save are not deleted, but the new
        /// count stops readers from reaching them.
        /// </summary>
        private void SaveBytesArray(string key, List<sbyte> dataList)
        {
            sbyte[] source = dataList.ToArray();
            // Rounds up to whole words: 10 bytes give (10 + 3) / 4 = 3 words. The last word's
            // unused bytes stay zero because a new uint array starts zeroed.
            uint[] target = new uint[(source.Length + 3) / 4];
            System.Buffer.BlockCopy(source, 0, target, 0, source.Length);
            for (int i = 0; i < target.Length; i++)
            {
                PlayerPrefsX.SetInt(string.Format(key + "({0})", i), (int)target[i]);
            }

            // An empty list stores a count of 0, which LoadBytesArray and the account readers then
            // treat as nothing stored.
            PlayerPrefsX.SetInt(key, target.Length);
        }

        /// <summary>
        /// Reads the stored words straight from PlayerPrefs rather than from the publicId and
        /// privateId fields, applies XTEA.Encryption to the first eight words with the key words
        /// current at call time, and returns the bytes. Returns null when nothing is stored. At
        /// least eight stored words are needed, or the loop indexes past the array.
        /// </summary>
        private List<sbyte> GetEncryptedAccount(string key)
        {
            int length = PlayerPrefsX.GetInt(key, 0);
            if (length > 0)
            {
                uint[] dataList = new uint[length];
                for (int i = 0; i < dataList.Length; i++)
                {
                    string strKey = string.Format(key + "({0})", i);
                    int value = PlayerPrefsX.GetInt(strKey, 0);
                    dataList[i] = (uint)value;
                }
                // The same four blocks that GetDecryptedAccount decrypts are processed here, with
                // the same key array.
                for (int i = 0; i < 8; i += 2)
                {
                    XTEA.Encryption(ref dataList[i], ref dataList[i + 1], keyHandShake);
                }
                sbyte[] retData = new sbyte[dataList.Length * 4];
                System.Buffer.BlockCopy(dataList, 0, retData, 0, retData.Length);
                return new List<sbyte>(retData);
            }
            // Reached when the stored count is zero or missing.
            return null;
        }

        #region -- IOData --

        /// <summary>
        ///  For Save and Load
        /// 
        ///  Serialize sets "true" to save data.
        ///  Serialize sets "false" to load data.
        /// </summary>
        public void SerializeAccount(bool save)
        {
            // true writes both in-memory ID lists to PlayerPrefs. false loads them, replacing a
            // field only when stored data exists, so with nothing stored the current lists stay as
            // they are.
            if (save)
            {
                SaveBytesArray(publicKey, publicId);
                SaveBytesArray(privateKey, privateId);
            }
            else
            {
                // Each key is loaded separately, so a missing private ID does not stop the public
                // ID from loading.
                List<sbyte> loadedData = null;

                loadedData = LoadBytesArray(publicKey);
                if (loadedData != null)
                    publicId = loadedData;

                loadedData = LoadBytesArray(privateKey);
                if (loadedData != null)
                    privateId = loadedData;
            }
        }
        /// <summary>
        /// GameOption Values
        /// </summary>
        public void SerializeOptions()
        {
            // A stored array is trusted only if it has exactly four flags. Otherwise defaults are
            // written back and used: basic options BGM on, SFX on, gesture tutorial on and
            // rotation off; community options all on.
            if (PlayerPrefsX.GetBoolArray("BasicGameOption").Length != 4)
            {
                bool[] boolSet = { true, true, true, false };
                PlayerPrefsX.SetBoolArray("BasicGameOption", boolSet);
                BasicOptionState = boolSet;
            }
            else
            {
                BasicOptionState = PlayerPrefsX.GetBoolArray("BasicGameOption");
            }

            if (PlayerPrefsX.GetBoolArray("CommunityOption").Length != 4)
            {
                bool[] boolSet = { true, true, true, true };
                PlayerPrefsX.SetBoolArray("CommunityOption", boolSet);
                CommunityOptionState = boolSet;
            }
            else
            {
                CommunityOptionState = PlayerPrefsX.GetBoolArray("CommunityOption");
            }

            // BGM is switched on and then set to the saved flag, so the saved flag is the setting
            // that remains.
            JukeBox.Instant.OptionBgm(true);

            //Option Buttons: [0] BGM, [1] SFX, [2] Gesture Tutorial, [3] Portrait
            JukeBox.Instant.OptionBgm(BasicOptionState[0]);
            JukeBox.Instant.OptionEff(BasicOptionState[1]);

            // 자동회전
            if (BasicOptionState[3])
            {
                // Rotation flag on allows auto-rotation. With it off, the screen is locked to
                // whichever landscape side the device reports. When the device reports neither
                // side, for example when lying flat, the orientation is left as it was.
                Screen.orientation = ScreenOrientation.AutoRotation;
            }
            else if (Input.deviceOrientation == DeviceOrientation.LandscapeLeft)
            {
                Screen.orientation = ScreenOrientation.LandscapeLeft;
            }
            else if (Input.deviceOrientation == DeviceOrientation.LandscapeRight)
            {
                Screen.orientation = ScreenOrientation.LandscapeRight;
            }

            // Both landscape autorotate flags follow the rotation option, so AutoRotation, when
            // chosen above, can only turn between the two landscape sides.
            Screen.autorotateToLandscapeLeft = BasicOptionState[3];
            Screen.autorotateToLandscapeRight = BasicOptionState[3];
        }

        /// <summary>
        /// Rebuilds a string with one char per stored byte. The zero padding from SaveBytesArray
        /// comes back as '\0' chars: "abcde" is saved as 2 words and read back as "abcde" followed
        /// by three '\0'. Returns null when nothing is stored.
        /// </summary>
        private string GetPlainAccount(string key)
        {
            int length = PlayerPrefsX.GetInt(key, 0);
            if (length > 0)
            {
                uint[] dataList = new uint[length];
                for (int i = 0; i < dataList.Length; i++)
                {
                    string strKey = string.Format(key + "({0})", i);
                    int value = PlayerPrefsX.GetInt(strKey, 0);
                    dataList[i] = (uint)value;
                }
                // Appends in a loop, so the cost grows with the square of the byte count.
                string result = string.Empty;
                sbyte[] retData = new sbyte[dataList.Length * 4];
                System.Buffer.BlockCopy(dataList, 0, retData, 0, retData.Length);
                foreach (var id in retData)
                {
                    result += (char)id;
                }
                return result;
            }

            return null;
        }

        /// <summary>
        /// Keeps only the low eight bits of each char, so chars above 255 lose their high bits and
        /// do not come back through GetPlainAccount. The key argument is not read.
        /// </summary>
        private List<sbyte> SetPlainAccountData(string key, string value)
        {
            sbyte[] msd = new sbyte[value.Length];

            for (int i = 0; i < value.Length; i++)
                msd[i] = (sbyte)value[i];

            return new List<sbyte>(msd);
        }

        #endregion

        /// <summary>
        /// Puts a new TournamentInfo in each of the seven slots, wiping any bracket data. SortInfo,
        /// CheckWinner and Lobby_rs_tournament_result need these slots to be non-null.
        /// </summary>
        public void Initialize()
        {
            for (int i = 0; i < 7; i++)
                tournamentInfo[i] = new TournamentInfo();
        }

        #region -- IO Fields --

        /// <summary>
        /// Both getters read PlayerPrefs through GetEncryptedAccount, so they return null until an
        /// ID has been saved.
        /// </summary>
        public List<sbyte> GetEncryptedPublicID()
        {
            return GetEncryptedAccount(publicKey);
        }
        public List<sbyte> GetEncryptedPrivateID()
        {
            return GetEncryptedAccount(privateKey);
        }

        /// <summary>
        /// After this call the rejoin and observer paths treat the match as gone, because every
        /// reader checks matchRejoin for null.
        /// </summary>
        public void ClearReconnectMatch()
        {
            matchRejoin = null;
        }

        /// <summary>
        /// Both string getters return null when no ID is stored, and otherwise include any trailing
        /// '\0' padding.
        /// </summary>
        public string GetStringPublicID()
        {
            return GetPlainAccount(publicKey);
        }
        public string GetStringPrivateID()
        {
            return GetPlainAccount(privateKey);
        }

        /// <summary>
        /// Converts and stores right away, so the in-memory list and PlayerPrefs match after the
        /// call. The private ID setter below works the same way.
        /// </summary>
        public void SetStringPublicID(string factor)
        {
            publicId = SetPlainAccountData(publicKey, factor);
            SaveBytesArray(publicKey, publicId);
        }
        public void SetStringPrivateID(string factor)
        {
            privateId = SetPlainAccountData(privateKey, factor);
            SaveBytesArray(privateKey, privateId);
        }

        #endregion

        /// <summary>
        /// Compares with the logged-in serial. Before Login_rs_login succeeds, serialID holds
        /// whatever the profile started with.
        /// </summary>
        public bool isMySerialID(long serialID)
        {
            if (accountProfile.account.serialID == serialID)
                return true;
            return false;
        }

        /// <summary>
        /// Same comparison as isMySerialID, applied to the guild serial. After leaving a guild the
        /// serial is 0, so an argument of 0 would also match.
        /// </summary>
        public bool isMyClubID(long serialID)
        {
            if (accountProfile.account.guildSerial == serialID)
                return true;
            return false;
        }

        /// <summary>
        /// Returns the serial that Login_rs_login stored from the login packet.
        /// </summary>
        public long GetMySerialID()
        {
            return accountProfile.account.serialID;
        }

        /// <summary>
        /// SerialID that has the authority to create a room.
        /// </summary>
        /// <returns></returns>
        public bool isMyObserver()
        {
            // Returns true only outside replays, in club tournament matches, when match player 1
            // is someone other than the local user. Lobby_rs_pvp_match_info_observer fills player
            // 1 from the packet rather than from the profile, which is what makes this test come
            // out true there.
            if (GlobalGameData.Instant.gameReplay)
                return false;

            MatchType matchType = GlobalGameData.Instant.matchType;

            // Every other match type is never treated as observing.
            if (matchType != MatchType.ClubTournament)
                return false;

            // The regular match-info handlers put the local user in player 1, so this is false for
            // them.
            if (matchPlayer1.serialID != accountProfile.account.serialID)
                return true;

            return false;
        }

        #region -- Network Function --


        #region -- Login --

        /// <summary>
        /// Stores the server's message, or the localized fallback when the message is null or
        /// empty, and raises maintenancePacketReceived. The popup itself is shown only when
        /// MaintenancePopup is called.
        /// </summary>
        public void Login_rs_maintenance(rs_under_maintenance Protocol)
        {
            maintenanceMessage = string.Empty;
            maintenancePacketReceived = true;

            // A null message and an empty message both fall back to the localized text.
            if (string.IsNullOrEmpty(Protocol.message))
            {
                maintenanceMessage = Localization.Get("22000257");   // 서버 점검 중입니다.
            }
            else
            {
                maintenanceMessage = Protocol.message;
            }
        }

        // Maintanence
        public void MaintenancePopup()
        {
            // Hide logo
            NGUITools.Broadcast("SplashUIStatusMessage", false);

            // You can not close this popup.
            PopupManager.Instant.AddMsgBoxOk(() => Application.Quit(), maintenanceMessage, Localization.Get("22000208"), true, true);  // 종료 = 22000208
            // Set after this box is queued, so later popups are blocked while this one stays up;
            // its only action quits the application.
            PopupManager.Instant.BlockCreatePopup = true;

            // Cleared here so that the caller that checks the flag does not show the popup a
            // second time.
            maintenancePacketReceived = false;
        }

        /// <summary>
        /// Shows a box whose only action opens the store URL from PlayerSetting and quits, then
        /// sets versionState to -2.
        /// </summary>
        public void UpdateGameApp()
        {
            // You can not close this popup.
            PopupManager.Instant.AddUpdateMsgBoxOk(() =>
            {
                Application.OpenURL(ScriptSingleton<PlayerSetting>.Instant.GetMarketUrl());
                Application.Quit();
            }
            , Localization.Get("11110012"));

            // -2 is a value of its own, separate from the 0, 1 and -1 set by the handshake and
            // version handlers.
            versionState = -2;
        }

        /// <summary>
        /// Quit-only message box for a failed resource download, shown after the splash status
        /// message is hidden.
        /// </summary>
        public void PatchDataDownloadFail()
        {
            // Hide logo
            NGUITools.Broadcast("SplashUIStatusMessage", false);

            // You can not close this popup.
            // (Failed to download the resource.)
            PopupManager.Instant.AddMsgBoxOk(() => Application.Quit(), Localization.Get("22000344"), Localization.Get("22000208"), true, true);
        }

        /// <summary>
        /// Quit-only message box; unlike PatchDataDownloadFail, it does not hide the splash status
        /// message first.
        /// </summary>
        public void PatchRefreshNeeded()
        {
            // 아카이브에 새로운 Data가 있을 시 앱 종료
            PopupManager.Instant.AddMsgBoxOk(() => Application.Quit(), Localization.Get("22000345"), Localization.Get("22000208"), true, true);
        }

        // Start session then Check Handshake.
        public void Login_network_connected(bool connected)
        {
            // Only a successful connect does anything. It reloads the stored IDs, marks the
            // handshake as pending and sends the handshake request; Login_rs_handshake continues
            // from there.
            if (connected)
            {
                // Loaded before the handshake is requested, so the IDs are in memory before any
                // later login step reads them.
                SerializeAccount(false);
                IsReceiveHandShake = false;
                NetworkSession.Instant.On_rq_handshake();
            }
        }
        // Check handshake then Check version.
        public void Login_rs_handshake(rs_handshake Protocol)
        {
            // The key is installed before the version request goes out, so every later AES use on
            // this connection sees the session key.
            IsReceiveHandShake = true;
            // Only the first two entries of Protocol.key are used; see SetHandShakeKey.
            SetHandShakeKey(Protocol.key);

            // Set c2s version check
            versionState = 0;
            // versionState stays 0 until the version response sets 1 or -1.
            NetworkSession.Instant.On_rq_version();
        }

        /// <summary>
        /// Entry 0 of the server's version lists is the required version and entry 1 the
        /// recommended one. Each is compared with the local major.minor, major first; the revision
        /// number is ignored. With local 1.4: required 1.5 gives -1; required 1.3 with recommended
        /// 2.0 gives 1 and recommendUpgrade true.
        /// </summary>
        public void Login_rs_version(rs_version Protocol)
        {
            // A missing entry reads as 0, which can never be newer than an installed version, so
            // short lists never force or recommend an update.
            int clientMajor = Protocol.clientMajorVer.Count > 0 ? Protocol.clientMajorVer[0] : 0;
            int clientMinor = Protocol.clientMinorVer.Count > 0 ? Protocol.clientMinorVer[0] : 0;
            if (clientMajor > ScriptSingleton<PlayerSetting>.Instant.MajorVersion ||
                (clientMajor == ScriptSingleton<PlayerSetting>.Instant.MajorVersion && clientMinor > ScriptSingleton<PlayerSetting>.Instant.MinorVersion))
            {
                versionState = -1; // Major is out of date
            }
            else
            {
                versionState = 1; // Latest
            }

            // Same comparison on the second entries; an equal version does not set
            // recommendUpgrade.
            int recommendMajor = Protocol.clientMajorVer.Count > 1 ? Protocol.clientMajorVer[1] : 0;
            int recommendMinor = Protocol.clientMinorVer.Count > 1 ? Protocol.clientMinorVer[1] : 0;
            if (recommendMajor > ScriptSingleton<PlayerSetting>.Instant.MajorVersion ||
                (recommendMajor == ScriptSingleton<PlayerSetting>.Instant.MajorVersion && recommendMinor > ScriptSingleton<PlayerSetting>.Instant.MinorVersion))
            {
                recommendUpgrade = true;
            }
            else
            {
                recommendUpgrade = false;
            }

            // Logs the full local version, including the revision, to both analytics services.
            string version = string.Format("{0}.{1}.{2}", ScriptSingleton<PlayerSetting>.Instant.MajorVersion, ScriptSingleton<PlayerSetting>.Instant.MinorVersion, ScriptSingleton<PlayerSetting>.Instant.RevisionVersion);
            FlurryEvent.SendFlurryEvent(GAME_START.EventName, GAME_START.Name.Version.ToString(), version);
            ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(GAME_START.EventName, GAME_START.Name.Version.ToString(), version);
        }

        public void Lobby_nickname_created(rs_create_nickname Protocol)
        {
            ReferenceManager.ReceivedNicknameData(Protocol);
        }

        /// <summary>
        /// Nickname creation, the line above, and friend-invite results are only forwarded to
        /// ReferenceManager.
        /// </summary>
        public void Lobby_invite_friend_nickname(rs_invite_friend_nickname Protocol)
        {
            ReferenceManager.ReceivedInvitedFriendData(Protocol);
        }

        // Login: Check Registration then Login.
        public void Login_rs_regist_account(rs_regist_account Protocol)
        {
            // Here 1 means success, while the character and cue handlers use 0 for success. Both
            // ID lists are cleared and, only for guest logins, refilled from the decrypted server
            // values. They are then saved, so other login types save empty lists, which later load
            // as nothing stored.
            if (Protocol.result == 1 /* SUCCESS */)
            {
                publicId.Clear();
                privateId.Clear();

                // Only guest accounts keep their IDs on the device; the decrypted bytes are copied
                // into the existing list objects.
                if (GlobalGameData.Instant.loginType == LoginType.Login_Guest)
                {
                    var pub = GetDecryptedAccount(Protocol.publicId);
                    var pri = GetDecryptedAccount(Protocol.privateId);

                    for (int i = 0; i < pub.Count; i++)
                        publicId.Add(pub[i]);

                    for (int i = 0; i < pri.Count; i++)
                        privateId.Add(pri[i]);
                }

                // Saved whether or not the lists were refilled.
                SerializeAccount(true);
            }
        }

        /// <summary>
        /// On success it copies identity, level, money and look from the packet, requests default
        /// data and asks whether a match can be rejoined. In every case it then clears matchRejoin,
        /// runs the daily level analytics check and requests in-app purchase info.
        /// </summary>
        public void Login_rs_login(rs_login Protocol)
        {
            if (Protocol.result == 1 /* SUCCESS */)
            {
                GlobalGameData.Instant.videoReplay = false;
                GlobalGameData.Instant.gameReplay = false;

                accountProfile.account.serialID = Protocol.userSerial;
                accountProfile.account.nickName = Protocol.nickName;
                accountProfile.account.adminLevel = Protocol.adminLevel;

                // Keeps only the first byte from BitConverter: on little-endian platforms this is
                // the lowest byte, so a grade of 0x0105 becomes 5.
                byte[] grade = BitConverter.GetBytes(Protocol.grade);
                accountProfile.account.grade = grade[0];
                accountProfile.account.lv = Protocol.lv;
                accountProfile.account.lvExp = Protocol.exp;
                accountProfile.account.location = Protocol.location;
                accountProfile.account.equippedCueSerial = Protocol.equippedCueSerial;
                accountProfile.money.Cash = Protocol.cash;
                accountProfile.money.Coin = Protocol.coin;
                accountProfile.money.SilverTrophy = Protocol.battleCoin;
                accountProfile.money.GoldTrophy = Protocol.goldTrophy;
                accountProfile.money.Crystal = Protocol.crystal;
                accountProfile.money.EventMask = Protocol.eventMask; // 이벤트 마스크 저장
                accountProfile.account.profileBorder = Protocol.profileBorder;
                accountProfile.account.avatar = Protocol.avatar;
                // Default data is requested only after the profile fields above have been filled.
                GeneralUtils.RequestDefaultData();

                // The answer arrives through Reconnect_rs_pvp_rejoinable_match, which is where
                // matchRejoin is created again if a match can be rejoined.
                NetworkSession.Instant.On_rq_pvp_rejoinable_match();

                // After a guest account has been moved to another login type, the device copy of
                // the guest IDs is wiped by saving empty lists.
                if (GlobalGameData.Instant.guest2facebook)
                {
                    GlobalGameData.Instant.guest2facebook = false;
                    publicId.Clear();
                    privateId.Clear();

                    SerializeAccount(true);
                }

                // The level is reported only when GooglePlay is present and signed in.
                if (GooglePlay.Verify() && GooglePlay.Instant.IsLogin)
                {
                    GooglePlay.Instant.SendCurrentLevel();
                }

                // Adwords set lv 0
                ScriptSingleton<FirebaseManager>.Instant.Get().AdWordsConversionReporter();
                ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(FirebaseType.Account.Login);
            }

            // Cleared for both successful and failed logins.
            matchRejoin = null;

            // The first login on a device stores the current time and logs the player's level.
            // Later logins compare the current time with the stored time and log the level again
            // once at least one whole day lies between them.
            if (!PlayerPrefsX.HasKey("TodayFirstLogin"))
            {
                long curData = System.DateTime.Now.Ticks;
                PlayerPrefsX.SetLong("TodayFirstLogin", curData);

                FlurryEvent.SendFlurryEvent(USER.EventName, USER.Name.User_Level.ToString(), string.Format("Lv{0}", accountProfile.account.lv));
                ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(USER.EventName, USER.Name.User_Level.ToString(), string.Format("Lv{0}", accountProfile.account.lv));
            }
            else
            {
                System.DateTime befData = new System.DateTime(PlayerPrefsX.GetLong("TodayFirstLogin"));

                // TotalDays is fractional, so 23 hours gives about 0.96, which is below the 1-day
                // threshold.
                double sec = (System.DateTime.Now - befData).TotalDays;
                if (1d <= (double)sec)
                {
                    FlurryEvent.SendFlurryEvent(USER.EventName, USER.Name.User_Level.ToString(), string.Format("Lv{0}", accountProfile.account.lv));
                    ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(USER.EventName, USER.Name.User_Level.ToString(), string.Format("Lv{0}", accountProfile.account.lv));
                }
            }

            // Sent for every login result. Its reply sets isPayUser in
            // Lobby_rs_inapp_purchase_info.
            NetworkSession.Instant.On_rq_inapp_purchase_info(); // Become Loading bar end(1)
        }
        #endregion

        /// <summary>
        /// Passes the packet to the full-page and purchase event popups and the event page model.
        /// It then takes the first BANNER_INFO message as the attendance event URL if none is set,
        /// and rebuilds OnePlusOneEventList from the four event-link types.
        /// </summary>
        public void Login_rs_login_data_event(rs_login_event_data Protocol)
        {
            // full popup
            var eventPageData = UIModelManager.EventPageFullPopup;
            eventPageData.Set(Protocol);

            var eventPurchase = UIModelManager.EventPurchaseFullPopup;
            eventPurchase.Set(Protocol);

            // event popup
            var eventPageModel = UIModelManager.EventPagePopupModel;
            eventPageModel.NET_RS_LOGIN_EVENT_DATA(Protocol);

            // attendace event
            for (int i = 0; i < Protocol.types.Count; ++i)
            {
                // types and msgs are parallel lists. Once a URL is set it is not replaced, so only
                // the first banner entry counts, and only if the URL was empty beforehand.
                if (Protocol.types[i] == (int)EEVENT_PAGE_TYPE.BANNER_INFO &&
                    string.IsNullOrEmpty(UIModelManager.AttendanceDataModel.AttendEventURL))
                {
                    UIModelManager.AttendanceDataModel.AttendEventURL = Protocol.msgs[i];
                }
            }
            // Cleared on every packet, so the list reflects only the latest login event data.
            OnePlusOneEventList.Clear();

            for (int i = 0; i < Protocol.types.Count; ++i)
            {
                // Only the four link types are kept, each once even if the packet repeats it.
                switch ((EEVENT_PAGE_TYPE)Protocol.types[i])
                {
                    case LordeTec.EEVENT_PAGE_TYPE.EVENT_LINK_80PERCENT:
                    case LordeTec.EEVENT_PAGE_TYPE.EVENT_LINK_90PERCENT:
                    case LordeTec.EEVENT_PAGE_TYPE.EVENT_LINK_TENPAID:
                    case LordeTec.EEVENT_PAGE_TYPE.EVENT_LINK_TWENTYPAID:
                        if (!OnePlusOneEventList.Contains(Protocol.types[i]))
                            OnePlusOneEventList.Add(Protocol.types[i]);
                        break;
                }
            }
        }

        /// <summary>
        /// Redirect packets go to the same full-page event popup model as login event data.
        /// </summary>
        public void Login_rs_redirect_event(rs_redirect_event Protocol)
        {
            var eventPageData = UIModelManager.EventPageFullPopup;
            eventPageData.Set(Protocol);
        }
        #region -- Lobby --

        /// <summary>
        /// Own serial: updates the account's grade, statistics, border and avatar, and refreshes
        /// the avatar when the lobby is the current scene. Any other serial overwrites the single
        /// userInfo slot, so only the most recently requested other user is kept.
        /// </summary>
        public void Lobby_rs_user_info(rs_user_info Protocol)
        {
            if (isMySerialID(Protocol.userSerial))
            {
                byte[] grade = BitConverter.GetBytes(Protocol.grade);
                accountProfile.account.grade = grade[0];
                accountProfile.account.winCnt = Protocol.winCnt;
                accountProfile.account.playCnt = Protocol.playCnt;
                accountProfile.account.wonPrize = Protocol.wonPrize;
                accountProfile.account.consWinCnt = Protocol.consWinCnt;
                accountProfile.account.inPocketCnt = Protocol.inPocketCnt;
                accountProfile.account.successCushion = Protocol.successCushion;
                accountProfile.account.totalRank = Protocol.totalRank;
                accountProfile.account.profileBorder = Protocol.profileBorder;
                accountProfile.account.avatar = Protocol.avatar;

                // The avatar refresh is only triggered in the lobby scene.
                if (AGSceneManager.Instant.CurrScene == AGSceneManager.SceneType.LobbyScene)
                {
                    ReferenceManager.AvatarChanged();
                }
            }
            else
            {
                // Every field of the single slot is overwritten, so nothing from a previous user
                // can mix with this one.
                userInfo.serialID = Protocol.userSerial;

                byte[] grade = BitConverter.GetBytes(Protocol.grade);
                userInfo.grade = grade[0];
                userInfo.lv = Protocol.lv;
                userInfo.profile = Protocol.profile;
                userInfo.nickname = Protocol.nickname;
                userInfo.location = Protocol.location;
                userInfo.winCnt = Protocol.winCnt;
                userInfo.playCnt = Protocol.playCnt;
                userInfo.wonPrize = Protocol.wonPrize;
                userInfo.consWinCnt = Protocol.consWinCnt;
                userInfo.inPocketCnt = Protocol.inPocketCnt;
                userInfo.successCushion = Protocol.successCushion;
                userInfo.equippedCueIndex = Protocol.equippedCueIndex;
                userInfo.equippedCueGrade = Protocol.equippedCueGrade;
                userInfo.equippedCueLvl = Protocol.equippedCueLv;
                userInfo.equippedCueStatLvl = Protocol.cueAdvStat;
                userInfo.myWinCount = Protocol.myWinCount;
                userInfo.myLoseCount = Protocol.myLoseCount;
                userInfo.totalRank = Protocol.totalRank;
                userInfo.guildSerial = Protocol.guildSerial;
                userInfo.profileBorder = Protocol.profileBorder;
                userInfo.avatar = Protocol.avatar;
            }
        }

        /// <summary>
        /// A new pvp ready packet drops any championship rules saved earlier.
        /// </summary>
        public void Lobby_rs_pvp_ready(rs_pvp_ready Prootocol)
        {
            champMatchInfo = null;
        }

        /// <summary>
        /// A stage index above 0 means there is a match to rejoin. The handler creates a fresh
        /// matchRejoin, applies the stage's game info, sends the extra requests that club
        /// tournaments and card modes need, and sends the rejoin request last. A stage index of 0
        /// or below changes nothing.
        /// </summary>
        public void Reconnect_rs_pvp_rejoinable_match(rs_pvp_rejoinable_match Protocol)
        {
            // Nothing is reset when there is no match, so matchRejoin stays null as Login_rs_login
            // left it.
            if (Protocol.stageIndex > 0)
            {
                champMatchInfo = null;

                matchRejoin = new MatchRejoinInfo();
                matchRejoin.stageIndex = Protocol.stageIndex;
                RoomUtils.SetGameInfo(Protocol.stageIndex);

                // RoomUtils.SetGameInfo runs before this check, so matchType already reflects the
                // stage being rejoined.
                if (GlobalGameData.Instant.matchType == MatchType.ClubTournament)
                {
                    NetworkSession.Instant.On_rq_clubtm_info();
                    NetworkSession.Instant.On_rq_clubmtr_user_info();
                    NetworkSession.Instant.On_rq_clubmtr_match_info();
                }

                // Card data is cleared and the card list is requested before the rejoin request,
                // so card state is rebuilt from Lobby_rs_pvp_card_list.
                if (RoomUtils.Is3CushionCardMode())
                {
                    UIModelManager.CardModeDataModel.isRejoin = true;
                    UIModelManager.CardModeDataModel.Clear_All_Data();

                    NetworkSession.Instant.On_rq_pvp_card_list();
                }

                // Sent last. Its answer fills the matchRejoin object created above.
                NetworkSession.Instant.On_rq_pvp_rejoin_match();
            }
        }

        /// <summary>
        /// Fills player 1 from the local profile and equipped cue, fills player 2 from the packet,
        /// and copies table, turn and timing state into matchRejoin. matchRejoin must already
        /// exist, which Reconnect_rs_pvp_rejoinable_match ensures; otherwise the first matchRejoin
        /// field assignment throws.
        /// </summary>
        public void Reconnect_rs_pvp_rejoin_match(rs_pvp_rejoin_match Protocol)
        {
            // The coin amount held for the match starts from the current coin balance.
            AccountProfile.money.MatchHavingCoin = AccountProfile.money.Coin;

            matchPlayer1.serialID = accountProfile.account.serialID;
            matchPlayer1.nickName = accountProfile.account.nickName;
            matchPlayer1.profileURL = accountProfile.account.profileURL;
            byte[] grade = BitConverter.GetBytes(accountProfile.account.grade);
            matchPlayer1.grade = grade[0];
            matchPlayer1.lv = accountProfile.account.lv;
            matchPlayer1.cueIndex = (int)accountProfile.account.equippedCueSerial;
            matchPlayer1.cueGrade = CueModel.MyCue.ThisCueData.Grade;
            matchPlayer1.cueLevel = CueModel.MyCue.ThisCueData.CurrLvl;
            matchPlayer1.cueAdvStat = CueModel.MyCue.ThisCueData.CurrStatLvs;
            matchPlayer1.havingMoney = accountProfile.money.Coin;
            matchPlayer1.takeMyMoney = Protocol.takeMoney1;
            matchPlayer1.aiPlayer = false;
            matchPlayer1.profileBorder = accountProfile.account.profileBorder;
            matchPlayer1.avatar = accountProfile.account.avatar;

            matchPlayer2.serialID = Protocol.userSerial;
            matchPlayer2.nickName = Protocol.nickname;
            matchPlayer2.profileURL = Protocol.profile;
            grade = BitConverter.GetBytes(Protocol.grade);
            matchPlayer2.grade = grade[0];
            matchPlayer2.lv = Protocol.lv;
            matchPlayer2.cueIndex = Protocol.cueIndex;
            matchPlayer2.cueGrade = Protocol.cueGrade;
            matchPlayer2.cueLevel = Protocol.cueLevel;
            matchPlayer2.cueAdvStat = Protocol.cueAdvStat.ToArray();
            matchPlayer2.havingMoney = Protocol.havingMoney;
            matchPlayer2.takeMyMoney = Protocol.takeMoney2;
            matchPlayer2.aiPlayer = Protocol.aiPlayer == 0 ? false : true;
            matchPlayer2.profileBorder = Protocol.profileBorder;
            matchPlayer2.avatar = Protocol.avatar;

            // The opponent's cue is set only when one is equipped; otherwise CueModel keeps its
            // previous opponent cue.
            if (Protocol.cueIndex != (int)ECueIndex_hardCoded.NOT_EQUIP_ID)
            {
                CueModel.SetOpponentCue(Protocol.cueIndex, Protocol.cueGrade, Protocol.cueLevel, Protocol.cueAdvStat);
            }

            // Both the prize text and the entry fee are taken from this packet, overriding any
            // value set earlier.
            MatchPrizeMoney = RoomUtils.MatchPrizeMoneyParse(Protocol.entryFee);
            MatchEntryFee = Protocol.entryFee;

            // These are the state fields the game needs to rebuild the table: seed, balls, turn,
            // timers, pockets and money.
            matchRejoin.randomSeed = Protocol.initValue;
            matchRejoin.myBall = Protocol.myBall;
            matchRejoin.ballState = Protocol.ballState;
            matchRejoin.matchState = Protocol.matchState;
            matchRejoin.turnPlayer = Protocol.turnPlayer;
            matchRejoin.matchTime = Protocol.matchTime;
            matchRejoin.turnTime = Protocol.turnTime;
            matchRejoin.remainTime = Protocol.remainTime;
            matchRejoin.pocketState = Protocol.pocketState;
            matchRejoin.comboCount = Protocol.comboCount;
            matchRejoin.tableMoney = Protocol.tableMoney;
            matchRejoin.takeMyMoney = Protocol.takeMoney1;
            matchRejoin.disconnectWarning = Protocol.noMoreDisconn;
            matchRejoin.tableBytePosInfo = Protocol.tableInfo;
            matchRejoin.tableByteRotInfo = Protocol.ballDirInfo;
            matchRejoin.cueBallBytePos = Protocol.cueBallPos;
        }

        /// <summary>
        /// Same as Reconnect_rs_pvp_rejoin_match, except that player 1's border and avatar are set
        /// while player 2's are not, and card lists are copied when the packet carries them.
        /// </summary>
        public void Reconnect_rs_pvp_rejoin_b_match(rs_pvp_rejoin_match_b Protocol)
        {
            AccountProfile.money.MatchHavingCoin = AccountProfile.money.Coin;

            matchPlayer1.serialID = accountProfile.account.serialID;
            matchPlayer1.nickName = accountProfile.account.nickName;
            matchPlayer1.profileURL = accountProfile.account.profileURL;
            byte[] grade = BitConverter.GetBytes(accountProfile.account.grade);
            matchPlayer1.grade = grade[0];
            matchPlayer1.lv = accountProfile.account.lv;
            matchPlayer1.cueIndex = (int)accountProfile.account.equippedCueSerial;
            matchPlayer1.cueGrade = CueModel.MyCue.ThisCueData.Grade;
            matchPlayer1.cueLevel = CueModel.MyCue.ThisCueData.CurrLvl;
            matchPlayer1.cueAdvStat = CueModel.MyCue.ThisCueData.CurrStatLvs;
            matchPlayer1.havingMoney = accountProfile.money.Coin;
            matchPlayer1.takeMyMoney = Protocol.takeMoney1;
            matchPlayer1.aiPlayer = false;
            matchPlayer1.profileBorder = accountProfile.account.profileBorder;
            matchPlayer1.avatar = accountProfile.account.avatar;

            matchPlayer2.serialID = Protocol.userSerial;
            matchPlayer2.nickName = Protocol.nickname;
            matchPlayer2.profileURL = Protocol.profile;
            grade = BitConverter.GetBytes(Protocol.grade);
            matchPlayer2.grade = grade[0];
            matchPlayer2.lv = Protocol.lv;
            matchPlayer2.cueIndex = Protocol.cueIndex;
            matchPlayer2.cueGrade = Protocol.cueGrade;
            matchPlayer2.cueLevel = Protocol.cueLevel;
            matchPlayer2.cueAdvStat = Protocol.cueAdvStat.ToArray();
            matchPlayer2.havingMoney = Protocol.havingMoney;
            matchPlayer2.takeMyMoney = Protocol.takeMoney2;
            matchPlayer2.aiPlayer = Protocol.aiPlayer == 0 ? false : true;

            if (Protocol.cueIndex != (int)ECueIndex_hardCoded.NOT_EQUIP_ID)
            {
                CueModel.SetOpponentCue(Protocol.cueIndex, Protocol.cueGrade, Protocol.cueLevel, Protocol.cueAdvStat);
            }

            MatchPrizeMoney = RoomUtils.MatchPrizeMoneyParse(Protocol.entryFee);
            MatchEntryFee = Protocol.entryFee;


            matchRejoin.randomSeed = Protocol.initValue;
            matchRejoin.myBall = Protocol.myBall;
            matchRejoin.ballState = Protocol.ballState;
            matchRejoin.matchState = Protocol.matchState;
            matchRejoin.turnPlayer = Protocol.turnPlayer;
            matchRejoin.matchTime = Protocol.matchTime;
            matchRejoin.turnTime = Protocol.turnTime;
            matchRejoin.remainTime = Protocol.remainTime;
            matchRejoin.pocketState = Protocol.pocketState;
            matchRejoin.comboCount = Protocol.comboCount;
            matchRejoin.tableMoney = Protocol.tableMoney;
            matchRejoin.takeMyMoney = Protocol.takeMoney1;
            matchRejoin.disconnectWarning = Protocol.noMoreDisconn;
            matchRejoin.tableBytePosInfo = Protocol.tableInfo;
            matchRejoin.tableByteRotInfo = Protocol.ballDirInfo;
            matchRejoin.cueBallBytePos = Protocol.cueBallPos;

            // Only myCard is checked for null; when it is present, otherCard is read as well.
            if (Protocol.myCard != null)
            {
                matchRejoin.myCardList = new List<int>();
                for (int i = 0; i < Protocol.myCard.Count; ++i)
                {
                    matchRejoin.myCardList.Add(Protocol.myCard[i]);
                }

                matchRejoin.otherCardList = new List<int>();
                for (int i = 0; i < Protocol.otherCard.Count; ++i)
                {
                    matchRejoin.otherCardList.Add(Protocol.otherCard[i]);
                }
            }
        }

        /// <summary>
        /// Only forwards the end-of-list signal; the sale items are not stored here.
        /// </summary>
        public void Lobby_rs_item_sale_data_list_end(rs_item_sale_data_list_end Protocol)
        {
            ReferenceManager.ReceivedSalesItemData();
        }

        /// <summary>
        /// Copies tunables from the server into UIDefine and local flags. Rates arrive multiplied
        /// by 1000: dectrRate 250 gives a return rate of 0.25, and equalCharExpRate 1500 gives 1.5.
        /// </summary>
        public void Lobby_rs_server_features(rs_server_features Protocol)
        {
            UIDefine.DisassembleCost = Protocol.dectrCost;
            // Multiplying by 0.001f makes a float result even if the field is an integer.
            UIDefine.DisassembleReturnRate = Protocol.dectrRate * 0.001f;
            UIDefine.DisassembleSmallCard = Protocol.dectrExpMateCount1.ToArray();
            UIDefine.DisassembleMidCard = Protocol.dectrExpMateCount2.ToArray();

            // 연습장/친선전/챔피언쉽 관련 플래그
            LobbyBlock[0] = (Protocol.stageFlag & 1) == 1;
            // Each flag tests one bit of stageFlag: a value of 5 (binary 101) sets flags 0 and 2
            // to true and flags 1 and 3 to false.
            LobbyBlock[1] = (Protocol.stageFlag & 2) == 2;
            LobbyBlock[2] = (Protocol.stageFlag & 4) == 4;
            LobbyBlock[3] = (Protocol.stageFlag & 8) == 8;
            // Profile
            LobbyBlock[4] = false;

            // Only the value 1 sets the flag; any other value clears it.
            DisableInviteNickname = Protocol.recommenderRegister == 1 ? true : false;

            UIDefine.ClubLeagueMaxMemberCount = Protocol.leagueMemberCount;
            // Divided by 1000, the same scale the lucky gauge packets use for each player's value.
            UIDefine.MaxLuckyGauge = Protocol.maxLuckyGauge / 1000;
            UIDefine.EqualCharExpRate = Protocol.equalCharExpRate / 1000f;
            UIDefine.DiffCharExpRate = Protocol.diffCharExpRate / 1000f;
            UIDefine.MaxCharSkillCount = Protocol.maxCharSkillUseCount;
        }
        //Champion Ship Information
        public void Lobby_rs_champ_match_info(rs_champ_match_info Protocol)
        {
            // Replaces any earlier championship rules with a new object; AssionChampionMatchInfo
            // builds the same object from local values.
            champMatchInfo = new ChampionMatchInfo();
            champMatchInfo.gameRoomRule1 = (BS_DATA.EGAME_ROOM_RULE1)Protocol.gameRule;
            champMatchInfo.targetScore = Protocol.targetScore;
        }

        /// <summary>
        /// Starts a new match view: it sets the current room, clears the opponent-left and closed
        /// flags, resets the seed, cushion money and card lists, fills player 1 from the profile
        /// and player 2 from the packet, and takes the series scores from the packet.
        /// </summary>
        public void Lobby_rs_pvp_match_info(rs_pvp_match_info Protocol)
        {
            GlobalGameData.Instant.CurrentRoomIndex = Protocol.stageIndex;
            OpponentLeft = false;

            // Card lists are set to null rather than emptied; readers must check for null.
            matchInfo.pvpClosed = false;
            matchInfo.randomSeed = Protocol.initValue;
            matchInfo.cushion3TakeMoney = 0;
            matchInfo.cushion3TakenMoney = 0;
            matchInfo.myCardList = null;
            matchInfo.otherCardList = null;

            // Border, emblem and avatar are not set for either player here; the _b variant below
            // sets them.
            matchPlayer1.serialID = accountProfile.account.serialID;
            matchPlayer1.nickName = accountProfile.account.nickName;
            matchPlayer1.profileURL = accountProfile.account.profileURL;
            byte[] grade = BitConverter.GetBytes(accountProfile.account.grade);
            matchPlayer1.grade = grade[0];
            matchPlayer1.lv = accountProfile.account.lv;
            matchPlayer1.cueIndex = (int)accountProfile.account.equippedCueSerial;
            matchPlayer1.cueGrade = CueModel.MyCue.ThisCueData.Grade;
            matchPlayer1.cueLevel = CueModel.MyCue.ThisCueData.CurrLvl;
            matchPlayer1.cueAdvStat = CueModel.MyCue.ThisCueData.CurrStatLvs;
            matchPlayer1.havingMoney = accountProfile.money.Coin;
            matchPlayer1.takeMyMoney = 0;
            matchPlayer1.aiPlayer = false;

            matchPlayer2.serialID = Protocol.userSerial;
            matchPlayer2.nickName = Protocol.nickname;
            matchPlayer2.profileURL = Protocol.profile;
            grade = BitConverter.GetBytes(Protocol.grade);
            matchPlayer2.grade = grade[0];
            matchPlayer2.lv = Protocol.lv;
            matchPlayer2.cueIndex = Protocol.cueIndex;
            matchPlayer2.cueGrade = Protocol.cueGrade;
            matchPlayer2.cueLevel = Protocol.cueLevel;
            matchPlayer2.cueAdvStat = Protocol.cueAdvStat.ToArray();
            matchPlayer2.havingMoney = Protocol.coin;
            matchPlayer2.takeMyMoney = 0;
            matchPlayer2.aiPlayer = false;

            // The opponent cue is set only when the opponent has one equipped.
            if (Protocol.cueIndex != (int)ECueIndex_hardCoded.NOT_EQUIP_ID)
            {
                CueModel.SetOpponentCue(matchPlayer2.cueIndex, matchPlayer2.cueGrade, matchPlayer2.cueLevel, Protocol.cueAdvStat);
            }

            // Scores come from the server's win counts, not from any local tally.
            myMatchScore = Protocol.myWinCount;
            opponentMatchScore = Protocol.otherWinCount;

            // The game-table prize for the current room is used only when no entry-fee packet has
            // already set the text.
            if (string.IsNullOrEmpty(MatchPrizeMoney))
            {
                MatchPrizeMoney = GeneralUtils.MoneyLimitParse(TableUtil.gameTable(GlobalGameData.Instant.CurrentRoomIndex).game_RoomPrizeGold);
            }
        }

        // 플레이어2 정보	5070
        public void Lobby_rs_pvp_match_info_b(rs_pvp_match_info_b Protocol)
        {
            // Same reset and fill as Lobby_rs_pvp_match_info, plus borders, emblems, avatars and
            // the opponent's AI flag. Afterwards it builds an analytics label from game type and
            // mode: a three-cushion race on stage 12 gives "3race_12", and an 8-ball stage 12
            // gives "8_12".
            GlobalGameData.Instant.CurrentRoomIndex = Protocol.stageIndex;
            OpponentLeft = false;

            matchInfo.pvpClosed = false;
            matchInfo.randomSeed = Protocol.initValue;
            matchInfo.cushion3TakeMoney = 0;
            matchInfo.cushion3TakenMoney = 0;
            matchInfo.myCardList = null;
            matchInfo.otherCardList = null;

            matchPlayer1.serialID = accountProfile.account.serialID;
            matchPlayer1.nickName = accountProfile.account.nickName;
            matchPlayer1.profileURL = accountProfile.account.profileURL;
            byte[] grade = BitConverter.GetBytes(accountProfile.account.grade);
            matchPlayer1.grade = grade[0];
            matchPlayer1.lv = accountProfile.account.lv;
            // Player 1's cue index is taken from the equipped cue's serial in CueModel rather than
            // from the profile field used by the other match handlers.
            matchPlayer1.cueIndex = (int)CueModel.MyCue.ThisCueData.Serial;
            matchPlayer1.cueGrade = CueModel.MyCue.ThisCueData.Grade;
            matchPlayer1.cueLevel = CueModel.MyCue.ThisCueData.CurrLvl;
            matchPlayer1.cueAdvStat = CueModel.MyCue.ThisCueData.CurrStatLvs;
            matchPlayer1.havingMoney = accountProfile.money.Coin;
            matchPlayer1.takeMyMoney = 0;
            matchPlayer1.aiPlayer = false;
            matchPlayer1.profileBorder = accountProfile.account.profileBorder;
            matchPlayer1.emblemBorder = UIModelManager.MyClub.MyClubData.EmblemBorder;
            matchPlayer1.avatar = accountProfile.account.avatar;

            matchPlayer2.serialID = Protocol.userSerial;
            matchPlayer2.nickName = Protocol.nickname;
            matchPlayer2.profileURL = Protocol.profile;
            grade = BitConverter.GetBytes(Protocol.grade);
            matchPlayer2.grade = grade[0];
            matchPlayer2.lv = Protocol.lv;
            matchPlayer2.cueIndex = Protocol.cueIndex;
            matchPlayer2.cueGrade = Protocol.cueGrade;
            matchPlayer2.cueLevel = Protocol.cueLevel;
            matchPlayer2.cueAdvStat = Protocol.cueAdvStat.ToArray();
            matchPlayer2.havingMoney = Protocol.coin;
            matchPlayer2.takeMyMoney = 0;
            matchPlayer2.aiPlayer = Protocol.aiPlayer == 0 ? false : true;
            matchPlayer2.profileBorder = Protocol.profileBorder;
            matchPlayer2.emblemBorder = Protocol.emblemBorder;
            MatchPlayer2.avatar = Protocol.avatar;

            // As above, the opponent's cue is set only when one is equipped.
            if (Protocol.cueIndex != (int)ECueIndex_hardCoded.NOT_EQUIP_ID)
            {
                CueModel.SetOpponentCue(matchPlayer2.cueIndex, matchPlayer2.cueGrade, matchPlayer2.cueLevel, Protocol.cueAdvStat);
            }

            myMatchScore = Protocol.myWinCount;
            opponentMatchScore = Protocol.otherWinCount;

            if (string.IsNullOrEmpty(MatchPrizeMoney))
            {
                MatchPrizeMoney = GeneralUtils.MoneyLimitParse(TableUtil.gameTable(GlobalGameData.Instant.CurrentRoomIndex).game_RoomPrizeGold);
            }

            //
            // 게임 시작, Firebase / Flurry 로그
            //
            BS_GAMETABLE nTable = TableUtil.gameTable(Protocol.stageIndex);
            // Stays empty for game types that match none of the three checks, and then no
            // start-ball event is sent.
            string eventName = string.Empty;

            //
            // 3목(3Cushion)
            //
            if (RoomUtils.Is3Cushion(nTable))
            {
                // <레이스>
                if (RoomUtils.IsCurrentMatchRace())
                {
                    eventName = string.Format("3race_{0}", Protocol.stageIndex);
                }
                // <카드>
                else if (RoomUtils.Is3CushionCardMode(nTable))
                {
                    // For card mode, an extra event records whether any card mode slot holds a
                    // value above CardMode_TurnResume.
                    bool isEquip = false;
                    eventName = string.Format("3card_{0}", Protocol.stageIndex);

                    var nCureData = CueModel.MyEquippedCueData();
                    for (int i = 0; i < nCureData.CardmodeSlot.Length; ++i)
                    {
                        // The first slot over the threshold is enough; the loop stops there.
                        if (nCureData.CardmodeSlot[i] > (int)ECardModeRune_hardCoded.CardMode_TurnResume)
                        {
                            isEquip = true;
                            break;
                        }
                    }

                    // Flurry        <시작볼 시작옵션 사용여부>
                    // Firebase <시작볼 시작옵션 사용여부>
                    string optStr = isEquip ? "Equip" : "None";
                    FlurryEvent.SendFlurryEvent(PLAY.EventName, PLAY.Name.Start_Ball_Option.ToString(), optStr);
                    ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(PLAY.EventName, PLAY.Name.Start_Ball_Option.ToString(), optStr);
                }
                // <일반>
                else
                {
                    eventName = string.Format("3_{0}", Protocol.stageIndex);
                }
            }
            //
            // 4구(4Ball)
            //
            else if (RoomUtils.Is4Ball(nTable))
            {
                // <레이스>
                if (RoomUtils.IsCurrentMatchRace())
                {
                    eventName = string.Format("4race_{0}", Protocol.stageIndex);
                }
                // <카드>
                else if (RoomUtils.Is3CushionCardMode(nTable))
                {
                    eventName = string.Format("4card_{0}", Protocol.stageIndex);
                }
                // <일반>
                else
                {
                    eventName = string.Format("4_{0}", Protocol.stageIndex);
                }
            }
            //
            // 8구(8Ball)
            //
            else if (RoomUtils.Is8BallMatch(nTable))
            {
                eventName = string.Format("8_{0}", Protocol.stageIndex);
            }

            // Flurry        <Play : 시작볼 해당 3목 카드모드 연습모드 > 정보확인
            // Firebase <Play : 시작볼 해당 3목 카드모드 연습모드 > 정보확인
            if (eventName != string.Empty)
            {
                // Both analytics services receive the same label.
                FlurryEvent.SendFlurryEvent(PLAY.EventName, PLAY.Name.Start_Ball.ToString(), eventName);
                ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(PLAY.EventName, PLAY.Name.Start_Ball.ToString(), eventName);
            }
        }
        #endregion

        // Only Card Mode
        public void Lobby_rs_pvp_card_list(rs_pvp_card_list Protocol)
        {
            // Merges the server's card list into the card mode model. Player 1 cards are added
            // only if their serial is new. Player 2 cards are updated in place if their serial is
            // known and added otherwise. Events are appended, and rune slots and values are zeroed
            // and then refilled from the packet.
            var model = UIModelManager.CardModeDataModel;
            model.LastProtocol = Protocol;

            // Holds player 2's position in p2CardInfo for the in-place update below.
            int nProtocolIndex = 0;

            // serial, index, turn, type and owner are parallel lists read at the same position.
            for (int i = 0; i < Protocol.serial.Count; i++)
            {
                // Owner types other than Player1 and Player2 match no case and are skipped.
                switch ((CardModeModel.OwnerType)Protocol.owner[i])
                {
                    case CardModeModel.OwnerType.Player1:
                        // Cards already known for player 1 are left unchanged, and new ones also
                        // go into new_p1CardInfo.
                        if (model.p1CardInfo.Exists(x => x.serial == Protocol.serial[i]) == true)
                            continue;

                        CardModeModel.CardInfo cardInfo1 = new CardModeModel.CardInfo();
                        cardInfo1.serial = Protocol.serial[i];
                        cardInfo1.index = Protocol.index[i];
                        cardInfo1.turn = Protocol.turn[i];
                        cardInfo1.cardType = (CardModeModel.CardType)Protocol.type[i];
                        cardInfo1.ownerType = (CardModeModel.OwnerType)Protocol.owner[i];
                        model.p1CardInfo.Add(cardInfo1);
                        model.new_p1CardInfo.Add(cardInfo1);

                        continue;

                    case CardModeModel.OwnerType.Player2:
                        // Known player 2 cards are overwritten field by field, and only cards
                        // added for the first time go into new_p2CardInfo.
                        if (model.p2CardInfo.Exists(x => x.serial == Protocol.serial[i]) == true)
                        {
                            // FindIndex repeats the Exists search; a result below zero skips the
                            // entry.
                            nProtocolIndex = model.p2CardInfo.FindIndex(x => x.serial == Protocol.serial[i]);

                            if (nProtocolIndex < 0)
                                continue;

                            model.p2CardInfo[nProtocolIndex].serial = Protocol.serial[i];
                            model.p2CardInfo[nProtocolIndex].index = Protocol.index[i];
                            model.p2CardInfo[nProtocolIndex].turn = Protocol.turn[i];
                            model.p2CardInfo[nProtocolIndex].cardType = (CardModeModel.CardType)Protocol.type[i];
                            model.p2CardInfo[nProtocolIndex].ownerType = (CardModeModel.OwnerType)Protocol.owner[i];
                        }
                        else
                        {
                            CardModeModel.CardInfo cardInfo2 = new CardModeModel.CardInfo();
                            cardInfo2.serial = Protocol.serial[i];
                            cardInfo2.index = Protocol.index[i];
                            cardInfo2.turn = Protocol.turn[i];
                            cardInfo2.cardType = (CardModeModel.CardType)Protocol.type[i];
                            cardInfo2.ownerType = (CardModeModel.OwnerType)Protocol.owner[i];
                            model.p2CardInfo.Add(cardInfo2);
                            model.new_p2CardInfo.Add(cardInfo2);

                            continue;
                        }
                        break;
                }
            }

            // Events are appended and never cleared here, so the model's EventList grows with
            // every packet.
            for (int i = 0; i < Protocol.eventType.Count; ++i)
            {
                CardModeModel.EventQueue eventQueue = new CardModeModel.EventQueue();
                eventQueue.eventType = (CardModeModel.PVP_CARD_HISTORY_TYPE)Protocol.eventType[i];
                eventQueue.ownerType = (CardModeModel.OwnerType)Protocol.eventOwner[i];
                eventQueue.param1 = Protocol.eventParam1[i];
                eventQueue.param2 = Protocol.eventParam2[i];
                eventQueue.param3 = Protocol.eventParam3[i];

                model.EventList.Add(eventQueue);
            }

            // Clearing first means slots that the packet does not mention end up as 0. A packet
            // with more runes than the array holds throws.
            for (int i = 0; i < UIModelManager.CardModeDataModel.RuneSlot.Length; ++i)
            {
                UIModelManager.CardModeDataModel.RuneSlot[i] = 0;
            }

            for (int i = 0; i < UIModelManager.CardModeDataModel.RuneValue.Length; ++i)
            {
                UIModelManager.CardModeDataModel.RuneValue[i] = 0;
            }

            // Fills from position 0, so the packet's order is the slot order.
            for (int i = 0; i < Protocol.rune.Count; ++i)
            {
                UIModelManager.CardModeDataModel.RuneSlot[i] = Protocol.rune[i];
            }

            for (int i = 0; i < Protocol.runeValue.Count; ++i)
            {
                UIModelManager.CardModeDataModel.RuneValue[i] = Protocol.runeValue[i];
            }
        }

        // The owner of the room has given up the matchmaking.
        public void Lobby_rs_pvp_closed(rs_pvp_closed Protocol)
        {
            // Only flags the match as closed; the flag is reset by the next match-info packet or
            // by club league match info.
            matchInfo.pvpClosed = true;
        }

        /// <summary>
        /// True only when the leaving serial is the current opponent; a leave packet for anyone
        /// else sets the flag to false.
        /// </summary>
        public void Lobby_rs_pvp_leave(rs_pvp_leave Protocol)
        {
            OpponentLeft = Protocol.userSerial == matchPlayer2.serialID;
        }

        // From select_exit...
        public void Lobby_rs_pvp_unregister(rs_pvp_unregister Protocol)
        {
            // Only lets input through again after leaving the queue.
            PopupManager.Instant.AllowInput();
        }

        /// <summary>
        /// The amount held for the match, the prize text and the entry fee all come from the
        /// server.
        /// </summary>
        public void Lobby_rs_pvp_entry_fee(rs_pvp_entry_fee Protocol)
        {
            AccountProfile.money.MatchHavingCoin = Protocol.havingMoney;
            MatchPrizeMoney = RoomUtils.MatchPrizeMoneyParse(Protocol.entryFee);
            MatchEntryFee = Protocol.entryFee;
        }
        /// <summary>
        ///  Player2 Information.
        /// </summary>
        public void Lobby_rs_group_match_user_info(rs_group_match_user_info Protocol)
        {
            // Update Local User
            matchPlayer1.grade = accountProfile.account.grade;
            // Refreshes player 1 from the profile. For a geo-matched one-on-one it fills player 2
            // from the first entry of the lists. Otherwise it stores the whole list as group match
            // data, with zeroed winners and scores, and in tournaments resets all seven bracket
            // slots.
            matchPlayer1.lv = accountProfile.account.lv;
            matchPlayer1.nickName = accountProfile.account.nickName;
            matchPlayer1.profileURL = accountProfile.account.profileURL;
            matchPlayer1.havingMoney = accountProfile.money.Coin;
            matchPlayer1.avatar = accountProfile.account.avatar;
            matchPlayer1.profileBorder = accountProfile.account.profileBorder;

            // Geo matching 1 vs 1 player2 Info.
            if (GlobalGameData.Instant.isGeoMatch && GlobalGameData.Instant.matchType == MatchType.OneVSOne)
            {
                // Only position 0 is read, so a geo one-on-one expects exactly one opponent in the
                // lists.
                matchPlayer2.serialID = Protocol.userSerial[0];
                matchPlayer2.nickName = Protocol.nickname[0];
                matchPlayer2.profileURL = Protocol.profile[0];
                byte[] grade = BitConverter.GetBytes(Protocol.grade[0]);
                matchPlayer2.grade = grade[0];
                matchPlayer2.lv = Protocol.lv[0];
                matchPlayer2.avatar = Protocol.avatar[0];
                matchPlayer2.profileBorder = Protocol.profileBorder[0];

                // The table prize is used only when the prize text is still empty.
                if (string.IsNullOrEmpty(MatchPrizeMoney))
                {
                    MatchPrizeMoney = GeneralUtils.MoneyLimitParse(TableUtil.gameTable(GlobalGameData.Instant.CurrentRoomIndex).game_RoomPrizeGold);
                }
            }
            // Tournament, Race Info.
            else
            {
                // The list fields are stored as the packet's own list objects, and grade is
                // rebuilt as low bytes, as elsewhere.
                groupMatchPlayerInfo.userSerial = Protocol.userSerial;
                groupMatchPlayerInfo.nickname = Protocol.nickname;
                groupMatchPlayerInfo.profile = Protocol.profile;
                groupMatchPlayerInfo.lvl = Protocol.lv;
                groupMatchPlayerInfo.avatar = Protocol.avatar;
                groupMatchPlayerInfo.profileBorder = Protocol.profileBorder;

                groupMatchPlayerInfo.grade = new List<int>();
                for (int i = 0; i < Protocol.grade.Count; ++i)
                {
                    byte[] grade = BitConverter.GetBytes(Protocol.grade[i]);
                    groupMatchPlayerInfo.grade.Add(grade[0]);
                }

                // Winners and scores get one zero per user, so Lobby_rs_race_match_info and
                // Lobby_rs_race_result can index them by the position of a serial.
                groupMatchPlayerInfo.winner = new List<int>();
                for (int i = 0; i < groupMatchPlayerInfo.userSerial.Count; ++i)
                {
                    groupMatchPlayerInfo.winner.Add(0);
                }

                groupMatchPlayerInfo.score = new List<int>();
                for (int i = 0; i < groupMatchPlayerInfo.userSerial.Count; ++i)
                {
                    groupMatchPlayerInfo.score.Add(0);
                }

                // Later user-count packets overwrite this value directly.
                GroupMatchUserCount = groupMatchPlayerInfo.userSerial.Count;

                // Resets the bracket before any tournament match info arrives, so SortInfo never
                // sees null slots or results from a previous tournament.
                if (GlobalGameData.Instant.matchType == MatchType.Tournament)
                {
                    for (int i = 0; i < 7; i++)
                        tournamentInfo[i] = new TournamentInfo();
                }
            }
        }

        // TOURNAMENT Match Category
        public void Lobby_rs_tournament_match_info(rs_tournament_match_info Protocol)
        {
            // Stores the seven-entry status and serial lists, then SortInfo copies them into the
            // bracket slots and works out the winners.
            tournamentMatchInfo.matchStatus = Protocol.matchState;
            tournamentMatchInfo.userSerial1 = Protocol.userSerial1;
            tournamentMatchInfo.userSerial2 = Protocol.userSerial2;

            SortInfo();
        }

        // TOURNAMENT Final Winner
        public void Lobby_rs_tournament_result(rs_tournament_result Protocol)
        {
            // The final is slot 6; status 3 marks it closed, as the existing comment says.
            tournamentInfo[6].winnerSerial = Protocol.winnerSerial;
            tournamentInfo[6].matchStatus = 3; // MatchState.Closed
        }

        /// <summary>
        /// Overwrites the count that Lobby_rs_group_match_user_info derived from the list length.
        /// </summary>
        public void Lobby_rs_group_match_user_count(rs_group_match_user_count Protocol)
        {
            GroupMatchUserCount = Protocol.userCount;
        }

        /// <summary>
        /// Appends one page of friends to the parallel lists of GameFriends, creating it if needed.
        /// Grade is reduced to its low byte as in the other handlers.
        /// </summary>
        public void Lobby_rs_friend_list(rs_friend_list Protocol)
        {
            // Created lazily, so the object exists after the first page even if it was null
            // before.
            if (GameFriends == null)
            {
                GameFriends = new GameFriends();
            }

            GameFriends.userSerial.AddRange(Protocol.userSerial);
            GameFriends.nickName.AddRange(Protocol.nickName);
            GameFriends.profileImageUrl.AddRange(Protocol.profile);
            GameFriends.location.AddRange(Protocol.location);
            // Each grade is converted separately before the whole list is appended, which keeps it
            // at the same positions as the other lists.
            var grade = new List<int>();
            for (int i = 0; i < Protocol.grade.Count; ++i)
            {
                byte[] param1 = BitConverter.GetBytes(Protocol.grade[i]);
                grade.Add(param1[0]);
            }
            GameFriends.grade.AddRange(grade);
            GameFriends.lvl.AddRange(Protocol.lv);
            GameFriends.score.AddRange(Protocol.score);
            GameFriends.lastBattleTime.AddRange(Protocol.lastBattleTime);
            GameFriends.avatar.AddRange(Protocol.avatar);
            GameFriends.profileBorder.AddRange(Protocol.profileBorder);
        }

        /// <summary>
        /// Only signals that all friend pages have arrived.
        /// </summary>
        public void Lobby_rs_friend_list_end(rs_friend_list_end Protocol)
        {
            ReferenceManager.ReceivedGameFriendDataReady();
        }

        /// <summary>
        /// Result 1 means the account was removed: the handler logs success, deletes every
        /// PlayerPrefs key, including the stored IDs and options, logs out of FacebookPlatform and
        /// quits. Any other result logs failure and shows a toast.
        /// </summary>
        void RS_Unregister_account(rs_unregist_account Protocol)
        {
            PopupManager.Instant.HideLoadingScreen();
            // Like registration and login, this handler uses 1 for success.
            if (Protocol.result == 1)
            {
                FlurryEvent.SendFlurryEvent(LOBBY.Setting.EventName, LOBBY.Setting.Name.Setting_DropOut.ToString(), "Success");
                ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(LOBBY.Setting.EventName, LOBBY.Setting.Name.Setting_DropOut.ToString(), "Success");

                // DeleteAll also removes the options and message order, so the next start sees a
                // fresh device.
                PlayerPrefsX.DeleteAll();
                FacebookPlatform.Instant.Logout();
                Application.Quit();
            }
            else
            {
                FlurryEvent.SendFlurryEvent(LOBBY.Setting.EventName, LOBBY.Setting.Name.Setting_DropOut.ToString(), "Fail");
                ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(LOBBY.Setting.EventName, LOBBY.Setting.Name.Setting_DropOut.ToString(), "Fail");
                PopupManager.Instant.AddToastMsg(null, "탈퇴 처리에 실패 하였습니다.");
            }
        }

        /// <summary>
        /// Appends friends whose facebookID is not already in kakaoID, keeping all parallel lists
        /// the same length. KAppFriends must already exist.
        /// </summary>
        public void Lobby_rs_facebook_friend_list(rs_facebook_friend_list Protocol)
        {
            for (int i = 0; i < Protocol.facebookID.Count; ++i)
            {
                LogFile.Write("KAppFriends : " + Protocol.nickName[i] + " " + Protocol.facebookID[i]);
                // The duplicate test uses only the ID, so a repeated friend keeps its first data.
                if (KAppFriends.kakaoID.Contains(Protocol.facebookID[i]))
                    continue;

                KAppFriends.userSerial.Add(Protocol.userSerial[i]);
                KAppFriends.kakaoID.Add(Protocol.facebookID[i]);
                KAppFriends.nickName.Add(Protocol.nickName[i]);
                KAppFriends.profileImageUrl.Add(Protocol.profile[i]);
                KAppFriends.location.Add(Protocol.location[i]);
                KAppFriends.grade.Add(BitConverter.GetBytes(Protocol.grade[i])[0]);
                KAppFriends.lvl.Add(Protocol.lv[i]);
                KAppFriends.score.Add(Protocol.score[i]);
                KAppFriends.lastBattleTime.Add(Protocol.lastBattleTime[i]);
                KAppFriends.elapsePresentTime.Add(Protocol.elapsePresentTime[i]);
                KAppFriends.avatar.Add(Protocol.avatar[i]);
                KAppFriends.profileBorder.Add(Protocol.profileBorder[i]);
            }
        }

        /// <summary>
        /// Adds one true messageBlocked entry for every ID already in the list. Since nothing
        /// clears messageBlocked here, a second end packet appends another full set.
        /// </summary>
        public void Lobby_rs_facebook_friend_list_end(rs_facebook_friend_list_end Protocol)
        {
            if (KAppFriends != null)
            {
                // Skipped when KAppFriends is null; the two notifications below are still sent.
                for (int i = 0; i < KAppFriends.kakaoID.Count; ++i)
                {
                    KAppFriends.messageBlocked.Add(true);
                }
            }
            ReferenceManager.ReceivedFBFriendEndData(Protocol);
            ReferenceManager.ReceivedKakaoFriendDataReady();
        }

        #region -- check attendance, daily reward --

        /// <summary>
        /// Attendance check results are not stored here; the packet only triggers three
        /// confirmation requests, whose answers come back through the confirm handlers.
        /// </summary>
        public void Lobby_rs_check_attendance(rs_check_attendance Protocol)
        {
            NetworkSession.Instant.On_rq_confirm_daily_rank_reward();
            NetworkSession.Instant.On_rq_rb_confirm_weekresult();
            NetworkSession.Instant.On_rq_champ_confirm_weekresult();
        }

        public void Lobby_use_coupon(rs_use_coupon Protocol)
        {
            ReferenceManager.CouponResultData(Protocol);
        }

        /// <summary>
        /// Ranking data arrives as a sequence of packets per rank type. The counter for the type is
        /// incremented first. Type 3 is a single friend-rank packet. For the other types, packets 1
        /// to 5 append list pages, the fifth hands the list to RankingMenu, and the sixth is the
        /// player's own rank and resets the counter, so the next round starts over at 1.
        /// </summary>
        public void Lobby_rs_rb_ranklist(rs_rb_ranklist Protocol)
        {
            int type = Protocol.rankType;
            // Incremented before any test, so the first packet of a round sees 1, not 0.
            ProtocolIndex[type]++;

            // Type 3 resets its counter immediately and uses only the first entry.
            if (type == 3)
            {
                ProtocolIndex[type] = 0;

                myRankings[type] = new Ranking();
                myRankings[type].rankType = Protocol.rankType;
                myRankings[type].userSerial = Protocol.userSerial[0];
                myRankings[type].nickname = Protocol.nickname[0];
                myRankings[type].profileImageUrl = Protocol.profile[0];
                myRankings[type].location = Protocol.location[0];
                byte[] param1 = BitConverter.GetBytes(Protocol.grade[0]);
                myRankings[type].grade = param1[0];
                myRankings[type].lvl = Protocol.level[0];
                myRankings[type].score = Protocol.battleScore[0];
                myRankings[type].rank = Protocol.rank[0];
                myRankings[type].avatar = Protocol.avatar[0];
                myRankings[type].profileBorder = Protocol.profileBorder[0];
                UIModelManager.RankingMenu.SetMyFriendRankData(myRankings[type]);
            }
            else
            {
                // Pages 1 to 5 append to the list for this type; a list is created if none exists
                // yet.
                if (ProtocolIndex[type] < 6)
                {
                    if (RankingsList[type] == null)
                    {
                        RankingsList[type] = new RankingsList();
                    }

                    // rankType is set on every page, so the list always carries the type of its
                    // latest page.
                    RankingsList[type].rankType = Protocol.rankType;
                    for (int i = 0; i < Protocol.userSerial.Count; ++i)
                    {
                        Ranking rank = new Ranking();
                        rank.rankType = Protocol.rankType;
                        rank.userSerial = Protocol.userSerial[i];
                        rank.nickname = Protocol.nickname[i];
                        rank.profileImageUrl = Protocol.profile[i];
                        rank.location = Protocol.location[i];
                        rank.grade = BitConverter.GetBytes(Protocol.grade[i])[0];
                        rank.lvl = Protocol.level[i];
                        rank.score = Protocol.battleScore[i];
                        rank.rank = Protocol.rank[i];
                        rank.avatar = Protocol.avatar[i];
                        rank.profileBorder = Protocol.profileBorder[i];
                        RankingsList[type].Rankings.Add(rank);
                    }

                    // The finished list is passed on and a new empty list replaces it, so the next
                    // round cannot add entries to the list already handed over.
                    if (ProtocolIndex[type] == 5)
                    {
                        // Rank Listing
                        UIModelManager.RankingMenu.SetRankData(RankingsList[type]);
                        RankingsList[type] = new RankingsList();
                    }

                }
                else if (ProtocolIndex[type] == 6)
                {
                    // The sixth packet carries only the player's own entry, and unlike the friend
                    // entry it is marked with myRankData.
                    ProtocolIndex[type] = 0;

                    myRankings[type] = new Ranking();
                    myRankings[type].rankType = Protocol.rankType;
                    myRankings[type].userSerial = Protocol.userSerial[0];
                    myRankings[type].nickname = Protocol.nickname[0];
                    myRankings[type].profileImageUrl = Protocol.profile[0];
                    myRankings[type].location = Protocol.location[0];
                    byte[] param1 = BitConverter.GetBytes(Protocol.grade[0]);
                    myRankings[type].grade = param1[0];
                    myRankings[type].lvl = Protocol.level[0];
                    myRankings[type].score = Protocol.battleScore[0];
                    myRankings[type].rank = Protocol.rank[0];
                    myRankings[type].myRankData = true;
                    myRankings[type].avatar = Protocol.avatar[0];
                    myRankings[type].profileBorder = Protocol.profileBorder[0];
                    UIModelManager.RankingMenu.SetMyRankData(myRankings[type]);
                }
            }
        }

        /// <summary>
        /// Week results and stage lists are only forwarded.
        /// </summary>
        public void Lobby_rs_rb_weekresult(rs_rb_weekresult Protocol)
        {
            ReferenceManager.ReceivedLastWeekRankData(Protocol);
        }
        #endregion

        public void Lobby_rs_stage_list(rs_stage_list Protocol)
        {
            ReferenceManager.ReceivedStageListData(Protocol);
        }

        /// <summary>
        /// For each pack index with a table row, adds the table's index to myMessagePacks if it is
        /// absent, and registers the pack serial under the table's ShopIndex unless that key
        /// already exists. Indexes without a table row are skipped. The stored message order is
        /// then extended.
        /// </summary>
        public void Lobby_rs_message_pack_load(rs_message_pack_load Protocol)
        {
            for (int i = 0; i < Protocol.packIndex.Count; ++i)
            {
                BS_MESSAGETABLE table = TableUtil.messageTable(Protocol.packIndex[i]);
                if (table == null)
                    continue;

                // Contains keeps myMessagePacks free of duplicates on this path.
                if (!AccountProfile.account.myMessagePacks.Contains(table.index))
                {
                    AccountProfile.account.myMessagePacks.Add(table.index);
                }

                // The outer test looks up the packet's pack index; the inner test and the Add use
                // ShopIndex, so Add never meets an existing key.
                if (!AccountProfile.account.dicMsgPackSerials.ContainsKey(Protocol.packIndex[i]))
                {
                    msgPackSet data = new msgPackSet();
                    data.packSerail = Protocol.packSerial[i];
                    data.packIndex = table.ShopIndex;
                    if (!AccountProfile.account.dicMsgPackSerials.ContainsKey(table.ShopIndex))
                    {
                        AccountProfile.account.dicMsgPackSerials.Add(table.ShopIndex, data);
                    }
                }
            }
            AddMessageOrder();
        }

        // 가진 메시지팩의 쪽지를 쪽지 순서(UIDefine.MessageIndex)에 없으면 뒤에 더한다
        private void AddMessageOrder()
        {
            // Loads the saved message order and hidden flags and appends every message of each
            // owned pack that is not already in the order, each with hidden set to false, keeping
            // the existing order. A stored order of [5, 6] and a pack with 5, 6 and 7 become [5,
            // 6, 7].
            List<int> order = new List<int>(PlayerPrefsX.GetIntArray(UIDefine.MessageIndex));
            List<bool> hidden = new List<bool>(PlayerPrefsX.GetBoolArray(UIDefine.MessageHidden));
            // Each pack's messages come from messageTableDics, looked up by the pack's ShopIndex.
            foreach (int packIndex in AccountProfile.account.myMessagePacks)
            {
                foreach (BS_MESSAGETABLE message in TableUtil.messageTableDics[TableUtil.messageTable(packIndex).ShopIndex])
                {
                    if (order.Contains(message.index))
                        continue;
                    order.Add(message.index);
                    hidden.Add(false);
                }
            }
            // Both arrays are written back after the loop, whether or not anything was added.
            PlayerPrefsX.SetIntArray(UIDefine.MessageIndex, order.ToArray());
            PlayerPrefsX.SetBoolArray(UIDefine.MessageHidden, hidden.ToArray());
        }

        /// <summary>
        /// Adds the new pack index to the list and registers its serial under ShopIndex if that key
        /// is absent. Unlike the load handler, it adds the index without checking for duplicates.
        /// </summary>
        public void Lobby_rs_message_pack_create(rs_message_pack_create Protocol)
        {
            int index = Protocol.packIndex;

            int shopIndex = TableUtil.messageTable(index).ShopIndex;

            // The table lookup above runs first, so an index with no table row throws before the
            // list is changed.
            AccountProfile.account.myMessagePacks.Add(index);

            if (!AccountProfile.account.dicMsgPackSerials.ContainsKey(shopIndex))
            {
                msgPackSet data = new msgPackSet();
                data.packSerail = Protocol.packSerial;
                data.packIndex = shopIndex;
                AccountProfile.account.dicMsgPackSerials.Add(shopIndex, data);
            }
            AddMessageOrder();
        }

        /// <summary>
        /// Material, and below piece, load, create and update packets are handed straight to
        /// InventoryModel and CueModel, which keep that data.
        /// </summary>
        public void Lobby_rs_material_load(rs_material_load Protocol)
        {
            InventoryModel.SetMyMaterials(Protocol);
        }

        public void Lobby_rs_material_create(rs_material_create Protocol)
        {
            InventoryModel.CreateMyMaterials(Protocol);
        }

        public void Lobby_rs_material_update(rs_material_update Protocol)
        {
            InventoryModel.UpdateMyMaterials(Protocol);
        }

        // For Cue Piece
        public void Lobby_rs_piece_load(rs_piece_load Protocol)
        {
            // Same pattern as the material handlers, for cue pieces.
            CueModel.SetCuePieceData(Protocol);
        }

        public void Lobby_rs_piece_create(rs_piece_create Protocol)
        {
            CueModel.CreateCuePieceData(Protocol);
        }

        public void Lobby_rs_piece_update(rs_piece_update Protocol)
        {
            CueModel.UpdateCuePieceData(Protocol);
        }

        /// <summary>
        /// A non-zero result only hides the loading screen; success is forwarded.
        /// </summary>
        public void Lobby_rs_piece_complete(rs_piece_complete Protocol)
        {
            if (Protocol.result != 0)
            {
                PopupManager.Instant.HideLoadingScreen();
                return;
            }

            ReferenceManager.ReceivedCuePieceCompleteData(Protocol);
        }

        /// <summary>
        /// Notifies ReferenceManager, then logs the purchase to analytics by payment type and shop
        /// group, and finally requests purchase info, whose reply sets isPayUser from the server.
        /// </summary>
        public void Lobby_rs_purchase_item(rs_purchase_item Protocol)
        {
            ReferenceManager.ReceivedPurchaseItemData(Protocol);
            // 유료결제 Table
            BS_SHOPTABLE nTable = TableUtil.shopTable(Protocol.shopIndex);

            // Cash Shop 관련 Log
            if (nTable.shop_PaymentType == BS_DATA.ESHOP_PAYMENT_TYPE.REALMONEY)
            {
                // Set before the analytics labels are built, so every real-money purchase is
                // logged as coming from a paying user.
                NetData.Instant.isPayUser = true;
            }

            // Gold and gem purchases are not logged; only real-money purchases have cases with
            // analytics calls.
            switch (nTable.shop_PaymentType)
            {
                case BS_DATA.ESHOP_PAYMENT_TYPE.GOLD:
                    break;
                case BS_DATA.ESHOP_PAYMENT_TYPE.REALMONEY:
                    switch (nTable.shop_Group)
                    {
                        // Cash Shop 결제 횟수
                        case BS_DATA.ESHOP_SHOP_GROUP.NORMAL:
                            {
                                // Normal-group purchases log a different event name depending on
                                // the tab: tab 1 versus all other tabs.
                                string param = isPayUser ? LOBBY.Shop.pay : LOBBY.Shop.nopay;
                                if (nTable.shop_TabOrder == 1)
                                {
                                    FlurryEvent.SendFlurryEvent(LOBBY.CashShop.EventName, LOBBY.CashShop.Name.MonthlySpecial_Buy.ToString(), param);
                                    ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(LOBBY.CashShop.EventName, LOBBY.CashShop.Name.MonthlySpecial_Buy.ToString(), param);
                                }
                                else
                                {
                                    FlurryEvent.SendFlurryEvent(LOBBY.CashShop.EventName, LOBBY.CashShop.Name.DiaShop_Buy.ToString(), param);
                                    ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(LOBBY.CashShop.EventName, LOBBY.CashShop.Name.DiaShop_Buy.ToString(), param);
                                }
                            }
                            break;
                        case BS_DATA.ESHOP_SHOP_GROUP.PROMOTION:
                            {
                                // Promotion purchases log pay state and cost, under the event-page
                                // name when that page is active and under the normal package name
                                // otherwise.
                                string param = string.Format("{0}_{1}", isPayUser ? LOBBY.Shop.pay : LOBBY.Shop.nopay, nTable.shop_PaymentCost);
                                if (UIControllerManager.Instant.EventPageVP.IsActive)
                                {
                                    FlurryEvent.SendFlurryEvent(LOBBY.Event.EventName, LOBBY.Event.Name.Event_Package_Buy.ToString(), param);
                                    ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(LOBBY.Event.EventName, LOBBY.Event.Name.Event_Package_Buy.ToString(), param);
                                }
                                else
                                {
                                    FlurryEvent.SendFlurryEvent(ETC.EventName, ETC.Name.Package_Normal.ToString(), param);
                                    ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(ETC.EventName, ETC.Name.Package_Normal.ToString(), param);
                                }
                            }
                            break;
                        case BS_DATA.ESHOP_SHOP_GROUP.ALLIN:
                            {
                                string param = string.Format("{0}_{1}", isPayUser ? LOBBY.Shop.pay : LOBBY.Shop.nopay, nTable.shop_PaymentCost);
                                FlurryEvent.SendFlurryEvent(ETC.EventName, ETC.Name.Package_Allin.ToString(), param);
                                ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(ETC.EventName, ETC.Name.Package_Allin.ToString(), param);
                            }
                            break;
                        case BS_DATA.ESHOP_SHOP_GROUP.STARTERPACK:
                            {
                                string param = string.Format("{0}_{1}", isPayUser ? LOBBY.Shop.pay : LOBBY.Shop.nopay, nTable.shop_PaymentCost);
                                FlurryEvent.SendFlurryEvent(LOBBY.Shop.EventName, LOBBY.Shop.Name.Firstbuypopup.ToString(), param);
                                ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(LOBBY.Shop.EventName, LOBBY.Shop.Name.Firstbuypopup.ToString(), param);
                            }
                            break;
                    }
                    break;
                case BS_DATA.ESHOP_PAYMENT_TYPE.GEM:
                    break;
            }

            // Sent after every purchase so isPayUser is brought back in line with the server.
            NetworkSession.Instant.On_rq_inapp_purchase_info();
        }
        /// <summary>
        /// Routes reward lists by rewardType. Types 1 and 9 show a gacha result with a title chosen
        /// from the shop tab; 2, 3, 4, 5 and 7 go to their models; 8 and any unlisted type do
        /// nothing.
        /// </summary>
        public void Lobby_rs_reward_item_list(rs_reward_item_list Protocol)
        {
            switch (Protocol.rewardType)
            {
                case 1:     // rewardType: 1 zettonShop              
                    BS_SHOPTABLE nShopTable = TableUtil.shopTable(Protocol.rewardParam);
                    if (nShopTable != null)
                    {
                        // Passed to SetGachaResult as true when the shop item has a non-zero cost.
                        bool _bCheck = nShopTable.shop_PaymentCost != 0 ? true : false;
                        string title = string.Empty;
                        bool isNotCharacter = nShopTable.shop_Group != BS_DATA.ESHOP_SHOP_GROUP.CHARACTER ? true : false;
                        // Non-character shops use tabs 1 to 3 and character shops use tabs up to
                        // 2, then 3, 4 and 5, each with its own title key. A tab outside these
                        // leaves the title empty.
                        if (isNotCharacter)
                        {
                            if (nShopTable.shop_TabOrder == 1)
                            {
                                title = Localization.Get("22000205");
                            }
                            else if (nShopTable.shop_TabOrder == 2)
                            {
                                title = Localization.Get("22000204");
                            }
                            else if (nShopTable.shop_TabOrder == 3)
                            {
                                title = Localization.Get("22000203");
                            }
                        }
                        else
                        {
                            // Tab values of 2 or less, including 0 and negatives, all share one
                            // character-shop title.
                            if (nShopTable.shop_TabOrder <= 2)
                            {
                                title = Localization.Get("22010062");
                            }
                            else if (nShopTable.shop_TabOrder == 3)
                            {
                                title = Localization.Get("22010063");
                            }
                            else if (nShopTable.shop_TabOrder == 4)
                            {
                                title = Localization.Get("22010064");
                            }
                            else if (nShopTable.shop_TabOrder == 5)
                            {
                                title = Localization.Get("22010065");
                            }
                        }

                        // Skipped entirely when the shop table has no row for rewardParam.
                        UIModelManager.ObtainItemsFullPopup.SetGachaResult(Protocol, isNotCharacter, _bCheck, title);
                    }
                    break;
                case 2: // rewardType: 2 matching1v1Reward
                    UIModelManager.Matching1v1.SetRewardResult(Protocol);
                    break;
                case 3: // rewardType: 3 missionReward
                    ReferenceManager.ReceivedSingleMissionRewardItemData(Protocol);
                    break;
                // Daily and challenge rewards both update the quest popup and notify
                // ReferenceManager.
                case 4: // rewardType: 4 Daily Mission Reward
                case 5: // rewardType: 5 Challenge Mission Reward
                    UIModelManager.ObtainItemsFullPopup.SetQuestRewardResult(Protocol);
                    ReferenceManager.ReceivedQuestMissionRewardItemData(Protocol);
                    break;
                case 7:
                    {
                        UIModelManager.ObtainItemsFullPopup.SetClubGachaResult(Protocol);
                        break;
                    }
                case 8: // match, nothing done.
                    break;
                case 9: // special event box
                    // Same as type 1, except that cue-type shop items in a non-character group are
                    // passed with isNotCharacter set to false.
                    BS_SHOPTABLE aShopTable = TableUtil.shopTable(Protocol.rewardParam);
                    if (aShopTable != null)
                    {
                        bool _bCheck = aShopTable.shop_PaymentCost != 0 ? true : false;
                        string title = string.Empty;
                        bool isNotCharacter = aShopTable.shop_Group != BS_DATA.ESHOP_SHOP_GROUP.CHARACTER ? true : false;
                        if (isNotCharacter)
                        {
                            //cuetype
                            if (aShopTable.shop_Type == BS_DATA.ESHOP_SHOP_TYPE.CUE)
                            {
                                // Changed after the title branch was chosen, so the title still
                                // comes from the non-character set.
                                isNotCharacter = false;
                            }

                            if (aShopTable.shop_TabOrder == 1)
                            {
                                title = Localization.Get("22000205");
                            }
                            else if (aShopTable.shop_TabOrder == 2)
                            {
                                title = Localization.Get("22000204");
                            }
                            else if (aShopTable.shop_TabOrder == 3)
                            {
                                title = Localization.Get("22000203");
                            }
                        }
                        else
                        {
                            if (aShopTable.shop_TabOrder <= 2)
                            {
                                title = Localization.Get("22010062");
                            }
                            else if (aShopTable.shop_TabOrder == 3)
                            {
                                title = Localization.Get("22010063");
                            }
                            else if (aShopTable.shop_TabOrder == 4)
                            {
                                title = Localization.Get("22010064");
                            }
                            else if (aShopTable.shop_TabOrder == 5)
                            {
                                title = Localization.Get("22010065");
                            }
                        }

                        UIModelManager.ObtainItemsFullPopup.SetGachaResult(Protocol, isNotCharacter, _bCheck, title);
                    }
                    break;
            }
        }

        /// <summary>
        /// The confirm result is subscribed to but not acted on here.
        /// </summary>
        public void Confirm_inapp_result(rs_confirm_inapp_result Protocol)
        {
        }

        /// <summary>
        /// Overwrites grade, level, experience, look and every currency from the packet, reports
        /// the level to GooglePlay when signed in, and refreshes the avatar in the lobby.
        /// </summary>
        public void Update_rs_user_update(rs_user_update Protocol)
        {
            // Low byte of the grade, as in login.
            byte[] grade = BitConverter.GetBytes(Protocol.grade);
            accountProfile.account.grade = grade[0];
            accountProfile.account.lv = Protocol.lv;
            accountProfile.account.lvExp = Protocol.exp;
            accountProfile.account.avatar = Protocol.avatar;
            accountProfile.account.profileBorder = Protocol.profileBorder;

            accountProfile.money.Cash = Protocol.cash;
            accountProfile.money.Coin = Protocol.coin;
            accountProfile.money.SilverTrophy = Protocol.battleCoin;
            accountProfile.money.GoldTrophy = Protocol.goldTrophy;
            accountProfile.money.Crystal = Protocol.crystal;

            // Same guard as at login: the call is made only when GooglePlay is verified and signed
            // in.
            if (GooglePlay.Verify() && GooglePlay.Instant.IsLogin)
            {
                GooglePlay.Instant.SendCurrentLevel();
            }

            if (AGSceneManager.Instant.CurrScene == AGSceneManager.SceneType.LobbyScene)
            {
                ReferenceManager.AvatarChanged();
            }
        }

        /// <summary>
        /// Type 1 restarts the rank countdown from the server's time; other types are ignored.
        /// </summary>
        public void Lobby_rs_update_timer(rs_update_timer Protocol)
        {
            if (Protocol.type == 1) // CHAMPIONSHIP_RESET
            {
                serverRankTime = Protocol.time;
                clientRankTime = Protocol.time;
                timePassed = 0f;
                rankTimerStart = true;
            }
        }

        /// <summary>
        /// Non-zero results are ignored. Of the successful types, only 5 is handled, and it goes to
        /// ReceivedDailyCash.
        /// </summary>
        public void Lobby_rs_register_attendance(rs_register_attendance Protocol)
        {
            if (Protocol.result != 0)
                return;

            switch (Protocol.type)
            {
                case 5:     // SALARY_DAILY_REWARD
                    ReferenceManager.ReceivedDailyCash(Protocol);
                    break;
            }
        }

        public void Lobby_rs_pvp_rematch(rs_pvp_rematch Protocol)
        {
            matchInfo.lastWinnerSerial = Protocol.winnerSerial;
        }

        public void Lobby_rs_confirm_weekresult(rs_rb_confirm_weekresult Protocol)
        {
            ReferenceManager.ReceivedWeekResultData(Protocol);
        }

        public void Lobby_rs_confirm_dailyrank_reward(rs_confirm_daily_rank_reward Protocol)
        {
            ReferenceManager.ReceivedDailyResultData(Protocol);
        }

        /// <summary>
        /// Stores league grade, rank, rate and the two tournament win counts. A negative rank or
        /// rate is clamped to 0 on the packet itself before it is copied, so later readers of the
        /// packet see the clamped value too.
        /// </summary>
        public void Lobby_rs_my_league_status(rs_my_league_status Protocol)
        {
            byte[] grade = BitConverter.GetBytes(Protocol.grade);

            accountProfile.account.grade = grade[0];
            // Only negative values are changed.
            if (Protocol.rank < 0)
                Protocol.rank = 0;
            accountProfile.account.myRank = Protocol.rank;
            if (Protocol.rankRate < 0)
                Protocol.rankRate = 0;
            accountProfile.account.rankRate = Protocol.rankRate;
            accountProfile.account._8BallTournamentWinCnt = Protocol.leagueTournWinCnt1;
            accountProfile.account._3CushionRaceWinCnt = Protocol.leagueTournWinCnt2;

            ReferenceManager.ReceivedMyLeagueData();
        }

        /// <summary>
        /// Forwards the new level. Level 3 also sends the conversion and log events, and every
        /// level goes through the bucketed level-up logging.
        /// </summary>
        public void Lobby_rs_level_up(rs_level_up Protocol)
        {
            ReferenceManager.ReceivedNewLevelData(Protocol.level);

            // Adwords set lv 3
            if (Protocol.level == 3)
            {
                ScriptSingleton<FirebaseManager>.Instant.Get().AdWordsConversionReporter(FirebaseType.Adwords.Level_3);
                ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(FirebaseType.Adwords.Level_3);
            }
            check_levelup_to_flurry(Protocol.level);
        }

        /// <summary>
        /// Levels below 3 log nothing. Levels 3 to 9 are logged one by one as "Lv7". From 10 up
        /// they are grouped: 42 gives "Lv40~Lv49" and 120 gives "Lv100~Lv149". Above 250 nothing is
        /// sent.
        /// </summary>
        private void check_levelup_to_flurry(int lv)
        {
            // 3 ~ 9 Lv은 개별로 보낸다, 그 이상은 구간으로 묶어서 보냄, 250에서 끝냄
            if (lv < 3) return;
            // The lower bound is already guaranteed by the return above; the upper bound divides
            // single levels from grouped ones.
            if (3 <= lv && lv < 10)
            {
                FlurryEvent.SendFlurryEvent(USER.EventName, USER.Name.User_LevelUp.ToString(), string.Format("Lv{0}", lv));
                ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(USER.EventName, USER.Name.User_LevelUp.ToString(), string.Format("Lv{0}", lv));
            }
            else
            {
                // The groups are ten levels wide up to 49, then fifty wide, and the last one
                // closes at 250 inclusive.
                string uFormat = "Lv{0}~Lv{1}";
                if (lv < 20)
                {
                    FlurryEvent.SendFlurryEvent(USER.EventName, USER.Name.User_LevelUp.ToString(), string.Format(uFormat, 10, 19));
                    ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(USER.EventName, USER.Name.User_LevelUp.ToString(), string.Format(uFormat, 10, 19));
                }
                else if (lv < 30)
                {
                    FlurryEvent.SendFlurryEvent(USER.EventName, USER.Name.User_LevelUp.ToString(), string.Format(uFormat, 20, 29));
                    ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(USER.EventName, USER.Name.User_LevelUp.ToString(), string.Format(uFormat, 20, 29));
                }
                else if (lv < 40)
                {
                    FlurryEvent.SendFlurryEvent(USER.EventName, USER.Name.User_LevelUp.ToString(), string.Format(uFormat, 30, 39));
                    ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(USER.EventName, USER.Name.User_LevelUp.ToString(), string.Format(uFormat, 30, 39));
                }
                else if (lv < 50)
                {
                    FlurryEvent.SendFlurryEvent(USER.EventName, USER.Name.User_LevelUp.ToString(), string.Format(uFormat, 40, 49));
                    ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(USER.EventName, USER.Name.User_LevelUp.ToString(), string.Format(uFormat, 40, 49));
                }
                else if (lv < 100)
                {
                    FlurryEvent.SendFlurryEvent(USER.EventName, USER.Name.User_LevelUp.ToString(), string.Format(uFormat, 50, 99));
                    ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(USER.EventName, USER.Name.User_LevelUp.ToString(), string.Format(uFormat, 50, 99));
                }
                else if (lv < 150)
                {
                    FlurryEvent.SendFlurryEvent(USER.EventName, USER.Name.User_LevelUp.ToString(), string.Format(uFormat, 100, 149));
                    ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(USER.EventName, USER.Name.User_LevelUp.ToString(), string.Format(uFormat, 100, 149));
                }
                else if (lv < 200)
                {
                    FlurryEvent.SendFlurryEvent(USER.EventName, USER.Name.User_LevelUp.ToString(), string.Format(uFormat, 150, 199));
                    ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(USER.EventName, USER.Name.User_LevelUp.ToString(), string.Format(uFormat, 150, 199));
                }
                else if (lv <= 250)
                {
                    FlurryEvent.SendFlurryEvent(USER.EventName, USER.Name.User_LevelUp.ToString(), string.Format(uFormat, 200, 250));
                    ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(USER.EventName, USER.Name.User_LevelUp.ToString(), string.Format(uFormat, 200, 250));
                }
            }
        }
        /// <summary>
        ///  Protocol for RACE Match.
        /// </summary>
        public void Lobby_rs_race_match_info(rs_race_match_info Protocol)
        {
            // Writes each score at the position of its serial in the group list. Every serial must
            // be in that list: IndexOf returns -1 for an unknown one, and writing at -1 throws.
            for (int i = 0; i < Protocol.userSerial.Count; ++i)
            {
                // Positions come from the list built in Lobby_rs_group_match_user_info, which also
                // sized the score list.
                int index = GroupPlayerInfo.userSerial.IndexOf(Protocol.userSerial[i]);
                GroupPlayerInfo.score[index] = Protocol.score[i];
            }
        }

        /// <summary>
        /// Applied only in Race matches. As above, the serial must be in the group list.
        /// </summary>
        public void Lobby_rs_pvp_match_score(rs_pvp_match_score Protocol)
        {
            if (GlobalGameData.Instant.matchType != MatchType.Race)
                return;

            // A single score update, unlike the batch in Lobby_rs_race_match_info.
            GroupPlayerInfo.score[GroupPlayerInfo.userSerial.IndexOf(Protocol.userSerial)] = Protocol.score;
        }

        /// <summary>
        /// Marks first place with 1 and second with 2; everyone else keeps the 0 set when the group
        /// was built.
        /// </summary>
        public void Lobby_rs_race_result(rs_race_result Protocol)
        {
            GroupPlayerInfo.winner[GroupPlayerInfo.userSerial.IndexOf(Protocol.winnerSerial)] = 1;
            GroupPlayerInfo.winner[GroupPlayerInfo.userSerial.IndexOf(Protocol.secondSerial)] = 2;
        }

        /// <summary>
        /// Rebuilds one group's stage list from the parallel stage and star lists, creating the
        /// group if needed, then forwards the packet.
        /// </summary>
        public void Lobby_rs_load_mission_stages(rs_load_mission_stages Protocol)
        {
            if (MissionStages.ContainsKey((int)Protocol.groupid))
            {
                MissionStages[(int)Protocol.groupid].Clear();
            }
            else
            {
                MissionStages.Add((int)Protocol.groupid, new List<MissionStage>());
            }

            // Stages are added in packet order, which GetLastMissionStage relies on.
            for (int i = 0; i < Protocol.stages.Count; ++i)
            {
                MissionStage stageInfo = new MissionStage();
                stageInfo.group = Protocol.groupid;
                stageInfo.stageid = Protocol.stages[i];
                stageInfo.stars = Protocol.stars[i];
                MissionStages[(int)Protocol.groupid].Add(stageInfo);
            }

            ReferenceManager.ReceivedMissionStageData(Protocol);
        }

        /// <summary>
        /// Returns the stage id of the entry that GetLast gives for the group, or 0 when the group
        /// is missing or empty.
        /// </summary>
        public int GetLastMissionStage(int group)
        {
            if (MissionStages.ContainsKey(group) && MissionStages[group].Count > 0)
            {
                return MissionStages[group].GetLast().stageid;
            }

            return 0;
        }

        /// <summary>
        /// 1 when that same entry has at least one star, otherwise 0. Missing and empty groups
        /// count as not cleared.
        /// </summary>
        public int GetLastMissionStageClear(int group)
        {
            if (MissionStages.ContainsKey(group) && MissionStages[group].Count > 0 && MissionStages[group].GetLast().stars > 0)
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Linear search inside one group; returns null when the group or the stage is missing.
        /// </summary>
        public MissionStage FindMissionStageData(int group, int stage)
        {
            if (MissionStages.ContainsKey(group))
            {
                for (int i = 0; i < MissionStages[group].Count; ++i)
                {
                    MissionStage stageInfo = MissionStages[group][i];
                    if (stageInfo.stageid == stage)
                        return stageInfo;
                }
            }

            return null;
        }

        /// <summary>
        /// Updates the stars of a known stage, or creates the group if needed and appends a new
        /// stage.
        /// </summary>
        public void Lobby_rs_mission_stage_complete(rs_mission_stage_complete Protocol)
        {
            MissionStage data = FindMissionStageData(Protocol.groupid, Protocol.stageid);
            if (null != data)
            {
                data.stars = Protocol.stars;
            }
            else
            {
                // The group is created before the Add below, which would otherwise fail on a
                // missing key.
                if (!MissionStages.ContainsKey((int)Protocol.groupid))
                {
                    MissionStages.Add((int)Protocol.groupid, new List<MissionStage>());
                }

                MissionStage stageInfo = new MissionStage();
                stageInfo.group = Protocol.groupid;
                stageInfo.stageid = Protocol.stageid;
                stageInfo.stars = Protocol.stars;
                MissionStages[(int)Protocol.groupid].Add(stageInfo);
            }
        }

        public void Lobby_rs_stage_event_group_data(rs_stage_event_group_data Protocol)
        {
            UIModelManager.MainLobbyModel.RaceModeEventRewardData(Protocol);
        }

        public void Lobby_rs_stage_event_data(rs_stage_event_data Protocol)
        {
            UIModelManager.MainLobbyModel.RaceModeEventData(Protocol);
        }


        /// <summary>
        /// Only the two global chat types are handled, and both go to the same gacha queue handler.
        /// Other chat indexes are ignored.
        /// </summary>
        public void Lobby_rs_send_chat(rs_send_chat Protocol)
        {
            // New Chat System.
            // 룰렛기계 세계 이름 뽑기 채팅.
            if (Protocol.chatIndex == (int)ECHAT_TYPE_hardCoded.GLOBAL_ROULETTE)
            {
                ReferenceManager.ReceivedGachaQueueData(Protocol);
            }

            // 프리미엄
            if (Protocol.chatIndex == (int)ECHAT_TYPE_hardCoded.GLOBAL_PREMIUM)
            {
                ReferenceManager.ReceivedGachaQueueData(Protocol);
            }
        }

        #region -- Global Network Functions --

        /// <summary>
        /// Shows the new-post popup and increments PostCount through its setter, which also
        /// notifies.
        /// </summary>
        public void Global_new_post(rs_new_post Protocol)
        {
            PopupManager.Instant.AddNewPostPopup();

            // Goes through the property, so ReceivedPostCountUpdate runs.
            PostCount++;
        }

        public void Global_rs_allin(rs_allin Protocol)
        {
            UIModelManager.EventAllInPopup.Set(Protocol);
        }

        public void Global_rs_invite_info(rs_invite_info Protocol)
        {
            ReferenceManager.ReceivedInviteInfoData(Protocol);
        }

        public void Global_rs_invite_link(rs_invite_link Protocol)
        {
            ReferenceManager.ReceivedInviteLinkData(Protocol);
        }

        /// <summary>
        /// Clears linkKeyValue, shows a toast for results 0 to 3, shows nothing for 4 or unknown
        /// results, and always resets the install referrer.
        /// </summary>
        public void Global_rs_set_installlink(rs_set_installlink Protocol)
        {
            // Init platform invite referer value.
            linkKeyValue = string.Empty;

            // Stays empty for result 4 and for codes not listed, which suppresses the toast.
            string msg = string.Empty;
            switch (Protocol.result)
            {
                case 0: // InstallLink 등록 성공
                    msg = Localization.Get("22000301");
                    break;
                case 1: // InstallLink 등록 실패
                    msg = Localization.Get("22000302");
                    break;
                case 2: // InstallLink 등록 실패(기존 값 있음)
                    msg = Localization.Get("22000303");
                    break;
                case 3: // InstallLink 등록 실패(유효하지 않은 값임)
                    msg = Localization.Get("22000304");
                    break;
                case 4: // 추천게임 입력 없음
                    msg = string.Empty;
                    break;
            }

            if (!string.IsNullOrEmpty(msg))
            {
                PopupManager.Instant.AddToastMsg(null, msg);
            }

            // Reset whatever the result, including unknown codes.
            NORDEVEXAndroidManager.Instant.ResetInstallReferrer();
        }

        public void Global_rs_messagebox(rs_messagebox Protocol)
        {
            PopupManager.Instant.AddMsgBoxOk(null, Protocol.message, GeneralUtils.OK, true, false);
        }


        /// <summary>
        /// Replaces the queued announcement, resets both counters and rebuilds the global and club
        /// text lists from the parallel type and text lists. Types other than 0 and 1 are skipped.
        /// </summary>
        public void Global_announce_data(rs_announce_data Protocol)
        {
            queuedAnnounceData = Protocol;
            queuedAnnouncePlayedMessagesCount = 0;
            queuedAnnounceTotalPlayCount = 0;

            queuedGlobalAnnounceDataTexts.Clear();
            queuedLocalAnnounceDataTexts.Clear();

            // Each text goes to exactly one list, chosen by its type.
            for (int i = 0; i < queuedAnnounceData.types.Count; ++i)
            {
                if (queuedAnnounceData.types[i] == 0)     // if global
                {
                    queuedGlobalAnnounceDataTexts.Add(queuedAnnounceData.texts[i]);
                }
                else if (queuedAnnounceData.types[i] == 1)      // if only club members
                {
                    queuedLocalAnnounceDataTexts.Add(queuedAnnounceData.texts[i]);
                }
            }

            // The existence flags are only set to true here, never cleared, so a flag that was
            // already true stays true after a packet with no texts of that kind.
            if (queuedGlobalAnnounceDataTexts.size > 0)
            {
                queuedGlobalAnnounceDataExists = true;
            }

            if (queuedLocalAnnounceDataTexts.size > 0)
            {
                queuedLocalAnnounceDataExists = true;
            }
        }

        #region - 400 Game Network Functions -

        // 400
        public void Game_rs_pvp_turn_start(rs_pvp_turn_start Protocol)
        {
            // Buffers turn starts only while a rejoin exists and this client is observing;
            // otherwise the packet is dropped here.
            if (matchRejoin != null && isMyObserver())
            {
                matchRejoin.observerProtocol.Add(Protocol);
            }
        }
        // 401
        public void Game_rs_pvp_shot_b(rs_pvp_shot_b Protocol)
        {
            // While observing, shots are appended to the buffer in arrival order. As a rejoining
            // player, only the latest shot is kept, replacing any earlier one.
            if (matchRejoin != null)
            {
                if (isMyObserver())
                {
                    matchRejoin.observerProtocol.Add(Protocol);
                }
                else
                {
                    // The single slot is overwritten, so earlier shots of the same rejoin are
                    // lost.
                    matchRejoin.shotProtocol = Protocol;
                }
            }
        }
        // 402
        public void Game_rs_pvp_shot_resultb(rs_pvp_shot_result_b Protocol)
        {
            // Shot results are buffered for observers only, in the same list as turns and shots.
            if (matchRejoin != null && isMyObserver())
            {
                matchRejoin.observerProtocol.Add(Protocol);
            }
        }

        #endregion

        /// <summary>
        /// Cue load, load end, create and destroy go straight to CueModel, which owns the cue data.
        /// </summary>
        public void Lobby_rs_cue_load(rs_cue_load Protocol)
        {
            CueModel.SetCueData(Protocol);
        }

        public void Lobby_rs_cue_load_end(rs_cue_load_end Protocol)
        {
            CueModel.SetCueDataEnd(Protocol);
        }

        public void Lobby_rs_cue_create(rs_cue_create Protocol)
        {
            CueModel.CreateCueData(Protocol);
        }

        public void Lobby_rs_cue_destroy(rs_cue_destroy Protocol)
        {
            CueModel.DestroyCueData(Protocol.cueSerial);
        }

        public void Lobby_rs_cue_advstat_enchance(rs_cue_advstat_enhance Protocol)
        {
            ReferenceManager.ReceivedUpgradePartData(Protocol);
        }
        /// <summary>
        /// Copies the auto-enhance result into a regular enhance packet, so one receiver handles
        /// both kinds.
        /// </summary>
        public void Lobby_rs_cue_advstat_enchance_auto(rs_cue_advstat_enhance_auto Protocol)
        {
            var temp = new rs_cue_advstat_enhance
            {
                result = Protocol.result,
                cueSerial = Protocol.cueSerial,
                cueAdvStatType = Protocol.cueAdvStatType,
                cueAdvStatLevel = Protocol.cueAdvStatLevel,

            };
            ReferenceManager.ReceivedUpgradePartData(temp);
        }

        /// <summary>
        /// Non-zero results only hide the loading screen; success is forwarded.
        /// </summary>
        public void Lobby_rs_cue_enhance(rs_cue_enhance Protocol)
        {
            if (Protocol.result != 0)
            {
                PopupManager.Instant.HideLoadingScreen();
                return;
            }

            ReferenceManager.ReceivedCueEnhanceData(Protocol);
        }

        /// <summary>
        /// On success the full cue list is requested before ReceivedCueUpgradeData runs, so the
        /// reload is already underway when listeners react.
        /// </summary>
        public void Lobby_rs_cue_upgrade(rs_cue_upgrade Protocol)
        {
            if (Protocol.result != 0)
            {
                PopupManager.Instant.HideLoadingScreen();
                return;
            }

            // NetworkSession is going to give all datum once again.
            NetworkSession.Instant.On_rq_cue_load();

            // Not reached on failure.
            ReferenceManager.ReceivedCueUpgradeData(Protocol);
        }

        /// <summary>
        /// The loading screen is hidden for every result, before the result check.
        /// </summary>
        public void Lobby_rs_cue_deconstruct(rs_cue_deconstruct Protocol)
        {

            PopupManager.Instant.HideLoadingScreen();

            // Only success is forwarded.
            if (Protocol.result != 0)
            {
                return;
            }

            ReferenceManager.ReceivedCueDeconstructData(Protocol);

        }

        /// <summary>
        /// For the local user: stores the new equipped serial, updates CueModel and logs the change
        /// by scene. For any other user: updates player 1's or player 2's cue when the serial
        /// matches, and in every case also sets the opponent cue.
        /// </summary>
        public void Lobby_rs_cue_change(rs_cue_change Protocol)
        {
            // The local branch reads equippedCueSerial back after writing it, so CueModel gets the
            // new serial.
            if (isMySerialID(Protocol.userSerial))
            {
                AccountProfile.account.equippedCueSerial = Protocol.cueSerial;
                CueModel.SetMyCue(AccountProfile.account.equippedCueSerial);
                // Save Log : Changed Cue Data
                switch (ScriptSingleton<AGSceneManager>.Instant.CurrScene)
                {
                    case AGSceneManager.SceneType.LobbyScene:
                        string lEventName =
                            string.Format("{0}_{1}",
                                        LOBBY.MyEquipment.Name.ChangeQue.ToString(),
                                        Protocol.cueIndex);
                        FlurryEvent.SendFlurryEvent(LOBBY.MyEquipment.EventName, lEventName, Protocol.cueGrade.ToString());
                        ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(LOBBY.MyEquipment.EventName, lEventName, Protocol.cueGrade.ToString());
                        break;
                    case AGSceneManager.SceneType.GameScene:
                        // In game, only match types outside the listed practice and friendly kinds
                        // are logged.
                        switch (MatchHelper.CurrMatchType())
                        {
                            case MatchType.Lobby:
                            case MatchType.Exercise:
                            case MatchType.Friend:
                            case MatchType.MissionStage:
                            case MatchType.ClubTournamentPrematch:
                                // Not Use log.
                                break;
                            default:
                                // The cue name is localized before it is logged, so the label
                                // depends on the client's language.
                                string gEventName = Localization.Get(TableUtil.cueTable(Protocol.cueIndex).cue_Name.ToString());
                                FlurryEvent.SendFlurryEvent(IN_GAME.EventName, IN_GAME.Name.MyEquipment_ChangeQue.ToString(), gEventName);
                                ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(IN_GAME.EventName, IN_GAME.Name.MyEquipment_ChangeQue.ToString(), gEventName);
                                break;
                        }
                        break;
                }
            }
            else
            {
                // Checks player 1 first, so if both slots held the same serial only player 1 would
                // be updated.
                if (matchPlayer1.serialID == Protocol.userSerial)
                {
                    CueModel.SetPlayer1Cue(Protocol.cueIndex, Protocol.cueGrade, Protocol.cueLevel, Protocol.cueAdvStat);
                }
                else if (matchPlayer2.serialID == Protocol.userSerial)
                {
                    CueModel.SetPlayer2Cue(Protocol.cueIndex, Protocol.cueGrade, Protocol.cueLevel, Protocol.cueAdvStat);
                }

                // Runs for every non-local user, whether or not either slot matched.
                CueModel.SetOpponentCue(Protocol.cueIndex, Protocol.cueGrade, Protocol.cueLevel, Protocol.cueAdvStat);
            }
        }

        /// <summary>
        /// Success notifies ReferenceManager and logs the cue name and rareness. NEED_READY and
        /// unknown results do nothing.
        /// </summary>
        public void Lobby_rs_cue_transcend(rs_cue_transcend Protocol)
        {
            switch (Protocol.result)
            {
                case 0:// SUCCESS
                    ReferenceManager.ReceivedCueTranscendData(Protocol);
                    // MyCueData is indexed by the cue serial; the cue must be known to CueModel.
                    BS_CUETABLE nCue = TableUtil.cueTable(CueModel.MyCueData[Protocol.cueSerial].CueIndex);

                    string param = string.Format("{0}_{1}", Localization.Get(nCue.cue_Name.ToString()),
                                                string.Format("{0} {1}", CueModel.MyCueData[Protocol.cueSerial].Rareness, "초월"));
                    FlurryEvent.SendFlurryEvent(LOBBY.Transcend.EventName, LOBBY.Transcend.Name.Transcend_Character_Run.ToString(), param);
                    ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(LOBBY.Transcend.EventName, LOBBY.Transcend.Name.Transcend_Character_Run.ToString(), param);
                    break;
                case 1: // NEED_READY
                    break;
            }
        }

        /// <summary>
        /// Adds group schedules for positions 0 to 2 only, casting the position to ArenaRound. A
        /// null id list makes it return at once.
        /// </summary>
        public void Lobby_rs_arena_group_data(rs_arena_group_data Protocol)
        {
            if (Protocol.id == null)
                return;

            for (int i = 0; i < Protocol.id.Count; ++i)
            {
                // Not Use week4, week5
                if (i >= 3)
                    continue;

                // id, beginDate and endDate are parallel lists read at the same position.
                arenaMatchInfo.AddGroupSchedule((ArenaRound)i, Protocol.id[i], Protocol.beginDate[i], Protocol.endDate[i]);
            }
        }

        /// <summary>
        /// Same limit of three entries as the group data, and a null groupID list returns early.
        /// </summary>
        public void Lobby_rs_arena_data(rs_arena_data Protocol)
        {
            if (Protocol.groupID == null)
                return;

            for (int i = 0; i < Protocol.groupID.Count; ++i)
            {
                // Not Use week4, week5
                if (i >= 3)
                    continue;

                arenaMatchInfo.AddSchedule(Protocol.arenaIndex[i], Protocol.stageIndex[i], Protocol.groupID[i], Protocol.beginTime[i], Protocol.endTime[i]);
            }
        }

        public void Lobby_rs_arena_info(rs_arena_info Protocol)
        {
            arenaMatchInfo.SetMyArenaInfo(Protocol);
        }

        public void Lobby_rs_arena_rank_list(rs_arena_rank_list Protocol)
        {
            arenaMatchInfo.SetArenaRankList(Protocol);
        }

        #endregion

        #endregion
        /// <summary>
        /// Saved only while a rejoin is in progress; otherwise the packet is dropped.
        /// </summary>
        public void Lobby_rs_clubtm_pre_score(rs_clubtm_pre_score Protocol)
        {
            if (matchRejoin != null)
            {
                matchRejoin.clubtmPreScore = Protocol;
            }
        }

        /// <summary>
        /// Sets up an observed match: both player slots come from the packet, so neither is the
        /// local user. It creates a fresh matchRejoin with the table state, applies the stage's
        /// game info, clears the back-button menus and starts the game.
        /// </summary>
        public void Lobby_rs_pvp_match_info_observer(rs_pvp_match_info_observer Protocol)
        {
            matchInfoObserver.SetMatchInfoStruct(Protocol);
            // Player 1 comes from the packet here rather than the profile, which is what makes
            // isMyObserver return true.
            matchPlayer1.serialID = Protocol.userSerial;
            matchPlayer1.nickName = Protocol.nickname;
            matchPlayer1.profileURL = Protocol.profile;
            byte[] grade = BitConverter.GetBytes(Protocol.grade);
            matchPlayer1.grade = grade[0];
            matchPlayer1.lv = Protocol.lv;
            matchPlayer1.cueIndex = Protocol.cueIndex;
            matchPlayer1.cueGrade = Protocol.cueGrade;
            matchPlayer1.cueLevel = Protocol.cueLevel;
            matchPlayer1.cueAdvStat = Protocol.cueAdvStat.ToArray();
            matchPlayer1.havingMoney = Protocol.havingMoney;
            matchPlayer1.takeMyMoney = Protocol.takeMoney;
            matchPlayer1.aiPlayer = false;
            matchPlayer1.profileBorder = Protocol.profileBorder;
            matchPlayer1.emblemBorder = Protocol.emblemBorder;
            matchPlayer1.avatar = Protocol.avatar;

            if (Protocol.cueIndex != (int)ECueIndex_hardCoded.NOT_EQUIP_ID)
            {
                CueModel.SetPlayer1Cue(Protocol.cueIndex, Protocol.cueGrade, Protocol.cueLevel, Protocol.cueAdvStat);
            }

            matchPlayer2.serialID = Protocol.userSerial2;
            matchPlayer2.nickName = Protocol.nickname2;
            matchPlayer2.profileURL = Protocol.profile2;
            grade = BitConverter.GetBytes(Protocol.grade2);
            matchPlayer2.grade = grade[0];
            matchPlayer2.lv = Protocol.lv2;
            matchPlayer2.cueIndex = Protocol.cueIndex2;
            matchPlayer2.cueGrade = Protocol.cueGrade2;
            matchPlayer2.cueLevel = Protocol.cueLevel2;
            matchPlayer2.cueAdvStat = Protocol.cueAdvStat2.ToArray();
            matchPlayer2.havingMoney = Protocol.havingMoney2;
            matchPlayer2.takeMyMoney = Protocol.takeMoney2;
            matchPlayer2.aiPlayer = false;
            matchPlayer2.profileBorder = Protocol.profileBorder2;
            matchPlayer2.emblemBorder = Protocol.emblemBorder2;
            matchPlayer2.avatar = Protocol.avatar2;

            if (Protocol.cueIndex2 != (int)ECueIndex_hardCoded.NOT_EQUIP_ID)
            {
                CueModel.SetPlayer2Cue(Protocol.cueIndex2, Protocol.cueGrade2, Protocol.cueLevel2, Protocol.cueAdvStat2);
            }

            MatchPrizeMoney = RoomUtils.MatchPrizeMoneyParse(Protocol.entryFee);
            MatchEntryFee = Protocol.entryFee;

            // Always a new object, so an earlier rejoin's buffered protocols are discarded.
            matchRejoin = new MatchRejoinInfo();
            matchRejoin.stageIndex = Protocol.stageIndex;
            matchRejoin.randomSeed = Protocol.initValue;
            matchRejoin.myBall = Protocol.ball;
            matchRejoin.ballState = Protocol.ballState;
            matchRejoin.matchState = Protocol.matchState;
            matchRejoin.turnPlayer = Protocol.turnPlayer;
            matchRejoin.matchTime = Protocol.matchTime;
            matchRejoin.turnTime = Protocol.turnTime;
            matchRejoin.remainTime = Protocol.remainTime;
            // Observers also receive the time elapsed after the last shot and the shot turn count,
            // which the player rejoin handlers do not set.
            matchRejoin.shotAfterTime = Protocol.stopedElapseTime;
            matchRejoin.shotTurnCount = Protocol.shotTurnCount;
            matchRejoin.pocketState = Protocol.pocketState;
            matchRejoin.comboCount = Protocol.comboCount;
            matchRejoin.tableMoney = Protocol.tableMoney;
            matchRejoin.takeMyMoney = Protocol.takeMoney;
            matchRejoin.tableBytePosInfo = Protocol.tableInfo;
            matchRejoin.tableByteRotInfo = Protocol.ballDirInfo;
            matchRejoin.cueBallBytePos = Protocol.cueBallPos;

            // Game info is applied before the game starts, so matchType is set when the observer
            // handlers run.
            RoomUtils.SetGameInfo(matchRejoin.stageIndex);

            // Clears open menus from the back-button stack before the scene changes.
            MonoSingleton<BackButtonManager>.Instant.ActiveMenus.Clear();

            // The game starts right away from this handler; no request is sent first.
            GeneralUtils.GameStart(false, false);
        }

        /// <summary>
        /// A state of 3 or more is shifted down by two, and lower states are kept: 4 gives 2, and
        /// states 1 and 3 both give 1.
        /// </summary>
        public void Lobby_rs_clubtm_info(rs_clubtm_info Protocol)
        {
            if (Protocol.state >= 3)
            {
                NetData.Instant.TournamentMatchNum = Protocol.state - 2;
            }
            else
            {
                NetData.Instant.TournamentMatchNum = Protocol.state;
            }
        }

        /// <summary>
        /// Rebuilds the club tournament user table from parallel lists. The first entry for a
        /// serial wins and later duplicates are skipped.
        /// </summary>
        public void Lobby_rs_clubmtr_user_info(rs_clubmtr_user_info Protocol)
        {
            // Cleared first, so users from an earlier packet do not remain.
            clubTournamentUserInfo.Clear();
            for (int i = 0; i < Protocol.userSerial.Count; i++)
            {
                // The check keeps Dictionary.Add from throwing on a repeated serial.
                if (clubTournamentUserInfo.ContainsKey(Protocol.userSerial[i]))
                {
                    continue;
                }

                ClubTournamentUserInfo userInfo = new ClubTournamentUserInfo();
                userInfo.userLevel = Protocol.lv[i];
                userInfo.nickName = Protocol.nickname[i];
                userInfo.profile = Protocol.profile[i];
                userInfo.grade = Protocol.grade[i];
                userInfo.clubName = Protocol.clubname[i];
                userInfo.clubEmblem = Protocol.clubemblem[i];
                userInfo.clubLv = Protocol.clubLv[i];
                userInfo.clubRank = Protocol.clubRank[i];
                userInfo.clubMemberCount = Protocol.clubMemberCount[i];
                userInfo.clubMaxMemberCount = Protocol.clubMaxMemberCount[i];
                userInfo.clubBorder = Protocol.emblemBorder[i];
                userInfo.clubBorder = Protocol.profileBorder[i];
                userInfo.avatar = Protocol.avatar[i];
                clubTournamentUserInfo.Add(Protocol.userSerial[i], userInfo);
            }
        }
        /// <summary>
        /// Stored as is; readers use the packet's fields directly.
        /// </summary>
        public void Lobby_rs_clubmtr_match_info(rs_clubmtr_match_info Protocol)
        {
            clubTournamentMatchInfo = Protocol;
        }
        /// <summary>
        /// Protocols for Avatar(s).
        /// </summary>
        /// <param name="Protocol"></param>
        public void Lobby_rs_avatar_load(rs_avatar_load Protocol)
        {
            // Replaces the list with the packet's list; Lobby_rs_avatar_create then appends to
            // whichever list is current.
            NetData.Instant.MyAvatarList = Protocol.avatarIndex;
        }

        public void Lobby_rs_avatar_create(rs_avatar_create Protocol)
        {
            // Appends without a duplicate check.
            NetData.Instant.MyAvatarList.Add(Protocol.avatarIndex);
        }

        /// <summary>
        /// Load pictures from User Profile or Avatar.
        /// </summary>
        /// <param name="target"></param>
        public void GetMyMainPicture(UITexture target)
        {
            // With a profile URL: an avatar below 4000 downloads the URL; otherwise the avatar
            // table icon at GUI/UI_Table/UI_Avatar/<IconName>.png is loaded, or BASIC.png when the
            // table has no row. Without a URL, an avatar below 4000 uses BASIC.png and higher
            // values use the table icon as above.
            if (!string.IsNullOrEmpty(accountProfile.account.profileURL))
            {
                // The 4000 boundary picks between the downloaded profile picture and the bundled
                // avatar icons.
                if (accountProfile.account.avatar < 4000)
                {
                    DownloadPicture(accountProfile.account.profileURL, target);
                }
                else
                {
                    // A missing table row falls back to the basic picture.
                    var nTable = TableUtil.AvatarTable(accountProfile.account.avatar);
                    if (nTable == null)
                    {
                        // Default Profile
                        target.mainTexture = ScriptSingleton<AssetFiles>.Instant.LoadAsset("GUI/UI_Table/UI_Avatar/BASIC.png") as Texture2D;
                        return;
                    }
                    else
                    {
                        var urlBuilder = new System.Text.StringBuilder("GUI/UI_Table/UI_Avatar/");
                        urlBuilder.Append(nTable.IconName);
                        urlBuilder.Append(".png");
                        target.mainTexture = ScriptSingleton<AssetFiles>.Instant.LoadAsset(urlBuilder.ToString()) as Texture2D;
                    }
                }
            }
            else
            {
                // Repeats the emptiness test of the outer branch, so it is always true here.
                if (string.IsNullOrEmpty(accountProfile.account.profileURL))
                {
                    if (accountProfile.account.avatar < 4000)
                    {
                        target.mainTexture = ScriptSingleton<AssetFiles>.Instant.LoadAsset("GUI/UI_Table/UI_Avatar/BASIC.png") as Texture2D;
                    }
                    else
                    {
                        var nTable = TableUtil.AvatarTable(accountProfile.account.avatar);
                        if (nTable == null)
                        {
                            // Default Profile
                            target.mainTexture = ScriptSingleton<AssetFiles>.Instant.LoadAsset("GUI/UI_Table/UI_Avatar/BASIC.png") as Texture2D;
                            return;
                        }
                        else
                        {
                            var urlBuilder = new System.Text.StringBuilder("GUI/UI_Table/UI_Avatar/");
                            urlBuilder.Append(nTable.IconName);
                            urlBuilder.Append(".png");
                            target.mainTexture = ScriptSingleton<AssetFiles>.Instant.LoadAsset(urlBuilder.ToString()) as Texture2D;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// An empty or null URL takes the Login_Guest path, and any other URL takes the Login_Kakao
        /// path.
        /// </summary>
        public void GetOtherPricture(UITexture texture, int AvatarIndex, string ProfileURL)
        {
            if (string.IsNullOrEmpty(ProfileURL))
            {
                GetOtherPricture(LoginType.Login_Guest, texture, AvatarIndex, ProfileURL);
            }
            else
            {
                GetOtherPricture(LoginType.Login_Kakao, texture, AvatarIndex, ProfileURL);
            }
        }

        /// <summary>
        /// Login_Kakao: an avatar below 4000 downloads the URL, otherwise the table icon is used.
        /// Login_Guest: an avatar below 4000 uses BASIC.png, otherwise the table icon is used. Any
        /// other type leaves the texture untouched.
        /// </summary>
        public void GetOtherPricture(LoginType type, UITexture texture, int AvatarIndex, string ProfileURL)
        {
            switch (type)
            {
                case LoginType.Login_Kakao:
                    if (AvatarIndex < 4000)
                    {
                        DownloadPicture(ProfileURL, texture);
                    }
                    else
                    {
                        BS_AVATARTABLE nTable = TableUtil.AvatarTable(AvatarIndex);
                        if (nTable == null)
                        {
                            // Default Profile
                            texture.mainTexture = ScriptSingleton<AssetFiles>.Instant.LoadAsset("GUI/UI_Table/UI_Avatar/BASIC.png") as Texture2D;
                            return;
                        }
                        var urlBuilder = new System.Text.StringBuilder("GUI/UI_Table/UI_Avatar/");
                        urlBuilder.Append(nTable.IconName);
                        urlBuilder.Append(".png");
                        texture.mainTexture = ScriptSingleton<AssetFiles>.Instant.LoadAsset(urlBuilder.ToString()) as Texture2D;
                    }
                    break;
                case LoginType.Login_Guest:
                    if (AvatarIndex < 4000)
                    {
                        texture.mainTexture = ScriptSingleton<AssetFiles>.Instant.LoadAsset("GUI/UI_Table/UI_Avatar/BASIC.png") as Texture2D;
                    }
                    else
                    {
                        BS_AVATARTABLE nTable = TableUtil.AvatarTable(AvatarIndex);
                        if (nTable == null)
                        {
                            // Default Profile
                            texture.mainTexture = ScriptSingleton<AssetFiles>.Instant.LoadAsset("GUI/UI_Table/UI_Avatar/BASIC.png") as Texture2D;
                            return;
                        }
                        var urlBuilder = new System.Text.StringBuilder("GUI/UI_Table/UI_Avatar/");
                        urlBuilder.Append(nTable.IconName);
                        urlBuilder.Append(".png");
                        texture.mainTexture = ScriptSingleton<AssetFiles>.Instant.LoadAsset(urlBuilder.ToString()) as Texture2D;
                    }
                    break;
            }
        }

        /// <summary>
        /// Result 0 sets isPayUser from the server; any non-zero purchaseUser counts as paying.
        /// Other results only log a warning and keep the current value.
        /// </summary>
        public void Lobby_rs_inapp_purchase_info(rs_inapp_purchase_info Protocol)
        {
            switch (Protocol.result)
            {
                case 0:
                    NetData.Instant.isPayUser = Protocol.purchaseUser == 0 ? false : true;
                    break;
                default:
                    UnityEngine.Debug.LogWarning("rs_inapp_purchase_info result error");
                    break;
            }
        }

        /// <summary>
        /// Guild create, join, member list, invite, info change and emblem change results are only
        /// forwarded to ReferenceManager.
        /// </summary>
        public void Lobby_rs_create_guild(rs_create_guild Protocol)
        {
            ReferenceManager.ReceivedCreateGuildData(Protocol);
        }

        public void Lobby_rs_join_guild(rs_join_guild Protocol)
        {
            ReferenceManager.ReceivedJoinGuildData(Protocol);
        }

        public void Lobby_rs_guild_member_list(rs_guild_member_list Protocol)
        {
            ReferenceManager.ReceivedGuildMemberData(Protocol);
        }

        public void Lobby_rs_guild_member_list_end(rs_guild_member_list_end Protocol)
        {
            ReferenceManager.ReceivedGuildMemberDataEnd(Protocol);
        }

        public void Lobby_rs_kick_guild_member(rs_kick_guild_member Protocol)
        {
            PopupManager.Instant.HideLoadingScreen();
            ReferenceManager.ReceivedKickGuildMemberData(Protocol);
        }

        /// <summary>
        /// Hides the loading screen, clears the guild serial on result 0, and forwards every
        /// result.
        /// </summary>
        public void Lobby_rs_leave_guild(rs_leave_guild Protocol)
        {
            PopupManager.Instant.HideLoadingScreen();

            // After a successful leave, isMyClubID(0) would return true.
            if (Protocol.result == 0)
            {
                AccountProfile.account.guildSerial = 0;
            }

            ReferenceManager.ReceivedLeaveGuildData(Protocol);
        }

        public void Lobby_rs_guild_invite(rs_guild_invite Protocol)
        {
            ReferenceManager.ReceivedInviteGuildData(Protocol);
        }

        public void Lobby_rs_delegate_master(rs_delegate_master Protocol)
        {
            PopupManager.Instant.HideLoadingScreen();

            ReferenceManager.ReceivedChangeGuildMasterData(Protocol);
        }

        public void Lobby_rs_guild_change_info(rs_guild_change_info Protocol)
        {
            ReferenceManager.ReceivedGuildInfoChangeData(Protocol);
        }

        public void Lobby_rs_guild_change_emblem(rs_guild_change_emblem Protocol)
        {
            ReferenceManager.ReceivedGuildEmblemChangeData(Protocol);
        }

		/// <summary>
		/// Hides the loading screen before forwarding the guild list.
		/// </summary>
		public void Lobby_rs_guildlist(rs_guildlist Protocol)
		{
			PopupManager.Instant.HideLoadingScreen();
			ReferenceManager.ReceivedGuildListData (Protocol);
		}

        /// <summary>
        /// The very first packet is taken as the player's own guild: it stores the serial and goes
        /// to ReceivedGuildData. Later packets are routed by isOtherGuildInfo.
        /// </summary>
        public void Lobby_rs_guild_info(rs_guild_info Protocol)
        {
            // The flag is cleared at once, so only one packet per NetData instance takes this
            // path.
            if (isFirstMyGuildLoad)
            {
                isFirstMyGuildLoad = false;
                accountProfile.account.guildSerial = Protocol.guildSerial;
                ReferenceManager.ReceivedGuildData(Protocol);
            }
            else if (isOtherGuildInfo == false)
                ReferenceManager.ReceivedGuildData(Protocol);
            else
                ReferenceManager.ReceivedOtherGuildData(Protocol);
        }

        public void Lobby_rs_guild_search_name(rs_guild_search_name Protocol)
        {
            ReferenceManager.ReceivedGuildSearchListData(Protocol);
        }

        public void Lobby_rs_guild_history(rs_guild_history Protocol)
        {
            ReferenceManager.ReceivedGuildHistoryData(Protocol);
        }

        public void Lobby_rs_donate_guild(rs_donate_guild Protocol)
        {
            ReferenceManager.ReceivedDonateGuildData(Protocol);
        }

        /// <summary>
        /// Any non-zero league state counts as a club battle in progress.
        /// </summary>
        public void Lobby_rs_guild_league_info(rs_guild_league_info Protocol)
        {
            if (Protocol.leagueState != 0)
            {
                isClubBattleProcessing = true;
            }
            else
            {
                isClubBattleProcessing = false;
            }
            ReferenceManager.ReceivedGuildLeagueInfoData(Protocol);
        }

        public void Lobby_rs_league_guildlist(rs_league_guildlist Protocol)
        {
            ReferenceManager.ReceivedGuildLeagueListData(Protocol);
        }

        public void Lobby_rs_league_guild_score(rs_league_guild_score Protocol)
        {
            ReferenceManager.ReceivedGuildLeagueScoreData(Protocol);
        }

        public void Lobby_rs_league_match_register(rs_league_match_register Protocol)
        {
            ReferenceManager.ReceivedLeagueMatchRegisterData(Protocol);
        }

        /// <summary>
        /// Clears the pvp-closed flag, copies league state, time, rules and target score, applies
        /// the league state to RoomUtils, and forwards the packet.
        /// </summary>
        public void Lobby_rs_league_match_info(rs_league_match_info Protocol)
        {
            matchInfo.pvpClosed = false;
            clubMatchInfo.clubState = Protocol.leagueState;
            clubMatchInfo.remainTime = Protocol.remainTime;
            clubMatchInfo.gameRule1 = Protocol.gameRule1;
            clubMatchInfo.gameRule2 = Protocol.gameRule2;
            clubMatchInfo.targetScore = Protocol.targetScore;
            RoomUtils.SetClubLeague(Protocol.leagueState);
            ReferenceManager.ReceivedLeagueMatchInfoData(Protocol);
        }

        public void Lobby_rs_guild_status(rs_guild_status Protocol)
        {
            ReferenceManager.ReceivedGuildStatusData(Protocol);
        }

        /// <summary>
        /// Walks the seven slots from the final down to the first round. For each slot with a
        /// non-zero status it copies status and player details, looked up by serial in the group
        /// match list; a serial of 0 means an empty side. Then it works out the winners.
        /// </summary>
        private void SortInfo()
        {
            // Slots without a status keep whatever they held before;
            // Lobby_rs_group_match_user_info and Initialize reset them.
            for (int i = 6; i >= 0; --i)
            {
                // Status 0 is treated as not created.
                if (tournamentMatchInfo.matchStatus[i] != 0)
                {
                    tournamentInfo[i].matchStatus = tournamentMatchInfo.matchStatus[i];

                    // Looks each non-zero serial up in groupMatchPlayerInfo; a serial missing from
                    // that list gives index -1, and the indexing then throws.
                    if (tournamentMatchInfo.userSerial1[i] != 0)
                    {
                        tournamentInfo[i].userSerial1 = tournamentMatchInfo.userSerial1[i];

                        // The position found in the group list reads the parallel nickname, grade,
                        // level, profile, avatar and border lists.
                        int index = groupMatchPlayerInfo.userSerial.IndexOf(tournamentMatchInfo.userSerial1[i]);
                        tournamentInfo[i].userSerial1 = groupMatchPlayerInfo.userSerial[index];
                        tournamentInfo[i].nickname1 = groupMatchPlayerInfo.nickname[index];
                        tournamentInfo[i].grade1 = groupMatchPlayerInfo.grade[index];
                        tournamentInfo[i].lvl1 = groupMatchPlayerInfo.lvl[index];
                        tournamentInfo[i].profile1 = groupMatchPlayerInfo.profile[index];
                        tournamentInfo[i].avatar = groupMatchPlayerInfo.avatar[index];
                        tournamentInfo[i].profileBorder = groupMatchPlayerInfo.profileBorder[index];
                    }

                    if (tournamentMatchInfo.userSerial2[i] != 0)
                    {
                        tournamentInfo[i].userSerial2 = tournamentMatchInfo.userSerial2[i];

                        int index = groupMatchPlayerInfo.userSerial.IndexOf(tournamentMatchInfo.userSerial2[i]);
                        tournamentInfo[i].userSerial2 = groupMatchPlayerInfo.userSerial[index];
                        tournamentInfo[i].nickname2 = groupMatchPlayerInfo.nickname[index];
                        tournamentInfo[i].grade2 = groupMatchPlayerInfo.grade[index];
                        tournamentInfo[i].lvl2 = groupMatchPlayerInfo.lvl[index];
                        tournamentInfo[i].profile2 = groupMatchPlayerInfo.profile[index];
                        tournamentInfo[i].avatar = groupMatchPlayerInfo.avatar[index];
                        tournamentInfo[i].profileBorder = groupMatchPlayerInfo.profileBorder[index];
                    }
                }
            }

            CheckWinner();
        }

        /// <summary>
        /// Fills winnerSerial for earlier slots from who appears in later ones. A player found in
        /// slot 4 wins slot 0 or 1, one found in slot 5 wins slot 2 or 3, and one found in slot 6
        /// wins slot 4 or 5. With A against B in slot 0, C against D in slot 1, and A and D in slot
        /// 4, slot 0's winner is A and slot 1's winner is D.
        /// </summary>
        private void CheckWinner()
        {
            // Only slots whose status is non-zero pass winners back; a zero serial is skipped so
            // empty sides never match.
            if (tournamentMatchInfo.matchStatus[4] != 0) /*MatchState.Created*/
            {
                if (tournamentMatchInfo.userSerial1[4] != 0) //No match, well.. no bodies at all.
                {
                    if (tournamentMatchInfo.userSerial1[4] == tournamentMatchInfo.userSerial1[0] || tournamentMatchInfo.userSerial1[4] == tournamentMatchInfo.userSerial2[0])
                    {
                        tournamentInfo[0].winnerSerial = tournamentMatchInfo.userSerial1[4];
                    }

                    if (tournamentMatchInfo.userSerial1[4] == tournamentMatchInfo.userSerial1[1] || tournamentMatchInfo.userSerial1[4] == tournamentMatchInfo.userSerial2[1])
                    {
                        tournamentInfo[1].winnerSerial = tournamentMatchInfo.userSerial1[4];
                    }
                }

                if (tournamentMatchInfo.userSerial2[4] != 0) //No match, well.. no bodies at all.
                {
                    if (tournamentMatchInfo.userSerial2[4] == tournamentMatchInfo.userSerial1[0] || tournamentMatchInfo.userSerial2[4] == tournamentMatchInfo.userSerial2[0])
                    {
                        tournamentInfo[0].winnerSerial = tournamentMatchInfo.userSerial2[4];
                    }

                    if (tournamentMatchInfo.userSerial2[4] == tournamentMatchInfo.userSerial1[1] || tournamentMatchInfo.userSerial2[4] == tournamentMatchInfo.userSerial2[1])
                    {
                        tournamentInfo[1].winnerSerial = tournamentMatchInfo.userSerial2[4];
                    }
                }
            }

            // Same rule for the second semifinal, fed by slots 2 and 3.
            if (tournamentMatchInfo.matchStatus[5] != 0) /*MatchState.Created*/
            {
                if (tournamentMatchInfo.userSerial1[5] != 0) //No match, well.. no bodies at all.
                {
                    if (tournamentMatchInfo.userSerial1[5] == tournamentMatchInfo.userSerial1[2] || tournamentMatchInfo.userSerial1[5] == tournamentMatchInfo.userSerial2[2])
                    {
                        tournamentInfo[2].winnerSerial = tournamentMatchInfo.userSerial1[5];
                    }

                    if (tournamentMatchInfo.userSerial1[5] == tournamentMatchInfo.userSerial1[3] || tournamentMatchInfo.userSerial1[5] == tournamentMatchInfo.userSerial2[3])
                    {
                        tournamentInfo[3].winnerSerial = tournamentMatchInfo.userSerial1[5];
                    }
                }

                if (tournamentMatchInfo.userSerial2[5] != 0) //No match, well.. no bodies at all.
                {
                    if (tournamentMatchInfo.userSerial2[5] == tournamentMatchInfo.userSerial1[2] || tournamentMatchInfo.userSerial2[5] == tournamentMatchInfo.userSerial2[2])
                    {
                        tournamentInfo[2].winnerSerial = tournamentMatchInfo.userSerial2[5];
                    }

                    if (tournamentMatchInfo.userSerial2[5] == tournamentMatchInfo.userSerial1[3] || tournamentMatchInfo.userSerial2[5] == tournamentMatchInfo.userSerial2[3])
                    {
                        tournamentInfo[3].winnerSerial = tournamentMatchInfo.userSerial2[5];
                    }
                }
            }

            // The final decides the semifinal winners. The final's own winner is set by
            // Lobby_rs_tournament_result.
            if (tournamentMatchInfo.matchStatus[6] != 0) /*MatchState.Created*/
            {
                if (tournamentMatchInfo.userSerial1[6] != 0) //No match, well.. no bodies at all.
                {
                    if (tournamentMatchInfo.userSerial1[6] == tournamentMatchInfo.userSerial1[4] || tournamentMatchInfo.userSerial1[6] == tournamentMatchInfo.userSerial2[4])
                    {
                        tournamentInfo[4].winnerSerial = tournamentMatchInfo.userSerial1[6];
                    }

                    if (tournamentMatchInfo.userSerial1[6] == tournamentMatchInfo.userSerial1[5] || tournamentMatchInfo.userSerial1[6] == tournamentMatchInfo.userSerial2[5])
                    {
                        tournamentInfo[5].winnerSerial = tournamentMatchInfo.userSerial1[6];
                    }
                }

                if (tournamentMatchInfo.userSerial2[6] != 0) //No match, well.. no bodies at all.
                {
                    if (tournamentMatchInfo.userSerial2[6] == tournamentMatchInfo.userSerial1[4] || tournamentMatchInfo.userSerial2[6] == tournamentMatchInfo.userSerial2[4])
                    {
                        tournamentInfo[4].winnerSerial = tournamentMatchInfo.userSerial2[6];
                    }

                    if (tournamentMatchInfo.userSerial2[6] == tournamentMatchInfo.userSerial1[5] || tournamentMatchInfo.userSerial2[6] == tournamentMatchInfo.userSerial2[5])
                    {
                        tournamentInfo[5].winnerSerial = tournamentMatchInfo.userSerial2[6];
                    }
                }
            }
        }

        // Event Protocol for Game Start (in Blue Box)
        public void SetShopClipPopupConfig(rs_shot_clip_info Protocol)
        {
            // A non-null packet copies the shot clip settings and clears the error flag. A null
            // packet resets the settings, sets remainShareTime to -1 and raises the error flag.
            // The model and ReferenceManager are notified in both cases.
            if (Protocol != null)
            {
                shotClipConfig.bannerURL = Protocol.bannerURL;
                shotClipConfig.cafeURL = Protocol.cafeURL;
                shotClipConfig.facebookURL = Protocol.facebookURL;
                shotClipConfig.hashTag = Protocol.hashTag;
                shotClipConfig.rewardType = Protocol.rewardType;
                shotClipConfig.rewardAmount = Protocol.rewardAmount;
                shotClipConfig.remainShareTime = Protocol.remainShareTime;
                shotClipConfig.shotClipConfigerror = false;
            }
            else
            {
                // -1 together with shotClipConfigerror marks that no config was received.
                shotClipConfig.bannerURL = null;
                shotClipConfig.cafeURL = null;
                shotClipConfig.facebookURL = null;
                shotClipConfig.hashTag = null;
                shotClipConfig.rewardType = 0;
                shotClipConfig.rewardAmount = 0;
                shotClipConfig.remainShareTime = -1;
                shotClipConfig.shotClipConfigerror = true;
            }
            // The model also receives a null packet in the error case.
            UIModelManager.ShotClipModel.Set(Protocol);
            ReferenceManager.ReceiveShotClipInfo();
        }

        /// <summary>
        /// Results 0, 2 and 3 store the remaining share time and notify ReferenceManager, with a
        /// toast for 2 and 3. Result 1 shows only a toast, and 4 shows a message box. A null packet
        /// shows a toast.
        /// </summary>
        public void ReceiveShopClipSharedResult(rs_shot_clip_shared Protocol)
        {
            if (Protocol != null)
            {
                // Unknown result codes do nothing.
                switch (Protocol.result)
                {
                    case 0: // SUCCESS
                        shotClipConfig.remainShareTime = Protocol.remainShareTime;
                        ReferenceManager.ReceiveShotClipShared(Protocol);
                        break;
                    case 1: // ERROR_TIME_EXPIRED
                        PopupManager.Instant.AddToastMsg(null, Localization.Get("22010094"));
                        break;
                    case 2: // ERROR_ALREADY_SHARED
                        PopupManager.Instant.AddToastMsg(null, Localization.Get("22010095"));
                        shotClipConfig.remainShareTime = Protocol.remainShareTime;
                        ReferenceManager.ReceiveShotClipShared(Protocol);
                        break;
                    case 3: // ERROR_NO_EVENT
                        PopupManager.Instant.AddToastMsg(null, Localization.Get("22010096"));
                        shotClipConfig.remainShareTime = Protocol.remainShareTime;
                        ReferenceManager.ReceiveShotClipShared(Protocol);
                        break;
                    case 4: // ERROR_NO_MONEY
                        PopupManager.Instant.AddMsgBoxOk(null, Localization.Get("22010097"), Localization.Get("10200006"), false, true);
                        break;
                }
            }
            else
            {
                // A null packet counts as a failure with a message of its own.
                PopupManager.Instant.AddToastMsg(null, Localization.Get("22010098"));
            }
        }

        // Received Protocol for Luchy Gauge.
        public void Game_rs_pvp_lucky_gauge(rs_pvp_lucky_gauge Protocol)
        {
            // Refresh Gauge Value
            for (int i = luckyGaugeValues.Count - 1; i >= 0; --i)
            {
                // Walks backwards so that RemoveAt does not shift entries that still need
                // checking. Every earlier entry for this user is removed, leaving at most one per
                // user after the add.
                if (luckyGaugeValues[i].userSerialID == Protocol.userSerial)
                {
                    luckyGaugeValues.RemoveAt(i);
                }
            }

            // Appended at the end, so the list order reflects when each user's gauge was last
            // updated.
            LuckyGauge temp = new LuckyGauge();
            temp.userSerialID = Protocol.userSerial;
            // Scaled down by 1000, the same scale as UIDefine.MaxLuckyGauge.
            temp.gaugeValue = Protocol.luckyGauge / 1000;
            luckyGaugeValues.Add(temp);
        }

        /// <summary>
        /// Ignores the local user's own packet. For the opponent, the three character lists are
        /// created if missing, cleared, and refilled from the packet, skipping values of zero or
        /// below.
        /// </summary>
        public void Game_rs_pvp_char_info(rs_pvp_char_info Protocol)
        {
            // Only player 2 is updated, so this packet never changes local character data.
            if (isMySerialID(Protocol.userSerial))
            {
                return;
            }

            // The lists are created lazily and then cleared, so each packet replaces the previous
            // opponent data.
            if (matchPlayer2.charIndexList == null)
                matchPlayer2.charIndexList = new List<int>();
            if (matchPlayer2.charGradeList == null)
                matchPlayer2.charGradeList = new List<int>();
            if (matchPlayer2.charLevelList == null)
                matchPlayer2.charLevelList = new List<int>();

            matchPlayer2.charIndexList.Clear();
            matchPlayer2.charGradeList.Clear();
            matchPlayer2.charLevelList.Clear();

            // Each list is filtered on its own, and a null list leaves that list empty.
            if (Protocol.charIndex != null)
            {
                foreach (int i in Protocol.charIndex)
                {
                    if (i <= 0) continue;

                    matchPlayer2.charIndexList.Add(i);
                }
            }

            if (Protocol.charGrade != null)
            {
                foreach (int i in Protocol.charGrade)
                {
                    if (i <= 0) continue;

                    matchPlayer2.charGradeList.Add(i);
                }
            }

            if (Protocol.charLevel != null)
            {
                foreach (int i in Protocol.charLevel)
                {
                    if (i <= 0) continue;

                    matchPlayer2.charLevelList.Add(i);
                }
            }
        }

        //Championship Ranking
        public void Lobby_rs_champ_ranklist(rs_champ_ranklist Protocol)
        {
            UIModelManager.ChampionModel.ParseChampionRankingListData(Protocol);
        }

        /// <summary>
        /// Hides the loading screen for every packet; the model parses only non-null ones.
        /// </summary>
        public void Lobby_rs_champ_weekresult(rs_champ_weekresult Protocol)
        {
            PopupManager.Instant.HideLoadingScreen();

            if (Protocol != null)
            {
                UIModelManager.ChampionModel.ParseLastWeekRankData(Protocol);
            }
        }

        #region -- WWW & Picture --

        /// <summary>
        /// Signature of the static FinishedDownload event, raised with the caller's id when
        /// DownPictureLocalCache applies a texture.
        /// </summary>
        public delegate void _FinishedDownload(int id);

        /// <summary>
        ///  finishedDownload
        /// </summary>
        public static event _FinishedDownload FinishedDownload;

        /// <summary>
        /// Sets defaultProfile first and then downloads. DownloadPictureNonBasic leaves the current
        /// texture in place until the download succeeds.
        /// </summary>
        public void DownloadPicture(string imageURL, UITexture profileTexture)
        {
            StartCoroutine(DownPicture(imageURL, profileTexture, true));
        }
        public void DownloadPictureNonBasic(string imageURL, UITexture profileTexture)
        {
            StartCoroutine(DownPicture(imageURL, profileTexture, false));
        }

        /// <summary>
        /// Unlike the two methods above, this path also uses the on-disk copy and raises
        /// FinishedDownload.
        /// </summary>
        public void DownloadPictureLocalCache(string imageURL, Textures texture, int id)
        {
            StartCoroutine(DownPictureLocalCache(imageURL, texture, id));
        }

        /// <summary>
        /// Lets callers that are not MonoBehaviours run a coroutine on this long-lived object.
        /// </summary>
        public void StartCoroutiner(System.Collections.IEnumerator coroutine)
        {
            StartCoroutine(coroutine);
        }

        /// <summary>
        /// Applied at once by DownPicture when basic is true, so the texture shows the default
        /// while the download runs or if it fails.
        /// </summary>
        public Texture2D defaultProfile;
        /// <summary>
        /// Skips URLs that are empty or end in "gif" in any letter case, serves cached textures at
        /// once, and otherwise downloads. On success the texture is applied and cached; on error
        /// the current texture is kept.
        /// </summary>
        private System.Collections.IEnumerator DownPicture(string url, UITexture uiTexture, bool basic)
        {
            if (basic)
            {
                uiTexture.mainTexture = defaultProfile;
            }

            // Checked before the cache lookup, so these URLs never reach the network or the cache.
            if (string.IsNullOrEmpty(url) || url.ToLower().EndsWith("gif"))
            {
                yield break;
            }

            // A cache hit returns in the same frame, before any yield.
            if (cachedImages.ContainsKey(url))
            {
                uiTexture.mainTexture = cachedImages[url];
                yield break;
            }

            // The coroutine pauses at the yield until the request completes.
            WWW wwwData = new WWW(url);

            yield return wwwData;

            // Errors leave the texture as it was and nothing is cached.
            if (string.IsNullOrEmpty(wwwData.error))
            {
                uiTexture.mainTexture = wwwData.texture;

                // Another coroutine may have cached the same URL while this one was waiting;
                // checking again keeps Add from throwing.
                if (cachedImages.ContainsKey(url))
                {
                    yield break;
                }
                cachedImages.Add(url, wwwData.texture);
            }
        }

        /// <summary>
        /// Shows a white texture, then reads the picture from the persistent data folder if a file
        /// exists there, falling back to the URL if the file cannot be read. It saves web results
        /// to disk, and on success applies and caches the texture and raises FinishedDownload.
        /// </summary>
        private System.Collections.IEnumerator DownPictureLocalCache(string url, Textures texture, int id)
        {
            // The placeholder is set before any early return, so empty or gif URLs leave the white
            // texture showing.
            texture.Texture = UIDefine.WhiteTexture;

            if (string.IsNullOrEmpty(url) || url.ToLower().EndsWith("gif"))
            {
                yield break;
            }


            if (cachedImages.ContainsKey(url))
            {
                texture.Texture = cachedImages[url];
                yield break;
            }

            // The file name is the URL's string hash, so the same URL maps to the same file only
            // as long as GetHashCode returns the same value for it.
            string filePath = Application.persistentDataPath;
            filePath = filePath + "/" + url.GetHashCode();

            // A missing file means the web is used; an existing one is read through a file URL.
            bool isWebDownloadRequired = !File.Exists(filePath);
            WWW wwwData;
            if (isWebDownloadRequired)
            {
                wwwData = new WWW(url);
            }
            else
            {
                wwwData = new WWW("file:///" + filePath);
            }

            yield return wwwData;

            // If the local read fails, the web is tried once, and the flag is switched so that the
            // save step treats the result as a web download.
            if (!isWebDownloadRequired && !string.IsNullOrEmpty(wwwData.error))
            {
                wwwData = new WWW(url);
                yield return wwwData;
                isWebDownloadRequired = true;
            }

            // Started before the texture is applied. It yields on the same finished request, so it
            // goes on to write or delete the file on its own.
            StartCoroutine(saveToLocal(wwwData, filePath, isWebDownloadRequired));

            // The texture, the event and the cache are updated only on success; on failure the
            // white placeholder stays.
            if (string.IsNullOrEmpty(wwwData.error))
            {
                texture.Texture = wwwData.texture;
                // The event is static, so every subscriber receives every id and must compare it
                // with its own.
                if (FinishedDownload != null)
                {
                    FinishedDownload(id);
                }

                if (cachedImages.ContainsKey(url))
                {
                    yield break;
                }
                cachedImages.Add(url, wwwData.texture);
            }
        }

        /// <summary>
        /// After the request finishes: a successful web download is written to disk if no file
        /// exists yet, and the path is logged. A failed request deletes the local file only when
        /// the source was not the web, and the error is logged.
        /// </summary>
        private System.Collections.IEnumerator saveToLocal(WWW www, string filePath, bool web)
        {
            // Yielding on an already finished request continues on the next step, so this also
            // works when the caller has already waited.
            yield return www;

            if (string.IsNullOrEmpty(www.error))
            {
                // Successful local reads are not written again.
                if (web)
                {
                    if (!File.Exists(filePath))
                    {
                        File.WriteAllBytes(filePath, www.bytes);
                    }
                    LogFile.Write("SavePath: " + filePath);
                }
            }
            else
            {
                if (!web)
                {
                    File.Delete(filePath);
                }
                LogFile.Error("WWW ERROR: " + www.error + " FilePath: " + filePath);
            }
        }

        #endregion
        /// <summary>
        ///  Game Object handling : Instatiate().
        /// </summary>
        /// <param name="go"></param>
        /// <returns></returns>
        public GameObject Instantiater(GameObject go)
        {
            // Instantiater, Destroyer and DelayedDestroyer wrap Object.Instantiate and
            // Object.Destroy, so code that is not a MonoBehaviour can create and destroy objects
            // through this instance.
            return Instantiate(go);
        }
        public void Destroyer(GameObject go)
        {
            Destroy(go);
        }
        public void DelayedDestroyer(GameObject go, float time)
        {
            Destroy(go, time);
        }

        /// <summary>
        /// Destroys every child of the given transform. Destroy takes effect at the end of the
        /// frame, so childCount and the indices stay valid throughout the loop.
        /// </summary>
        public void DestroyAllChildren(Transform go)
        {
            int childCount = go.childCount;
            // Walks from the last child to the first, so indices stay valid in either case.
            for (int i = childCount - 1; i >= 0; i--)
            {
                Destroyer(go.GetChild(i).gameObject);
            }
        }

        /// <summary>
        /// After this call, readers of ChampMatchInfo get null until a new championship info
        /// arrives or AssionChampionMatchInfo is called.
        /// </summary>
        public void ResetChampionMatchInfo()
        {
            champMatchInfo = null;
        }

        /// <summary>
        /// Builds championship rules from local values, replacing any earlier object, in the same
        /// form as Lobby_rs_champ_match_info creates from a packet.
        /// </summary>
        public void AssionChampionMatchInfo(BS_DATA.EGAME_ROOM_RULE1 roomRule, int targetSocre)
        {
            champMatchInfo = new ChampionMatchInfo();
            champMatchInfo.gameRoomRule1 = roomRule;
            champMatchInfo.targetScore = targetSocre;
        }
    }
}
