/*
 * Abstract base with the Read contract that table rows implement, plus helpers they or other
 * callers can use. The Read* wrappers forward straight to a TextAssetReader. The text helpers
 * split "//"-separated cell text into colors, int arrays and string arrays. The path helpers turn
 * backslashes into slashes, and CombinePath adds a file extension. The nested enums are the types
 * that integer columns are cast to when rows are read.
 */
using System;
using UnityEngine;

namespace LordeTec
{
    public abstract partial class BS_DATA
    {
        public static readonly int MAX_ERRORTEXT_LEN = 0xff;
        public static readonly int MAX_DATA_STRING = 0xff;

        protected BS_DATA()
        {
        }

        /// <summary>
        /// Picks an extension from fileType through the chain below, then formats "path/name.ext"
        /// with backslashes in path turned into slashes and the first character of the result
        /// removed. For example, path "/Audio", name "hit" and Mp3 give "Audio/hit.mp3". A null or
        /// empty path or name returns null and skips formatting.
        /// </summary>
        public string CombinePath(string path, string name, FileTypes fileType)
        {
            var str = default(string);
            if (fileType == FileTypes.LightMap)
            {
                str = "exr";
            }
            else if (fileType == FileTypes.Prefab)
            {
                str = "prefab";
            }
            else if (fileType == FileTypes.Mp3)
            {
                str = "mp3";
            }
            else if (fileType == FileTypes.Wav)
            {
                str = "wav";
            }
            else if (fileType == FileTypes.Wave)
            {
                str = "wave";
            }
            else if (fileType == FileTypes.Image)
            {
                str = "png";
            }
            else if (fileType == FileTypes.Bytes)
            {
                str = "bytes";
            }

            // The null checks come before the Length checks and && short-circuits, so a null
            // argument returns null instead of throwing.
            if (((path != null) && (name != null)) && ((path.Length > 0) && (name.Length > 0)))
            {
                return string.Format("{0}/{1}.{2}", path.Replace("\\", "/"), name, str).Substring(
                    1);
            }

            return null;
        }

        /// <summary>
        /// Each subclass reads its fields one after another in the stored order, so its reads must
        /// match the data layout exactly. The subclasses shown log any exception and return false
        /// instead of throwing.
        /// </summary>
        public abstract bool Read(TextAssetReader reader);

        public string GetName(int localizationIndex)
        {
            return string.Empty;
        }

        /// <summary>
        /// Splits on "//" and scales the first three parts from 0–255 to 0–1, so "255//128//0"
        /// gives roughly (1, 0.502, 0). Parts beyond the third are ignored. With fewer than three
        /// parts the result stays Color.black. Text that Convert.ToSingle cannot parse throws out
        /// of this method.
        /// </summary>
        public Color GetColor(string text)
        {
            Color color = Color.black;
            string[] strArray = text.Split(new string[] { "//" }, StringSplitOptions.None);
            if (strArray.Length >= 3)
            {
                color.r = Convert.ToSingle(strArray[0]) / 255f;
                color.g = Convert.ToSingle(strArray[1]) / 255f;
                color.b = Convert.ToSingle(strArray[2]) / 255f;
            }

            return color;
        }

        /// <summary>
        /// Parses each "//"-separated part as an int. Parts that fail with FormatException,
        /// including empty ones, are logged and dropped, so "1//x//3" gives [1, 3] and the result
        /// can be shorter than the part count.
        /// </summary>
        public int[] GetArrayInt(string text)
        {
            var strArray = text.Split(new[] { "//" }, StringSplitOptions.None);
            var source = new System.Collections.Generic.List<int>();
            foreach (var str in strArray)
            {
                try
                {
                    var item = Convert.ToInt32(str);
                    source.Add(item);
                }
                catch (FormatException exception)
                {
                    LogFile.Write(exception.Message);
                }
            }

            return source.ToArray();
        }

        /// <summary>
        /// StringSplitOptions.None keeps empty parts, so "a////b" gives ["a", "", "b"] and
        /// positions stay aligned with the source columns.
        /// </summary>
        public string[] GetArrayString(string text)
        {
            var strArray = text.Split(new string[] { "//" }, StringSplitOptions.None);
            return strArray;
        }

        /// <summary>
        /// Null maps to an empty string rather than null, so callers can chain string calls on the
        /// result.
        /// </summary>
        public string convertPathData(string path)
        {
            if (path != null)
            {
                return path.Replace('\\', '/');
            }

            return string.Empty;
        }

        public bool IsReadable(TextAssetReader reader)
        {
            return reader.IsReadable();
        }

        /// <summary>
        /// These protected wrappers only forward to the reader. Each call takes the next stored
        /// value, so subclasses must call them in the row's field order.
        /// </summary>
        protected int ReadInt(TextAssetReader reader)
        {
            return reader.ReadInt32();
        }

        protected float ReadFloat(TextAssetReader reader)
        {
            return reader.ReadFloat();
        }

        protected long ReadInt64(TextAssetReader reader)
        {
            return reader.ReadInt64();
        }

        protected string ReadString(TextAssetReader reader)
        {
            return reader.ReadString();
        }

        /// <summary>
        /// Starts at 1, so a stored 0 cast to this enum matches no named member; the same holds for
        /// every enum here declared "= 1".
        /// </summary>
        public enum ACHIEVEMENT_SORT_TYPE
        {
            ACHIEVEMENT_COMMON = 1,
            ACHIEVEMENT_8BALL,
            ACHIEVEMENT_3CUSHION,
        }

        public enum ClubLeague_Rule1
        {
            Standard_8Ball = 1,
            Call_8Ball,
            AllBallsCall_8Ball,
            NoCushion_4Ball,
            YesCushion_4Ball,
            Standard_3Cushion,
            Jukbang_3Cushion,
            Garak_3Cushion
        }

        public enum ClubLeague_Rule2
        {
            No_GuideLine,
            Yes_GuildLine
        }

        public enum ECUE_BUY_COST_TYPE
        {
            ECUE_BUY_COST_TYPE_DEFAULT,
            ECUE_BUY_COST_TYPE_GOLD,
            ECUE_BUY_COST_TYPE_CASH
        }

        public enum ECUE_REPAIR_COST_TYPE
        {
            ECUE_REPAIR_COST_TYPE_GOLD = 1,
            ECUE_REPAIR_COST_TYPE_CASH
        }

        public enum ECUE_TYPE
        {
            ECUE_TYPE_STANDARD = 1,
            ECUE_TYPE_PREMIUM,
            ECUE_TYPE_LOCAL,
            ECUE_TYPE_REWARD
        }

        /// <summary>
        /// NONE, NO and YES are -1, 0 and 1; EGAME_USE_DATA_TYPE below uses the same three values.
        /// </summary>
        public enum ECUE_USE_DATA_TYPE
        {
            EUSE_DATA_NONE = -1,
            EUSE_DATA_NO,
            EUSE_DATA_YES
        }

        public enum EGAME_ROOM_PRIZERULE
        {
            EGAME_ROOM_PRIZE_RULE_DEFAULT = 1,
            EGAME_ROOM_PRIZE_RULE_ALLIN,
            EGAME_ROOM_PRIZE_RULE_TOURNAMENT,
            EGAME_ROOM_PRIZE_RULE_RACE,
            EGAME_ROOM_PRIZE_RULE_ALL
        }

        public enum EGAME_ROOM_RULE1
        {
            _8BALL_STANDARD = 1,
            _8BALL_CALL,
            _8BALL_ALLCALL,
            _4BALL_NO_CUSHION,
            _4BALL_END_WITH_3CUSHION,
            _3CUSHION_STANDARD,
            _3CUSHION_BETTING,
            _3CUSHION_BETTING_OUTSIDERAIL_END,
            _3CUSHION_STANDARD_OUTSIDERAIL,
            _3CUSHION_BETTING_OUTSIDERAIL,
            _3CUSHION_BETTING_CARD,
            _3CUSHION_BETTING_EQUALINNINGS,
            _3CUSHION_STANDARD_EQUALINNINGS,
            _3CUSHION_BETTING_OUTSIDERAIL_EQUALINNINGS,
            _3CUSHION_CHAMPION_RANDOM
        }

        public enum EGAME_ROOM_RULE2
        {
            EGAME_ROOM_RULE_NOLINE,
            EGAME_ROOM_RULE_LINE
        }

        public enum EGAME_ROOM_TIMERULE
        {
            EGAME_ROOM_NO_TIME,
            EGAME_ROOM_SINGLE_TIME,
            EGAME_ROOM_GROUP_TIME
        }

        /// <summary>
        /// Members are grouped into gaps: _8BALL_* take 11 to 13, and the rest run from 21 (0x15)
        /// to 25. NONE is -1, and values 0 to 10 and 14 to 20 have no name.
        /// </summary>
        public enum EGAME_ROOM_TYPE
        {
            NONE = -1,
            _8BALL_1V1 = 11,
            _8BALL_TOURNAMENT,
            _8BALL_PRACTICE,
            _3CUSHION_1V1 = 0x15,
            _3CUSHION_RACE,
            _3CUSHION_PRACTICE,
            _CLUB_TOURNAMENT_PREMATCH,
            _CLUB_TOURNAMENT_MATCH
        }

        public enum EGAME_TABLE_MODE
        {
            EGAME_TABLE_NORMAL,
            EGAME_TALBE_LARGE
        }

        public enum EGAME_USE_DATA_TYPE
        {
            EUSE_DATA_NONE = -1,
            EUSE_DATA_NO,
            EUSE_DATA_YES
        }

        public enum ELVL_LVLUP_REWARD_TYPE
        {
            ELVL_LVLUP_REWARD_TYPE_GOLD = 1,
            ELVL_LVLUP_REWARD_TYPE_CASH,
            ELVL_LVLUP_REWARD_TYPE_SLOT,
            ELVL_LVLUP_REWARD_TYPE_LOTTERY,
            ELVL_LVLUP_REWARD_TYPE_CUE
        }

        public enum EMESSAGEPACK_PACK_COST_TYPE
        {
            EMESSAGEPACK_PACK_COST_TYPE_FREE,
            EMESSAGEPACK_PACK_COST_TYPE_GOLD,
            EMESSAGEPACK_PACK_COST_TYPE_CASH
        }

        public enum ERANKPRIZE_TYPE
        {
            ERANKPRIZE_PRIZE_TYPE_GOLD = 1,
            ERANKPRIZE_PRIZE_TYPE_CASH,
            ERANKPRIZE_PRIZE_TYPE_SPIN
        }

        /// <summary>
        /// GOLD to SILVER_TROPHY take 1 to 5, then GOLD_TROPHY jumps to 12, so 6 to 11 are unnamed.
        /// </summary>
        public enum ESHOP_PAYMENT_TYPE
        {
            GOLD = 1,
            GEM,
            CRYSTAL,
            REALMONEY,
            SILVER_TROPHY,
            GOLD_TROPHY = 12
        }

        public enum ESHOP_SHOP_GROUP
        {
            NORMAL = 1,
            PVP,
            DAILY,
            PROMOTION,
            ALLIN,
            CRYSTAL,
            CLUB,
            CHARACTER,
            ARENASHOP,
            STARTERPACK
        }

        /// <summary>
        /// Starts at 0 (DAILY_RENEW), unlike ESHOP_SHOP_GROUP above, which starts at 1.
        /// </summary>
        public enum ESHOP_SHOP_TYPE
        {
            DAILY_RENEW,
            CUE,
            MATERIAL,
            GOLD,
            GEM,
            SPIN,
            GACHA,
            CUE_PIECE,
            MESSAGEPACK,
            RUNE,
            AVATAR
        }

        public enum ESPIN_REWARD_TYPE
        {
            ESPIN_REWARD_TYPE_GOLD = 1,
            ESPIN_REWARD_TYPE_CASH,
            ESPIN_REWARD_TYPE_SPIN,
            ESPIN_REWARD_TYPE_CUE
        }

        /// <summary>
        /// CombinePath maps each member to one extension: LightMap to exr, Image to png, Bytes to
        /// bytes. Wav and Wave stay separate members with different extensions.
        /// </summary>
        public enum FileTypes
        {
            LightMap,
            Prefab,
            Mp3,
            Wav,
            Wave,
            Image,
            Bytes
        }

        public enum LEAGUE_TYPE
        {
            ERANKPRIZE_RANK_TYPE_GRADE = 1,
            ERANKPRIZE_RANK_TYPE_FRIEND,
            ERANKPRIZE_RANK_TYPE_LOCAL,
            ERANKPRIZE_RANK_TYPE_KAKAO
        }

        public enum MISSION_GROUP_TYPE
        {
            MISSION_DAILY = 1,
            MISSION_MAIN
        }

        public enum MISSION_REWARDMONEY_TYPE
        {
            MISSION_GOLD = 1,
            MISSION_CASH,
            MISSION_SPIN,
            MISSION_REALMONEY,
            MISSION_SILVER,
            MISIION_GOLD
        }

        public enum MISSION_REWARD_TYPE
        {
            MISSION_MONEY = 1,
            MISSION_Cue
        }

        public enum MISSION_TYPE_TYPE
        {
            MISSION_TotalPlayAmount = 1,
            MISSION_3CushionPlayAmount,
            MISSION_8BallPlayAmount,
            MISSION_3CushionRacePlayAmount,
            MISSION_8BallTournamentPlayAmount,
            MISSION_3CushionWinAmount,
            MISSION_8BallWinAmount,
            MISSION_3CushionRaceWinAmount,
            MISSION_8BallTournamentWinAmount
        }

        public enum SINGLE_MISSION_REWARD_TYPE
        {
            None,
            Money,
            Cue,
            Accessory,
            Table,
            CuePiece,
            Material
        }
    }
}
