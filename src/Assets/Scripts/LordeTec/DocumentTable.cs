/*
 * Loads a fixed set of binary data sheets into a dictionary keyed by row type, then serves their
 * rows by list position or by each row's own index field. Awake calls InitTable. InitTable reads
 * each sheet's asset through AssetFiles, parses it with Create and then calls Ready. Reload later
 * replaces sheets with TextAssets supplied by the caller, matched by asset name. Both loading
 * paths end in Create(TextAsset), which drops the whole sheet if two rows share an index. Every
 * lookup casts the stored object back to List<TData>.
 */
using UnityEngine;

using System.Collections.Generic;

namespace LordeTec
{
    public sealed class DocumentTable : AsyncMonoBehaviour
    {
        /// <summary>
        /// Holds one List&lt;TData&gt; per row type, stored as object. A value is null when its
        /// sheet failed to load or had a duplicate index. The field itself is null until InitTable
        /// runs, so any getter called before Awake throws a NullReferenceException at ContainsKey.
        /// </summary>
        Dictionary<System.Type, object> sheets;

        public DocumentTable() { }

        /// <summary>
        /// Returns -1 both when the type was never registered and when its sheet failed to load. An
        /// empty but loaded sheet returns 0, so callers can tell the two cases apart.
        /// </summary>
        public int GetDataCount<TData>() where TData : BS_BASE_DATA, new()
        {
            if(sheets.ContainsKey(typeof(TData)))
            {
                var list = sheets[typeof(TData)] as List<TData>;
                if(list != null)
                {
                    return list.Count;
                }
            }

            return -1;
        }

        /// <summary>
        /// Looks up a row by its position in file order, not by its index field; FindData does the
        /// latter.
        /// </summary>
        public TData GetData<TData>(int index) where TData : BS_BASE_DATA, new()
        {
            if(sheets.ContainsKey(typeof(TData)))
            {
                var list = sheets[typeof(TData)] as List<TData>;
                if(list != null)
                {
                    return GetSheet(list, index);
                }
            }

            return null;
        }

        /// <summary>
        /// Looks up a row whose index field equals the argument, using a linear scan through
        /// FindSheet.
        /// </summary>
        public TData FindData<TData>(int index) where TData : BS_BASE_DATA, new()
        {
            if(sheets.ContainsKey(typeof(TData)))
            {
                var list = sheets[typeof(TData)] as List<TData>;
                if(list != null)
                {
                    return FindSheet(list, index);
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the stored list object itself, so changes made by a caller alter the table's
        /// data. For a registered type whose load failed, this returns null, the same result as for
        /// an unregistered type.
        /// </summary>
        public List<TData> FindList<TData>() where TData : BS_BASE_DATA, new()
        {
            if(sheets.ContainsKey(typeof(TData)))
            {
                var list = sheets[typeof(TData)] as List<TData>;

                return list;
            }

            return null;
        }

        void Awake()
        {
            InitTable();
        }

        //Document Read
        public void InitTable()
        {
            sheets = new Dictionary<System.Type, object>();

            sheets.Add(typeof(BS_CUETABLE), Create<BS_CUETABLE>("Table/CueTable.bytes"));
            sheets.Add(typeof(BS_GAMETABLE), Create<BS_GAMETABLE>("Table/GameTable.bytes"));
            sheets.Add(typeof(BS_LVLTABLE), Create<BS_LVLTABLE>("Table/Level.bytes"));
            sheets.Add(typeof(BS_MESSAGETABLE), Create<BS_MESSAGETABLE>("Table/Message.bytes"));
            sheets.Add(typeof(BS_RANKPRIZETABLE), Create<BS_RANKPRIZETABLE>("Table/RankPrize.bytes"));
            sheets.Add(typeof(BS_LEAGUETABLE), Create<BS_LEAGUETABLE>("Table/LeagueInfo.bytes"));
            sheets.Add(typeof(BS_SHOPTABLE), Create<BS_SHOPTABLE>("Table/Shop.bytes"));
            sheets.Add(typeof(BS_ACHIEVEMENT), Create<BS_ACHIEVEMENT>("Table/Achievement.bytes"));
            sheets.Add(typeof(BS_ATTENDANCE_EVENT), Create<BS_ATTENDANCE_EVENT>("Table/AttendanceEvent.bytes"));
            sheets.Add(typeof(BS_ATTENDANCE_EVEN), Create<BS_ATTENDANCE_EVEN>("Table/AttendanceEven.bytes"));
            sheets.Add(typeof(BS_ATTENDANCE_ODD), Create<BS_ATTENDANCE_ODD>("Table/AttendanceOdd.bytes"));
            sheets.Add(typeof(BS_BILLIARD), Create<BS_BILLIARD>("Table/BilliardTable.bytes"));
            sheets.Add(typeof(BS_CUE_PIECE), Create<BS_CUE_PIECE>("Table/Piece.bytes"));
            sheets.Add(typeof(BS_CUE_EVOLUTION), Create<BS_CUE_EVOLUTION>("Table/CueEvolution.bytes"));
            sheets.Add(typeof(BS_CUE_LVLUP), Create<BS_CUE_LVLUP>("Table/CueLevelUp.bytes"));
            sheets.Add(typeof(BS_STATS_POWER), Create<BS_STATS_POWER>("Table/StatPower.bytes"));
            sheets.Add(typeof(BS_STATS_AIM), Create<BS_STATS_AIM>("Table/StatAim.bytes"));
            sheets.Add(typeof(BS_STATS_SPIN), Create<BS_STATS_SPIN>("Table/StatSpin.bytes"));
            sheets.Add(typeof(BS_STATS_TIME), Create<BS_STATS_TIME>("Table/StatTime.bytes"));
            sheets.Add(typeof(BS_MATERIAL), Create<BS_MATERIAL>("Table/Material.bytes"));
            sheets.Add(typeof(BS_GOLDTABLE), Create<BS_GOLDTABLE>("Table/GoldBuy.bytes"));
            sheets.Add(typeof(BS_DROPTABLE), Create<BS_DROPTABLE>("Table/Drop.bytes"));
            sheets.Add(typeof(BS_FRIENDS_INVITE), Create<BS_FRIENDS_INVITE>("Table/FriendsInvite.bytes"));
            sheets.Add(typeof(BS_LEAGUE_VIP), Create<BS_LEAGUE_VIP>("Table/LeagueVipInfo.bytes"));
            sheets.Add(typeof(BS_MISSIONSTAGE), Create<BS_MISSIONSTAGE>("Table/MissionStage_v2.bytes"));
            sheets.Add(typeof(BS_STAGE_EVENT_INFO), Create<BS_STAGE_EVENT_INFO>("Table/StageEventInfo.bytes"));
            sheets.Add(typeof(BS_CLUB_LEAGUE), Create<BS_CLUB_LEAGUE>("Table/ClubLeagueInfo.bytes"));
            sheets.Add(typeof(BS_CLUB), Create<BS_CLUB>("Table/ClubInfo.bytes"));
            sheets.Add(typeof(BS_CHAR), Create<BS_CHAR>("Table/CharTable.bytes"));
            sheets.Add(typeof(BS_CHAR_LVLUP), Create<BS_CHAR_LVLUP>("Table/CharLevelUp.bytes"));
            sheets.Add(typeof(BS_CHAR_EVOLUTION), Create<BS_CHAR_EVOLUTION>("Table/CharEvolution.bytes"));
            sheets.Add(typeof(BS_CHAR_SKILL), Create<BS_CHAR_SKILL>("Table/CharSkill.bytes"));
            sheets.Add(typeof(BS_ARENA), Create<BS_ARENA>("Table/ArenaInfo.bytes"));
            sheets.Add(typeof(BS_CARDTABLE), Create<BS_CARDTABLE>("Table/CardInfo.bytes"));
            sheets.Add(typeof(BS_CLUB_TOURNAMENT), Create<BS_CLUB_TOURNAMENT>("Table/ClubtmInfo.bytes"));
            sheets.Add(typeof(BS_SETEFFECT), Create<BS_SETEFFECT>("Table/SetEffect.bytes"));
            sheets.Add(typeof(BS_MISSIONINFO), Create<BS_MISSIONINFO>("Table/MissionInfo.bytes"));
            sheets.Add(typeof(BS_EVENT_LIST), Create<BS_EVENT_LIST>("Table/EventInfo.bytes"));
            sheets.Add(typeof(BS_AVATARTABLE), Create<BS_AVATARTABLE>("Table/AvatarInfo.bytes"));
            sheets.Add(typeof(BS_CHAR_SELL), Create<BS_CHAR_SELL>("Table/CharSellInfo.bytes"));

            // Called only after every entry has been added, including entries whose sheet failed
            // and is null.
            Ready();
        }

        /// <summary>
        /// The name is the asset name without folder or extension, e.g. "CueTable" for
        /// Table/CueTable.bytes. If no asset matches, the old sheet is kept and the failure is
        /// logged. If the asset is found but parses to null, the old sheet is replaced by null.
        /// </summary>
        private void ReloadDocument<TData>(List<TextAsset> textassets, string name) where TData : BS_BASE_DATA, new()
        {
            var asset = textassets.Find(f => f.name.Equals(name));

            if(asset != null)
            {
                if(sheets.ContainsKey(typeof(TData)))
                {
                    sheets.Remove(typeof(TData));
                }
                sheets.Add(typeof(TData), Create<TData>(asset));
                // Removes the consumed asset from the caller's list. After Reload, that list holds
                // only the assets no sheet claimed.
                textassets.Remove(asset);
            }
            else
            {
                LogFile.Write("Document Reload Fail! : " + name);
            }
        }

        /// <summary>
        /// The names here mirror the file stems used in InitTable. A type added to one list must
        /// also be added to the other, or it will not reload.
        /// </summary>
        public void Reload(List<TextAsset> textassets)
        {
            ReloadDocument<BS_CUETABLE>(textassets, "CueTable");
            ReloadDocument<BS_GAMETABLE>(textassets, "GameTable");
            ReloadDocument<BS_LVLTABLE>(textassets, "Level");
            ReloadDocument<BS_MESSAGETABLE>(textassets, "Message");
            ReloadDocument<BS_RANKPRIZETABLE>(textassets, "RankPrize");
            ReloadDocument<BS_LEAGUETABLE>(textassets, "LeagueInfo");
            ReloadDocument<BS_SHOPTABLE>(textassets, "Shop");
            ReloadDocument<BS_ACHIEVEMENT>(textassets, "Achievement");
            ReloadDocument<BS_ATTENDANCE_EVENT>(textassets, "AttendanceEvent");
            ReloadDocument<BS_ATTENDANCE_EVEN>(textassets, "AttendanceEven");
            ReloadDocument<BS_ATTENDANCE_ODD>(textassets, "AttendanceOdd");
            ReloadDocument<BS_BILLIARD>(textassets, "BilliardTable");
            ReloadDocument<BS_CUE_PIECE>(textassets, "Piece");
            ReloadDocument<BS_CUE_EVOLUTION>(textassets, "CueEvolution");
            ReloadDocument<BS_CUE_LVLUP>(textassets, "CueLevelUp");
            ReloadDocument<BS_STATS_POWER>(textassets, "StatPower");
            ReloadDocument<BS_STATS_AIM>(textassets, "StatAim");
            ReloadDocument<BS_STATS_SPIN>(textassets, "StatSpin");
            ReloadDocument<BS_STATS_TIME>(textassets, "StatTime");
            ReloadDocument<BS_MATERIAL>(textassets, "Material");
            ReloadDocument<BS_GOLDTABLE>(textassets, "GoldBuy");
            ReloadDocument<BS_DROPTABLE>(textassets, "Drop");
            ReloadDocument<BS_FRIENDS_INVITE>(textassets, "FriendsInvite");
            ReloadDocument<BS_LEAGUE_VIP>(textassets, "LeagueVipInfo");
            ReloadDocument<BS_MISSIONSTAGE>(textassets, "MissionStage_v2");
            ReloadDocument<BS_STAGE_EVENT_INFO>(textassets, "StageEventInfo");
            ReloadDocument<BS_CLUB_LEAGUE>(textassets, "ClubLeagueInfo");
            ReloadDocument<BS_CLUB>(textassets, "ClubInfo");
            ReloadDocument<BS_CHAR>(textassets, "CharTable");
            ReloadDocument<BS_CHAR_LVLUP>(textassets, "CharLevelUp");
            ReloadDocument<BS_CHAR_EVOLUTION>(textassets, "CharEvolution");
            ReloadDocument<BS_CHAR_SKILL>(textassets, "CharSkill");
            ReloadDocument<BS_ARENA>(textassets, "ArenaInfo");
            ReloadDocument<BS_CARDTABLE>(textassets, "CardInfo");
            ReloadDocument<BS_CLUB_TOURNAMENT>(textassets, "ClubtmInfo");
            ReloadDocument<BS_SETEFFECT>(textassets, "SetEffect");
            ReloadDocument<BS_MISSIONINFO>(textassets, "MissionInfo");
            ReloadDocument<BS_EVENT_LIST>(textassets, "EventInfo");
            ReloadDocument<BS_AVATARTABLE>(textassets, "AvatarInfo");
            ReloadDocument<BS_CHAR_SELL>(textassets, "CharSellInfo");

            LogFile.Write("ReLoad Complete!");
        }

        List<TData> Create<TData>(string path) where TData : BS_BASE_DATA, new()
        {
            // The as-cast yields null when the path loads nothing or loads a non-text asset. Both
            // cases go to the failure branch below.
            var asset = ScriptSingleton<AssetFiles>.Instant.LoadAsset(path) as TextAsset;

            if(asset == null)
            {
                LogFile.Write("Sheet Load Fail : " + path);
                return null;
            }

            return Create<TData>(asset);
        }

        List<TData> Create<TData>(TextAsset asset) where TData : BS_BASE_DATA, new()
        {
            if(asset != null)
            {
                List<TData> list = new List<TData>();

                // BS_DATA.MAX_DATA_STRING is passed to the reader as its string size setting.
                TextAssetReader reader = new TextAssetReader(asset, BS_DATA.MAX_DATA_STRING);

                while(reader.IsReadable())
                {
                    TData data = new TData();

                    // A row whose Read returns false is skipped rather than added, and the loop
                    // goes on to the next row.
                    if(data.Read(reader))
                    {
                        // Checks each new row against all rows already accepted. For rows with
                        // indexes 3, 5, 3, the third row logs "Overlap Index(3)" and the whole
                        // sheet becomes null. This check guarantees FindSheet sees at most one
                        // match per index. It scans the list for every row, so load time grows
                        // with the square of the row count.
                        if(null != FindSheet<TData>(list, data.index))
                        {
                            LogFile.Write("Overlap Index(" + data.index + ") : " + asset.name + ".byte");
                            return null;
                        }

                        list.Add(data);
                    }
                }

                return list;
            }
            else
            {
                LogFile.Write("Sheet Load Fail : null asset");
            }

            return null;
        }

        /// <summary>
        /// Bounds-checked positional access. With Count 4, indexes 0 through 3 return rows, while 4
        /// or -1 return null instead of throwing.
        /// </summary>
        TData GetSheet<TData>(List<TData> sheet, int index) where TData : BS_BASE_DATA, new()
        {
            if(null != sheet && index >= 0 && index < sheet.Count)
            {
                return sheet[index];
            }

            return null;
        }

        /// <summary>
        /// Returns the first row in list order with a matching index, or null when none matches or
        /// the sheet is null.
        /// </summary>
        TData FindSheet<TData>(List<TData> sheet, int index) where TData : BS_BASE_DATA, new()
        {
            if(null != sheet)
            {
                foreach(TData t in sheet)
                {
                    if(t.index == index)
                    {
                        return t;
                    }
                }
            }

            return null;
        }
    }
}
