/*
 * Builds in-memory lookup indexes over the game's data tables and exposes typed accessors for
 * single rows. SortData reads each needed list from Document.Instant.Table and caches its row
 * count. It then fills the static dictionaries keyed by level-up ID, evolution ID, shop type, drop
 * group and room, and on later calls it returns early because gameTableLists is no longer null.
 * The dictionary-backed helpers such as EvolutionTable, LevelUpTable and the Char* lookups read
 * these indexes, so SortData must run before them and before the count helpers, which return 0
 * until then. Single-row accessors go either through TableFindData, which looks a row up by index
 * and may yield null, or through TableGetData, which reads by position and falls back to position
 * 0 after logging an error.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static LordeTec.BS_DATA;

namespace LordeTec
{
    public static class TableUtil
    {
        #region 큐업그레이드 데이타

        public static Dictionary<int, Dictionary<int, int[]>> CueLvlStats; //Dictionary<큐레벨업ID, <레벨, 스탯(파워, 에임, 스핀, 타임)>>
        public static Dictionary<int, Dictionary<int, int>> CueLvlExp;     //Dictionary<큐레벨업ID, <레벨, 경험치>>
        public static Dictionary<int, Dictionary<int, int>> CueLvlCrystal; //Dictionary<큐레벨업ID, <레벨, 가격>>

        /// <summary>
        /// Maps Evolution_ID, then Grade, to the cue evolution row. SortData fills it from
        /// BS_CUE_EVOLUTION rows, but only for Evolution_IDs that some cue row uses.
        /// </summary>
        public static Dictionary<int, Dictionary<int, BS_CUE_EVOLUTION>> EvolutionInfo;
        /// <summary>
        /// Maps LvlUp_ID, then Lvl, to the whole cue level-up row. It holds the same rows whose
        /// fields CueLvlStats, CueLvlExp and CueLvlCrystal split out.
        /// </summary>
        public static Dictionary<int, Dictionary<int, BS_CUE_LVLUP>> LevelUpInfo;

        /// <summary>
        /// Each of these four maps LvlUp_ID, then Lvl, to a stats row. The row is stored as
        /// BS_BASE_STATS so that all four share one dictionary type.
        /// </summary>
        public static Dictionary<int, Dictionary<int, BS_BASE_STATS>> StatsPower;
        public static Dictionary<int, Dictionary<int, BS_BASE_STATS>> StatsAim;
        public static Dictionary<int, Dictionary<int, BS_BASE_STATS>> StatsSpin;
        public static Dictionary<int, Dictionary<int, BS_BASE_STATS>> StatsTime;

        /// <summary>
        /// Holds the four stat maps in the fixed order Power, Aim, Spin, Time. This is the same
        /// order as the values in each CueLvlStats array, so StatsTables[1] pairs with element 1 of
        /// such an array.
        /// </summary>
        public static Dictionary<int, Dictionary<int, BS_BASE_STATS>>[] StatsTables;

        /// <summary>
        /// Maps shop_Type to the NORMAL-group shop rows of that type, sorted by ascending index.
        /// Rows of any other shop_Group never enter.
        /// </summary>
        public static Dictionary<int, List<BS_SHOPTABLE>> ShopTableByType;
        /// <summary>
        /// Uses the same keys as ShopTableByType but holds only each row's index value, as a set.
        /// </summary>
        public static Dictionary<int, HashSet<int>> ShopTableByTypeIndexList;


        /// <summary>
        /// Maps a drop item ID to the sorted room indexes that can drop it. Only drop groups not
        /// above 10 and rooms indexed 2100 to 2200 contribute.
        /// </summary>
        public static Dictionary<int, int[]> DropAreasByMaterialIndex;
        /// <summary>
        /// Maps a room index to the items its drop group can drop. Only rooms indexed 2100 to 2200
        /// inclusive with a non-zero game_DropIndex get an entry.
        /// </summary>
        public static Dictionary<int, List<int>> RoomDrops;


        /// <summary>
        /// 미션 카운트
        /// </summary>
        public static int MissionCount;

        /// <summary>
        /// Game rows sorted into categories by index range in SortData. These start empty and are
        /// only appended to, so the one-time guard in SortData is what keeps them from holding
        /// duplicates.
        /// </summary>
        public static List<BS_GAMETABLE> GameTable3Cushions = new List<BS_GAMETABLE>();
        public static List<BS_GAMETABLE> GameTable8Ball = new List<BS_GAMETABLE>();
        public static List<BS_GAMETABLE> GameTableRace = new List<BS_GAMETABLE>();
       

        #endregion
        
        /// <summary>
        /// Comparison for List.Sort that orders game rows by ascending index. For indexes 2105 and
        /// 2101 it returns 1, so 2101 sorts first.
        /// </summary>
        private static int CallbackRoomGameTableSort(BS_GAMETABLE t1, BS_GAMETABLE t2)
        {
            if (t1.index > t2.index) return 1;
            else if (t1.index < t2.index) return -1;
            return 0;
        }

       /// <summary>
       /// Full row lists cached once by SortData and returned by the list accessors near the end.
       /// All are null until SortData runs, and gameTableLists doubles as the flag that the build
       /// has happened.
       /// </summary>
       static List<BS_GAMETABLE> gameTableLists = null;
       static List<BS_CUETABLE> cueTableLists = null;
       static List<BS_MESSAGETABLE> messageTableLists = null;
        /// <summary>
        /// Maps ShopIndex to its message rows in ascending index order, built at the end of
        /// SortData.
        /// </summary>
        public static Dictionary<int, List<BS_MESSAGETABLE>> messageTableDics = null;
        static List<BS_ACHIEVEMENT> achievementTableLists = null;
        static List<BS_SHOPTABLE> shopTableLists = null;
        static List<BS_CHAR> charTableLists = null;

        public static Dictionary<int, Dictionary<int, int>> charLvlExp; //Dictionary<큐레벨업ID, <레벨, 경험치> >
        public static Dictionary<int, Dictionary<int, int>> charLvlCrystal; //Dictionary<큐레벨업ID, <레벨, 가격>>
        public static Dictionary<int, Dictionary<int, int[]>> CharLvlActiveSkill;  // 액티브1 스킬, 발동확률, 발동 수치, 연출타입 순임
        public static Dictionary<int, Dictionary<int, int[]>> CharLvlPassiveSkill; // 패시브 스킬, 발동확률, 발동 수치, 연출타입 순임
       
        /// <summary>
        /// Maps Evolution_ID, then the Evolution column, to character evolution rows.
        /// </summary>
        public static Dictionary<int, Dictionary<int, BS_CHAR_EVOLUTION>> CharEvolutionInfo;
        /// <summary>
        /// Maps LvlUp_ID, then Lvl, to the whole character level-up row. It is filled in the same
        /// loop as the skill and exp maps.
        /// </summary>
        public static Dictionary<int, Dictionary<int, BS_CHAR_LVLUP>> CharLevelUpInfo;

        /// <summary>
        /// Row counts cached by SortData, so the loops and count accessors need not query the table
        /// store again. All stay 0 until SortData runs.
        /// </summary>
        static int gameTableListsCount = 0;
        static int cueTableListsCount = 0;
        static int messagepackTableListsCount = 0;
        static int achievementTableListsCount = 0;
        static int shopTableListsCount = 0;
        static int spinTableListsCount = 0;

        static int cueLvlUpTableListsCount = 0;
        static int cueEvolutionTableListsCount = 0;
        static int statPowerTableListsCount = 0;
        static int statAimTableListsCount = 0;
        static int statSpinTableListsCount = 0;
        static int statTimeTableListsCount = 0;
        static int dropTableListCount = 0;
        static int missionStageTableListCount = 0;

        static int charTableListsCount = 0;
        static int charLvlUpTableListsCount = 0;
        static int charEvolutionTableListsCount = 0;

        /// <summary>
        /// Builds in three phases: it caches the lists and counts, creates an empty inner
        /// dictionary for every ID that occurs, and then fills them. The fill loops index the outer
        /// dictionaries directly and would throw KeyNotFoundException for an ID with no bucket, so
        /// the fills must come after the buckets. Dictionary.Add throws ArgumentException on a
        /// repeated key, so two rows with the same ID and level stop the build partway, leaving
        /// later indexes unset.
        /// </summary>
        public static void SortData()
        {
            // gameTableLists is assigned on the next line and never cleared here, so a second call
            // does nothing. This also keeps the GameTable lists from being appended to twice.
            if (gameTableLists != null) return;

            gameTableLists = Document.Instant.Table.FindList<BS_GAMETABLE>();
            cueTableLists = Document.Instant.Table.FindList<BS_CUETABLE>();
            messageTableLists = Document.Instant.Table.FindList<BS_MESSAGETABLE>();
            achievementTableLists = Document.Instant.Table.FindList<BS_ACHIEVEMENT>();
            shopTableLists = Document.Instant.Table.FindList<BS_SHOPTABLE>();
            charTableLists = Document.Instant.Table.FindList<BS_CHAR>();
            // Each count comes from its own FindList call for that row type. The loops below walk
            // positions 0 to count-1 through the ByOrder helpers, which read by position.
            gameTableListsCount = Document.Instant.Table.FindList<BS_GAMETABLE>().Count;
            cueTableListsCount = Document.Instant.Table.FindList<BS_CUETABLE>().Count;
            messagepackTableListsCount = Document.Instant.Table.FindList<BS_MESSAGETABLE>().Count;
            achievementTableListsCount = Document.Instant.Table.FindList<BS_ACHIEVEMENT>().Count;
            shopTableListsCount = Document.Instant.Table.FindList<BS_SHOPTABLE>().Count;
            cueLvlUpTableListsCount = Document.Instant.Table.FindList<BS_CUE_LVLUP>().Count;
            cueEvolutionTableListsCount = Document.Instant.Table.FindList<BS_CUE_EVOLUTION>().Count;
            statPowerTableListsCount = Document.Instant.Table.FindList<BS_STATS_POWER>().Count;
            statAimTableListsCount = Document.Instant.Table.FindList<BS_STATS_AIM>().Count;
            statSpinTableListsCount = Document.Instant.Table.FindList<BS_STATS_SPIN>().Count;
            statTimeTableListsCount = Document.Instant.Table.FindList<BS_STATS_TIME>().Count;
            dropTableListCount = Document.Instant.Table.FindList<BS_DROPTABLE>().Count;
            missionStageTableListCount = Document.Instant.Table.FindList<BS_MISSIONSTAGE>().Count;
            charTableListsCount = Document.Instant.Table.FindList<BS_CHAR>().Count;
            charLvlUpTableListsCount = Document.Instant.Table.FindList<BS_CHAR_LVLUP>().Count;
            charEvolutionTableListsCount = Document.Instant.Table.FindList<BS_CHAR_EVOLUTION>().Count;

            //cue
            //큐 업그레이드 데이타
            CueLvlStats = new Dictionary<int, Dictionary<int, int[]>>();
            CueLvlExp = new Dictionary<int, Dictionary<int, int>>();
            CueLvlCrystal = new Dictionary<int, Dictionary<int, int>>();


            //캐릭터 업그레이드 테이블
            charLvlExp = new Dictionary<int, Dictionary<int, int>>();
            CharLvlActiveSkill = new Dictionary<int, Dictionary<int, int[]>>();
            CharLvlPassiveSkill = new Dictionary<int, Dictionary<int, int[]>>();

            //중복제거
            HashSet<int> lvlUpIDList = new HashSet<int>();
            for (int i = 0; i < cueLvlUpTableListCount(); i++)
            {
                BS_CUE_LVLUP table = cueLvlUpTablebyOrder(i);
                lvlUpIDList.Add(table.LvlUp_ID);
            }

            //업그레이드 ID 별로 반복
            foreach (int tmpLvlUpID in lvlUpIDList)
            {
                CueLvlStats.Add(tmpLvlUpID, new Dictionary<int, int[]>());
                CueLvlExp.Add(tmpLvlUpID, new Dictionary<int, int>());
                CueLvlCrystal.Add(tmpLvlUpID, new Dictionary<int, int>());
            }

            //진화 데이타
            EvolutionInfo = new Dictionary<int, Dictionary<int, BS_CUE_EVOLUTION>>();
            // Creates one bucket per cue row, keyed by that row's Evolution_ID. Add throws if two
            // cue rows carry the same Evolution_ID.
            for (int i = 0; i < cueTableListCount(); i++)
            {
                BS_CUETABLE table = cueTableList(i);
                EvolutionInfo.Add(table.Evolution_ID, new Dictionary<int, BS_CUE_EVOLUTION>());
            }

            //레벨업
            LevelUpInfo = new Dictionary<int, Dictionary<int, BS_CUE_LVLUP>>();
            foreach (int tmpLvlUpID in lvlUpIDList)
            {
                LevelUpInfo.Add(tmpLvlUpID, new Dictionary<int, BS_CUE_LVLUP>());
            }

            //공격 시뮬
            HashSet<int> statsPower = new HashSet<int>();
            for (int i = 0; i < statPowerTableListCount(); i++)
            {
                BS_STATS_POWER table = statsPowerTableByOrder(i);
                statsPower.Add(table.LvlUp_ID);
            }
            StatsPower = new Dictionary<int, Dictionary<int, BS_BASE_STATS>>();
            foreach (int tmpLvlUpID in statsPower)
            {
                StatsPower.Add(tmpLvlUpID, new Dictionary<int, BS_BASE_STATS>());
            }

            //에임 시뮬
            HashSet<int> statsAim = new HashSet<int>();
            for (int i = 0; i < statAimTableListCount(); i++)
            {
                BS_STATS_AIM table = statsAimTableByOrder(i);
                statsAim.Add(table.LvlUp_ID);
            }
            StatsAim = new Dictionary<int, Dictionary<int, BS_BASE_STATS>>();
            foreach (int tmpLvlUpID in statsAim)
            {
                StatsAim.Add(tmpLvlUpID, new Dictionary<int, BS_BASE_STATS>());
            }

            //스핀 시뮬
            HashSet<int> statsSpin = new HashSet<int>();
            for (int i = 0; i < statSpinTableListCount(); i++)
            {
                BS_STATS_SPIN table = statsSpinTableByOrder(i);
                statsSpin.Add(table.LvlUp_ID);
            }
            StatsSpin = new Dictionary<int, Dictionary<int, BS_BASE_STATS>>();
            foreach (int tmpLvlUpID in statsSpin)
            {
                StatsSpin.Add(tmpLvlUpID, new Dictionary<int, BS_BASE_STATS>());
            }

            //시간 시뮬
            HashSet<int> statsTime = new HashSet<int>();
            for (int i = 0; i < statTimeTableListCount(); i++)
            {
                BS_STATS_TIME table = statsTimeTableByOrder(i);
                statsTime.Add(table.LvlUp_ID);
            }
            StatsTime = new Dictionary<int, Dictionary<int, BS_BASE_STATS>>();
            foreach (int tmpLvlUpID in statsTime)
            {
                StatsTime.Add(tmpLvlUpID, new Dictionary<int, BS_BASE_STATS>());
            }

            ShopTableByType = new Dictionary<int, List<BS_SHOPTABLE>>();
            ShopTableByTypeIndexList = new Dictionary<int, HashSet<int>>();
            // Creates one bucket per shop_Type that has at least one NORMAL-group row. Rows of a
            // type that already has a bucket are skipped by the first check.
            for (int i = 0; i < shopTableListCount(); i++)
            {
                BS_SHOPTABLE table = shopTableByOrder(i);

                if (ShopTableByType.ContainsKey((int)table.shop_Type)) continue;
                if (table.shop_Group != BS_DATA.ESHOP_SHOP_GROUP.NORMAL) continue;

                ShopTableByType.Add((int)table.shop_Type, new List<BS_SHOPTABLE>());
                ShopTableByTypeIndexList.Add((int)table.shop_Type, new HashSet<int>());
            }


            //큐 업그레이드 데이타 설정
            for (int i = 0; i < cueLvlUpTableListCount(); i++)
            {
                BS_CUE_LVLUP table = cueLvlUpTablebyOrder(i);

                // Splits one level-up row into three lookups keyed by the same ID and level. The
                // stats array keeps the order Power, Aim, Spin, Time, and Exp is cast to int.
                CueLvlStats[table.LvlUp_ID].Add(table.Lvl, new int[] { table.Power, table.Aim, table.Spin, table.Time });
                CueLvlExp[table.LvlUp_ID].Add(table.Lvl, (int)table.Exp);
                CueLvlCrystal[table.LvlUp_ID].Add(table.Lvl, table.Crystal);
            }

            //진화 테이블 설정
            for (int i = 0; i < cueEvolutionTableListCount(); i++)
            {
                BS_CUE_EVOLUTION table = cueEvolutionTableByOrder(i);

                // An evolution row whose Evolution_ID no cue row uses has no bucket and throws
                // KeyNotFoundException here.
                EvolutionInfo[table.Evolution_ID].Add(table.Grade, table);
            }

            //레벨업 테이블 설정
            for (int i = 0; i < cueLvlUpTableListCount(); i++)
            {
                BS_CUE_LVLUP table = cueLvlUpTablebyOrder(i);

                LevelUpInfo[table.LvlUp_ID].Add(table.Lvl, table);
            }

            //공격 시뮬 테이블 설정
            for (int i = 0; i < statPowerTableListCount(); i++)
            {
                BS_STATS_POWER table = statsPowerTableByOrder(i);

                // The as cast gives each row the BS_BASE_STATS type shared by all four stat
                // dictionaries.
                StatsPower[table.LvlUp_ID].Add(table.Lvl, table as BS_BASE_STATS);
            }

            //에임 시뮬 테이블 설정
            for (int i = 0; i < statAimTableListCount(); i++)
            {
                BS_STATS_AIM table = statsAimTableByOrder(i);

                StatsAim[table.LvlUp_ID].Add(table.Lvl, table as BS_BASE_STATS);
            }

            //스핀 시뮬 테이블 설정
            for (int i = 0; i < statSpinTableListCount(); i++)
            {
                BS_STATS_SPIN table = statsSpinTableByOrder(i);

                StatsSpin[table.LvlUp_ID].Add(table.Lvl, table as BS_BASE_STATS);
            }
            
            //시간 시뮬 테이블 설정
            for (int i = 0; i < statTimeTableListCount(); i++)
            {
                BS_STATS_TIME table = statsTimeTableByOrder(i);

                StatsTime[table.LvlUp_ID].Add(table.Lvl, table as BS_BASE_STATS);
            }
 
            // Uses the same NORMAL filter as the bucket pass, so every shop_Type reached here
            // already has a bucket.
            for (int i = 0; i < shopTableListCount(); i++)
            {
                BS_SHOPTABLE table = shopTableByOrder(i);
                if (table.shop_Group != BS_DATA.ESHOP_SHOP_GROUP.NORMAL) continue;
                ShopTableByType[(int)table.shop_Type].Add(table);
                ShopTableByTypeIndexList[(int)table.shop_Type].Add(table.index);

            }
            // Sorts a copy and refills the list, which keeps the same List instances as values in
            // ShopTableByType while putting the rows in ascending index order.
            foreach (var tmpList in ShopTableByType.Values)
            {
                BS_SHOPTABLE[] tmpArr = tmpList.ToArray();
                Array.Sort(tmpArr, (BS_SHOPTABLE table1, BS_SHOPTABLE table2) => { return table1.index.CompareTo(table2.index); });
                tmpList.Clear();
                for (int tmpI = 0; tmpI < tmpArr.Length; tmpI++)
                    tmpList.Add(tmpArr[tmpI]);
            }

            //캐릭터 강화 테이블
            HashSet<int> charLvlUpIDList = new HashSet<int>();
            // The character tables follow the cue pattern, but these loops read the cached count
            // fields directly instead of calling the count accessors.
            for (int i = 0; i < charLvlUpTableListsCount; i++)
            {
                BS_CHAR_LVLUP table = CharLvlUpTablebyOrder(i);
                charLvlUpIDList.Add(table.LvlUp_ID);
            }

            //업그레이드 ID 별로 반복
            foreach (int tmpLvlUpID in charLvlUpIDList)
            {
                CharLvlActiveSkill.Add(tmpLvlUpID, new Dictionary<int, int[]>());
                CharLvlPassiveSkill.Add(tmpLvlUpID, new Dictionary<int, int[]>());
                charLvlExp.Add(tmpLvlUpID, new Dictionary<int, int>());
            }

            //캐릭터 진화 데이타
            CharEvolutionInfo = new Dictionary<int, Dictionary<int, BS_CHAR_EVOLUTION>>();
            // Creates one bucket per character row by Evolution_ID. As with cues, two characters
            // sharing an Evolution_ID make Add throw.
            for (int i = 0; i < charTableListsCount; i++)
            {
                BS_CHAR table = CharTableList(i);
                CharEvolutionInfo.Add(table.Evolution_ID, new Dictionary<int, BS_CHAR_EVOLUTION>());
            }

            //캐릭터 레벨업
            CharLevelUpInfo = new Dictionary<int, Dictionary<int, BS_CHAR_LVLUP>>();
            foreach (int tmpLvlUpID in charLvlUpIDList)
            {
                CharLevelUpInfo.Add(tmpLvlUpID, new Dictionary<int, BS_CHAR_LVLUP>());
            }

            //캐릭터 진화 데이타
            for (int i = 0; i < charEvolutionTableListsCount; i++)
            {
                BS_CHAR_EVOLUTION table = CharEvolutionTableByOrder(i);

                // The grade key here is the Evolution column. A row whose Evolution_ID no
                // character uses throws KeyNotFoundException.
                CharEvolutionInfo[table.Evolution_ID].Add(table.Evolution, table);
            }

            //캐릭터 레벨업
            for (int i = 0; i < charLvlUpTableListsCount; i++)
            {
                BS_CHAR_LVLUP table = CharLvlUpTablebyOrder(i);

                // Both arrays use the same four-slot layout, so element 1 is the rate and element
                // 2 the value in either one.
                CharLvlActiveSkill[table.LvlUp_ID].Add(table.Lvl, new int[] { table.Skill_Index, table.Active_Rate, table.Active_Value, table.Active_Graph });
                CharLvlPassiveSkill[table.LvlUp_ID].Add(table.Lvl, new int[] { table.Passive_Skill_Index, table.Passive_Rate, table.Passive_Value, table.Passive_Graph });
                charLvlExp[table.LvlUp_ID].Add(table.Lvl, (int)table.Exp);

                CharLevelUpInfo[table.LvlUp_ID].Add(table.Lvl, table);
            }

            //방 입장할 때 보이는 재료 드롭 정보를 파악한다, .. index - 1번에서 10번

            //드롭테이블에서 index - dropGroup별로 아이템을 리스트로세팅한다
            Dictionary<int, List<int>> dropItemsByDropIndex = new Dictionary<int, List<int>>();
            RoomDrops = new Dictionary<int, List<int>>();

            //게임테이블에서 게임 정보를 순회하며 드롭IDx와 Room번호를 맵핑한다
            Dictionary<int, List<int>> roomDropgroup = new Dictionary<int, List<int>>();

            for (int i = 0; i < dropTableListCount; i++)
            {
                BS_DROPTABLE table = dropTableByOrder(i);
                if (table.Rate <= 0)
                    continue;

                if (!dropItemsByDropIndex.ContainsKey(table.DropIndex))
                {
                    List<int> tmpList;
                    tmpList = new List<int>();
                    tmpList.Add(table.DropItem);
                    dropItemsByDropIndex.Add(table.DropIndex, tmpList);
                }
                else
                {
                    var tmpval = dropItemsByDropIndex[table.DropIndex];
                    tmpval.Add(table.DropItem);
                }
            }

            // Room indexes gathered per category, from which the first and last values written to
            // UIDefine at the end are taken.
            List<int> roomList8ball = new List<int>();
            List<int> roomListTournament = new List<int>();
            List<int> roomList3c = new List<int>();
            List<int> roomListRace = new List<int>();


            for (int i = 0; i < gameTableListCount(); i++)
            {
                BS_GAMETABLE table = gameTableList(i);

                int roomIndex = table.index;

                //게임 분류 세팅
                if (1100 < roomIndex && roomIndex < 1200)
                {
                    GameTable8Ball.Add(table);
                    roomList8ball.Add(roomIndex);
                    
                }
                else if (1200 < roomIndex && roomIndex < 1300)
                {//토너먼트
                    roomListTournament.Add(roomIndex);
                }              
                else if (2100 < roomIndex && roomIndex < 2200)
                {
                    GameTable3Cushions.Add(table);
                    roomList3c.Add(roomIndex);
                    
                }
                else if (2200 < roomIndex && roomIndex < 2300)
                {
                    GameTableRace.Add(table);
                    roomListRace.Add(roomIndex);
                }

                // The classification above runs for every row; only the drop mapping below is
                // skipped for rows without a drop group.
                if (table.game_DropIndex == 0) continue;
                // These bounds are inclusive, unlike the exclusive ones above. So indexes 2100 and
                // 2200 can get drop entries without being in GameTable3Cushions or GameTableRace.
                if (2100 <= table.index && table.index <= 2200)
                {
                    // Stores the list instance from dropItemsByDropIndex rather than a new list,
                    // so rooms with the same drop group share one list. It throws
                    // KeyNotFoundException when the group has no positive-rate row, and
                    // ArgumentException if a room index repeats.
                    RoomDrops.Add(table.index, dropItemsByDropIndex[table.game_DropIndex]);

                    if (!roomDropgroup.ContainsKey(table.game_DropIndex))
                    {
                        List<int> tmpList;
                        tmpList = new List<int>();
                        tmpList.Add(table.index);
                        roomDropgroup.Add(table.game_DropIndex, tmpList);
                    }
                    else
                    {
                        var tmpval = roomDropgroup[table.game_DropIndex];
                        tmpval.Add(table.index);
                    }

                    
                }

            }

            // Only the three-cushion lists are sorted here; the other categories keep their table
            // order.
            GameTable3Cushions.Sort(CallbackRoomGameTableSort);
            roomList3c.Sort();
            
            //요청한 재료ID, 드롭이 드는 방리스트 - dependencies contain로 관리
            Dictionary<int, HashSet<int>> DropAreasByItemIndex = new Dictionary<int, HashSet<int>>();
            for (int i = 0; i < dropTableListCount; i++)
            {
                BS_DROPTABLE table = dropTableByOrder(i);
                if (table.Rate <= 0 )
                    continue;
                if (table.DropIndex > 10)
                    continue;

                // Both branches skip a group that no room uses, so an item found only in unused
                // groups never gets a key.
                if (!DropAreasByItemIndex.ContainsKey(table.DropItem))
                {
                    if (!roomDropgroup.ContainsKey(table.DropIndex))
                    {
                        continue;
                    }

                    var hashSet = new HashSet<int>();
                    for (int j = 0; j < roomDropgroup[table.DropIndex].Count; j++)
                    {
                        hashSet.Add(roomDropgroup[table.DropIndex][j]);
                    }
                    DropAreasByItemIndex.Add(table.DropItem, hashSet);
                }
                else
                {
                    if (!roomDropgroup.ContainsKey(table.DropIndex))
                    {
                        continue;
                    }

                    for(int j = 0; j < roomDropgroup[table.DropIndex].Count; j++)
                    {
                        DropAreasByItemIndex[table.DropItem].Add(roomDropgroup[table.DropIndex][j]);
                    }
                    
                }                
            }

            // Copies each set into an array and sorts it ascending, since HashSet enumeration
            // order is not defined.
            DropAreasByMaterialIndex = new Dictionary<int, int[]>();
            foreach (int i in DropAreasByItemIndex.Keys)
            {
                int[] convert = new int[DropAreasByItemIndex[i].Count];
                DropAreasByItemIndex[i].CopyTo(convert);
                Array.Sort(convert);
                DropAreasByMaterialIndex.Add(i, convert);
            }

            StatsTables = new Dictionary<int, Dictionary<int, BS_BASE_STATS>>[]
            {
                StatsPower, StatsAim, StatsSpin, StatsTime
            };

            // Groups message rows by ShopIndex, then sorts each group by ascending index.
            messageTableDics = new Dictionary<int, List<BS_MESSAGETABLE>>();

            for (int i = 0; i < messageTableLists.Count; i++)
            {
                if (messageTableDics.ContainsKey(messageTableLists[i].ShopIndex) == false)
                {
                    messageTableDics.Add(messageTableLists[i].ShopIndex, new List<BS_MESSAGETABLE>());
                    messageTableDics[messageTableLists[i].ShopIndex].Add(messageTableLists[i]);
                }
                else
                {
                    messageTableDics[messageTableLists[i].ShopIndex].Add(messageTableLists[i]);
                }
            }

            foreach (KeyValuePair<int, List<BS_MESSAGETABLE>> pair in messageTableDics)
            {
                // Sorting each value list while enumerating the pairs is allowed, because the
                // dictionary itself is not modified.
                messageTableDics[pair.Key].Sort((BS_MESSAGETABLE c1, BS_MESSAGETABLE c2) => { return c1.index < c2.index ? -1 : c1.index > c2.index ? 1 : 0; });
            }

            // Each category's room list goes through GeneralUtils.Lowest and GeneralUtils.Highest
            // into the matching UIDefine first/last pair.
            UIDefine._8BallRoomFirst = GeneralUtils.Lowest(roomList8ball);
            UIDefine._8BallRoomLast = GeneralUtils.Highest(roomList8ball);

            UIDefine._8BallTournamentFirst = GeneralUtils.Lowest(roomListTournament);
            UIDefine._8BallTournamentLast = GeneralUtils.Highest(roomListTournament);

            UIDefine._3CushionRoomFirst = GeneralUtils.Lowest(roomList3c);
            UIDefine._3CushionRoomLast = GeneralUtils.Highest(roomList3c);

            UIDefine._3CushionRaceFirst = GeneralUtils.Lowest(roomListRace);
            UIDefine._3CushionRaceLast = GeneralUtils.Highest(roomListRace);

        }

        /// <summary>
        /// Finds the cue row by cueData.Index, then its Evolution_ID bucket, then the grade. Unlike
        /// the character lookups, this never returns null on a miss: a missing key throws
        /// KeyNotFoundException, and a cue row that is not found gives NullReferenceException.
        /// </summary>
        static public BS_CUE_EVOLUTION EvolutionTable(CueData cueData)
        {
            return EvolutionInfo[cueTable(cueData.Index).Evolution_ID][cueData.Grade];  
        }

        static public BS_CUE_EVOLUTION EvolutionTable(int cueIndex, int cueGrade)
        {
            return EvolutionInfo[cueTable(cueIndex).Evolution_ID][cueGrade];
        }

        /// <summary>
        /// Uses the cue's CurrLvl as the inner key. LevelUpTableByLevel below takes any level
        /// instead, with the same throwing behavior on a miss.
        /// </summary>
        static public BS_CUE_LVLUP LevelUpTable(CueData cueData)
        {
            return LevelUpInfo[cueTable(cueData.Index).LvlUp_ID][cueData.CurrLvl];
        }

        static public BS_CUE_LVLUP LevelUpTableByLevel(CueData cueData, int lvl)
        {
            return LevelUpInfo[cueTable(cueData.Index).LvlUp_ID][lvl];
        }

        static public BS_CUETABLE CueTable(CueData cueData)
        {
            return cueTable(cueData.Index);
        }

        /// <summary>
        /// Delegates to the int overload with charIndex and charGrade.
        /// </summary>
        static public BS_CHAR_EVOLUTION CharEvolutionTable(CharacterData charData)
        {
            return CharEvolutionTable(charData.charIndex, charData.charGrade);
        }

        /// <summary>
        /// Every step returns null instead of throwing: an unknown character, an Evolution_ID with
        /// no bucket, or a grade with no row.
        /// </summary>
        static public BS_CHAR_EVOLUTION CharEvolutionTable(int charIndex, int charGrade)
        {
            BS_CHAR charInfo = CharTable(charIndex);
            if (charInfo == null)
                return null;

            if( !CharEvolutionInfo.ContainsKey(charInfo.Evolution_ID) )
                return null;

            Dictionary<int, BS_CHAR_EVOLUTION> tempBS_EvolutionInfoEvolutionInfo = CharEvolutionInfo[charInfo.Evolution_ID];
            if (tempBS_EvolutionInfoEvolutionInfo == null)
                return null;

            if( !tempBS_EvolutionInfoEvolutionInfo.ContainsKey(charGrade) )
                return null;

            return tempBS_EvolutionInfoEvolutionInfo[charGrade];
        }

        /// <summary>
        /// Both CharacterData overloads route to CharLevelUPTableByLevel; this one passes the
        /// character's charLevel.
        /// </summary>
        static public BS_CHAR_LVLUP CharLevelUpTable(CharacterData charData)
        {
            return CharLevelUPTableByLevel(charData.charIndex, charData.charLevel);
        }

        static public BS_CHAR_LVLUP CharLevelUpTableByLevel(CharacterData charData, int lvl)
        {
            return CharLevelUPTableByLevel(charData.charIndex, lvl);
        }

        /// <summary>
        /// Uses the same null-on-miss chain as CharEvolutionTable, keyed by the character's
        /// LvlUp_ID and the requested level.
        /// </summary>
        static public BS_CHAR_LVLUP CharLevelUPTableByLevel(int charIndex, int lvl)
        {
            BS_CHAR charInfo = CharTable(charIndex);
            if (charInfo == null)
                return null;

            if (!CharLevelUpInfo.ContainsKey(charInfo.LvlUp_ID))
                return null;

            Dictionary<int, BS_CHAR_LVLUP> tempBs_CharLevelUpInfoLevelUpInfo = CharLevelUpInfo[charInfo.LvlUp_ID];
            if (tempBs_CharLevelUpInfoLevelUpInfo == null)
                return null;

            if (!tempBs_CharLevelUpInfoLevelUpInfo.ContainsKey(lvl))
                return null;

            return tempBs_CharLevelUpInfoLevelUpInfo[lvl];
        }

        static public BS_CHAR CharacterTable(CharacterData charData)
        {
            return CharTable(charData.charIndex);
        }
        /// <summary>
        /// Most accessors without ByOrder or List in the name look up by row index through
        /// TableFindData. The ByOrder and List variants read by position through TableGetData.
        /// </summary>
        static public BS_LVLTABLE lvlTable(int index)
        {
            return TableFindData<BS_LVLTABLE>(index);
        }
        static public BS_SHOPTABLE shopTable(int index)
        {
            return TableFindData<BS_SHOPTABLE>(index);
        }
        static public BS_SHOPTABLE shopTableByOrder(int index)
        {
            return TableGetData<BS_SHOPTABLE>(index);
        }
        static public BS_GAMETABLE gameTable(int index)
        {
            return TableFindData<BS_GAMETABLE>(index);
        }
        static public BS_GAMETABLE gameTableList(int index)
        {
            return TableGetData<BS_GAMETABLE>(index);
        }
        static public BS_CUETABLE cueTable(int index)
        {
            return TableFindData<BS_CUETABLE>(index);
        }
        static public BS_CUE_PIECE cuePieceTable(int index)
        {
            return TableFindData<BS_CUE_PIECE>(index);
        }
        static public BS_CUE_PIECE cuePieceTableByOrder(int index)
        {
            return TableGetData<BS_CUE_PIECE>(index);
        }
        static public BS_CUETABLE cueTableList(int index)
        {
            return TableGetData<BS_CUETABLE>(index);
        }
        static public BS_BILLIARD billiardTable(int index)
        {
            return TableFindData<BS_BILLIARD>(index);
        }
        static public BS_MESSAGETABLE messageTable(int index)
        {
            return TableFindData<BS_MESSAGETABLE>(index);
        }
        /// <summary>
        /// Reads by position through TableGetData, unlike achievementTableIndex below, which looks
        /// up by row index.
        /// </summary>
        static public BS_ACHIEVEMENT achievementTable(int index)
        {
            return TableGetData<BS_ACHIEVEMENT>(index);
        }
        static public BS_ACHIEVEMENT achievementTableIndex(int index)
        {
            return TableFindData<BS_ACHIEVEMENT>(index);
        }
        static public BS_RANKPRIZETABLE rankPrizeTable(int index)
        {
            return TableFindData<BS_RANKPRIZETABLE>(index);
        }

        static public BS_LEAGUETABLE leagueTable(int index)
        {
            return TableFindData<BS_LEAGUETABLE>(index);
        }

        /// <summary>
        /// Subtracts 100 before the lookup, so an argument of 105 reads the row with index 5.
        /// </summary>
        static public BS_LEAGUE_VIP leagueVIPTable(int index)
        {
            return TableFindData<BS_LEAGUE_VIP>(index - 100);
        }

        static public BS_GOLDTABLE goldTable(int index)
        {
            return TableFindData<BS_GOLDTABLE>(index);
        }

        static public BS_MISSION missionTable(int index)
        {
            return TableFindData<BS_MISSION>(index);
        }

        /// <summary>
        /// Packs group into the upper bits and stageid into the lower 16. For example, group 3 and
        /// stageid 5 give (3 &lt;&lt; 16) | 5 = 196613. The combined keys stay distinct only while
        /// stageid lies between 0 and 65535.
        /// </summary>
        static public BS_MISSIONSTAGE missionStageTable(int group, int stageid)
        {
            int index = (group << 16) | stageid;
            return missionStageTable(index);
        }

        static private BS_MISSIONSTAGE missionStageTable(int index)
        {
            return TableFindData<BS_MISSIONSTAGE>(index);
        }

        static private BS_MISSIONSTAGE missionStageTableByOrder(int index)
        {
            return TableGetData<BS_MISSIONSTAGE>(index);
        }

        static public BS_MATERIAL materialTable(int index)
        {
            return TableFindData<BS_MATERIAL>(index);
        }

        static public BS_CUE_LVLUP cueLvlUpTablebyOrder(int index)
        {
            return TableGetData<BS_CUE_LVLUP>(index);
        }

        static public BS_CUE_EVOLUTION cueEvolutionTable(int index)
        {
            return TableFindData<BS_CUE_EVOLUTION>(index);
        }

        static public BS_CUE_EVOLUTION cueEvolutionTableByOrder(int index)
        {
            return TableGetData<BS_CUE_EVOLUTION>(index);
        }

        static public BS_STATS_POWER statsPowerTableByOrder(int index)
        {
            return TableGetData<BS_STATS_POWER>(index);
        }

        static public BS_STATS_AIM statsAimTableByOrder(int index)
        {
            return TableGetData<BS_STATS_AIM>(index);
        }

        static public BS_STATS_SPIN statsSpinTableByOrder(int index)
        {
            return TableGetData<BS_STATS_SPIN>(index);
        }

        static public BS_STATS_TIME statsTimeTableByOrder(int index)
        {
            return TableGetData<BS_STATS_TIME>(index);
        }

        static public BS_DROPTABLE dropTable(int index)
        {
            return TableFindData<BS_DROPTABLE>(index);
        }

        static public BS_DROPTABLE dropTableByOrder(int index)
        {
            return TableGetData<BS_DROPTABLE>(index);
        }

        static public BS_CLUB_LEAGUE clubLeagueTable(int index)
        {
            return TableFindData<BS_CLUB_LEAGUE>(index);
        }

        #region Charater Table
        static public BS_CHAR CharTable(int index)
        {
            return TableFindData<BS_CHAR>(index);
        }

        static public BS_CHAR CharTableList(int index)
        {
            return TableGetData<BS_CHAR>(index);
        }

        static public BS_CHAR_EVOLUTION CharEvolutionTable(int index)
        {
            return TableFindData<BS_CHAR_EVOLUTION>(index);
        }

        static public BS_CHAR_EVOLUTION CharEvolutionTableByOrder(int index)
        {
            return TableGetData<BS_CHAR_EVOLUTION>(index);
        }

        static public BS_CHAR_LVLUP CharLevelUpTable(int index)
        {
            return TableFindData<BS_CHAR_LVLUP>(index);
        }

        static public BS_CHAR_LVLUP CharLvlUpTablebyOrder(int index)
        {
            return TableGetData<BS_CHAR_LVLUP>(index);
        }

        static public BS_CHAR_SKILL CharSkillTable( int index)
        {
            return TableFindData<BS_CHAR_SKILL>(index);
        }

        static public BS_CHAR_SKILL CharSkillTablebyOrder(int index)
        {
            return TableGetData<BS_CHAR_SKILL>(index);
        }

        static public BS_SETEFFECT SetEffect(int index)
        {
            return TableFindData<BS_SETEFFECT>(index);
        }
        
        static public BS_MISSIONINFO MissionInfo(int index)
        {
            return TableFindData<BS_MISSIONINFO>(index);
        }

        static public BS_EVENT_LIST EventList(int index)
        {
            return TableFindData<BS_EVENT_LIST>(index);
        }

        static public BS_CARDTABLE CardTable(int index)
        {
            return TableFindData<BS_CARDTABLE>(index);
        }
        static public BS_AVATARTABLE AvatarTable(int index)
        {
            return TableFindData<BS_AVATARTABLE>(index);
        }
        static public BS_CHAR_SELL CharSellTable(int index)
        {
            return TableFindData<BS_CHAR_SELL>(index);
        }
        #endregion

        /// <summary>
        /// Returns whatever FindData yields for the index, including null. The character lookups
        /// above test for that null.
        /// </summary>
        static TData TableFindData<TData>(int index) where TData : BS_BASE_DATA, new()
        {
            TData table = Document.Instant.Table.FindData<TData>(index);
            if (table != null)
                return table;
            return null;
        }

        /// <summary>
        /// On a miss it logs an error and returns the row at position 0 instead. So an out-of-range
        /// position yields the first row rather than null, and the loops in SortData would then
        /// index that row's IDs.
        /// </summary>
        static TData TableGetData<TData>(int index) where TData : BS_BASE_DATA, new()
        {
            TData table = Document.Instant.Table.GetData<TData>(index);
            if (table != null)
                return table;
            UnityEngine.Debug.LogError("Data number " + index + " of " + typeof(TData) + " not found. Returning dummy (first element) data in list");
            return Document.Instant.Table.GetData<TData>(0);
        }

        /// <summary>
        /// Each of these returns the reference cached in its field by SortData, or null before
        /// SortData runs.
        /// </summary>
        static public List<BS_GAMETABLE> gameTableList()
        {
            return gameTableLists;
        }
        static public List<BS_CUETABLE> cueTableList()
        {
            return cueTableLists;
        }

        static public List<BS_ACHIEVEMENT> achievementTableList()
        {
            return achievementTableLists;
        }

        static public List<BS_SHOPTABLE> shopTableList()
        {
            return shopTableLists;
        }
        /// <summary>
        /// Each returns a count cached by SortData, or 0 before it runs.
        /// </summary>
        static public int gameTableListCount()
        {
            return gameTableListsCount;
        }
        static public int cueTableListCount()
        {
            return cueTableListsCount;
        }
        static public int messagePackTableListCount()
        {
            return messagepackTableListsCount;
        }
        static public int achievementTableListCount()
        {
            return achievementTableListsCount;
        }
        static public int shopTableListCount()
        {
            return shopTableListsCount;
        }

        static public int spinTableListCount()
        {
            return spinTableListsCount;
        }

        static public int cueLvlUpTableListCount()
        {
            return cueLvlUpTableListsCount;
        }

        static public int cueEvolutionTableListCount()
        {
            return cueEvolutionTableListsCount;
        }

        static public int statPowerTableListCount()
        {
            return statPowerTableListsCount;
        }

        static public int statAimTableListCount()
        {
            return statAimTableListsCount;
        }

        static public int statSpinTableListCount()
        {
            return statSpinTableListsCount;
        }

        static public int statTimeTableListCount()
        {
            return statTimeTableListsCount;
        }
        /// <summary>
        /// Returns the mission stage row count cached by SortData.
        /// </summary>
        static public int MissionStageTableListCount()
        {
            return missionStageTableListCount;
        }
        #region Character

        /// <summary>
        /// Returns the character row count that SortData also uses to build CharEvolutionInfo.
        /// </summary>
        static public int CharacterTableListCount()
        {
            return charTableListsCount;
        }
        #endregion
    }
}
