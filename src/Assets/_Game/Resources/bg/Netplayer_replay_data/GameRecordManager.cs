/*
 * Records network match protocols during a club tournament game and turns them into a replay that
 * can be sent, stored and played back. While subscribed through RegisterEvent, each handler passes
 * its protocol to GameRecord_add_protocol, which timestamps it and appends it to eventUnits. The
 * first turn start also builds the match info JSON. MakeJson joins the match info sections and the
 * events into one JSON text. SendNetworkRecordData compresses that text with BZip2 behind a length
 * prefix and sends it in 4000-byte chunks. RecvNetworkRecordData reverses this and calls
 * ParseJson, which fills matchInfo and eventUnits for playback through GetHeadUnit and
 * RemoveHeadUnit.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SimpleJSON;
using ICSharpCode.SharpZipLib;
using ICSharpCode.SharpZipLib.BZip2;
using System.IO;
using System.Text;
using LordeTec;

public class GameRecordManager
{
    /// <summary>
    /// PlayerPrefsX key under which SavePrefs stores a replay JSON string and from which
    /// ParseJsonFromPrefs reads it back.
    /// </summary>
    const string saveKey = "GameRecord";

    private static GameRecordManager _Instant = null;

    /// <summary>
    /// Root of the last parsed replay. ParseJson sets it, to null when parsing fails, and Clear
    /// resets it.
    /// </summary>
    private JSONNode replayRootNode = null;
    /// <summary>
    /// Match info that is built while recording and filled while parsing. Clear does not reset it,
    /// so it keeps its contents across RegisterEvent and UnRegisterEvent.
    /// </summary>
    private GameRecordMatchInfo matchInfo = new GameRecordMatchInfo();
    /// <summary>
    /// Number of turn-start protocols seen since the last Clear. Only its zero value is tested,
    /// where it marks the first turn.
    /// </summary>
    private int turnCount = 0;
    /// <summary>
    /// Ordered replay events. GameRecord_add_protocol appends to it while recording and
    /// ParseJsonEvents while parsing, and playback reads it front-first.
    /// </summary>
    private List<GameRecordUnit> eventUnits = new List<GameRecordUnit>();

    /// <summary>
    /// Set once the network handlers are attached, so RegisterEvent does not subscribe twice and
    /// UnRegisterEvent removes only what was added.
    /// </summary>
    private bool isRegister = false;
    /// <summary>
    /// A -6555 unit held back by the sampling in GameRecord_add_protocol. It reaches eventUnits
    /// only when a protocol with another ID arrives next.
    /// </summary>
    private GameRecordUnit prevUnit = null;


    /// <summary>
    /// Resets recording state for a new match. matchInfo and isRegister are left as they are.
    /// </summary>
    private void Clear()
    {
        replayRootNode = null;
        turnCount = 0;
        prevUnit = null;
        eventUnits.Clear();
    }

    /// <summary>
    /// Recording is allowed only for a live player, so video replays, game replays and observers
    /// are excluded. The match must also be a club tournament pre-match or a club tournament match.
    /// </summary>
    bool isSaveValid()
    {
        if (MatchHelper.isVideoReplay())
        {
            return false;
        }

        if (MatchHelper.isGameReplay())
        {
            return false;
        }
        if (NetData.Instant.isMyObserver())
        {
            return false;
        }

        bool bResult1 = MatchHelper.isClubTournamentPreMatch();
        bool bResult2 = MatchHelper.isClubTournamentMatch();

        if (!bResult1 && !bResult2)
        {
            return false;
        }

        // Only a tournament match needs TournamentMatchNum to equal 5; a pre-match passes whatever
        // the number is, since this test requires bResult2.
        if( bResult2 && NetData.Instant.TournamentMatchNum != 5 )
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Every network handler passes through this method, and nothing is recorded unless isSaveValid
    /// passes at the moment the protocol arrives.
    /// </summary>
    void GameRecord_add_protocol(XProtocol protocol)
    {
        if( isSaveValid()==false)
        {
            return;
        }

        // For the protocol cast to rs_pvp_shot_result_b, only one side's copy is kept. On my turn
        // only results carrying my serial are kept, and on the other player's turn only results
        // carrying another serial. A result from the wrong side returns before any unit is built.
        if( protocol.ProtocolID == -6545)
        {
            rs_pvp_shot_result_b xp = (rs_pvp_shot_result_b)protocol;
            if(MatchHelper.isMyTurn())
            {
                if ( !NetData.Instant.isMySerialID(xp.userSerial)  )
                    return;
            }
            else
            {
                if (NetData.Instant.isMySerialID(xp.userSerial))
                    return;
            }
        }

        // Each unit stores the protocol object itself, together with the match time and shot-state
        // time read when it arrived.
        GameRecordUnit unit = new GameRecordUnit();

        // 게임내 시간 기록.
        unit.currMatchTime = MatchHelper.GetCurrMatchTime();
        unit.currShotStateTime = MatchHelper.GetCurrShotStateTime();

        unit.xp = protocol;

        bool isRegisterEvent = true;

        // Protocols with ID -6555 are sampled: Range(0, 100) yields 0 to 99, so about 40 in 100
        // are held in prevUnit instead of recorded. Example: in a run of -6555 events, A is held,
        // then B is recorded, which drops A. C is held, and a different ID D then records C and
        // then D. The last -6555 before a different protocol is therefore always recorded.
        if ( protocol.ProtocolID == -6555)
        {
            int rand = UnityEngine.Random.Range(0, 100);
            if (rand < 40)
            {
                isRegisterEvent = false;
            }
        }
        else
        {
            // A protocol with a different ID adds the held unit first, so that unit keeps its
            // place before the current one.
            if(prevUnit!=null)
            {
                eventUnits.Add(prevUnit);
            }
        }

        if(isRegisterEvent)
        {
            prevUnit = null;
            eventUnits.Add(unit);
        }
        else
        {
            prevUnit = unit;
        }
    }

    /// <summary>
    /// The start protocol is recorded before the match start is assigned, and both steps depend on
    /// isSaveValid.
    /// </summary>
    void GameRecord_rs_pvp_start(rs_pvp_start Protocol)
    {
        GameRecord_add_protocol(Protocol);

        if (isSaveValid())
        {
            matchInfo.AssignStartGame();
        }
    }

    /// <summary>
    /// The first turn start after a Clear builds the match info JSON. turnCount grows even when
    /// recording is not allowed, so later turns never rebuild it.
    /// </summary>
    void GameRecord_rs_pvp_turn_start(rs_pvp_turn_start Protocol)
    {
        GameRecord_add_protocol(Protocol);

        if (turnCount == 0)
        {
            MakeJsonMatchInfoData();
        }
        turnCount++;
    }

    void GameRecord_rs_pvp_shot_b(rs_pvp_shot_b Protocol)
    {
        GameRecord_add_protocol(Protocol);
    }

    void GameRecord_rs_pvp_cue_move_b(rs_pvp_cue_move_b Protocol)
    {
        GameRecord_add_protocol(Protocol);
    }

    void GameRecord_rs_pvp_cue_cutmove_b(rs_pvp_cue_move2_b Protocol)
    {
        GameRecord_add_protocol(Protocol);
    }

    void GameRecord_rs_pvp_cue_massemove_b(rs_pvp_cue_move3_b Protocol)
    {
        GameRecord_add_protocol(Protocol);
    }

    void GameRecord_rs_pvp_cue_spin_b(rs_pvp_cue_spin_b Protocol)
    {
        GameRecord_add_protocol(Protocol);
    }

    void GameRecord_rs_pvp_shot_move_b(rs_pvp_shot_move_b Protocol)
    {
        GameRecord_add_protocol(Protocol);
    }

    void GameRecord_rs_pvp_match_score(rs_pvp_match_score Protocol)
    {
        GameRecord_add_protocol(Protocol);
    }

    void GameRecord_rs_pvp_shot_result_b(rs_pvp_shot_result_b Protocol)
    {
        GameRecord_add_protocol(Protocol);
    }

    void GameRecord_rs_pvp_result(rs_pvp_result Protocol)
    {
        GameRecord_add_protocol(Protocol);
    }

    void GameRecord_rs_pvp_connect(rs_pvp_connect Protocol)
    {
        GameRecord_add_protocol(Protocol);
    }

    void GameRecord_rs_pvp_disconnect(rs_pvp_disconnect Protocol)
    {
        GameRecord_add_protocol(Protocol);
    }

    void GameRecord_rs_pvp_second_chance(rs_pvp_second_chance Protocol)
    {
        GameRecord_add_protocol(Protocol);
    }

    void GameRecord_rs_pvp_send_message(rs_pvp_send_message Protocol)
    {
        GameRecord_add_protocol(Protocol);
    }

    void GameRecord_rs_send_chat(rs_send_chat Protocol)
    {
        GameRecord_add_protocol(Protocol);
    }

    void GameRecord_rs_cue_change(rs_cue_change Protocol)
    {
        GameRecord_add_protocol(Protocol);
    }

    void GameRecord_rs_pvp_lucky_gauge(rs_pvp_lucky_gauge Protocol)
    {
        GameRecord_add_protocol(Protocol);
    }


    void GameRecord_rs_pvp_active_skill(rs_pvp_active_skill Protocol)
    {
        GameRecord_add_protocol(Protocol);
    }


    void GameRecord_rs_pvp_lucky_item(rs_pvp_lucky_item Protocol)
    {
        GameRecord_add_protocol(Protocol);
    }


    void GameRecord_rs_pvp_foul_guard(rs_pvp_foul_guard Protocol)
    {
        GameRecord_add_protocol(Protocol);
    }

    void GameRecord_rs_pvp_aim_count(rs_pvp_aim_count Protocol)
    {
        GameRecord_add_protocol(Protocol);
    }

    void Game_rs_clubtm_pre_score(rs_clubtm_pre_score Protocol)
    {
        GameRecord_add_protocol(Protocol);
    }

    void GameRecord_rs_clubmtr_remain_time(rs_clubmtr_remain_time Protocol)
    {
        GameRecord_add_protocol(Protocol);
    }

    /// <summary>
    /// Builds the match info JSON inside matchInfo, which MakeJson later reads as strings. Nothing
    /// is built when recording is not allowed.
    /// </summary>
    void MakeJsonMatchInfoData()
    {
        if (isSaveValid() == false)
            return;

        matchInfo.MakeJson();
    }

    /// <summary>
    /// Joins each unit's JSON with commas inside an events array. Example: three units give the
    /// events key, an opening bracket, u0,u1,u2, a newline and the closing bracket. With no units,
    /// only the key, the brackets and the newline remain.
    /// </summary>
    string MakeJsonEvents()
    {
        string strLineFeed = "\n";

        string strEvents = "\"events\" : [";

        for (int i = 0; i < eventUnits.Count; i++)
        {
            string strUnit = eventUnits[i].MakeJson();
            strEvents += strUnit;
            if (i < eventUnits.Count - 1)
            {
                strEvents += ",";
            }
        }

        strEvents += strLineFeed + "]";

        return strEvents;
    }

    /// <summary>
    /// Appends parsed units to eventUnits without clearing it first, so parsing twice without a
    /// Clear leaves both sets in the list. A missing root or a missing events key leaves the list
    /// unchanged.
    /// </summary>
    void ParseJsonEvents(JSONNode rootNode)
    {
        if (rootNode == null)
        {
            return;
        }

        JSONNode eventNode = rootNode["events"];

        if (eventNode == null)
        {
            return;
        }

        int counts = eventNode.Count;

        for (int q = 0; q < counts; ++q)
        {
            JSONNode unitNode = eventNode[q];
            GameRecordUnit unit = new GameRecordUnit();
            unit.ParseJson(unitNode);

            eventUnits.Add(unit);
        }
    }

    /// <summary>
    /// Stores the given JSON under saveKey, replacing any earlier value.
    /// </summary>
    void SavePrefs(string jsonString)
    {
        PlayerPrefsX.SetString(saveKey, jsonString);
    }

    /// <summary>
    /// Produces the layout [4-byte original length][BZip2 data]. BinaryWriter writes the length as
    /// a little-endian Int32, and the BZip2 stream then writes the compressed bytes into the same
    /// MemoryStream right after it. Example: 10,000 bytes of JSON give a prefix holding 10000,
    /// followed by the compressed payload.
    /// </summary>
    List<byte> ZipListToList(List<byte> byteList)
    {
        /// Dump the list to  a MemoryStream.
        MemoryStream ms = null;
        ICSharpCode.SharpZipLib.BZip2.BZip2OutputStream sw = null;

        byte[] bbb = byteList.ToArray();
        string cccc = Encoding.UTF8.GetString(bbb);

        try
        {
            ms = new MemoryStream();
            int msLen = bbb.Length;
            using (var wr = new BinaryWriter(ms, Encoding.UTF8))
            {
                // Write the storage gathering first
                // Basic length of original data
                wr.Write(msLen);

                sw = new BZip2OutputStream(ms);
                sw.Write(bbb, 0, bbb.Length);
                // Closing the BZip2 stream finishes the compressed data; reading ms before this
                // step would miss its tail. MemoryStream.ToArray still works after the stream is
                // closed.
                sw.Close();

                List<byte> resultList = new List<byte>(ms.ToArray());

                ms.Close();

                wr.Close();

                return resultList;
            }
        }
        finally
        {
            if (sw != null)
                sw.Dispose();
            if (ms != null)
                ms.Dispose();
        }
    }

    /// <summary>
    /// Reverses ZipListToList: reads the Int32 length prefix, then decompresses up to that many
    /// bytes from the rest of the stream.
    /// </summary>
    List<byte> UnzipListToList(List<byte> byteCompress)
    {
        byte[] byteArray = byteCompress.ToArray();

        List<byte> resultList = null;
        /// Originale Array을 스트림으로 변환한다.
        MemoryStream ms = null;
        ICSharpCode.SharpZipLib.BZip2.BZip2InputStream zs = null;

        try
        {
            ms = new MemoryStream(byteArray);
            using (var br = new BinaryReader(ms, Encoding.UTF8))
            {
                // Read the storage gathering first
                // Basic length of original data
                int msLen = br.ReadInt32();
                // A negative prefix means the input is not in this layout, and it is rejected
                // before any decompression starts.
                if (msLen < 0)
                {
                    throw new InvalidDataException("Invalid original data length.");
                }

                zs = new ICSharpCode.SharpZipLib.BZip2.BZip2InputStream(ms);
                byte[] zipOutByte;

                using (var outStream = new MemoryStream())
                {
                    byte[] buffer = new byte[4096];
                    int remaining = msLen;
                    // Reads in 4096-byte chunks, each capped by the bytes still expected. Example:
                    // a length of 10000 reads 4096, 4096 and 1808 bytes. If the stream ends early,
                    // the loop stops and the result is shorter than the prefix says. A prefix of 0
                    // yields an empty list.
                    while (remaining > 0)
                    {
                        int read = zs.Read(buffer, 0, Math.Min(buffer.Length, remaining));
                        if (read <= 0)
                        {
                            break;
                        }
                        outStream.Write(buffer, 0, read);
                        remaining -= read;
                    }
                    zipOutByte = outStream.ToArray();
                }

                zs.Close();
                ms.Close();

                resultList = new List<byte>(zipOutByte);
                br.Close();
            }
        }
        finally
        {
            if (zs != null)
                zs.Dispose();

            if (ms != null)
                ms.Dispose();
        }

        return resultList;
    }


    // 시작 함수들.
    public static GameRecordManager Instant
    {
        // Created on first access and never reset in this class, so every caller shares the same
        // recorder state.
        get
        {
            if (_Instant == null)
            {
                _Instant = new GameRecordManager();
            }
            return _Instant;
        }
    }

    /// <summary>
    /// Clears recorded data on every call, even when handlers are already attached, so each call
    /// starts a fresh recording.
    /// </summary>
    public void RegisterEvent()
    {
        Clear();
        if (isRegister)
        {
            return;
        }

        // Handlers are attached only while the session is activated. Otherwise isRegister stays
        // false and a later call tries again.
        if (NetworkSession.Instant.isActivated())
        {
            NetworkSession.Instant.Event.rs_pvp_start_event += new NetworkEvent.__rs_pvp_start(GameRecord_rs_pvp_start);
            NetworkSession.Instant.Event.rs_pvp_turn_start_event += new NetworkEvent.__rs_pvp_turn_start(GameRecord_rs_pvp_turn_start);
            NetworkSession.Instant.Event.rs_pvp_shot_b_event += new NetworkEvent.__rs_pvp_shot_b(GameRecord_rs_pvp_shot_b);
            NetworkSession.Instant.Event.rs_pvp_cue_move_b_event += new NetworkEvent.__rs_pvp_cue_move_b(GameRecord_rs_pvp_cue_move_b);
            NetworkSession.Instant.Event.rs_pvp_cue_move2_b_event += new NetworkEvent.__rs_pvp_cue_move2_b(GameRecord_rs_pvp_cue_cutmove_b);
            NetworkSession.Instant.Event.rs_pvp_cue_move3_b_event += new NetworkEvent.__rs_pvp_cue_move3_b(GameRecord_rs_pvp_cue_massemove_b);
            NetworkSession.Instant.Event.rs_pvp_cue_spin_b_event += new NetworkEvent.__rs_pvp_cue_spin_b(GameRecord_rs_pvp_cue_spin_b);
            NetworkSession.Instant.Event.rs_pvp_shot_move_b_event += new NetworkEvent.__rs_pvp_shot_move_b(GameRecord_rs_pvp_shot_move_b);
            NetworkSession.Instant.Event.rs_pvp_match_score_event += new NetworkEvent.__rs_pvp_match_score(GameRecord_rs_pvp_match_score);
            NetworkSession.Instant.Event.rs_pvp_shot_result_b_event += new NetworkEvent.__rs_pvp_shot_result_b(GameRecord_rs_pvp_shot_result_b);
            NetworkSession.Instant.Event.rs_pvp_result_event += new NetworkEvent.__rs_pvp_result(GameRecord_rs_pvp_result);
            NetworkSession.Instant.Event.rs_pvp_connect_event += new NetworkEvent.__rs_pvp_connect(GameRecord_rs_pvp_connect);
            NetworkSession.Instant.Event.rs_pvp_disconnect_event += new NetworkEvent.__rs_pvp_disconnect(GameRecord_rs_pvp_disconnect);
            NetworkSession.Instant.Event.rs_pvp_second_chance_event += new NetworkEvent.__rs_pvp_second_chance(GameRecord_rs_pvp_second_chance);
            NetworkSession.Instant.Event.rs_pvp_send_message_event += new NetworkEvent.__rs_pvp_send_message(GameRecord_rs_pvp_send_message);
            NetworkSession.Instant.Event.rs_send_chat_event += new NetworkEvent.__rs_send_chat(GameRecord_rs_send_chat);
            NetworkSession.Instant.Event.rs_cue_change_event += new NetworkEvent.__rs_cue_change(GameRecord_rs_cue_change);
            NetworkSession.Instant.Event.rs_pvp_lucky_gauge_event += new NetworkEvent.__rs_pvp_lucky_gauge(GameRecord_rs_pvp_lucky_gauge);
            NetworkSession.Instant.Event.rs_pvp_active_skill_event += new NetworkEvent.__rs_pvp_active_skill(GameRecord_rs_pvp_active_skill);
            NetworkSession.Instant.Event.rs_pvp_lucky_item_event += new NetworkEvent.__rs_pvp_lucky_item(GameRecord_rs_pvp_lucky_item);
            NetworkSession.Instant.Event.rs_pvp_foul_guard_event += new NetworkEvent.__rs_pvp_foul_guard(GameRecord_rs_pvp_foul_guard);
            NetworkSession.Instant.Event.rs_pvp_aim_count_event += new NetworkEvent.__rs_pvp_aim_count(GameRecord_rs_pvp_aim_count);
            NetworkSession.Instant.Event.rs_clubtm_pre_scroe_event += new NetworkEvent.__rs_clubtm_pre_score(Game_rs_clubtm_pre_score);
            NetworkSession.Instant.Event.rs_clubmtr_remain_time_event += new NetworkEvent.__rs_clubmtr_remain_time(GameRecord_rs_clubmtr_remain_time);

            isRegister = true;
        }
    }

    /// <summary>
    /// Clears recorded data first, so any events not yet sent are dropped on every call.
    /// </summary>
    public void UnRegisterEvent()
    {
        Clear();
        if (!isRegister)
        {
            return;
        }

        // Removing a newly built delegate still works, because C# delegate removal matches by
        // target and method. When Verify fails, nothing is removed, but isRegister is still reset
        // below.
        if (NetworkSession.Verify())
        {
            NetworkSession.Instant.Event.rs_pvp_start_event -= new NetworkEvent.__rs_pvp_start(GameRecord_rs_pvp_start);
            NetworkSession.Instant.Event.rs_pvp_turn_start_event -= new NetworkEvent.__rs_pvp_turn_start(GameRecord_rs_pvp_turn_start);
            NetworkSession.Instant.Event.rs_pvp_shot_b_event -= new NetworkEvent.__rs_pvp_shot_b(GameRecord_rs_pvp_shot_b);
            NetworkSession.Instant.Event.rs_pvp_cue_move_b_event -= new NetworkEvent.__rs_pvp_cue_move_b(GameRecord_rs_pvp_cue_move_b);
            NetworkSession.Instant.Event.rs_pvp_cue_move2_b_event -= new NetworkEvent.__rs_pvp_cue_move2_b(GameRecord_rs_pvp_cue_cutmove_b);
            NetworkSession.Instant.Event.rs_pvp_cue_move3_b_event -= new NetworkEvent.__rs_pvp_cue_move3_b(GameRecord_rs_pvp_cue_massemove_b);
            NetworkSession.Instant.Event.rs_pvp_cue_spin_b_event -= new NetworkEvent.__rs_pvp_cue_spin_b(GameRecord_rs_pvp_cue_spin_b);
            NetworkSession.Instant.Event.rs_pvp_shot_move_b_event -= new NetworkEvent.__rs_pvp_shot_move_b(GameRecord_rs_pvp_shot_move_b);
            NetworkSession.Instant.Event.rs_pvp_match_score_event -= new NetworkEvent.__rs_pvp_match_score(GameRecord_rs_pvp_match_score);
            NetworkSession.Instant.Event.rs_pvp_shot_result_b_event -= new NetworkEvent.__rs_pvp_shot_result_b(GameRecord_rs_pvp_shot_result_b);
            NetworkSession.Instant.Event.rs_pvp_result_event -= new NetworkEvent.__rs_pvp_result(GameRecord_rs_pvp_result);
            NetworkSession.Instant.Event.rs_pvp_connect_event -= new NetworkEvent.__rs_pvp_connect(GameRecord_rs_pvp_connect);
            NetworkSession.Instant.Event.rs_pvp_disconnect_event -= new NetworkEvent.__rs_pvp_disconnect(GameRecord_rs_pvp_disconnect);
            NetworkSession.Instant.Event.rs_pvp_second_chance_event -= new NetworkEvent.__rs_pvp_second_chance(GameRecord_rs_pvp_second_chance);
            NetworkSession.Instant.Event.rs_pvp_send_message_event -= new NetworkEvent.__rs_pvp_send_message(GameRecord_rs_pvp_send_message);
            NetworkSession.Instant.Event.rs_send_chat_event -= new NetworkEvent.__rs_send_chat(GameRecord_rs_send_chat);
            NetworkSession.Instant.Event.rs_cue_change_event -= new NetworkEvent.__rs_cue_change(GameRecord_rs_cue_change);
            NetworkSession.Instant.Event.rs_pvp_lucky_gauge_event -= new NetworkEvent.__rs_pvp_lucky_gauge(GameRecord_rs_pvp_lucky_gauge);
            NetworkSession.Instant.Event.rs_pvp_active_skill_event -= new NetworkEvent.__rs_pvp_active_skill(GameRecord_rs_pvp_active_skill);
            NetworkSession.Instant.Event.rs_pvp_lucky_item_event -= new NetworkEvent.__rs_pvp_lucky_item(GameRecord_rs_pvp_lucky_item);
            NetworkSession.Instant.Event.rs_pvp_foul_guard_event -= new NetworkEvent.__rs_pvp_foul_guard(GameRecord_rs_pvp_foul_guard);
            NetworkSession.Instant.Event.rs_pvp_aim_count_event -= new NetworkEvent.__rs_pvp_aim_count(GameRecord_rs_pvp_aim_count);
            NetworkSession.Instant.Event.rs_clubtm_pre_scroe_event -= new NetworkEvent.__rs_clubtm_pre_score(Game_rs_clubtm_pre_score);
            NetworkSession.Instant.Event.rs_clubmtr_remain_time_event -= new NetworkEvent.__rs_clubmtr_remain_time(GameRecord_rs_clubmtr_remain_time);
        }

        isRegister = false;
    }

    /// <summary>
    /// Returns null when recording is not allowed, and SendNetworkRecordData treats that as nothing
    /// to send. Sections come in a fixed order: match info, the tournament section when present,
    /// balls, players, then events, separated by blank lines.
    /// </summary>
    public string MakeJson()
    {
        if (isSaveValid() == false)
            return null;

        string jsonString = String.Empty;

        string lineFeed = "\n";


        jsonString += "{" + lineFeed + lineFeed;

        jsonString += matchInfo.JsonStringMatchInfo;
        jsonString += lineFeed + lineFeed;

        // The tournament section is optional; a null or empty string leaves it out entirely.
        if (!String.IsNullOrEmpty(matchInfo.JsonStringTMRInfo))
        {
            jsonString += matchInfo.JsonStringTMRInfo;
            jsonString += lineFeed + lineFeed;
        }
        jsonString += matchInfo.JsonStringBalls;
        jsonString += lineFeed + lineFeed;

        jsonString += matchInfo.JsonStringPlayers;
        jsonString += lineFeed + lineFeed;

        jsonString += MakeJsonEvents();
        jsonString += lineFeed + lineFeed;

        jsonString += "}";

        return jsonString;
    }

    /// <summary>
    /// Parses the text and fills matchInfo from the root only when parsing succeeds, then appends
    /// the events. The returned node is also kept as replayRootNode for GetRootNode.
    /// </summary>
    public JSONNode ParseJson(string jsonString)
    {
        replayRootNode = JSON.Parse(jsonString);

        if( replayRootNode != null )
        {
            matchInfo.ParseMatchInfo(replayRootNode);
            matchInfo.ParseTMRInfo(replayRootNode);
        }
        
        ParseJsonEvents(replayRootNode);

        return replayRootNode;
    }

    /// <summary>
    /// Reads the JSON last stored by SavePrefs and parses it as a replay.
    /// </summary>
    public JSONNode ParseJsonFromPrefs()
    {
        string prefsJson = PlayerPrefsX.GetString(saveKey);

        return ParseJson(prefsJson);
    }

    public JSONNode GetRootNode()
    {
        return replayRootNode;
    }

    public GameRecordMatchInfo GetMatchInfo()
    {
        return matchInfo;
    }

    /// <summary>
    /// Playback reads events front-first. This method looks at the next unit without removing it
    /// and returns null when none remain.
    /// </summary>
    public GameRecordUnit GetHeadUnit()
    {
        if (eventUnits.Count == 0)
            return null;

        return eventUnits[0];
    }

    /// <summary>
    /// Drops the next unit once it has been played; an empty list is left alone.
    /// </summary>
    public void RemoveHeadUnit()
    {
        if (eventUnits.Count == 0)
            return;
        eventUnits.RemoveAt(0);
    }

    #region Network
    /// <summary>
    /// Sends the current recording as compressed chunks. isPrematch selects the pre-match request
    /// keyed by the player's serial; otherwise the match request is keyed by saveRoundId.
    /// </summary>
    public void SendNetworkRecordData(bool isPrematch)
    {
        if (isSaveValid() == false)
            return;

        // 1. Json로 포맷을 만든다.
        string jsonString = MakeJson();
        if (jsonString == null)
        {
            return;
        }
        // 1-1. Json을 byte형식으로 변경

        List<byte> resultList = new List<byte>(Encoding.UTF8.GetBytes(jsonString));

        if (resultList == null)
        {
            return;
        }

        // 2. Json을 압축시킨다.
        List<byte> CompressedList = ZipListToList(resultList);
        if (CompressedList == null)
        {
            return;
        }

        // 3. 4K단위로 끊어서 보낸다.
        int maxSize = 4000;
        // totalCount counts full chunks and remain holds the leftover bytes. Example: 9,500
        // compressed bytes give totalCount 2 and remain 1500, so total is 3 and chunks go out with
        // seq 1, 2 and 3. 8,000 bytes give total 2 and no tail chunk.
        int totalCount = CompressedList.Count / maxSize;
        int remain = CompressedList.Count % maxSize;

        int index = 0;
        List<byte> restList = new List<byte>();

        int seq = 1;
        int roomID = LordeTec.NetData.Instant.saveRoundId;
        int total = totalCount;
        long serialID = NetData.Instant.GetMySerialID();

        if (remain > 0)
        {
            total++;
        }
        if (totalCount > 0)
        {

            // Each full chunk copies bytes [i*4000, i*4000+4000) into restList. restList is
            // cleared and reused for every send, so the same list instance is passed each time.
            for (int i = 0; i < totalCount; i++)
            {
                index = i * maxSize;
                restList.Clear();
                for (int t = 0; t < maxSize; t++)
                {
                    restList.Add(CompressedList[index++]);
                }

                // In a pre-match, a chunk is sent only when PAM.Instant.isActivePrematchReplay()
                // returns true. When it does not, nothing is sent and seq does not advance.
                if (isPrematch)
                {
                    if (PAM.Instant.isActivePrematchReplay())
                    {
                        NetworkSession.Instant.On_rq_clubtm_pre_clip_share(serialID, seq++, total, restList);
                    }
                }
                else
                {
                    NetworkSession.Instant.On_rq_clubtm_clip_share(roomID, seq++, total, restList);
                }
            }
        }
        // The tail chunk starts right after the last full chunk and carries the last remain bytes
        // with the final seq.
        if (remain > 0)
        {
            index = totalCount * maxSize;
            restList.Clear();
            for (int r = 0; r < remain; r++)
            {
                restList.Add(CompressedList[index++]);
            }
            if (isPrematch)
            {
                if (PAM.Instant.isActivePrematchReplay())
                {
                    NetworkSession.Instant.On_rq_clubtm_pre_clip_share(serialID, seq++, total, restList);
                }
            }
            else
            {
                NetworkSession.Instant.On_rq_clubtm_clip_share(roomID, seq++, total, restList);
            }
        }
    }

    /// <summary>
    /// Expects bytes in the length-prefixed BZip2 layout made by ZipListToList. It decodes them as
    /// UTF-8 and parses them, which also fills matchInfo and appends to eventUnits.
    /// </summary>
    public JSONNode RecvNetworkRecordData(List<byte> byteMeta)
    {
        List<byte> originCompressList = new List<byte>(UnzipListToList(byteMeta));

        byte[] byteArray = originCompressList.ToArray();

        string compressString = System.Text.Encoding.UTF8.GetString(byteArray);

        JSONNode resultNode = ParseJson(compressString);

        return resultNode;
    }
    #endregion

}
