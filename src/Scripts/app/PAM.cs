/*
 * Reads a key/value settings text into one scratch PConfig, copies it into a list of ten PConfig
 * entries, and serves every setting through getters that each read a randomly chosen entry. The
 * singleton is created lazily. Its constructor fills the list and then calls LoadConfig, which
 * fetches the BPConfig.txt text asset and passes its text to ParseConfigText. ParseConfigText
 * splits and tokenizes the lines, ParseLine maps each line's first token to a PConfig field, and
 * AssignPAbil then copies the scratch config into every list entry. The GetAbility* methods turn a
 * cue stat plus a character stat into shot power, aim and spin by interpolating between configured
 * minimum and maximum values. They add a bonus for stat above CueModel.MaxStat only in arena or
 * club tournament rooms.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace LordeTec
{
    /// <summary>
    /// Normally reached through Instant. A directly constructed PAM also loads the config, but the
    /// GetAbility* methods read their limits through Instant, so they use the singleton's entries
    /// rather than this object's.
    /// </summary>
    public class PAM
    {
        /// <summary>
        /// Set only by the Instant getter, and nothing in this class clears it, so Verify turns
        /// true after the first access and stays true.
        /// </summary>
        private static PAM _instant = null;

        public const int SECURITY_CONFIG_NUM = 2;

        /// <summary>
        /// Scratch copy of the current line's key, overwritten on every ParseLine call and
        /// meaningful only during that call.
        /// </summary>
        private string parse_token;

        /// <summary>
        /// Only ParseLine writes it and only AssignPAbil reads it. It lives as long as the object,
        /// so values set by one parse are still there when the next parse starts.
        /// </summary>
        private PConfig conP = new PConfig(); // config 임시 클래스 변수..(파일 로드시에 사용함.) .... 다른 Class에서는 이 변수를 전혀 사용하지 않도록..

        /// <summary>
        /// The entries every getter reads. The constructor adds ten before loading and nothing
        /// removes them, so VID always has a nonzero count to pick from. Entries get their values
        /// from conP through AssignPAbil, never from the parser directly.
        /// </summary>
        private List<PConfig> PConLists = new List<PConfig>();

        /// <summary>
        /// Reused buffer holding the non-empty value tokens of the line being parsed. It is cleared
        /// at the start of each ParseLine, so its contents are valid only within that call, and two
        /// parses must not interleave.
        /// </summary>
        private List<string> valueList = new List<string>();

        /// <summary>
        /// The order matters: the ten entries must exist before LoadConfig runs, because
        /// ParseConfigText ends with AssignPAbil copying into each of them. LoadConfig's result is
        /// ignored, so a missing asset leaves every entry at PConfig's own defaults.
        /// </summary>
        public PAM()
        {
            // variable config
            for (int i = 0; i < 10; i++)
            {
                PConfig config = new PConfig();
                PConLists.Add(config);
            }

            LoadConfig();
        }

        /// <summary>
        /// Builds the singleton on first access, which also runs the full config load through the
        /// constructor. Later reads return the same object.
        /// </summary>
        public static PAM Instant
        {
            get
            {
                if (_instant == null)
                {
                    _instant = new PAM();
                }
                return _instant;
            }
        }

        /// <summary>
        /// Reports whether the singleton exists without creating it. Unlike Instant, it never
        /// triggers a config load.
        /// </summary>
        public static bool Verify()
        {
            if (_instant == null)
                return false;
            return true;
        }

        /// <summary>
        /// Returns a random index into PConLists. UnityEngine.Random.Range with int arguments
        /// excludes the upper bound, so with ten entries it yields 0 through 9. The clamp
        /// afterwards keeps the index inside the list even if the upper bound were ever returned.
        /// </summary>
        int VID()
        {
            int randNum = UnityEngine.Random.Range(0, PConLists.Count);
            if (randNum >= PConLists.Count)
            {
                randNum = PConLists.Count - 1;
            }

            return randNum;
        }

        /// <summary>
        /// Applies one tokenized line to conP. The first token is the key, and the remaining
        /// non-empty tokens are values. Keys match case-sensitively, an unknown key is ignored, and
        /// a repeated key overwrites earlier scalar values. A value that fails to convert throws
        /// out of this method and out of ParseConfigText, so AssignPAbil is skipped for that parse.
        /// </summary>
        void ParseLine(string[] tokens)
        {
            if (conP == null)
                return;

            // A line that starts with a delimiter yields an empty first token, so it matches no
            // case and is effectively dropped.
            parse_token = tokens[0];

            valueList.Clear();
            // Consecutive delimiters produce empty tokens, which are skipped here. For example,
            // "TURN_MIN_TIME = 1.5" splits into the key, two empty strings and "1.5", leaving
            // valueList holding only "1.5".
            for (int i = 1; i < tokens.Length; i++)
            {
                if (string.IsNullOrEmpty(tokens[i]))
                    continue;

                valueList.Add(tokens[i]);
            }

            // Blank lines, comment-less keys and keys with no value end here, leaving conP
            // untouched.
            if (valueList.Count == 0)
                return;

            // Most keys use only this first value, and extra values on the line are ignored. The
            // exceptions are the cue options, the gacha lists and the mission card list, which
            // read further entries of valueList.
            string value = valueList[0];

            switch (parse_token)
            {
                case "QUEUEBALL_MINSPEED":
                    // Floats parse with the invariant culture, so "1.5" reads the same on any
                    // device locale. A comma can never act as the decimal separator because the
                    // tokenizer has already split on it.
                    conP.B8_QB_MinSpeed = (float)Convert.ToDouble(value, CultureInfo.InvariantCulture);
                    break;
                case "QUEUEBALL_MAXSPEED":
                    conP.B8_QB_MaxSpeed = (float)Convert.ToDouble(value, CultureInfo.InvariantCulture);
                    break;
                case "QUEUEBALL_MAXSPEED_ADDEXTRA":
                    conP.B8_QB_MaxSpeed_AddExtra = (float)Convert.ToDouble(value, CultureInfo.InvariantCulture);
                    break;
                case "BREAKSHOT_MINSPEED":
                    conP.B8_BS_MinSpeed = (float)Convert.ToDouble(value, CultureInfo.InvariantCulture);
                    break;
                case "BREAKSHOT_MAXSPEED":
                    conP.B8_BS_MaxSpeed = (float)Convert.ToDouble(value, CultureInfo.InvariantCulture);
                    break;
                case "BREAKSHOT_MINSPEED_DELTA":
                    conP.B8_BS_MinSpeed_Delta = (float)Convert.ToDouble(value, CultureInfo.InvariantCulture);
                    break;
                case "BREAKSHOT_MAXSPEED_DELTA":
                    conP.B8_BS_MaxSpeed_Delta = (float)Convert.ToDouble(value, CultureInfo.InvariantCulture);
                    break;
                case "CUSHION3_QUEUEBALL_MINSPEED":
                    conP.C3_QB_MinSpeed = (float)Convert.ToDouble(value, CultureInfo.InvariantCulture);
                    break;
                case "CUSHION3_QUEUEBALL_MAXSPEED":
                    conP.C3_QB_MaxSpeed = (float)Convert.ToDouble(value, CultureInfo.InvariantCulture);
                    break;
                case "CUSHION3_QUEUEBALL_MAXSPEED_ADDEXTRA":
                    conP.C3_QB_MaxSpeed_AddExtra = (float)Convert.ToDouble(value, CultureInfo.InvariantCulture);
                    break;
                case "CUSHION3_QUEUE_MINSPIN_X":
                    conP.C3_MinSpin_X = (float)Convert.ToDouble(value, CultureInfo.InvariantCulture);
                    break;
                case "CUSHION3_QUEUE_MINSPIN_Y":
                    conP.C3_MinSpin_Y = (float)Convert.ToDouble(value, CultureInfo.InvariantCulture);
                    break;
                case "CUSHION3_QUEUE_MAXSPIN_X":
                    conP.C3_MaxSpin_X = (float)Convert.ToDouble(value, CultureInfo.InvariantCulture);
                    break;
                case "CUSHION3_QUEUE_MAXSPIN_Y":
                    conP.C3_MaxSpin_Y = (float)Convert.ToDouble(value, CultureInfo.InvariantCulture);
                    break;
                case "CUSHION3_QUEUE_MAXSPIN_X_ADDEXTRA":
                    conP.C3_MaxSpin_X_AddExtra = (float)Convert.ToDouble(value, CultureInfo.InvariantCulture);
                    break;
                case "CUSHION3_QUEUE_MAXSPIN_Y_ADDEXTRA":
                    conP.C3_MaxSpin_Y_AddExtra = (float)Convert.ToDouble(value, CultureInfo.InvariantCulture);
                    break;
                case "CUSHION3_AIM_MIN":
                    // Integers use Convert.ToInt32 without a culture. A decimal such as "3.5"
                    // throws FormatException rather than rounding.
                    conP.AIM_C3_Min = Convert.ToInt32(value);
                    break;
                case "CUSHION3_AIM_MAX":
                    conP.AIM_C3_Max = Convert.ToInt32(value);
                    break;
                case "CUSHION3_AIM_MAX_ADDEXTRA":
                    conP.AIM_C3_Max_AddExtra = Convert.ToInt32(value);
                    break;
                case "CUSHION3_AIM_CIRCLE_MAX_DIST":
                    conP.AIM_C3_Circle_MaxDist = (float)Convert.ToDouble(value, CultureInfo.InvariantCulture);
                    break;
                case "BALL4_RANDOM_ROLL":
                    // Flags are stored as integers: any nonzero number gives true and 0 gives
                    // false, while text such as "true" throws FormatException.
                    conP.B4_RandomRoll = Convert.ToInt32(value) != 0;
                    break;
                case "RACE_RANDOM_ROLL":
                    conP.Race_RandomRoll = Convert.ToInt32(value) != 0;
                    break;
                case "TURN_MIN_TIME":
                    conP.TURN_Min_Time = (float)Convert.ToDouble(value, CultureInfo.InvariantCulture);
                    break;
                case "TURN_MAX_TIME":
                    conP.TURN_Max_Time = (float)Convert.ToDouble(value, CultureInfo.InvariantCulture);
                    break;
                case "MASSE_MIN_ANGLE":
                    conP.MASSE_Min_Angle = (float)Convert.ToDouble(value, CultureInfo.InvariantCulture);
                    break;
                case "MASSE_MAX_ANGLE":
                    conP.MASSE_Max_Angle = (float)Convert.ToDouble(value, CultureInfo.InvariantCulture);
                    break;
                case "MASSE_SPIN_WEIGHT":
                    conP.MASSE_Spin_Weight = (float)Convert.ToDouble(value, CultureInfo.InvariantCulture);
                    break;
                case "BALL_DIE_VALID_CHECK":
                    conP.BALL_Die_Valid_Check = Convert.ToInt32(value) != 0;
                    break;
                case "BALL_CCP_CHECK":
                    conP.BALL_CCP_Check = Convert.ToInt32(value) != 0;
                    break;
                case "CLUB_TOURNAMENT_SCORE_1":
                    conP.Club_Tournament_Score1 = Convert.ToInt32(value) != 0;
                    break;
                case "CLUB_TOURNAMENT_MASSE_USE":
                    conP.Club_Tournament_MasseUse = Convert.ToInt32(value) != 0;
                    break;
                case "1VS1_MYTURN_QUIT":
                    conP.GameType_MyTurn_Quit = Convert.ToInt32(value) != 0;
                    break;
                case "CONTENTS_SINGLE_MISSION":
                    // The enum cast accepts any integer, including ones that name no
                    // ConfigContentsStatus member. Each key writes a fixed slot of the status
                    // array, 0 through 8 in the order these cases appear.
                    conP.CONTENTS_Status[0] = (ConfigContentsStatus)Convert.ToInt32(value);
                    break;
                case "CONTENTS_NFC_BATTLE":
                    conP.CONTENTS_Status[1] = (ConfigContentsStatus)Convert.ToInt32(value);
                    break;
                case "CONTENTS_CUSHION3_1VS1":
                    conP.CONTENTS_Status[2] = (ConfigContentsStatus)Convert.ToInt32(value);
                    break;
                case "CONTENTS_BALL8_1VS1":
                    conP.CONTENTS_Status[3] = (ConfigContentsStatus)Convert.ToInt32(value);
                    break;
                case "CONTENTS_RACE":
                    conP.CONTENTS_Status[4] = (ConfigContentsStatus)Convert.ToInt32(value);
                    break;
                case "CONTENTS_TOURNAMENT":
                    conP.CONTENTS_Status[5] = (ConfigContentsStatus)Convert.ToInt32(value);
                    break;
                case "CONTENTS_CASH_SHOP":
                    conP.CONTENTS_Status[6] = (ConfigContentsStatus)Convert.ToInt32(value);
                    break;
                case "CONTENTS_REVIEW_POPUP":
                    conP.CONTENTS_Status[7] = (ConfigContentsStatus)Convert.ToInt32(value);
                    break;
                case "CONTENTS_ALLIN_POPUP":
                    conP.CONTENTS_Status[8] = (ConfigContentsStatus)Convert.ToInt32(value);
                    break;
                case "CONTENTS_NFC_BATTLE_UNLOCK_LEVEL":
                    // Keys set only slots 1, 4 and 5 of the unlock-level array, and only slots 1,
                    // 2 and 3 of the stage-clear array further down. All other slots keep whatever
                    // PConfig holds.
                    conP.COTENTS_UnlockLv[1] = Convert.ToInt32(value);
                    break;
                case "CONTENTS_RACE_UNLOCK_LEVEL":
                    conP.COTENTS_UnlockLv[4] = Convert.ToInt32(value);
                    break;
                case "CONTENTS_TOURNAMENT_UNLOCK_LEVEL":
                    conP.COTENTS_UnlockLv[5] = Convert.ToInt32(value);
                    break;
                case "CONTENTS_NFC_BATTLE_UNLOCK_STAGECLEAR":
                    conP.COTENTS_UnlockStageClear[1] = Convert.ToInt32(value);
                    break;
                case "CONTENTS_CUSHION3_1VS1_UNLOCK_STAGECLEAR":
                    conP.COTENTS_UnlockStageClear[2] = Convert.ToInt32(value);
                    break;
                case "CONTENTS_BALL8_1VS1_UNLOCK_STAGECLEAR":
                    conP.COTENTS_UnlockStageClear[3] = Convert.ToInt32(value);
                    break;
                case "ENABLE_ACCOUNT_RESTORE":
                    conP.enableAccountRestore = Convert.ToInt32(value) != 0;
                    break;
                case "ENABLE_ADWARE":
                    conP.enableAdWare = Convert.ToInt32(value) != 0;
                    break;
                case "ENABLE_LINKFRIEND_NEW":
                    conP.enableLinkFriend = Convert.ToInt32(value) != 0;
                    break;
                case "MONTHLY_GOODS_ANDROID":
                    conP.enableMonthlyGoodsAndroid = Convert.ToInt32(value) != 0;
                    break;
                case "MONTHLY_GOODS_IOS":
                    conP.enableMonthlyGoodsiOS = Convert.ToInt32(value) != 0;
                    break;
                case "ALL_SCROLL_MSG_TIME":
                    // These three keys write into the nested scorllNotifyConfig object of conP
                    // rather than into a top-level field.
                    conP.scorllNotifyConfig.AllMsgTime = Convert.ToInt32(value);
                    break;
                case "ALL_SCROLL_LOOP_COUNT":
                    conP.scorllNotifyConfig.AllLoopCount = Convert.ToInt32(value);
                    break;
                case "ALL_SCROLL_LOOP_TIME":
                    conP.scorllNotifyConfig.AllLoopTime = Convert.ToInt32(value);
                    break;
                case "REVIEW_REFRESH_DAY":
                    conP.reviewRefreshDay = Convert.ToInt32(value);
                    break;
                case "ALLIN_POPUP_LIMIT_TIME":
                    conP.allInLimitTime = Convert.ToInt32(value);
                    break;
                case "CUE_CONTROL_ACCEL_VALUE":
                    conP.cueControlAccel = (float)Convert.ToDouble(value, CultureInfo.InvariantCulture);
                    break;
                case "FINE_CONTROL_ACCEL_VALUE":
                    conP.fineControlAccel = (float)Convert.ToDouble(value, CultureInfo.InvariantCulture);
                    break;
                case "NET_CUEMOVE_SYNC_TIME":
                    conP.netCueMoveSyncTime = (float)Convert.ToDouble(value, CultureInfo.InvariantCulture);
                    break;
                case "GAMEROOM_UNLOCK_COUNT":
                    conP.gameRoomUnlockCount = Convert.ToInt32(value);
                    break;
                case "FRIEND_GAMEROOM_UNLOCK_COUNT":
                    conP.friendGameRoomUnlockCount = Convert.ToInt32(value);
                    break;
                case "SHOP_GACHA_SALE_PERCENT":
                    conP.shopGachaSalePercent = Convert.ToInt32(value);
                    break;
                case "SHOP_GACHA_NEW_SALE_PERCENT":
                    conP.shopGachaNewSalePercent = Convert.ToInt32(value);
                    break;
                case "SHOP_GACHA_ONE_SALE_PERCENT":
                    conP.shopGachaOneSalePercent = Convert.ToInt32(value);
                    break;
                case "SHOP_CHARACTER_GACHA_SALE_PERCENT":
                    conP.shopCharacterGachaSalePercent = Convert.ToInt32(value);
                    break;
                case "SHOP_CHARACTER_GACHA_NEW_SALE_PERCENT":
                    conP.shopCharacterGachaNewSalePercent = Convert.ToInt32(value);
                    break;
                case "SHOP_LEGEND_CUE_SALE_MARK_ENABLE":
                    conP.shopLegendCueSaleMark = Convert.ToInt32(value) != 0;
                    break;
                case "CUE_OPTION_CUTSHOT":
                    // Cue option lines need two values: a rareness name and a required level. For
                    // example, "CUE_OPTION_MASSE CueRare 10" sets cueOp[2] to CueRare with needsLv
                    // 10. With only one value, valueList[1] throws ArgumentOutOfRangeException.
                    conP.cueOp[0].rareness = ConvertStringToRareness(value);
                    conP.cueOp[0].needsLv = Convert.ToInt32(valueList[1]);
                    break;
                case "CUE_OPTION_KISSSHOW":
                    conP.cueOp[1].rareness = ConvertStringToRareness(value);
                    conP.cueOp[1].needsLv = Convert.ToInt32(valueList[1]);
                    break;
                case "CUE_OPTION_MASSE":
                    conP.cueOp[2].rareness = ConvertStringToRareness(value);
                    conP.cueOp[2].needsLv = Convert.ToInt32(valueList[1]);
                    break;
                case "CUE_OPTION_AIM_EXTRA":
                    conP.cueOp[3].rareness = ConvertStringToRareness(value);
                    conP.cueOp[3].needsLv = Convert.ToInt32(valueList[1]);
                    break;
                case "CUE_AIM_KISSSHOW":
                    conP.cueAimKissShow = Convert.ToInt32(value) != 0;
                    break;
                case "UI_SPIN_INPUT_ALPHA":
                    conP.uiSpinInputAlpha = (float)Convert.ToDouble(value, CultureInfo.InvariantCulture);
                    break;
                case "CRYSTAL_HELP_URL":
                    // String values keep only the first token, so a URL containing a tab, space,
                    // '=' or ',' is cut at that character. Slashes and colons survive because they
                    // are not delimiters.
                    conP.helpCrystalURL = value;
                    break;
                case "SHOP_GACHA_IMAGE1_URL":
                    conP.shopGachaImage1URL = value;
                    break;
                case "SHOP_GACHA_IMAGE2_URL":
                    conP.shopGachaImage2URL = value;
                    break;
                case "CLUB_GACHA_IMAGE1_URL":
                    conP.clubGachaImage1URL = value;
                    break;
                case "CLUB_GACHA_IMAGE2_URL":
                    conP.clubGachaImage2URL = value;
                    break;
                case "CLUB_BUFF_IMAGE_URL":
                    conP.clubBuffImageURL = value;
                    break;
                case "CHAR_GACHA_IMAGE1_URL":
                    conP.charGachaImage1URL = value;
                    break;
                case "CHAR_GACHA_IMAGE2_URL":
                    conP.charGachaImage2URL = value;
                    break;
                case "MSG_SEND_TURN_COUNT":
                    conP.msgSendTurnCount = Convert.ToInt32(value);
                    break;
                case "MSG_SEND_WAIT_TIME":
                    conP.msgSendWaitTime = (float)Convert.ToDouble(value, CultureInfo.InvariantCulture);
                    break;
                case "RACE_SHOT_BACK_ENABLE":
                    conP.raceShotBackEnable = Convert.ToInt32(value) != 0;
                    break;
                case "RACE_SHOT_BACK_COUNT":
                    conP.raceShotBackCount = Convert.ToInt32(value);
                    break;
                case "RACE_SHOT_BACK_DIA_COUNT":
                    conP.raceShotBackDiaCount = Convert.ToInt32(value);
                    break;
                case "CUE_DISASSEMBLE_EVENT_PERCENT":
                    conP.cueDisassembleEventPercent = Convert.ToInt32(value);
                    break;
                case "CLUB_GACHA_WEEKLY_PONT":
                    conP.clubGachaWeeklyPoint = Convert.ToInt32(value);
                    break;
                case "CLUB_CUB_GACHA_ROUND":
                    conP.clubCubGachaRound = Convert.ToInt32(value);
                    break;
                case "CLUB_BATTLE_JOIN_TIME":
                    conP.clubBattleJoinTime = Convert.ToInt32(value);
                    break;
                case "CLUB_EMBLEM_CHANGE_ENABLE":
                    conP.clubEmblemChangeEnable = Convert.ToInt32(value) != 0;
                    break;
                case "CLUB_BATTLE_EVENT_IMAGE_COUNT":
                    conP.clubBattleEventImageCount = Convert.ToInt32(value);
                    break;
                case "CLUB_BATTLE_EVENT_IMAGE_URL":
                    conP.clubBattleEventImageURL = value;
                    break;
                case "CLUB_BATTLE_EVENT_TOGGLE_TIME":
                    conP.clubBattleEventToggleTime = Convert.ToInt32(value);
                    break;
                case "CLUB_BATTLE_LIST_MAX_COUNT":
                    conP.clubBattleListMaxCount = Convert.ToInt32(value);
                    break;
                case "CLUB_BATTLE_LIST_REQ_COUNT":
                    conP.clubBattleListReqCount = Convert.ToInt32(value);
                    break;
                case "LEGEND_ADD_SCORE_RACE_ONLY":
                    // Cast straight from the integer with no range check, so any int becomes a
                    // SkillGameMode value.
                    conP.legendAddScoreRaceOnly = (SkillGameMode)Convert.ToInt32(value);
                    break;
                case "FOUL_GUARD_GAMEMODE":
                    conP.foulGuardGameMode = (SkillGameMode)Convert.ToInt32(value);
                    break;
                case "CHAR_CARD_LEVELUP_UI_HELP_IMAGE":
                    conP.charLvUpHelpImage = value;
                    break;
                case "CHAR_CARD_MYCARD_LEVELUP_UI_HELP_IMAGE":
                    conP.charMyCardLvUpHelpImage = value;
                    break;
                case "MAX_SHOT_RECORD_COUNT":
                    conP.shotRecordCount = Convert.ToInt32(value);
                    break;
                case "MOVIE_FACEBOOK_SERVICE":
                    conP.movieFacebookService = Convert.ToInt32(value) != 0;
                    break;
                case "ARENA1_SHOP_GACHA":
                    {
                        // Values are read as consecutive triples of reward type, item index and
                        // value. Integer division drops a trailing partial group; for example,
                        // seven values give two entries and the seventh is ignored.
                        int gachaCount = valueList.Count / 3;
                        for (int i = 0; i < gachaCount; i++)
                        {
                            ArenaShopGachaData gacha = new ArenaShopGachaData();
                            gacha.rewardType = Convert.ToInt32(valueList[i * 3]);
                            gacha.itemIndex = Convert.ToInt32(valueList[i * 3 + 1]);
                            gacha.value = Convert.ToInt32(valueList[i * 3 + 2]);
                            // Entries are appended rather than replacing the list. A repeated key,
                            // or a second parse into the same conP, adds more entries to those
                            // already present.
                            conP.arena1GachaData.Add(gacha);
                        }
                    }
                    break;
                case "ARENA2_SHOP_GACHA":
                    {
                        // Same triple layout as ARENA1_SHOP_GACHA, appended to arena2GachaData
                        // with the same leftover and accumulation rules.
                        int gachaCount = valueList.Count / 3;
                        for (int i = 0; i < gachaCount; i++)
                        {
                            ArenaShopGachaData gacha = new ArenaShopGachaData();
                            gacha.rewardType = Convert.ToInt32(valueList[i * 3]);
                            gacha.itemIndex = Convert.ToInt32(valueList[i * 3 + 1]);
                            gacha.value = Convert.ToInt32(valueList[i * 3 + 2]);
                            conP.arena2GachaData.Add(gacha);
                        }
                    }
                    break;
                case "ARENA3_SHOP_GACHA":
                    {
                        // Same triple layout again, appended to arena3GachaData.
                        int gachaCount = valueList.Count / 3;
                        for (int i = 0; i < gachaCount; i++)
                        {
                            ArenaShopGachaData gacha = new ArenaShopGachaData();
                            gacha.rewardType = Convert.ToInt32(valueList[i * 3]);
                            gacha.itemIndex = Convert.ToInt32(valueList[i * 3 + 1]);
                            gacha.value = Convert.ToInt32(valueList[i * 3 + 2]);
                            conP.arena3GachaData.Add(gacha);
                        }
                    }
                    break;
                case "MYTH_SHOP_GACHA":
                    {
                        // Same triple layout, feeding mythGachaData, which GetMythGachaData later
                        // returns.
                        int gachaCount = valueList.Count / 3;
                        for (int i = 0; i < gachaCount; i++)
                        {
                            ArenaShopGachaData gacha = new ArenaShopGachaData();
                            gacha.rewardType = Convert.ToInt32(valueList[i * 3]);
                            gacha.itemIndex = Convert.ToInt32(valueList[i * 3 + 1]);
                            gacha.value = Convert.ToInt32(valueList[i * 3 + 2]);
                            conP.mythGachaData.Add(gacha);
                        }
                    }
                    break;
                case "ARENA_SHOP_ENABLE":
                    conP.arenaShopEnable = Convert.ToInt32(value) != 0;
                    break;
                case "ACTIVE_GAME_REPLAY":
                    conP.activeGameReplay = Convert.ToInt32(value) != 0;
                    break;
                case "ACTIVE_PREMATCH_REPLAY":
                    conP.activePrematchReplay = Convert.ToInt32(value) != 0;
                    break;
                case "PREMATCH_MAX_DIA":
                    conP.prematch_max_dia = Convert.ToInt32(value);
                    break;
                case "NICKNAME_CHANGE_ONCE_FREE":
                    conP.nickname_change_once_free = Convert.ToInt32(value) != 0;
                    break;
                case "TRANSCEND_CHARACTER":
                    conP.transcend_character = Convert.ToInt32(value) != 0;
                    break;
                case "SAVE_SHOTCLIP":
                    conP.save_shotclip = Convert.ToInt32(value) != 0;
                    break;
                case "SHOW_ADMOB_ENABLE":
                    conP.showAdMobEnable = Convert.ToInt32(value) != 0;
                    break;
                case "UNITY_ADS_PER":
                    conP.unity_ads_per = Convert.ToInt32(value);
                    break;
                case "GOOGLE_ADS_PER":
                    conP.google_ads_per = Convert.ToInt32(value);
                    break;
                case "APPLOVIN_ADS_PER":
                    conP.applovin_ads_per = Convert.ToInt32(value);
                    break;
                case "CT_REWARD_INFO_URL":
                    conP.ct_reward_info_url = value;
                    break;
                case "CT_DirectButton":
                    conP.CT_DirectButton = Convert.ToInt32(value) != 0;
                    break;
                case "CT_SeasonCampInfo":
                    conP.CT_SeasonCampInfo = Convert.ToInt32(value) != 0;
                    break;
                case "CT_SEASONCAMPINFO_IMAGE_URL":
                    conP.CT_SeasonCampInfo_URL = value;
                    break;
                case "CT_SEASON_CAMP_BUTTON":
                    conP.CT_SeasonCampButton = Convert.ToInt32(value) != 0;
                    break;
                case "ShopEventPageParam":
                    {
                        // The value arrives as one token because '/' is not a tokenizer delimiter,
                        // so "2/1/4" becomes the array 2, 1, 4. The array length follows the
                        // number of parts, but only the first three slots are written, so the
                        // value must hold at least three parts or the indexing throws.
                        string[] pageParams = value.Split(new char[] { '/' });
                        conP.ShopEventPageParam = new int[pageParams.Length];
                        conP.ShopEventPageParam[0] = Convert.ToInt32(pageParams[0]);
                        conP.ShopEventPageParam[1] = Convert.ToInt32(pageParams[1]);
                        conP.ShopEventPageParam[2] = Convert.ToInt32(pageParams[2]);
                    }
                    break;
                case "ENABLE_CARDMODE":
                    conP.enable_cardmode = Convert.ToInt32(value) != 0;
                    break;
                case "CARDMODE_SCORE_LIMIT":
                    conP.cardmode_socre_limit = Convert.ToInt32(value);
                    break;
                case "CARDMODE_ENTRY_MULTIPLE":
                    conP.cardmode_entry_multiple = Convert.ToInt32(value);
                    break;
                case "ENABLE_MYTH_BOX":
                    conP.enable_mythbox = Convert.ToInt32(value) != 0;
                    break;
                case "ENABLE_SPECIALSHOP_LEGEND_EVENT":
                    conP.enable_specialshop_legend_event = Convert.ToInt32(value) != 0;
                    break;
                case "ENABLE_NEWMODE_ALARM":
                    conP.enable_newmode_alarm = Convert.ToInt32(value) != 0;
                    break;
                case "SHOW_MISSION_CARD_INDEX":
                    // Unlike the gacha keys, this list is cleared first, so the last
                    // SHOW_MISSION_CARD_INDEX line wins. Every value on the line is taken; for
                    // example, "3,5,9" yields 3, 5, 9.
                    conP.show_mission_card.Clear();
                    for (int i = 0; i < valueList.Count; i++)
                    {
                        conP.show_mission_card.Add(Convert.ToInt32(valueList[i]));
                    }
                    break;
                case "ENNBLE_CHAR_TRANSCEND_2":
                    conP.enable_char_transcend_2 = Convert.ToInt32(value) != 0;
                    break;
                case "DAILYPACK_IMAGE_URL":
                    conP.dailypack_image_url = value;
                    break;
                case "ENABLE_AVATAR":
                    conP.enable_avatar = Convert.ToInt32(value) != 0;
                    break;
                case "ENABLE_LAST_BORDER":
                    conP.enable_last_border = Convert.ToInt32(value) != 0;
                    break;
                case "ENABLE_MYTHPLUS_GRADE":
                    conP.enable_mythplus_grade = Convert.ToInt32(value) != 0;
                    break;
                case "ENABLE_FLURRY":
                    conP.enable_flurry = Convert.ToInt32(value) != 0;
                    break;
                case "ENABLE_FIREBASE_EVENT":
                    conP.enable_firebase_event = Convert.ToInt32(value) != 0;
                    break;
                case "ENABLE_ARENA_REMATCH":
                    conP.enable_arena_rematch = Convert.ToInt32(value) != 0;
                    break;
                case "ENABLE_TABLE_INFO":
                    conP.enable_table_info = Convert.ToInt32(value) != 0;
                    break;
                case "TABLE_SPECIAL_URL":
                    conP.table_special_url = value;
                    break;
                case "TABLE_CUE_URL":
                    conP.table_cue_url = value;
                    break;
                case "TABLE_CHAR_URL":
                    conP.table_char_url = value;
                    break;
            }
        }

        /// <summary>
        /// Publishes conP to the getters by calling Copy on every list entry with conP as the
        /// source. It runs once at the end of each ParseConfigText, so the entries see the whole
        /// file rather than a partly parsed one.
        /// </summary>
        void AssignPAbil()
        {
            if (PConLists == null)
                return;

            // target..
            foreach (PConfig tagetConfig in PConLists)
            {
                tagetConfig.Copy(conP);
            }
        }

        /// <summary>
        /// Matches the exact, case-sensitive names CueHigh and CueRare. Any other text, such as
        /// "cuehigh" or an empty token, falls back to CueNormal without error.
        /// </summary>
        PAMCueRareness ConvertStringToRareness(string value)
        {
            PAMCueRareness ret = PAMCueRareness.CueNormal;

            if (value == "CueHigh")
            {
                ret = PAMCueRareness.CueHigh;
            }
            else if (value == "CueRare")
            {
                ret = PAMCueRareness.CueRare;
            }

            return ret;
        }

        //
        // public 함수들..
        //

        public bool Initialize()
        {
            return true;
        }


        /// <summary>
        /// Loads the BPConfig.txt asset through AssetFiles and parses it. Returns false when no
        /// usable asset is found; otherwise returns ParseConfig's result.
        /// </summary>
        public bool LoadConfig()
        {
            var name = "BPConfig.txt";

            // The as-cast yields null both when nothing is loaded and when the result is not a
            // TextAsset, so both cases return false.
            TextAsset txtAsset = AssetFiles.Instant.LoadAsset(name) as TextAsset;
            if (txtAsset == null)
                return false;

            return ParseConfig(txtAsset);
        }


        /// <summary>
        /// Expects a non-null asset; LoadConfig checks this before calling.
        /// </summary>
        public bool ParseConfig(TextAsset txtAsset)
        {
            return ParseConfigText(txtAsset.text);
        }

        /// <summary>
        /// Feeds each line to ParseLine in file order, then copies the result into every entry. It
        /// can be called again to reload. Because conP is never reset, keys absent from the new
        /// text keep their earlier values.
        /// </summary>
        public bool ParseConfigText(string text)
        {
            // Only the two-character CRLF sequence separates lines. Text with bare LF endings
            // stays one line, with each newline embedded inside a token.
            var lines = System.Text.RegularExpressions.Regex.Split(text, "\r\n");

            foreach (var line in lines)
            {
                char[] delimiters = new char[] { '\t', ' ', '=', ',' };   // 한줄 다시 쪼개기..
                // String.Split with a char array keeps empty entries between adjacent delimiters;
                // ParseLine drops them later.
                string[] subtokens = line.Split(delimiters);

                ParseLine(subtokens);
            }

            // Reached only if every line parsed without throwing.
            AssignPAbil();

            // Always true when it returns; parse errors surface as exceptions, not as false.
            return true;
        }

        // 점수 관련 설정..

        public float GetB8_BSMinSpeed()
        {
            // Each getter below draws its own random index through VID, so two getters called in a
            // row may read different entries of PConLists.
            int randNum = VID();
            return (float)PConLists[randNum].B8_BS_MinSpeed;
        }

        public float GetB8_BSMaxSpeed()
        {
            int randNum = VID();
            return (float)PConLists[randNum].B8_BS_MaxSpeed;
        }

        public float GetB8_BSMinSpeedDelta()
        {
            int randNum = VID();
            return (float)PConLists[randNum].B8_BS_MinSpeed_Delta;
        }

        public float GetB8_BSMaxSpeedDelta()
        {
            int randNum = VID();
            return (float)PConLists[randNum].B8_BS_MaxSpeed_Delta;
        }

        /// <summary>
        /// Queue-ball speeds for the eight-ball mode. GetAbilityPower uses this trio for normal
        /// shots and the BS pair above for break shots.
        /// </summary>
        public float GetB8_QBMinSpeed()
        {
            int randNum = VID();
            return (float)PConLists[randNum].B8_QB_MinSpeed;
        }

        public float GetB8_QBMaxSpeed()
        {
            int randNum = VID();
            return (float)PConLists[randNum].B8_QB_MaxSpeed;
        }

        public float GetB8_QBMaxSpeedAddExtra()
        {
            int randNum = VID();
            return (float)PConLists[randNum].B8_QB_MaxSpeed_AddExtra;
        }

        /// <summary>
        /// Cushion3 speed values, used by GetAbilityPower for every mode other than BALL8.
        /// </summary>
        public float GetC3_QBMinSpeed()
        {
            int randNum = VID();
            return (float)PConLists[randNum].C3_QB_MinSpeed;
        }

        public float GetC3_QBMaxSpeed()
        {
            int randNum = VID();
            return (float)PConLists[randNum].C3_QB_MaxSpeed;
        }

        public float GetC3_QBMaxSpeedAddExtra()
        {
            int randNum = VID();
            return (float)PConLists[randNum].C3_QB_MaxSpeed_AddExtra;
        }

        /// <summary>
        /// Spin limits read by GetAbilitySpinX and GetAbilitySpinY for all game modes; only the
        /// AddExtra values are skipped for BALL8.
        /// </summary>
        public float GetC3_MinSpinX()
        {
            int randNum = VID();
            return (float)PConLists[randNum].C3_MinSpin_X;
        }

        public float GetC3_MaxSpinX()
        {
            int randNum = VID();
            return (float)PConLists[randNum].C3_MaxSpin_X;
        }

        public float GetC3_MaxSpinXAddExtra()
        {
            int randNum = VID();
            return (float)PConLists[randNum].C3_MaxSpin_X_AddExtra;
        }

        public float GetC3_MinSpinY()
        {
            int randNum = VID();
            return (float)PConLists[randNum].C3_MinSpin_Y;
        }

        public float GetC3_MaxSpinY()
        {
            int randNum = VID();
            return (float)PConLists[randNum].C3_MaxSpin_Y;
        }

        public float GetC3_MaxSpinYAddExtra()
        {
            int randNum = VID();
            return (float)PConLists[randNum].C3_MaxSpin_Y_AddExtra;
        }

        /// <summary>
        /// Integer aim bounds that feed GetAbilityCushion3Aim.
        /// </summary>
        public int GetC3_MinAim()
        {
            int randNum = VID();
            return (int)PConLists[randNum].AIM_C3_Min;
        }

        public int GetC3_MaxAim()
        {
            int randNum = VID();
            return (int)PConLists[randNum].AIM_C3_Max;
        }

        public int GetC3_MaxAimAddExtra()
        {
            int randNum = VID();
            return (int)PConLists[randNum].AIM_C3_Max_AddExtra;
        }

        /// <summary>
        /// Both fields come from the same randomly chosen entry because the index is drawn once.
        /// For example, a max of 5 and an extra of 4 give 9.
        /// </summary>
        public int GetC3_MaxTotalAim()
        {
            int randNum = VID();
            return (int)PConLists[randNum].AIM_C3_Max + (int)PConLists[randNum].AIM_C3_Max_AddExtra;
        }

        public float GetC3_MaxDistAimCircle()
        {
            int randNum = VID();
            return (float)PConLists[randNum].AIM_C3_Circle_MaxDist;
        }

        /// <summary>
        /// Turn time limits are floats parsed with the invariant culture.
        /// </summary>
        public float GetTurn_MinTime()
        {
            int randNum = VID();
            return (float)PConLists[randNum].TURN_Min_Time;
        }

        public float GetTurn_MaxTime()
        {
            int randNum = VID();
            return (float)PConLists[randNum].TURN_Max_Time;
        }

        /// <summary>
        /// Masse angle and spin weight values, read individually from random entries like the other
        /// floats.
        /// </summary>
        public float GetMasseMinAngle()
        {
            int randNum = VID();
            return (float)PConLists[randNum].MASSE_Min_Angle;
        }

        public float GetMasseMaxAngle()
        {
            int randNum = VID();
            return (float)PConLists[randNum].MASSE_Max_Angle;
        }

        public float GetMasseSpinWeight()
        {
            int randNum = VID();
            return (float)PConLists[randNum].MASSE_Spin_Weight;
        }

        /// <summary>
        /// Flag getters like this one return the parsed nonzero/zero setting from a random entry.
        /// </summary>
        public bool isBall4RandomRoll()
        {
            int randNum = VID();
            return (bool)PConLists[randNum].B4_RandomRoll;
        }

        public bool isRaceRandomRoll()
        {
            int randNum = VID();
            return (bool)PConLists[randNum].Race_RandomRoll;
        }

        public bool isBallDieValidCheck()
        {
            int randNum = VID();
            return (bool)PConLists[randNum].BALL_Die_Valid_Check;
        }

        public bool isBallCCPCheck()
        {
            int randNum = VID();
            return (bool)PConLists[randNum].BALL_CCP_Check;
        }

        public bool isClubTournamentScore1()
        {
            int randNum = VID();
            return (bool)PConLists[randNum].Club_Tournament_Score1;
        }

        public bool isClubTournamentMasseUse()
        {
            int randNum = VID();
            return (bool)PConLists[randNum].Club_Tournament_MasseUse;
        }

        public bool isMyTurnQuitCheck()
        {
            int randNum = VID();
            return (bool)PConLists[randNum].GameType_MyTurn_Quit;
        }

        /// <summary>
        /// No key in ParseLine writes AIM_Rate, so this returns whatever value the entries get from
        /// PConfig and Copy.
        /// </summary>
        public float GetAimRate()
        {
            int randNum = VID();
            return (float)PConLists[randNum].AIM_Rate;
        }

        // 큐 능력치 최대값 기준

        public float GetAbilityPowerRate(int statValue, int charStatValue)
        {
            int baseStatValue = CueModel.MaxStat();
            int totalStat = statValue + charStatValue;
            if (totalStat > baseStatValue)
            {
                totalStat = baseStatValue;
            }

            float fRatePower = (float)totalStat / (float)baseStatValue;

            return fRatePower;
        }

        /// <summary>
        /// Same computation as GetAbilityPowerRate; there is no spin-specific term.
        /// </summary>
        public float GetAbilitySpinRate(int statValue, int charStatValue)
        {
            int baseStatValue = CueModel.MaxStat();

            int totalStat = statValue + charStatValue;
            if (totalStat > baseStatValue)
            {
                totalStat = baseStatValue;
            }

            float fRateSpin = (float)totalStat / (float)baseStatValue;

            return fRateSpin;
        }

        /// <summary>
        /// Scales aimRate by the capped stat fraction and adds 1, so the result runs from 1 at zero
        /// stat to 1 + aimRate at full stat. For example, aimRate 0.5 with half the maximum stat
        /// gives 1.25.
        /// </summary>
        public float GetAbilityAimRate(float aimRate, int statValue, int charStatValue)
        {
            int baseStatValue = CueModel.MaxStat();

            // Held as a float so the later division keeps its fraction.
            float fComplztAim = statValue + charStatValue;
            if (fComplztAim >= baseStatValue)
            {
                fComplztAim = baseStatValue;
            }

            float fRateAim = 1.0f + (aimRate * (fComplztAim / baseStatValue));

            return fRateAim;
        }

        /// <summary>
        /// True in arena rooms, club tournament prematches and club tournaments. The GetAbility*
        /// methods add their above-maximum bonus only when this holds.
        /// </summary>
        private bool isApplyExtraValue()
        {
            bool bRet = false;

            if (RoomUtils.IsArenaMode(GlobalGameData.Instant.CurrentRoomIndex)
                || RoomUtils.IsCurrentClubTournamentPrematch()
                || RoomUtils.IsCurrentClubTournament())
            {
                bRet = true;
            }

            return bRet;
        }

        /// <summary>
        /// Maps the combined stat to a speed in three steps. It picks min, max and bonus by mode,
        /// interpolates linearly over the stat up to CueModel.MaxStat, then adds a share of the
        /// bonus for stat beyond that. The limits come from the Instant singleton, not from this
        /// object.
        /// </summary>
        public float GetAbilityPower(GameMode gameMode, bool breakCueBall, int statValue, int charStatValue)
        {
            float min_speed, max_speed;
            float addMaxSpeed;
            if (gameMode == GameMode.BALL8)
            {
                // Break shots have no bonus term, so extra stat never raises break speed.
                if (breakCueBall)
                {
                    min_speed = Instant.GetB8_BSMinSpeed();
                    max_speed = Instant.GetB8_BSMaxSpeed();
                    addMaxSpeed = 0.0f;
                }
                else
                {
                    min_speed = Instant.GetB8_QBMinSpeed();
                    max_speed = Instant.GetB8_QBMaxSpeed();
                    addMaxSpeed = Instant.GetB8_QBMaxSpeedAddExtra();
                }
            }
            else
            {
                // Every mode other than BALL8 takes the cushion3 values.
                min_speed = Instant.GetC3_QBMinSpeed();
                max_speed = Instant.GetC3_QBMaxSpeed();
                addMaxSpeed = Instant.GetC3_QBMaxSpeedAddExtra();
            }

            int baseStatValue = CueModel.MaxStat();
            int baseExtraStatValue = CueModel.MaxAddExtraStat();    // 추가 할 수 있는 능력치. 아레나는 추가 해준다..

            int totalBaseAndExtraStat = statValue + charStatValue;

            int totalConvert = totalBaseAndExtraStat;
            int extraStat = 0;
            // Stat above the maximum is split off as extraStat and capped at
            // CueModel.MaxAddExtraStat. Below the maximum, extraStat stays 0 and only
            // interpolation applies.
            if (totalBaseAndExtraStat > baseStatValue)
            {
                totalConvert = baseStatValue;

                extraStat = totalBaseAndExtraStat - baseStatValue;
                if (extraStat > baseExtraStatValue)
                {
                    extraStat = baseExtraStatValue;
                }
            }

            // Worked example with min 2, max 10, maximum stat 100, extra cap 20 and bonus 1. Stats
            // 70 and 40 total 110, which interpolates to 10. The 10 extra points add 1 * 10/20 =
            // 0.5, giving 10.5 in arena or club tournament rooms and 10 elsewhere.
            float setRate = min_speed + ((max_speed - min_speed) * ((float)totalConvert / (float)baseStatValue));

            bool applyExtraValue = isApplyExtraValue();

            // Both conditions are required, so extra stat alone gives nothing outside arena and
            // club tournament rooms.
            if (extraStat > 0 && applyExtraValue)
            {
                setRate += addMaxSpeed * ((float)extraStat / (float)baseExtraStatValue);  //(addMaxSpeed/baseExtra) 값을 구해서..
            }

            return setRate;
        }

        /// <summary>
        /// Like GetAbilityPower, but in integers for cushion3 aim. The interpolated part is
        /// truncated toward zero, and any applied bonus includes a fixed 1 on top of the scaled
        /// AddExtra share.
        /// </summary>
        public int GetAbilityCushion3Aim(int statValue, int charStatValue)
        {
            int min_cal = Instant.GetC3_MinAim();
            int max_cal = Instant.GetC3_MaxAim();
            int addMaxAim = Instant.GetC3_MaxAimAddExtra();

            int baseStatValue = CueModel.MaxStat();
            int baseExtraStatValue = CueModel.MaxAddExtraStat();    // 추가 할 수 있는 능력치. 아레나는 추가 해준다..

            int totalBaseAndExtraStat = statValue + charStatValue;

            int totalConvert = totalBaseAndExtraStat;
            int extraStat = 0;
            if (totalBaseAndExtraStat > baseStatValue)
            {
                totalConvert = baseStatValue;

                extraStat = totalBaseAndExtraStat - baseStatValue;
                if (extraStat > baseExtraStatValue)
                {
                    // Above the cap, the extra becomes one less than the cap rather than the cap
                    // itself.
                    extraStat = baseExtraStatValue - 1; // 만렙상태에서 기본 에임값은 1이 올라가있기때문에..
                }
            }

            // Truncation example: min 1, max 5, maximum stat 100 and total 55 give 1 + (int)(4 *
            // 0.55) = 1 + 2 = 3.
            int iRate = min_cal + (int)((max_cal - min_cal) * ((float)totalConvert / (float)baseStatValue));


            bool applyExtraValue = isApplyExtraValue();

            if (extraStat > 0 && applyExtraValue)
            {
                // With max 5, extra cap 20, addMaxAim 4 and total 110, extra is 10, so iRate is 5
                // + 1 + (int)(4 * 0.5) = 8 in arena or club tournament rooms, and 5 elsewhere.
                iRate += 1 + (int)(addMaxAim * ((float)extraStat / (float)baseExtraStatValue));  // 기본 추가 능력치 에임 1
            }

            return iRate;
        }

        /// <summary>
        /// Interpolates horizontal spin between the cushion3 minimum and maximum for every mode.
        /// BALL8 only loses the above-maximum bonus, because its addMaxMX stays 0.
        /// </summary>
        public float GetAbilitySpinX(GameMode gameMode, int statValue, int charStatValue)
        {
            float min_mx = Instant.GetC3_MinSpinX();
            float max_mx = Instant.GetC3_MaxSpinX();
            float addMaxMX = 0.0f;

            if (gameMode == GameMode.BALL8)
                addMaxMX = 0.0f;
            else
                addMaxMX = Instant.GetC3_MaxSpinXAddExtra();

            int baseStatValue = CueModel.MaxStat();
            int baseExtraStatValue = CueModel.MaxAddExtraStat();    // 추가 할 수 있는 능력치. 아레나는 추가 해준다..

            int totalBaseAndExtraStat = statValue + charStatValue;

            int totalConvert = totalBaseAndExtraStat;
            int extraStat = 0;
            if (totalBaseAndExtraStat > baseStatValue)
            {
                totalConvert = baseStatValue;

                extraStat = totalBaseAndExtraStat - baseStatValue;
                if (extraStat > baseExtraStatValue)
                {
                    extraStat = baseExtraStatValue;
                }
            }

            // For example, min 0.2, max 1.0, maximum stat 100 and total 50 give 0.2 + 0.8 * 0.5 =
            // 0.6.
            float setRate = min_mx + ((max_mx - min_mx) * ((float)totalConvert / (float)baseStatValue));
            bool applyExtraValue = isApplyExtraValue();

            if (extraStat > 0 && applyExtraValue)
            {
                setRate += addMaxMX * ((float)extraStat / (float)baseExtraStatValue);   // 이거 매우 근사치. 대충 계산되도록.
            }

            return setRate;
        }

        /// <summary>
        /// Vertical counterpart of GetAbilitySpinX, with the same stat split, clamp and room check.
        /// For example, min 0, max 1, bonus 0.2 and total 120 with maximum 100 and cap 20 give 1 +
        /// 0.2 = 1.2 outside BALL8 in a bonus room.
        /// </summary>
        public float GetAbilitySpinY(GameMode gameMode, int statValue, int charStatValue)
        {
            float min_my = Instant.GetC3_MinSpinY();
            float max_my = Instant.GetC3_MaxSpinY();
            float addMaxMY;

            if (gameMode == GameMode.BALL8)
                addMaxMY = 0.0f;
            else
                addMaxMY = Instant.GetC3_MaxSpinYAddExtra();

            int baseStatValue = CueModel.MaxStat();
            int baseExtraStatValue = CueModel.MaxAddExtraStat();    // 추가 할 수 있는 능력치. 아레나는 추가 해준다..

            int totalBaseAndExtraStat = statValue + charStatValue;

            int totalConvert = totalBaseAndExtraStat;
            int extraStat = 0;
            if (totalBaseAndExtraStat > baseStatValue)
            {
                totalConvert = baseStatValue;

                extraStat = totalBaseAndExtraStat - baseStatValue;
                if (extraStat > baseExtraStatValue)
                {
                    extraStat = baseExtraStatValue;
                }
            }

            float setRate = min_my + ((max_my - min_my) * ((float)totalConvert / (float)baseStatValue));
            bool applyExtraValue = isApplyExtraValue();

            if (extraStat > 0 && applyExtraValue)
            {
                setRate += addMaxMY * ((float)extraStat / (float)baseExtraStatValue);   // 이거 매우 근사치. 대충 계산되도록.
            }

            return setRate;
        }

        /// <summary>
        /// Indexes the status array by the enum's integer value, so ConfigContents values must line
        /// up with slots 0 to 8 as ParseLine fills them. A value outside the array throws
        /// IndexOutOfRangeException.
        /// </summary>
        public ConfigContentsStatus GetContentsStatus(ConfigContents content)
        {
            int randNum = VID();
            return PConLists[randNum].CONTENTS_Status[(int)content];
        }

        /// <summary>
        /// Only slots 1, 4 and 5 are filled from the config; other contents return PConfig's value.
        /// </summary>
        public int GetContentsUnlockLevel(ConfigContents content)
        {
            int randNum = VID();
            return PConLists[randNum].COTENTS_UnlockLv[(int)content];
        }

        /// <summary>
        /// Stage-clear requirements are parsed only for slots 1, 2 and 3.
        /// </summary>
        public int GetContentUnlockStageClear(ConfigContents content)
        {
            int randNum = VID();
            return PConLists[randNum].COTENTS_UnlockStageClear[(int)content];
        }

        /// <summary>
        /// Account restore, ad and friend-link flags each come from a random entry's parsed
        /// nonzero/zero value.
        /// </summary>
        public bool isEnableAccountRestore()
        {
            int randNum = VID();
            return PConLists[randNum].enableAccountRestore;
        }

        public bool isEnableAdWare()
        {
            int randNum = VID();
            return PConLists[randNum].enableAdWare;
        }

        public bool isEnableLinkFriend()
        {
            int randNum = VID();
            return PConLists[randNum].enableLinkFriend;
        }

        /// <summary>
        /// Returns the entry's scorllNotifyConfig as stored, holding the three ALL_SCROLL values.
        /// </summary>
        public ScrollNotifyConfig GetScrollNotifyConfig()
        {
            int randNum = VID();
            return PConLists[randNum].scorllNotifyConfig;
        }

        /// <summary>
        /// Review refresh day and all-in limit time are plain integers from the config.
        /// </summary>
        public int GetReviewRefreshDay()
        {
            int randNum = VID();
            return PConLists[randNum].reviewRefreshDay;
        }

        public int GetAllInPopupLimitTime()
        {
            int randNum = VID();
            return PConLists[randNum].allInLimitTime;
        }

        /// <summary>
        /// Control acceleration and sync time are floats parsed with the invariant culture.
        /// </summary>
        public float GetCueControlAccelValue()
        {
            int randNum = VID();
            return (float)PConLists[randNum].cueControlAccel;
        }

        public float GetFineControlAccelValue()
        {
            int randNum = VID();
            return (float)PConLists[randNum].fineControlAccel;
        }

        public float GetNetCueMoveSyncTime()
        {
            int randNum = VID();
            return (float)PConLists[randNum].netCueMoveSyncTime;
        }

        /// <summary>
        /// Room unlock counts parsed as integers, with no lower bound enforced here.
        /// </summary>
        public int GetGameRoomUnlockCount()
        {
            int randNum = VID();
            return PConLists[randNum].gameRoomUnlockCount;
        }

        public int GetFriendGameRoomUnlockCount()
        {
            int randNum = VID();
            return PConLists[randNum].friendGameRoomUnlockCount;
        }


        /// <summary>
        /// The Android and iOS monthly goods flags are separate keys, so each platform can be
        /// switched on its own.
        /// </summary>
        public bool isEnableMonthlyGoodsAndroid()
        {
            int randNum = VID();
            return PConLists[randNum].enableMonthlyGoodsAndroid;
        }

        public bool isEnableMonthlyGoodsIOS()
        {
            int randNum = VID();
            return PConLists[randNum].enableMonthlyGoodsiOS;
        }

        /// <summary>
        /// Sale percents are plain integers from the config; nothing here keeps them between 0 and
        /// 100.
        /// </summary>
        public int GetShopGachaSalePercent()
        {
            int randNum = VID();
            return PConLists[randNum].shopGachaSalePercent;
        }

        public int GetShopGachaNewSalePercent()
        {
            int randNum = VID();
            return PConLists[randNum].shopGachaNewSalePercent;
        }

        public int GetShopGachaOneSalePercent()
        {
            int randNum = VID();
            return PConLists[randNum].shopGachaOneSalePercent;
        }

        public int GetShopCharacterGachaSalePercent()
        {
            int randNum = VID();
            return PConLists[randNum].shopCharacterGachaSalePercent;
        }

        public int GetShopCharacterGachaNewSalePercent()
        {
            int randNum = VID();
            return PConLists[randNum].shopCharacterGachaNewSalePercent;
        }

        public bool isShopLegendCueSaleMark()
        {
            int randNum = VID();
            return PConLists[randNum].shopLegendCueSaleMark;
        }

        /// <summary>
        /// Indexed by the CueOption integer; ParseLine fills slots 0 to 3.
        /// </summary>
        public CueOptionSet GetCueOptionSet(CueOption op)
        {
            int randNum = VID();
            return PConLists[randNum].cueOp[(int)op];
        }

        public bool isCueAimKissShow()
        {
            int randNum = VID();
            return PConLists[randNum].cueAimKissShow;
        }

        public float GetUISpinInputAlpha()
        {
            int randNum = VID();
            return PConLists[randNum].uiSpinInputAlpha;
        }

        /// <summary>
        /// URL getters return the single token ParseLine kept, or PConfig's value if the key never
        /// appeared.
        /// </summary>
        public string GetCrystalHelpURL()
        {
            int randNum = VID();
            return PConLists[randNum].helpCrystalURL;
        }

        public string GetShopGachaImage1URL()
        {
            int randNum = VID();
            return PConLists[randNum].shopGachaImage1URL;
        }

        public string GetShopGachaImage2URL()
        {
            int randNum = VID();
            return PConLists[randNum].shopGachaImage2URL;
        }

        public string GetClubGachaImage1URL()
        {
            int randNum = VID();
            return PConLists[randNum].clubGachaImage1URL;
        }

        public string GetClubGachaImage2URL()
        {
            int randNum = VID();
            return PConLists[randNum].clubGachaImage2URL;
        }

        public string GetClubBuffImageURL()
        {
            int randNum = VID();
            return PConLists[randNum].clubBuffImageURL;
        }

        public string GetCharGachaImage1URL()
        {
            int randNum = VID();
            return PConLists[randNum].charGachaImage1URL;
        }

        public string GetCharGachaImage2URL()
        {
            int randNum = VID();
            return PConLists[randNum].charGachaImage2URL;
        }

        /// <summary>
        /// The turn count is an integer and the wait time a float, from two separate keys.
        /// </summary>
        public int GetMsgSendTurnCount()
        {
            int randNum = VID();
            return PConLists[randNum].msgSendTurnCount;
        }

        public float GetMsgSendWaitTime()
        {
            int randNum = VID();
            return PConLists[randNum].msgSendWaitTime;
        }

        /// <summary>
        /// Race shot-back enable, count and diamond count come from three independent keys.
        /// </summary>
        public bool isEnableRaceShotBack()
        {
            int randNum = VID();
            return PConLists[randNum].raceShotBackEnable;
        }

        public int GetRaceShotBackCount()
        {
            int randNum = VID();
            return PConLists[randNum].raceShotBackCount;
        }

        public int GetRaceShotBackDiaCount()
        {
            int randNum = VID();
            return PConLists[randNum].raceShotBackDiaCount;
        }

        public int GetCueDisassembleEventPercent()
        {
            int randNum = VID();
            return PConLists[randNum].cueDisassembleEventPercent;
        }

        /// <summary>
        /// Weekly point, round and join time are integers, taken as written in the config.
        /// </summary>
        public int GetClubGachcWeeklyPoint()
        {
            int randNum = VID();
            return PConLists[randNum].clubGachaWeeklyPoint;
        }

        public int GetClubCubGachaRound()
        {
            int randNum = VID();
            return PConLists[randNum].clubCubGachaRound;
        }

        public int GetClubBattleJoinTime()
        {
            int randNum = VID();
            return PConLists[randNum].clubBattleJoinTime;
        }

        public bool isClubEmblemChangeEnable()
        {
            int randNum = VID();
            return PConLists[randNum].clubEmblemChangeEnable;
        }

        /// <summary>
        /// The image count and image URL are separate keys; nothing ties the count to how many URLs
        /// the single string holds.
        /// </summary>
        public int GetClubBattleEventImageCount()
        {
            int randNum = VID();
            return PConLists[randNum].clubBattleEventImageCount;
        }

        public string GetClubBattleEventImage()
        {
            int randNum = VID();
            return PConLists[randNum].clubBattleEventImageURL;
        }

        public int GetClubBattleEventToggleTime()
        {
            int randNum = VID();
            return PConLists[randNum].clubBattleEventToggleTime;
        }

        public int GetClubBattleListMaxCount()
        {
            int randNum = VID();
            return PConLists[randNum].clubBattleListMaxCount;
        }

        public int GetClubBattleListReqCount()
        {
            int randNum = VID();
            return PConLists[randNum].clubBattleListReqCount;
        }

        /// <summary>
        /// Returns the SkillGameMode cast from the config integer without validation.
        /// </summary>
        public SkillGameMode GetLegendAddScoreRaceOnly()
        {
            int randNum = VID();
            return PConLists[randNum].legendAddScoreRaceOnly;
        }

        public SkillGameMode GetFoulGuardGameMode()
        {
            int randNum = VID();
            return PConLists[randNum].foulGuardGameMode;
        }

        public string GetCharCardLevelUpHelpImage()
        {
            int randNum = VID();
            return PConLists[randNum].charLvUpHelpImage;
        }

        public string GetCharMyCardLevelUpHelpImage()
        {
            int randNum = VID();
            return PConLists[randNum].charMyCardLvUpHelpImage;
        }

        public int GetShotRecordMaxCount()
        {
            int randNum = VID();
            return PConLists[randNum].shotRecordCount;
        }

        public bool isShotMovieFacebookService()
        {
            int randNum = VID();
            return PConLists[randNum].movieFacebookService;
        }

        /// <summary>
        /// No ParseLine key fills youtubeHashTag, so the list comes only from PConfig and Copy.
        /// </summary>
        public List<string> GetYoutubeHashTag()
        {
            int randNum = VID();
            return PConLists[randNum].youtubeHashTag;
        }

        /// <summary>
        /// Returns the entry's list object itself, not a new one, so a caller that changes it
        /// changes that entry.
        /// </summary>
        public List<ArenaShopGachaData> GetArena1GachaData()
        {
            int randNum = VID();
            return PConLists[randNum].arena1GachaData;
        }

        public List<ArenaShopGachaData> GetArena2GachaData()
        {
            int randNum = VID();
            return PConLists[randNum].arena2GachaData;
        }

        public List<ArenaShopGachaData> GetArena3GachaData()
        {
            int randNum = VID();
            return PConLists[randNum].arena3GachaData;
        }

        public List<ArenaShopGachaData> GetMythGachaData()
        {
            int randNum = VID();
            return PConLists[randNum].mythGachaData;
        }
        
        /// <summary>
        /// Arena shop and replay flags follow the usual nonzero-means-true rule.
        /// </summary>
        public bool isArenaShopEnable()
        {
            int randNum = VID();
            return PConLists[randNum].arenaShopEnable;
        }

        public bool isActiveGameReplay()
        {
            int randNum = VID();
            return PConLists[randNum].activeGameReplay;
        }

        public bool isActivePrematchReplay()
        {
            int randNum = VID();
            return PConLists[randNum].activePrematchReplay;
        }

        /// <summary>
        /// Integer read from PREMATCH_MAX_DIA, taken as written.
        /// </summary>
        public int GetPrematchMaxDia()
        {
            int randNum = VID();
            return PConLists[randNum].prematch_max_dia;
        }

        public bool isNicknameChangeOnceFree()
        {
            int randNum = VID();
            return PConLists[randNum].nickname_change_once_free;
        }

        public bool isTranscendCharacter()
        {
            int randNum = VID();
            return PConLists[randNum].transcend_character;
        }

        public bool isSaveShotClip()
        {
            int randNum = VID();
            return PConLists[randNum].save_shotclip;
        }

        public bool isShowAdMob()
        {
            int randNum = VID();
            return PConLists[randNum].showAdMobEnable;
        }

        /// <summary>
        /// The three ad percentages are independent integers; nothing here checks that they add up
        /// to any total.
        /// </summary>
        public int GetUnityAdsPer()
        {
            int randNum = VID();
            return PConLists[randNum].unity_ads_per;
        }

        public int GetGoogleAdsPer()
        {
            int randNum = VID();
            return PConLists[randNum].google_ads_per;
        }

        public int GetApplovinAdsPer()
        {
            int randNum = VID();
            return PConLists[randNum].applovin_ads_per;
        }

        /// <summary>
        /// Club tournament URL and flags come from CT_* keys; the URL is cut at the first delimiter
        /// like other string values.
        /// </summary>
        public string GetClubTournamentRewardInfoURL()
        {
            int randNum = VID();
            return PConLists[randNum].ct_reward_info_url;
        }

        public bool isEnableClubTournamentDirectButton()
        {
            int randNum = VID();
            return PConLists[randNum].CT_DirectButton;
        }

        public bool isEnableClubSeasonCampInfo()
        {
            int randNum = VID();
            return PConLists[randNum].CT_SeasonCampInfo;
        }

        public string GetClubSeasonCampInfoURL()
        {
            int randNum = VID();
            return PConLists[randNum].CT_SeasonCampInfo_URL;
        }

        public bool isEnableClubSeasonCampButton()
        {
            int randNum = VID();
            return PConLists[randNum].CT_SeasonCampButton;
        }

        /// <summary>
        /// Returns the array reference stored in the entry. Its length equals the number of
        /// slash-separated parts parsed.
        /// </summary>
        public int[] GetShopEventPageParam()
        {
            int randNum = VID();
            return PConLists[randNum].ShopEventPageParam;
        }

        /// <summary>
        /// Card mode flag, score limit and entry multiple come from three separate keys.
        /// </summary>
        public bool isEnableCardmode()
        {
            int randNum = VID();
            return PConLists[randNum].enable_cardmode;
        }

        public int GetCardModeScoreLimit()
        {
            int randNum = VID();
            return PConLists[randNum].cardmode_socre_limit;
        }

        public int GetCardModeEntryMultiple()
        {
            int randNum = VID();
            return PConLists[randNum].cardmode_entry_multiple;
        }

        public bool isEnableMythBox()
        {
            int randNum = VID();
            return PConLists[randNum].enable_mythbox;
        }

        public bool isEnableSpecailshopLegendEvent()
        {
            int randNum = VID();
            return PConLists[randNum].enable_specialshop_legend_event;
        }

        public bool isEnableNewmodeAlarm()
        {
            int randNum = VID();
            return PConLists[randNum].enable_newmode_alarm;
        }

        /// <summary>
        /// Returns the live list, in the order the values appeared on the last
        /// SHOW_MISSION_CARD_INDEX line.
        /// </summary>
        public List<int> GetShowMissionCardList()
        {
            int randNum = VID();
            return PConLists[randNum].show_mission_card;
        }

        public bool isEnableCharTrans2()
        {
            int randNum = VID();
            return PConLists[randNum].enable_char_transcend_2;
        }

        public string GetDailyPackImageURL()
        {
            int randNum = VID();
            return PConLists[randNum].dailypack_image_url;
        }

        /// <summary>
        /// Avatar, border and grade flags are read like the other nonzero/zero settings.
        /// </summary>
        public bool isEnableAvatar()
        {
            int randNum = VID();
            return PConLists[randNum].enable_avatar;
        }

        public bool isEnableLastBorder()
        {
            int randNum = VID();
            return PConLists[randNum].enable_last_border;
        }

        public bool isEnableMythPlusGrade()
        {
            int randNum = VID();
            return PConLists[randNum].enable_mythplus_grade;
        }

        /// <summary>
        /// Analytics flags are read from random entries like every other flag.
        /// </summary>
        public bool isEnableFlurry()
        {
            int randNum = VID();
            return PConLists[randNum].enable_flurry;
        }

        public bool isEnableFirebaseEvent()
        {
            int randNum = VID();
            return PConLists[randNum].enable_firebase_event;
        }

        public bool isEnableArenaRematch()
        {
            int randNum = VID();
            return PConLists[randNum].enable_arena_rematch;
        }

        public bool isEnableTableInfo()
        {
            int randNum = VID();
            return PConLists[randNum].enable_table_info;
        }

        /// <summary>
        /// These three table URLs are cut at the first delimiter like other string values.
        /// </summary>
        public string GetSpecialShopURL()
        {
            int randNum = VID();
            return PConLists[randNum].table_special_url;
        }

        public string GetCueShopURL()
        {
            int randNum = VID();
            return PConLists[randNum].table_cue_url;
        }

        public string GetCharShopURL()
        {
            int randNum = VID();
            return PConLists[randNum].table_char_url;
        }
    };
}
