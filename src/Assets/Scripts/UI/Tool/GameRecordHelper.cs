/*
 * Converts recorded game messages between SimpleJSON nodes and XProtocol objects, so a match can
 * be stored as text and rebuilt later. GameRecordUnit holds one recorded entry: two timestamps and
 * one protocol object in xp. ParseJson fills these from a node by switching on the numeric "p_id"
 * field. MakeJson writes them back out as hand-built JSON text that uses the same short keys.
 * GameRecordHelper supplies static readers that turn a JSON array under a key into a typed List,
 * and writers that render a List as a "key" : [...] fragment whose trailing comma the caller
 * controls. For a saved entry to load back into the same fields, the keys and element types used
 * by ParseJson and MakeJson must match for each protocol ID.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// Json Text를 역직렬화(Deserialization)하여 XProtocol로 변환
/// </summary>
public class GameRecordUnit
{
    /// <summary>
    /// Match clock value stored with this entry. ParseJson reads it from "curr_match_time" for
    /// every message type, and MakeJson writes it first.
    /// </summary>
    public float currMatchTime;
    /// <summary>
    /// Shot-state clock value. It is read and written beside currMatchTime, before any
    /// type-specific field.
    /// </summary>
    public float currShotStateTime;

    /// <summary>
    /// The decoded message. ParseJson picks its runtime type from "p_id", and MakeJson reads its
    /// ProtocolID to choose which fields to write, so it must be set before MakeJson runs.
    /// </summary>
    public XProtocol xp;

    public GameRecordUnit()
    {
    }

    public void Excute()
    {
    }

    /// <summary>
    /// Fills the unit from one recorded entry node. Both timestamps are read first, whatever the
    /// message type. The p_id switch then builds a new protocol object, copies each short key into
    /// its matching field, and stores the object in xp. A p_id with no case leaves xp as it was,
    /// which is null for a newly constructed unit.
    /// </summary>
    public void ParseJson(JSONNode node)
    {
        string jsonText = node.ToString();

        currMatchTime = node["curr_match_time"].AsFloat;
        currShotStateTime = node["curr_shotstate_time"].AsFloat;

        // p_id is read as an int and narrowed to short before matching, and every case label lies
        // within the short range. For example, 65536 - 6648 = 58888 read as an int narrows to
        // -6648 and would select the start message.
        switch ((short)node["p_id"].AsInt)
        {
            // The start message carries no payload fields, so only the object is created and
            // stored.
            case -6648:
                {
                    var x = new rs_pvp_start();
                    xp = x;
                }
                break;
            case -6629:
                {
                    var x = new rs_pvp_turn_start();
                    // user_s feeds userSerial in each case that has it, always as a long. The
                    // remaining keys are short per-field codes that must match the ones MakeJson
                    // writes.
                    x.userSerial = node["user_s"].AsLong;
                    x.ballInHand = node["b_h"].AsInt;
                    x.turnTime = node["t_t"].AsLong;
                    x.remainTime = node["r_t"].AsLong;
                    x.comboCount = node["c_c"].AsInt;
                    // s_d arrives as an int and is narrowed to byte. Under C#'s default unchecked
                    // arithmetic a value outside 0..255 wraps, for example 256 becomes 0.
                    x.suddenDeath = (byte)node["s_d"].AsInt;
                    xp = x;
                }
                break;
            // The shot message carries the most array fields. Each list is read on its own, so a
            // key whose lookup yields null gives that field an empty list while the others still
            // load.
            case -6553:
                {
                    var x = new rs_pvp_shot_b();
                    x.userSerial = node["user_s"].AsLong;
                    // Array fields go through GameRecordHelper readers, which return an empty list
                    // rather than null when the key lookup yields null. The fields therefore hold
                    // a list even when the entry lacks that key.
                    x.hitPointX = GameRecordHelper.LoadByteFromJSON(node, "hpx");
                    x.hitPointY = GameRecordHelper.LoadByteFromJSON(node, "hpy");
                    x.cueBallPosX = GameRecordHelper.LoadByteFromJSON(node, "cbpx");
                    x.cueBallPosY = GameRecordHelper.LoadByteFromJSON(node, "cbpy");
                    x.cueDir = GameRecordHelper.LoadByteFromJSON(node, "cd");
                    x.cuePower = GameRecordHelper.LoadByteFromJSON(node, "cp");
                    x.shotParam = GameRecordHelper.LoadByteFromJSON(node, "sp");
                    x.lineParam = GameRecordHelper.LoadByteFromJSON(node, "lp");
                    x.additionalParam1 = GameRecordHelper.LoadByteFromJSON(node, "adp1");
                    x.additionalParam2 = GameRecordHelper.LoadByteFromJSON(node, "adp2");
                    x.remainTime = node["r_t"].AsLong;
                    xp = x;
                }
                break;
            case -6555:
                {
                    var x = new rs_pvp_cue_move_b();
                    x.userSerial = node["user_s"].AsLong;
                    x.cueDir = GameRecordHelper.LoadByteFromJSON(node, "cd");
                    xp = x;
                }
                break;
            case -6541:
                {
                    var x = new rs_pvp_cue_move2_b();
                    x.userSerial = node["user_s"].AsLong;
                    x.cueDir = GameRecordHelper.LoadByteFromJSON(node, "cd");
                    xp = x;
                }
                break;
            case -6539:
                {
                    var x = new rs_pvp_cue_move3_b();
                    x.userSerial = node["user_s"].AsLong;
                    x.cueDir = GameRecordHelper.LoadByteFromJSON(node, "cd");
                    xp = x;
                }
                break;
            case -6547:
                {
                    var x = new rs_pvp_cue_spin_b();
                    x.userSerial = node["user_s"].AsLong;
                    x.hitPointX = GameRecordHelper.LoadByteFromJSON(node, "hpx");
                    x.hitPointY = GameRecordHelper.LoadByteFromJSON(node, "hpy");
                    x.cuePosX = GameRecordHelper.LoadByteFromJSON(node, "cpx");
                    x.cuePosY = GameRecordHelper.LoadByteFromJSON(node, "cpy");
                    xp = x;
                }
                break;
            case -6549:
                {
                    var x = new rs_pvp_shot_move_b();
                    x.userSerial = node["user_s"].AsLong;
                    x.shotMove = GameRecordHelper.LoadByteFromJSON(node, "sm");
                    xp = x;
                }
                break;
            case -6601:
                {
                    var x = new rs_pvp_match_score();
                    x.userSerial = node["user_s"].AsLong;
                    x.score = node["sc"].AsInt;
                    x.tableMoney = node["table_m"].AsLong;
                    x.takeMoney = node["take_m"].AsLong;
                    x.takenMoney = node["taken_m"].AsLong;
                    x.changeMoney = node["change_m"].AsLong;
                    xp = x;
                }
                break;
            case -6545:
                {
                    var x = new rs_pvp_shot_result_b();
                    x.userSerial = node["user_s"].AsLong;
                    x.contectBall = node["con_b"].AsInt;
                    x.cushionBall = node["cus_b"].AsInt;
                    // bi is read as an int list while ti and bdi are read as byte lists. MakeJson
                    // writes them with SaveListInt and SaveListByte in the same pairing, so a
                    // value wider than a byte survives a round trip only in bi.
                    x.ballInfo = GameRecordHelper.LoadIntFromJSON(node, "bi");
                    x.tableInfo = GameRecordHelper.LoadByteFromJSON(node, "ti");
                    x.ballDirInfo = GameRecordHelper.LoadByteFromJSON(node, "bdi");
                    xp = x;
                }
                break;
            case -6628:
                {
                    var x = new rs_pvp_result();
                    x.winnerSerial = node["win_s"].AsLong;
                    x.result = node["res"].AsInt;
                    xp = x;
                }
                break;
            case -6604:
                {
                    var x = new rs_pvp_connect();
                    x.userSerial = node["user_s"].AsLong;
                    xp = x;
                }
                break;
            case -6605:
                {
                    var x = new rs_pvp_disconnect();
                    x.userSerial = node["user_s"].AsLong;
                    x.watingTime = node["w_t"].AsLong;
                    xp = x;
                }
                break;
            case -6535:
                {
                    var x = new rs_pvp_second_chance();
                    x.result = node["res"].AsInt;
                    x.changedScore = node["c_s"].AsInt;
                    x.tableInfo = GameRecordHelper.LoadByteFromJSON(node, "ti");
                    x.ballDirInfo = GameRecordHelper.LoadByteFromJSON(node, "bdi");
                    xp = x;
                }
                break;
            case -6641:
                {
                    var x = new rs_pvp_send_message();
                    x.userSerial = node["user_s"].AsLong;
                    x.messagePack = node["mp"].AsInt;
                    x.messageIndex = node["mi"].AsInt;
                    xp = x;
                }
                break;
            // The chat and cue-change IDs lie outside the range the pvp messages use, but they are
            // handled the same way: create, fill, assign.
            case -9171:
                {
                    var x = new rs_send_chat();
                    x.chatSerial = node["chat_s"].AsLong;
                    x.chatType = node["c_t"].AsInt;
                    x.chatIndex = node["c_i"].AsInt;
                    x.intArgs = GameRecordHelper.LoadIntFromJSON(node, "ia");
                    // strArgs is read element by element as strings. MakeJson writes it back
                    // through SaveListString, which quotes each element, so the text reloads as
                    // the same strings.
                    x.strArgs = GameRecordHelper.LoadStringFromJSON(node, "sa");
                    xp = x;
                }
                break;
            case -9124:
                {
                    var x = new rs_cue_change();
                    x.userSerial = node["user_s"].AsLong;
                    x.cueSerial = node["cue_s"].AsLong;
                    x.cueIndex = node["ci"].AsInt;
                    x.cueGrade = node["cg"].AsInt;
                    x.cueLevel = node["cl"].AsInt;
                    x.cueAdvStat = GameRecordHelper.LoadIntFromJSON(node, "cas");
                    xp = x;
                }
                break;
            case -6534:
                {
                    var x = new rs_pvp_lucky_gauge();
                    x.userSerial = node["user_s"].AsLong;
                    x.luckyGauge = node["lg"].AsInt;
                    xp = x;
                }
                break;
            case -6533:
                {
                    var x = new rs_pvp_active_skill();
                    x.userSerial = node["user_s"].AsLong;
                    x.actCharIndex = GameRecordHelper.LoadIntFromJSON(node, "aci");
                    x.actCharGrade = GameRecordHelper.LoadIntFromJSON(node, "acg");
                    x.actCharLevel = GameRecordHelper.LoadIntFromJSON(node, "acl");
                    xp = x;
                }
                break;
            case -6532:
                {
                    var x = new rs_pvp_lucky_item();
                    x.itemType = GameRecordHelper.LoadIntFromJSON(node, "it");
                    x.itemIndex = GameRecordHelper.LoadIntFromJSON(node, "ii");
                    x.itemAmount = GameRecordHelper.LoadIntFromJSON(node, "ia");
                    x.param1 = GameRecordHelper.LoadIntFromJSON(node, "p1");
                    x.param2 = GameRecordHelper.LoadIntFromJSON(node, "p2");
                    xp = x;
                }
                break;
            case -6529:
                {
                    var x = new rs_pvp_foul_guard();
                    x.userSerial = node["user_s"].AsLong;
                    xp = x;
                }
                break;
            case -6527:
                {
                    var x = new rs_pvp_aim_count();
                    x.userSerial = node["user_s"].AsLong;
                    x.aimCount = node["ac"].AsInt;
                    xp = x;
                }
                break;
            case -8637:
                {
                    var x = new rs_clubtm_pre_score();
                    x.myRecord = node["my_rec"].AsLong;
                    x.myRank = node["my_rank"].AsInt;
                    // my_n is a single string, taken through JSONNode's conversion to string
                    // rather than an As accessor. MakeJson writes it back wrapped in JSONData so
                    // it appears as a quoted value.
                    x.myName = node["my_n"];
                    // rec is the only long array in this switch. It uses LoadLongFromJSON so
                    // values beyond the int range are kept intact.
                    x.record = GameRecordHelper.LoadLongFromJSON(node, "rec");
                    x.rank = GameRecordHelper.LoadIntFromJSON(node, "rank");
                    x.level = GameRecordHelper.LoadIntFromJSON(node, "lv");
                    x.grade = GameRecordHelper.LoadIntFromJSON(node, "gr");
                    x.name = GameRecordHelper.LoadStringFromJSON(node, "name");
                    x.nickname = GameRecordHelper.LoadStringFromJSON(node, "nick");
                    x.totalRanker = node["tot_rank"].AsInt;
                    xp = x;
                }
                break;
            case -8594:
                {
                    var x = new rs_clubmtr_remain_time();
                    x.state = node["st"].AsInt;
                    x.subState = node["sst"].AsInt;
                    // This message reads its remaining time from the key "rt" as an int. The pvp
                    // messages use "r_t" as a long, so the two keys must not be swapped.
                    x.remainTime = node["rt"].AsInt;
                    x.stageIndex = node["si"].AsInt;
                    x.matchLimitTime = node["mlt"].AsInt;
                    xp = x;
                }
                break;
        }
    }

    /// <summary>
    /// rp 프로토콜 데이터를 JSON 텍스트로 변환
    /// </summary>
    /// <returns>JSOn 텍스트</returns>
    public string MakeJson()
    {
        // Each member starts on a new line indented by one tab. A connect entry, for instance,
        // comes out as "\n{\n\t\"curr_match_time\" : 12,\n\t\"curr_shotstate_time\" :
        // 3,\n\t\"p_id\" : -6604,\n\t\"user_s\" : 1001\n}".
        string pivotting = "\n\t";
        // The text begins with a newline before the brace, so records joined one after another
        // each start on their own line.
        string json = "\n{";

        // The header fields are written before the switch for every message type. The numbers come
        // from string.Format of the stored floats.
        json += pivotting + string.Format("\"curr_match_time\" : {0},", currMatchTime);
        json += pivotting + string.Format("\"curr_shotstate_time\" : {0},", currShotStateTime);
        // p_id is taken from the object itself, which is what lets ParseJson's switch rebuild the
        // same class later. A null xp throws NullReferenceException here.
        json += pivotting + string.Format("\"p_id\" : {0},", xp.ProtocolID);

        // Each case casts xp to the class that ParseJson creates for that ID. The cast throws
        // InvalidCastException if xp's runtime type does not fit, so IDs and classes must stay
        // paired the same way in both switches.
        switch (xp.ProtocolID)
        {
            case -6648:
                {
                    // The cast still checks xp's type, even though the start message writes no
                    // fields of its own.
                    var x = (rs_pvp_start)xp;
                }
                break;
            case -6629:
                {
                    var x = (rs_pvp_turn_start)xp;
                    json += pivotting + string.Format("\"user_s\" : {0},", x.userSerial);
                    json += pivotting + string.Format("\"b_h\" : {0},", x.ballInHand);
                    json += pivotting + string.Format("\"t_t\" : {0},", x.turnTime);
                    json += pivotting + string.Format("\"r_t\" : {0},", x.remainTime);
                    json += pivotting + string.Format("\"c_c\" : {0},", x.comboCount);
                    // The final member of a message is written without a trailing comma, so the
                    // closing brace added after the switch follows a complete member list.
                    json += pivotting + string.Format("\"s_d\" : {0}", x.suddenDeath);
                }
                break;
            case -6553:
                {
                    var x = (rs_pvp_shot_b)xp;

                    json += pivotting + string.Format("\"user_s\" : {0},", x.userSerial);
                    // The bool argument tells the helper whether this array is the message's final
                    // member: false appends "]," and true appends "]". For example, hpx holding
                    // [1,2] with false gives "\"hpx\" : [1,2],".
                    json += pivotting + GameRecordHelper.SaveListByte("hpx", x.hitPointX, false);
                    json += pivotting + GameRecordHelper.SaveListByte("hpy", x.hitPointY, false);
                    json += pivotting + GameRecordHelper.SaveListByte("cbpx", x.cueBallPosX, false);
                    json += pivotting + GameRecordHelper.SaveListByte("cbpy", x.cueBallPosY, false);
                    json += pivotting + GameRecordHelper.SaveListByte("cd", x.cueDir, false);
                    json += pivotting + GameRecordHelper.SaveListByte("cp", x.cuePower, false);
                    json += pivotting + GameRecordHelper.SaveListByte("sp", x.shotParam, false);
                    json += pivotting + GameRecordHelper.SaveListByte("lp", x.lineParam, false);
                    json += pivotting + GameRecordHelper.SaveListByte("adp1", x.additionalParam1, false);
                    json += pivotting + GameRecordHelper.SaveListByte("adp2", x.additionalParam2, false);
                    json += pivotting + string.Format("\"r_t\" : {0}", x.remainTime);
                }
                break;
            case -6555:
                {
                    var x = (rs_pvp_cue_move_b)xp;

                    json += pivotting + string.Format("\"user_s\" : {0},", x.userSerial);
                    // cd is the only array and the last member of this message, so true ends it
                    // without a comma.
                    json += pivotting + GameRecordHelper.SaveListByte("cd", x.cueDir, true);
                }
                break;
            case -6541:
                {
                    var x = (rs_pvp_cue_move2_b)xp;

                    json += pivotting + string.Format("\"user_s\" : {0},", x.userSerial);
                    json += pivotting + GameRecordHelper.SaveListByte("cd", x.cueDir, true);
                }
                break;
            case -6539:
                {
                    var x = (rs_pvp_cue_move3_b)xp;

                    json += pivotting + string.Format("\"user_s\" : {0},", x.userSerial);
                    json += pivotting + GameRecordHelper.SaveListByte("cd", x.cueDir, true);
                }
                break;
            case -6547:
                {
                    var x = (rs_pvp_cue_spin_b)xp;

                    json += pivotting + string.Format("\"user_s\" : {0},", x.userSerial);
                    json += pivotting + GameRecordHelper.SaveListByte("hpx", x.hitPointX, false);
                    json += pivotting + GameRecordHelper.SaveListByte("hpy", x.hitPointY, false);
                    json += pivotting + GameRecordHelper.SaveListByte("cpx", x.cuePosX, false);
                    // cpy closes the spin message, so it alone gets true. The three arrays before
                    // it keep their commas.
                    json += pivotting + GameRecordHelper.SaveListByte("cpy", x.cuePosY, true);
                }
                break;
            case -6549:
                {
                    var x = (rs_pvp_shot_move_b)xp;

                    json += pivotting + string.Format("\"user_s\" : {0},", x.userSerial);
                    json += pivotting + GameRecordHelper.SaveListByte("sm", x.shotMove, true);
                }
                break;
            case -6601:
                {
                    var x = (rs_pvp_match_score)xp;

                    json += pivotting + string.Format("\"user_s\" : {0},", x.userSerial);
                    json += pivotting + string.Format("\"sc\" : {0},", x.score);
                    json += pivotting + string.Format("\"table_m\" : {0},", x.tableMoney);
                    json += pivotting + string.Format("\"take_m\" : {0},", x.takeMoney);
                    json += pivotting + string.Format("\"taken_m\" : {0},", x.takenMoney);
                    json += pivotting + string.Format("\"change_m\" : {0}", x.changeMoney);
                }
                break;
            case -6545:
                {
                    var x = (rs_pvp_shot_result_b)xp;

                    json += pivotting + string.Format("\"user_s\" : {0},", x.userSerial);
                    json += pivotting + string.Format("\"con_b\" : {0},", x.contectBall);
                    json += pivotting + string.Format("\"cus_b\" : {0},", x.cushionBall);
                    // The writer types mirror ParseJson: bi as ints, ti and bdi as bytes, with bdi
                    // closing the message.
                    json += pivotting + GameRecordHelper.SaveListInt("bi", x.ballInfo, false);
                    json += pivotting + GameRecordHelper.SaveListByte("ti", x.tableInfo, false);
                    json += pivotting + GameRecordHelper.SaveListByte("bdi", x.ballDirInfo, true);
                }
                break;
            case -6628:
                {
                    var x = (rs_pvp_result)xp;

                    json += pivotting + string.Format("\"win_s\" : {0},", x.winnerSerial);
                    json += pivotting + string.Format("\"res\" : {0}", x.result);
                }
                break;
            case -6604:
                {
                    var x = (rs_pvp_connect)xp;

                    json += pivotting + string.Format("\"user_s\" : {0}", x.userSerial);
                }
                break;
            case -6605:
                {
                    var x = (rs_pvp_disconnect)xp;

                    json += pivotting + string.Format("\"user_s\" : {0},", x.userSerial);
                    json += pivotting + string.Format("\"w_t\" : {0}", x.watingTime);
                }
                break;
            case -6535:
                {
                    var x = (rs_pvp_second_chance)xp;
                    json += pivotting + string.Format("\"res\" : {0},", x.result);
                    json += pivotting + string.Format("\"c_s\" : {0},", x.changedScore);
                    json += pivotting + GameRecordHelper.SaveListByte("ti", x.tableInfo, false);
                    json += pivotting + GameRecordHelper.SaveListByte("bdi", x.ballDirInfo, true);
                }
                break;
            case -6641:
                {
                    var x = (rs_pvp_send_message)xp;
                    json += pivotting + string.Format("\"user_s\" : {0},", x.userSerial);
                    json += pivotting + string.Format("\"mp\" : {0},", x.messagePack);
                    json += pivotting + string.Format("\"mi\" : {0}", x.messageIndex);
                }
                break;
            case -9171:
                {
                    var x = (rs_send_chat)xp;

                    json += pivotting + string.Format("\"chat_s\" : {0},", x.chatSerial);
                    json += pivotting + string.Format("\"c_t\" : {0},", x.chatType);
                    json += pivotting + string.Format("\"c_i\" : {0},", x.chatIndex);
                    json += pivotting + GameRecordHelper.SaveListInt("ia", x.intArgs, false);
                    json += pivotting + GameRecordHelper.SaveListString("sa", x.strArgs, true);
                }
                break;
            case -9124:
                {
                    var x = (rs_cue_change)xp;

                    json += pivotting + string.Format("\"user_s\" : {0},", x.userSerial);
                    json += pivotting + string.Format("\"cue_s\" : {0},", x.cueSerial);
                    json += pivotting + string.Format("\"ci\" : {0},", x.cueIndex);
                    json += pivotting + string.Format("\"cg\" : {0},", x.cueGrade);
                    json += pivotting + string.Format("\"cl\" : {0},", x.cueLevel);
                    json += pivotting + GameRecordHelper.SaveListInt("cas", x.cueAdvStat, true);
                }
                break;
            case -6534:
                {
                    var x = (rs_pvp_lucky_gauge)xp;

                    json += pivotting + string.Format("\"user_s\" : {0},", x.userSerial);
                    json += pivotting + string.Format("\"lg\" : {0},", x.luckyGauge);
                }
                break;
            case -6533:
                {
                    var x = (rs_pvp_active_skill)xp;

                    json += pivotting + string.Format("\"user_s\" : {0},", x.userSerial);
                    json += pivotting + GameRecordHelper.SaveListInt("aci", x.actCharIndex, false);
                    json += pivotting + GameRecordHelper.SaveListInt("acg", x.actCharGrade, false);
                    json += pivotting + GameRecordHelper.SaveListInt("acl", x.actCharLevel, true);
                }
                break;
            case -6532:
                {
                    var x = (rs_pvp_lucky_item)xp;

                    json += pivotting + GameRecordHelper.SaveListInt("it", x.itemType, false);
                    json += pivotting + GameRecordHelper.SaveListInt("ii", x.itemIndex, false);
                    json += pivotting + GameRecordHelper.SaveListInt("ia", x.itemAmount, false);
                    json += pivotting + GameRecordHelper.SaveListInt("p1", x.param1, false);
                    json += pivotting + GameRecordHelper.SaveListInt("p2", x.param2, true);
                }
                break;
            case -6529:
                {
                    var x = (rs_pvp_foul_guard)xp;

                    json += pivotting + string.Format("\"user_s\" : {0}", x.userSerial);
                }
                break;
            case -6527:
                {
                    var x = (rs_pvp_aim_count)xp;

                    json += pivotting + string.Format("\"user_s\" : {0},", x.userSerial);
                    json += pivotting + string.Format("\"ac\" : {0}", x.aimCount);
                }
                break;
            case -8637:
                {
                    var x = (rs_clubtm_pre_score)xp;

                    json += pivotting + string.Format("\"my_rec\" : {0},", x.myRecord);
                    json += pivotting + string.Format("\"my_rank\" : {0},", x.myRank);
                    // new JSONData(...).ToString() renders the name as a quoted, escaped JSON
                    // string instead of bare text, so a name containing quotes still parses back
                    // through node["my_n"].
                    json += pivotting + string.Format("\"my_n\" : {0},", new JSONData(x.myName).ToString());
                    json += pivotting + GameRecordHelper.SaveListLong("rec", x.record, false);
                    json += pivotting + GameRecordHelper.SaveListInt("rank", x.rank, false);
                    json += pivotting + GameRecordHelper.SaveListInt("lv", x.level, false);
                    json += pivotting + GameRecordHelper.SaveListInt("gr", x.grade, false);
                    // The name and nick lists go through SaveListString, which quotes each element
                    // the same way my_n is quoted.
                    json += pivotting + GameRecordHelper.SaveListString("name", x.name, false);
                    json += pivotting + GameRecordHelper.SaveListString("nick", x.nickname, false);
                    json += pivotting + string.Format("\"tot_rank\" : {0},", x.totalRanker);
                }
                break;
            case -8594:
                {
                    var x = (rs_clubmtr_remain_time)xp;

                    json += pivotting + string.Format("\"st\" : {0},", x.state);
                    json += pivotting + string.Format("\"sst\" : {0},", x.subState);
                    json += pivotting + string.Format("\"rt\" : {0},", x.remainTime);
                    json += pivotting + string.Format("\"si\" : {0},", x.stageIndex);
                    json += pivotting + string.Format("\"mlt\" : {0}", x.matchLimitTime);
                }
                break;
        }

        // The closing brace goes on its own line after the last member; the result is returned as
        // one string without parsing or validation.
        json += "\n}";

        return json;
    }
}

/// <summary>
/// Json 지원 함수 모음
/// </summary>
public class GameRecordHelper
{
    /// <summary>
    /// Reads the array under key as bytes, keeping the JSON array's order. Each element's AsInt is
    /// narrowed to byte, so under default unchecked arithmetic 300 becomes 44 and -1 becomes 255.
    /// </summary>
    public static List<byte> LoadByteFromJSON(JSONNode node, string key)
    {
        List<byte> res = new List<byte>();

        JSONNode jsonData = node[key];
        // The result list exists before the lookup, so a null lookup returns an empty list and
        // callers can assign it without checking for null.
        if (jsonData == null)
        {
            return res;
        }

        // Elements are read by index up to the node's Count, and each one is converted
        // independently.
        for (int i = 0; i < jsonData.Count; i++)
        {
            res.Add((byte)jsonData[i].AsInt);
        }

        return res;
    }

    /// <summary>
    /// Signed-byte variant with the same empty-list rule. AsInt is narrowed to sbyte, so 200
    /// becomes -56 and -1 stays -1.
    /// </summary>
    public static List<sbyte> LoadSByteFromJSON(JSONNode node, string key)
    {
        List<sbyte> res = new List<sbyte>();

        JSONNode jsonData = node[key];
        if (jsonData == null)
        {
            return res;
        }

        for (int i = 0; i < jsonData.Count; i++)
        {
            res.Add((sbyte)jsonData[i].AsInt);
        }

        return res;
    }

    /// <summary>
    /// Int variant: elements are kept as AsInt without narrowing, and a null lookup again gives an
    /// empty list.
    /// </summary>
    public static List<int> LoadIntFromJSON(JSONNode node, string key)
    {
        List<int> res = new List<int>();

        JSONNode jsonData = node[key];
        if (jsonData == null)
        {
            return res;
        }

        for (int i = 0; i < jsonData.Count; i++)
        {
            res.Add(jsonData[i].AsInt);
        }

        return res;
    }

    /// <summary>
    /// Long variant: AsLong keeps values beyond the int range that AsInt could not hold.
    /// </summary>
    public static List<long> LoadLongFromJSON(JSONNode node, string key)
    {
        List<long> res = new List<long>();

        JSONNode jsonData = node[key];
        if (jsonData == null)
        {
            return res;
        }

        for (int i = 0; i < jsonData.Count; i++)
        {
            res.Add(jsonData[i].AsLong);
        }

        return res;
    }

    /// <summary>
    /// String variant: each element is added through JSONNode's implicit conversion to string. The
    /// empty-list rule matches the other readers.
    /// </summary>
    public static List<string> LoadStringFromJSON(JSONNode node, string key)
    {
        List<string> res = new List<string>();

        JSONNode jsonData = node[key];
        if (jsonData == null)
        {
            return res;
        }

        for (int i = 0; i < jsonData.Count; i++)
        {
            res.Add(jsonData[i]);
        }

        return res;
    }

    /// <summary>
    /// Renders a byte list as one "key" : [...] fragment for MakeJson. A null or empty list yields
    /// string.Empty, so nothing is written for that key. For example, key "cd" with [5,9,2] and
    /// last false builds "5,", then "9,", then "2]," to give "\"cd\" : [5,9,2],".
    /// </summary>
    public static string SaveListByte(string key, List<byte> ds, bool last)
    {
        if (ds == null || ds.Count == 0)
        {
            return string.Empty;
        }

        // The key is inserted as given, without escaping, so callers pass plain short identifiers.
        string res = string.Format("\"{0}\" : [", key);

        for (int i = 0; i < ds.Count; i++)
        {
            // Every element except the last gets a trailing comma, and only the last one closes
            // the bracket. A one-element list such as [7] with last true therefore gives "\"cd\" :
            // [7]".
            if (i < ds.Count - 1)
            {
                res += string.Format("{0},", ds[i]);
            }
            else
            {
                // last decides whether a comma follows the closing bracket, separating this member
                // from the next one MakeJson appends.
                if (last)
                {
                    res += string.Format("{0}]", ds[i]);
                }
                else
                {
                    res += string.Format("{0}],", ds[i]);
                }
            }
        }

        return res;
    }

    /// <summary>
    /// Same layout as SaveListByte, for sbyte values. Negative numbers print with their minus sign,
    /// so [-3,4] gives "\"k\" : [-3,4]".
    /// </summary>
    public static string SaveListSByte(string key, List<sbyte> ds, bool last)
    {
        if (ds == null || ds.Count == 0)
        {
            return string.Empty;
        }

        string res = string.Format("\"{0}\" : [", key);

        for (int i = 0; i < ds.Count; i++)
        {
            if (i < ds.Count - 1)
            {
                res += string.Format("{0},", ds[i]);
            }
            else
            {
                if (last)
                {
                    res += string.Format("{0}]", ds[i]);
                }
                else
                {
                    res += string.Format("{0}],", ds[i]);
                }
            }
        }

        return res;
    }

    /// <summary>
    /// Int version with the same empty-list result and last flag. It is used for fields that
    /// ParseJson reads back with LoadIntFromJSON.
    /// </summary>
    public static string SaveListInt(string key, List<int> ds, bool last)
    {
        if (ds == null || ds.Count == 0)
        {
            return string.Empty;
        }

        string res = string.Format("\"{0}\" : [", key);

        for (int i = 0; i < ds.Count; i++)
        {
            if (i < ds.Count - 1)
            {
                res += string.Format("{0},", ds[i]);
            }
            else
            {
                if (last)
                {
                    res += string.Format("{0}]", ds[i]);
                }
                else
                {
                    res += string.Format("{0}],", ds[i]);
                }
            }
        }

        return res;
    }

    /// <summary>
    /// Long version. Values print in full through string.Format, which matches LoadLongFromJSON
    /// reading them back as longs.
    /// </summary>
    public static string SaveListLong(string key, List<long> ds, bool last)
    {
        if (ds == null || ds.Count == 0)
        {
            return string.Empty;
        }

        string res = string.Format("\"{0}\" : [", key);

        for (int i = 0; i < ds.Count; i++)
        {
            if (i < ds.Count - 1)
            {
                res += string.Format("{0},", ds[i]);
            }
            else
            {
                if (last)
                {
                    res += string.Format("{0}]", ds[i]);
                }
                else
                {
                    res += string.Format("{0}],", ds[i]);
                }
            }
        }

        return res;
    }

    /// <summary>
    /// String version: each element passes through JSONData so it appears as a quoted JSON string
    /// rather than bare text, which is the form LoadStringFromJSON reads back. For example,
    /// ["a","b"] with last true gives "\"sa\" : [\"a\",\"b\"]".
    /// </summary>
    public static string SaveListString(string key, List<string> ds, bool last)
    {
        if (ds == null || ds.Count == 0)
        {
            return string.Empty;
        }

        string res = string.Format("\"{0}\" : [", key);

        for (int i = 0; i < ds.Count; i++)
        {
            if (i < ds.Count - 1)
            {
                res += string.Format("{0},", new JSONData(ds[i]).ToString());
            }
            else
            {
                if (last)
                {
                    res += string.Format("{0}]", new JSONData(ds[i]).ToString());
                }
                else
                {
                    res += string.Format("{0}],", new JSONData(ds[i]).ToString());
                }
            }
        }

        return res;
    }
}
