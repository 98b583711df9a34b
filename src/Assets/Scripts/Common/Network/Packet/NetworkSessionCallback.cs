/*
 * Turns guild, league, character, PvP, shot-clip, championship, cue and arena messages into socket
 * traffic and back for the session singleton. The On_rq_ methods build a request object and copy
 * their arguments into its fields. ProcessPacket then runs against a new MDPacket, which goes to
 * networkSocket.Send, and a line is written to LogFile. The On_rs_ methods do the reverse: they
 * create the matching response type, let ProcessPacket fill it from the received MDPacket, pass it
 * to the matching Event.Call_ dispatcher and log. A few methods go further: guild status and chat
 * lists also feed ShopProducts or GlobalChattingManager, a legacy character load is reshaped into
 * the paged form, and the aim-count sender can stop before the socket.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;

namespace LordeTec
{
    public sealed partial class NetworkSession : MonoSingleton<NetworkSession>, NetworkSocketManager
    {
        /// <summary>
        /// Decodes the guild invitation reply into rs_guild_invite and hands it to the event
        /// dispatcher. The log line comes before dispatch here, so it is written even if a listener
        /// throws.
        /// </summary>
        public void On_rs_guild_invite(MDPacket Packet)
        {
            rs_guild_invite packet = new rs_guild_invite();
            packet.ProcessPacket(Packet);
            LogFile.Write(string.Format("Received Packet : RS_GUILD_INVITE"));
            Event.Call_rs_guild_invite(packet);
        }

        /// <summary>
        /// Sends a request that carries only the target user's serial. ProcessPacket receives the
        /// fresh MDPacket that is sent next, so every field has to be set before that call, an
        /// order kept by all the senders in this class.
        /// </summary>
        public void On_rq_delegate_master(long userSerial)
        {
            rq_delegate_master packet = new rq_delegate_master();
            packet.userSerial = userSerial;

            MDPacket mpacket = new MDPacket();
            packet.ProcessPacket(mpacket);
            // Send returns a bool, but both outcomes fall through to the same log line, so the log
            // records that a send was attempted, not that it was delivered.
            if (networkSocket.Send(mpacket))
            {
                // noop
            }
            LogFile.Write(string.Format("Send Packet : RQ_DELEGATE_MASTER"));
        }

        /// <summary>
        /// Decodes the delegation reply and passes it to listeners, then logs.
        /// </summary>
        public void On_rs_delegate_master(MDPacket Packet)
        {
            rs_delegate_master packet = new rs_delegate_master();
            packet.ProcessPacket(Packet);
            LogFile.Write(string.Format("Received Packet : RS_DELEGATE_MASTER"));
            Event.Call_rs_delegate_master(packet);
        }

        /// <summary>
        /// Each call fills all four fields of one request, so whatever the caller passes for name,
        /// desc and notice is what is serialized. isAutoJoin travels as a raw byte, not a bool.
        /// </summary>
        public void On_rq_guild_change_info(string guildName, string desc, string notice, byte isAutoJoin)
        {
            rq_guild_change_info packet = new rq_guild_change_info();
            packet.name = guildName;
            packet.desc = desc;
            packet.notice = notice;
            packet.isAutoJoin = isAutoJoin;

            MDPacket mpacket = new MDPacket();
            packet.ProcessPacket(mpacket);
            if (networkSocket.Send(mpacket))
            {
                // noop
            }
            LogFile.Write(string.Format("Send Packet : RQ_GUILD_CHANGE_INFO"));
        }

        /// <summary>
        /// Receive side of the guild info change: decode, log, then dispatch.
        /// </summary>
        public void On_rs_guild_change_info(MDPacket Packet)
        {
            rs_guild_change_info packet = new rs_guild_change_info();
            packet.ProcessPacket(Packet);
            LogFile.Write(string.Format("Received Packet : RS_GUILD_CHANGE_INFO"));
            Event.Call_rs_guild_change_info(packet);
        }

        /// <summary>
        /// The byte type and the int start and count values are copied as given, and nothing here
        /// checks their range before serialization.
        /// </summary>
        public void On_rq_guildlist(byte type, int start, int count)
        {
            rq_guildlist packet = new rq_guildlist();
            packet.type = type;
            packet.start = start;
            packet.count = count;

            MDPacket mpacket = new MDPacket();
            packet.ProcessPacket(mpacket);
            if (networkSocket.Send(mpacket))
            {
                // noop
            }
            LogFile.Write(string.Format("Send Packet : RQ_GUILDLIST"));
        }

        /// <summary>
        /// Decodes a guild list reply and dispatches it after logging.
        /// </summary>
        public void On_rs_guildlist(MDPacket Packet)
        {
            rs_guildlist packet = new rs_guildlist();
            packet.ProcessPacket(Packet);
            LogFile.Write(string.Format("Received Packet : RS_GUILDLIST"));
            Event.Call_rs_guildlist(packet);
        }

        /// <summary>
        /// Two overloads share rq_guild_info. This one fills only guildSerial and leaves guildName
        /// at the default the packet constructor gives it. The suffix in the log text is the only
        /// client-side trace of which lookup was sent.
        /// </summary>
        public void On_rq_guild_info(int guildSerial)
        {
            rq_guild_info packet = new rq_guild_info();
            packet.guildSerial = guildSerial;

            MDPacket mpacket = new MDPacket();
            packet.ProcessPacket(mpacket);
            if (networkSocket.Send(mpacket))
            {
                // noop
            }
            LogFile.Write(string.Format("Send Packet : RQ_GUILD_INFO(GuildSerial)"));
        }

        /// <summary>
        /// Fills only guildName, so guildSerial keeps whatever default the new packet starts with.
        /// Callers choose the lookup key through overload resolution, by passing an int or a
        /// string.
        /// </summary>
        public void On_rq_guild_info(string guildName)
        {
            rq_guild_info packet = new rq_guild_info();
            packet.guildName = guildName;

            MDPacket mpacket = new MDPacket();
            packet.ProcessPacket(mpacket);
            if (networkSocket.Send(mpacket))
            {
                // noop
            }
            LogFile.Write(string.Format("Send Packet : RQ_GUILD_INFO(GuildName)"));
        }

        /// <summary>
        /// Either guild info overload is answered through this handler, which decodes and
        /// dispatches the same rs_guild_info type in both cases.
        /// </summary>
        public void On_rs_guild_info(MDPacket Packet)
        {
            rs_guild_info packet = new rs_guild_info();
            packet.ProcessPacket(Packet);
            LogFile.Write(string.Format("Received Packet : RS_GUILD_INFO"));
            Event.Call_rs_guild_info(packet);
        }

        /// <summary>
        /// The exactMatch argument is stored in the packet's lower-case exactmatch field as a byte.
        /// The name string is passed through without checks.
        /// </summary>
        public void On_rq_guild_search_name(string name, byte exactMatch)
        {
            rq_guild_search_name packet = new rq_guild_search_name();
            packet.name = name;
            packet.exactmatch = exactMatch;

            MDPacket mpacket = new MDPacket();
            packet.ProcessPacket(mpacket);
            if (networkSocket.Send(mpacket))
            {
                // noop
            }
            LogFile.Write(string.Format("Send Packet : RQ_GUILD_SEARCH_NAME"));
        }

        /// <summary>
        /// Decodes the name search reply, logs, and dispatches to listeners.
        /// </summary>
        public void On_rs_guild_search_name(MDPacket Packet)
        {
            rs_guild_search_name packet = new rs_guild_search_name();
            packet.ProcessPacket(Packet);
            LogFile.Write(string.Format("Received Packet : RS_GUILD_SEARCH_NAME"));
            Event.Call_rs_guild_search_name(packet);
        }

        /// <summary>
        /// Takes no arguments, so the request is serialized with whatever field values the
        /// rq_guild_history constructor leaves.
        /// </summary>
        public void On_rq_guild_history()
        {
            rq_guild_history packet = new rq_guild_history();

            MDPacket mpacket = new MDPacket();
            packet.ProcessPacket(mpacket);
            if (networkSocket.Send(mpacket))
            {
                // noop
            }
            LogFile.Write(string.Format("Send Packet : RQ_GUILD_HISTORY"));
        }

        /// <summary>
        /// Decodes the guild history reply and dispatches it after the log line.
        /// </summary>
        public void On_rs_guild_history(MDPacket Packet)
        {
            rs_guild_history packet = new rs_guild_history();
            packet.ProcessPacket(Packet);
            LogFile.Write(string.Format("Received Packet : RS_GUILD_HISTORY"));
            Event.Call_rs_guild_history(packet);
        }

        /// <summary>
        /// This sender discards Send's return value entirely. The MDPacket is created before
        /// message is assigned, which works because only the ProcessPacket call has to follow the
        /// assignment.
        /// </summary>
        public void On_rq_Guild_Chat(string message)
        {
            rq_guild_chat packet = new rq_guild_chat();
            MDPacket mpacket = new MDPacket();
            packet.message = message;
            packet.ProcessPacket(mpacket);
            networkSocket.Send(mpacket);
            LogFile.Write(string.Format("Send Packet : RQ_GUILD_CHAT"));
        }

        /// <summary>
        /// Dispatches first and logs afterwards. The result code shapes only the log text, and
        /// listeners get the packet whatever its result.
        /// </summary>
        public void On_rs_Guild_Chat(MDPacket Packet)
        {
            rs_guild_chat packet = new rs_guild_chat();
            packet.ProcessPacket(Packet);
            Event.Call_rs_guild_chat(packet);
            // Result 0 gives "Success", and any other value, for example 2, gives "Not Member".
            string res = packet.result == 0 ? "Success" : "Not Member";
            LogFile.Write(string.Format("Receive Packet : RS_GUILD_CHAT - {0}", res));
        }

        /// <summary>
        /// The chat serial is echoed in the log, so a call with 42 writes "Send Packet :
        /// RQ_GUILD_CHAT_LIST - 42".
        /// </summary>
        public void On_rq_Guild_Chat_List(long chatSerial)
        {
            rq_guild_chat_list packet = new rq_guild_chat_list();
            MDPacket mpacket = new MDPacket();
            packet.chatSerial = chatSerial;
            packet.ProcessPacket(mpacket);
            networkSocket.Send(mpacket);
            LogFile.Write(string.Format("Send Packet : RQ_GUILD_CHAT_LIST - {0}", chatSerial));
        }

        /// <summary>
        /// Feeds the chat manager before firing the event, so listeners of Call_rs_guild_chat_list
        /// see a manager that already holds this batch. When the manager check fails, that step is
        /// skipped and the event still fires.
        /// </summary>
        public void On_rs_Guild_Chat_List(MDPacket Packet)
        {
            rs_guild_chat_list packet = new rs_guild_chat_list();
            packet.ProcessPacket(Packet);

            // Verify guards the singleton, so Instant is read only when the check passes, and a
            // missing manager does not stop the dispatch below.
            if (ScriptSingleton<GlobalChattingManager>.Verify())
                ScriptSingleton<GlobalChattingManager>.Instant.CollectMessageList(packet);

            Event.Call_rs_guild_chat_list(packet);

            LogFile.Write(string.Format("Receive Packet : RS_GUILD_CHAT_LIST"));
        }

        /// <summary>
        /// Closes a chat-list batch. As with guild chat, dispatch comes before logging, result 0
        /// logs "Success" and any other value logs "Not Member".
        /// </summary>
        public void On_rs_Guild_Chat_List_End(MDPacket Packet)
        {
            rs_guild_chat_list_end packet = new rs_guild_chat_list_end();
            packet.ProcessPacket(Packet);
            Event.Call_rs_guild_chat_list_end(packet);
            string res = packet.result == 0 ? "Success" : "Not Member";
            LogFile.Write(string.Format("Receive Packet : RS_GUILD_CHAT_LIST_END - {0}", res));
        }

        /// <summary>
        /// Pushes the status into ShopProducts' club buff sale data before listeners run, then
        /// writes one summary line and one line per status entry.
        /// </summary>
        public void On_rs_Guild_status(MDPacket Packet)
        {
            rs_guild_status packet = new rs_guild_status();
            packet.ProcessPacket(Packet);

            // Same guard pattern as the chat manager: the shop update is skipped when Verify
            // fails, and the event below fires either way.
            if (ScriptSingleton<ShopProducts>.Verify())
                ScriptSingleton<ShopProducts>.Instant.SetClubBuffSaleData(packet);

            Event.Call_rs_guild_status(packet);
            LogFile.Write("Receive Packet : RS_GUILD_STATUS");

            // Walks statusIndex by position and reads statusValue and remainDate at the same
            // index, so those two must hold at least as many entries as statusIndex. An empty
            // statusIndex writes only the summary line. With statusIndex 3 and statusValue 10 at
            // one position, the line reads "RS_GUILD_STATUS - 3.10." followed by remainDate's
            // text.
            for (int i = 0; i < packet.statusIndex.Count; i++)
            {
                LogFile.Write(string.Format("RS_GUILD_STATUS - {0}.{1}.{2}", packet.statusIndex[i], packet.statusValue[i], packet.remainDate[i]));
            }
        }

        /// <summary>
        /// A request with no arguments. Send's result is ignored and the log line is always
        /// written.
        /// </summary>
        public void On_rq_donate_guild()
        {
            rq_donate_guild packet = new rq_donate_guild();
            MDPacket mpacket = new MDPacket();
            packet.ProcessPacket(mpacket);
            networkSocket.Send(mpacket);
            LogFile.Write(string.Format("Send Packet : RQ_DONATE_GUILD"));
        }

        /// <summary>
        /// Decodes the donation reply and dispatches it before logging.
        /// </summary>
        public void On_rs_donate_guild(MDPacket Packet)
        {
            rs_donate_guild packet = new rs_donate_guild();
            packet.ProcessPacket(Packet);
            Event.Call_rs_donate_guild(packet);
            LogFile.Write(string.Format("Receive Packet : RS_DONATE_GUILD"));
        }

        /// <summary>
        /// Asks for league info with an argument-free request, in the same shape as the donation
        /// sender.
        /// </summary>
        public void On_rq_guild_league_info()
        {
            rq_guild_league_info packet = new rq_guild_league_info();
            MDPacket mpacket = new MDPacket();
            packet.ProcessPacket(mpacket);
            networkSocket.Send(mpacket);
            LogFile.Write(string.Format("Send Packet : RQ_GUILD_LEAGUE_INFO"));
        }

        /// <summary>
        /// Decodes the league info reply, passes it to listeners, then logs.
        /// </summary>
        public void On_rs_guild_league_info(MDPacket Packet)
        {
            rs_guild_league_info packet = new rs_guild_league_info();
            packet.ProcessPacket(Packet);
            Event.Call_rs_guild_league_info(packet);
            LogFile.Write(string.Format("Receive Packet : RS_GUILD_LEAGUE_INFO"));
        }

        /// <summary>
        /// type here is an int, unlike the byte type taken by the plain guild list request, and it
        /// is copied into the packet unchanged.
        /// </summary>
        public void On_rq_league_guildlist(int type)
        {
            rq_league_guildlist packet = new rq_league_guildlist();
            MDPacket mpacket = new MDPacket();
            packet.type = type;
            packet.ProcessPacket(mpacket);
            networkSocket.Send(mpacket);
            LogFile.Write(string.Format("Send Packet : RQ_LEAGUE_GUILDLIST"));
        }

        /// <summary>
        /// Decodes the league guild list reply and dispatches it.
        /// </summary>
        public void On_rs_league_guildlist(MDPacket Packet)
        {
            rs_league_guildlist packet = new rs_league_guildlist();
            packet.ProcessPacket(Packet);
            Event.Call_rs_league_guildlist(packet);
            LogFile.Write(string.Format("Receive Packet : RS_LEAGUE_GUILDLIST"));
        }

        /// <summary>
        /// Argument-free request for the league guild score.
        /// </summary>
        public void On_rq_league_guild_score()
        {
            rq_league_guild_score packet = new rq_league_guild_score();
            MDPacket mpacket = new MDPacket();
            packet.ProcessPacket(mpacket);
            networkSocket.Send(mpacket);
            LogFile.Write(string.Format("Send Packet : RQ_LEAGUE_GUILD_SCORE"));
        }

        /// <summary>
        /// Decodes the league score reply, dispatches, then logs.
        /// </summary>
        public void On_rs_league_guild_score(MDPacket Packet)
        {
            rs_league_guild_score packet = new rs_league_guild_score();
            packet.ProcessPacket(Packet);
            Event.Call_rs_league_guild_score(packet);
            LogFile.Write(string.Format("Receive Packet : RS_LEAGUE_GUILD_SCORE"));
        }

        /// <summary>
        /// Argument-free league match registration. No state on this side changes, so the outcome
        /// reaches callers only through the reply event.
        /// </summary>
        public void On_rq_league_match_register()
        {
            rq_league_match_register packet = new rq_league_match_register();
            MDPacket mpacket = new MDPacket();
            packet.ProcessPacket(mpacket);
            networkSocket.Send(mpacket);
            LogFile.Write(string.Format("Send Packet : RQ_LEAGUE_MATCH_REGISTER"));
        }

        /// <summary>
        /// Decodes the registration reply and hands it to listeners.
        /// </summary>
        public void On_rs_league_match_register(MDPacket Packet)
        {
            rs_league_match_register packet = new rs_league_match_register();
            packet.ProcessPacket(Packet);
            Event.Call_rs_league_match_register(packet);
            LogFile.Write(string.Format("Receive Packet : RS_LEAGUE_MATCH_REGISTER"));
        }

        /// <summary>
        /// This handler and the score, pass and result handlers after it follow the plain receive
        /// shape, decode, dispatch, log, and touch no other state.
        /// </summary>
        public void On_rs_league_match_info(MDPacket Packet)
        {
            rs_league_match_info packet = new rs_league_match_info();
            packet.ProcessPacket(Packet);
            Event.Call_rs_league_match_info(packet);
            LogFile.Write(string.Format("Receive Packet : RS_LEAGUE_MATCH_INFO"));
        }

        public void On_rs_league_match_score(MDPacket Packet)
        {
            rs_league_match_score packet = new rs_league_match_score();
            packet.ProcessPacket(Packet);
            Event.Call_rs_league_match_score(packet);
            LogFile.Write(string.Format("Receive Packet : RS_LEAGUE_MATCH_SCORE"));
        }

        public void On_rs_league_match_pass(MDPacket Packet)
        {
            rs_league_match_pass packet = new rs_league_match_pass();
            packet.ProcessPacket(Packet);
            Event.Call_rs_league_match_pass(packet);
            LogFile.Write(string.Format("Receive Packet : RS_LEAGUE_MATCH_PASS"));
        }

        public void On_rs_league_match_result(MDPacket Packet)
        {
            rs_league_match_result packet = new rs_league_match_result();
            packet.ProcessPacket(Packet);
            Event.Call_rs_league_match_result(packet);
            LogFile.Write(string.Format("Receive Packet : RS_LEAGUE_MATCH_RESULT"));
        }

        /// <summary>
        /// The emblemIndex argument is stored in the packet's emblem field with no range check
        /// before serialization.
        /// </summary>
        public void On_rq_guild_change_emblem(int emblemIndex)
        {
            rq_guild_change_emblem packet = new rq_guild_change_emblem();
            MDPacket mpacket = new MDPacket();
            packet.emblem = emblemIndex;
            packet.ProcessPacket(mpacket);
            networkSocket.Send(mpacket);
            LogFile.Write(string.Format("Send Packet : RQ_GUILD_CHANGE_EMBLEM"));
        }

        /// <summary>
        /// Decodes the emblem change reply and dispatches it.
        /// </summary>
        public void On_rs_guild_change_emblem(MDPacket Packet)
        {
            rs_guild_change_emblem packet = new rs_guild_change_emblem();
            packet.ProcessPacket(Packet);
            Event.Call_rs_guild_change_emblem(packet);
            LogFile.Write(string.Format("Receive Packet : RS_GUILD_CHANGE_EMBLEM"));
        }

        /// <summary>
        /// Starts a character load. The handlers below accept either the legacy single-record reply
        /// or paged replies closed by an end packet.
        /// </summary>
        public void On_rq_char_load()
        {
            rq_char_load packet = new rq_char_load();
            MDPacket mpacket = new MDPacket();
            packet.ProcessPacket(mpacket);
            networkSocket.Send(mpacket);
            LogFile.Write(string.Format("Send Packet : RQ_CHAR_LOAD"));
        }

        /// <summary>
        /// Adapts the legacy reply to the paged form, so listeners need one code path. It builds an
        /// rs_char_load with page 0, copies six fields across, then fires the load event and an end
        /// event, as if a one-page load had finished.
        /// </summary>
        public void On_rs_char_load_old(MDPacket Packet)
        {
            rs_char_load_old packet = new rs_char_load_old();
            packet.ProcessPacket(Packet);

            // Any rs_char_load field not assigned below keeps the default given by its
            // constructor.
            rs_char_load loadPkt = new rs_char_load();
            loadPkt.pageIndex = 0;
            loadPkt.charSerial = packet.charSerial;
            loadPkt.charIndex = packet.charIndex;
            loadPkt.charGrade = packet.charGrade;
            loadPkt.charLevel = packet.charLevel;
            loadPkt.charExp = packet.charExp;
            loadPkt.createDate = packet.createDate;

            Event.Call_rs_char_load(loadPkt);
            // The end event comes after the load event, the same order the paged handlers produce.
            // This end packet is built locally and carries no decoded data.
            Event.Call_rs_char_load_end(new rs_char_load_end());

            LogFile.Write(string.Format("Receive Packet : RS_CHAR_LOAD_OLD"));
        }

        /// <summary>
        /// Each page is dispatched on its own. The page index is joined into the log text, so page
        /// 2 logs "Receive Packet : RS_CHAR_LOAD - 2".
        /// </summary>
        public void On_rs_char_load(MDPacket Packet)
        {
            rs_char_load packet = new rs_char_load();
            packet.ProcessPacket(Packet);
            Event.Call_rs_char_load(packet);
            LogFile.Write(string.Format("Receive Packet : RS_CHAR_LOAD - " + packet.pageIndex));
        }

        /// <summary>
        /// Decodes the end-of-load marker and dispatches it after all pages.
        /// </summary>
        public void On_rs_char_load_end(MDPacket Packet)
        {
            rs_char_load_end packet = new rs_char_load_end();
            packet.ProcessPacket(Packet);
            Event.Call_rs_char_load_end(packet);
            LogFile.Write(string.Format("Receive Packet : RS_CHAR_LOAD_END"));
        }

        /// <summary>
        /// Decodes the character creation reply, dispatches, then logs.
        /// </summary>
        public void On_rs_char_create(MDPacket Packet)
        {
            rs_char_create packet = new rs_char_create();
            packet.ProcessPacket(Packet);
            Event.Call_rs_char_create(packet);
            LogFile.Write(string.Format("Receive Packet : RS_CHAR_CREATE"));
        }

        /// <summary>
        /// The caller's list object is assigned to the packet, not copied, so any change to it
        /// before ProcessPacket runs would change what is serialized. Nothing here checks for null
        /// or an empty list.
        /// </summary>
        public void On_rq_char_deconstruct(List<long> charSerial)
        {
            rq_char_deconstruct packet = new rq_char_deconstruct();
            packet.charSerial = charSerial;

            MDPacket mpacket = new MDPacket();
            packet.ProcessPacket(mpacket);
            if (networkSocket.Send(mpacket))
            {
                // noop
            }
            LogFile.Write(string.Format("Send Packet : RQ_CHAR_DECONSTRUCT"));
        }

        /// <summary>
        /// Decodes the deconstruction reply and passes it to listeners.
        /// </summary>
        public void On_rs_char_deconstruct(MDPacket Packet)
        {
            rs_char_deconstruct packet = new rs_char_deconstruct();
            packet.ProcessPacket(Packet);
            Event.Call_rs_char_deconstruct(packet);
            LogFile.Write(string.Format("Receive Packet : RS_CHAR_DECONSTRUCT"));
        }

        /// <summary>
        /// The target serial and three material lists are stored as given, the lists by reference.
        /// This method does not compare the lists' lengths.
        /// </summary>
        public void On_rq_char_enhance(long charSerial, List<long> materialCharSerial, List<long> materialSerial, List<int> materialAmount)
        {
            rq_char_enhance packet = new rq_char_enhance();
            packet.charSerial = charSerial;
            packet.materialCharSerial = materialCharSerial;
            packet.materialSerial = materialSerial;
            packet.materialAmount = materialAmount;

            MDPacket mpacket = new MDPacket();
            packet.ProcessPacket(mpacket);
            if (networkSocket.Send(mpacket))
            {
                // noop
            }
            LogFile.Write(string.Format("Send Packet : RQ_CHAR_ENHANCE"));
        }

        /// <summary>
        /// Decodes the enhancement reply and dispatches it.
        /// </summary>
        public void On_rs_char_enhance(MDPacket Packet)
        {
            rs_char_enhance packet = new rs_char_enhance();
            packet.ProcessPacket(Packet);
            Event.Call_rs_char_enhance(packet);
            LogFile.Write(string.Format("Receive Packet : RS_CHAR_ENHANCE"));
        }

        /// <summary>
        /// Stores the target serial and the material list reference, then serializes and sends.
        /// </summary>
        public void On_rq_char_upgrade(long charSerial, List<long> materialCharSerial)
        {
            rq_char_upgrade packet = new rq_char_upgrade();
            packet.charSerial = charSerial;
            packet.materialCharSerial = materialCharSerial;

            MDPacket mpacket = new MDPacket();
            packet.ProcessPacket(mpacket);
            if (networkSocket.Send(mpacket))
            {
                // noop
            }
            LogFile.Write(string.Format("Send Packet : RQ_CHAR_UPGRADE"));
        }

        /// <summary>
        /// Decodes the upgrade reply, dispatches, then logs.
        /// </summary>
        public void On_rs_char_upgrade(MDPacket Packet)
        {
            rs_char_upgrade packet = new rs_char_upgrade();
            packet.ProcessPacket(Packet);
            Event.Call_rs_char_upgrade(packet);
            LogFile.Write(string.Format("Receive Packet : RS_CHAR_UPGRADE"));
        }

        /// <summary>
        /// Decodes the character destroy message and dispatches it.
        /// </summary>
        public void On_rs_char_destroy(MDPacket Packet)
        {
            rs_char_destroy packet = new rs_char_destroy();
            packet.ProcessPacket(Packet);
            Event.Call_rs_char_destroy(packet);
            LogFile.Write(string.Format("Receive Packet : RS_CHAR_DESTROY"));
        }

        /// <summary>
        /// The slot number and character serial are copied unchanged, and nothing here checks them.
        /// </summary>
        public void On_rq_char_equip(int equipSlot, long charSerial)
        {
            rq_char_equip packet = new rq_char_equip();
            packet.equipSlot = equipSlot;
            packet.charSerial = charSerial;

            MDPacket mpacket = new MDPacket();
            packet.ProcessPacket(mpacket);
            if (networkSocket.Send(mpacket))
            {
                // noop
            }
            LogFile.Write(string.Format("Send Packet : RQ_CHAR_EQUIP"));
        }

        /// <summary>
        /// Decodes the equip reply and passes it to listeners.
        /// </summary>
        public void On_rs_char_equip(MDPacket Packet)
        {
            rs_char_equip packet = new rs_char_equip();
            packet.ProcessPacket(Packet);
            Event.Call_rs_char_equip(packet);
            LogFile.Write(string.Format("Receive Packet : RS_CHAR_EQUIP"));
        }

        /// <summary>
        /// Decodes equipment info and dispatches it with no further state changes.
        /// </summary>
        public void On_rs_equip_info(MDPacket Packet)
        {
            rs_equip_info packet = new rs_equip_info();
            packet.ProcessPacket(Packet);
            Event.Call_rs_equip_info(packet);
            LogFile.Write(string.Format("Receive Packet : RS_EQUIP_INFO"));
        }

        /// <summary>
        /// This PvP handler and the ones that follow share the plain receive shape: decode into the
        /// typed packet, dispatch, then log.
        /// </summary>
        public void On_rs_pvp_lucky_gauge(MDPacket Packet)
        {
            rs_pvp_lucky_gauge packet = new rs_pvp_lucky_gauge();
            packet.ProcessPacket(Packet);
            Event.Call_rs_pvp_lucky_gauge(packet);
            LogFile.Write(string.Format("Receive Packet : RS_PVP_LUCKY_GAUGE"));
        }

        public void On_rs_pvp_active_skill(MDPacket Packet)
        {
            rs_pvp_active_skill packet = new rs_pvp_active_skill();
            packet.ProcessPacket(Packet);
            Event.Call_rs_pvp_active_skill(packet);
            LogFile.Write(string.Format("Receive Packet : RS_PVP_ACTIVE_SKILL"));
        }

        public void On_rs_pvp_lucky_item(MDPacket Packet)
        {
            rs_pvp_lucky_item packet = new rs_pvp_lucky_item();
            packet.ProcessPacket(Packet);
            Event.Call_rs_pvp_lucky_item(packet);
            LogFile.Write(string.Format("Receive Packet : RS_PVP_LUCKY_ITEM"));
        }

        public void On_rs_pvp_char_info(MDPacket Packet)
        {
            rs_pvp_char_info packet = new rs_pvp_char_info();
            packet.ProcessPacket(Packet);
            Event.Call_rs_pvp_char_info(packet);
            LogFile.Write(string.Format("Receive Packet : RS_PVP_CHAR_INFO"));
        }

        public void On_rs_pvp_foul_guard(MDPacket Packet)
        {
            rs_pvp_foul_guard packet = new rs_pvp_foul_guard();
            packet.ProcessPacket(Packet);
            Event.Call_rs_pvp_foul_guard(packet);
            LogFile.Write(string.Format("Receive Packet : RS_PVP_FOUL_GUARD"));
        }

        /// <summary>
        /// Has three exits. In replay mode nothing goes to the server, and the replay object
        /// receives a fixed code instead. When sending is not allowed, the call returns silently.
        /// Otherwise the count is sent and logged. Neither early exit writes a log line.
        /// </summary>
        public void On_rq_pvp_aim_count(int count)
        {
            // The replay check runs before isNetSendPossible, so during replay the replay path is
            // taken whatever the send state is.
            if (MatchHelper.isGameReplay())
            {
                GameReplay replay = MatchHelper.GetGameReplay();
                // A null replay is tolerated: the method still returns without touching the
                // socket.
                if (replay != null)
                    replay.SendPacket(-6528);
                return;
            }

            // Once past the replay check, this gate drops the aim count silently whenever
            // MatchHelper reports that sending is not possible.
            if (MatchHelper.isNetSendPossible() == false)
                return;

            rq_pvp_aim_count packet = new rq_pvp_aim_count();
            packet.aimCount = count;

            MDPacket mpacket = new MDPacket();
            packet.ProcessPacket(mpacket);
            if (networkSocket.Send(mpacket))
            {
                // noop
            }
            LogFile.Write(string.Format("Send Packet : RQ_PVP_AIM_COUNT"));
        }

        /// <summary>
        /// Decodes the aim count reply and dispatches it.
        /// </summary>
        public void On_rs_pvp_aim_count(MDPacket Packet)
        {
            rs_pvp_aim_count packet = new rs_pvp_aim_count();
            packet.ProcessPacket(Packet);
            Event.Call_rs_pvp_aim_count(packet);
            LogFile.Write(string.Format("Receive Packet : RS_PVP_AIM_COUNT"));
        }

        /// <summary>
        /// Decodes skill use counts and hands them to listeners.
        /// </summary>
        public void On_rs_char_skill_use_count(MDPacket Packet)
        {
            rs_char_skill_use_count packet = new rs_char_skill_use_count();
            packet.ProcessPacket(Packet);
            Event.Call_rs_char_skill_use_count(packet);
            LogFile.Write(string.Format("Receive Packet : RS_CHAR_SKILL_USE_COUNT"));
        }

        /// <summary>
        /// Both serials are sent as given, and this method does not reject identical values.
        /// </summary>
        public void On_rq_char_exchange_equip(long charSerial01, long charSerial02)
        {
            rq_char_exchange_equip packet = new rq_char_exchange_equip();
            packet.charSerial01 = charSerial01;
            packet.charSerial02 = charSerial02;

            MDPacket mpacket = new MDPacket();
            packet.ProcessPacket(mpacket);
            if (networkSocket.Send(mpacket))
            {
                // noop
            }
            LogFile.Write(string.Format("Send Packet : RQ_CHAR_EXCHANGE_EQUIP"));
        }

        /// <summary>
        /// Decodes the equipment exchange reply, dispatches, then logs.
        /// </summary>
        public void On_rs_char_exchange_equip(MDPacket Packet)
        {
            rs_char_exchange_equip packet = new rs_char_exchange_equip();
            packet.ProcessPacket(Packet);
            Event.Call_rs_char_exchange_equip(packet);
            LogFile.Write(string.Format("Receive Packet : RS_CHAR_EXCHANGE_EQUIP"));
        }

        /// <summary>
        /// Decodes the redirect event message and passes it on unchanged.
        /// </summary>
        public void On_rs_redirect_event(MDPacket Packet)
        {
            rs_redirect_event packet = new rs_redirect_event();
            packet.ProcessPacket(Packet);
            Event.Call_rs_redirect_event(packet);
            LogFile.Write(string.Format("Receive Packet : RS_REDIRECT_EVENT"));
        }

        /// <summary>
        /// Argument-free shot clip info request, with Send's result ignored.
        /// </summary>
        public void On_rq_shot_clip_info()
        {
            rq_shot_clip_info packet = new rq_shot_clip_info();
            MDPacket mpacket = new MDPacket();
            packet.ProcessPacket(mpacket);
            networkSocket.Send(mpacket);
            LogFile.Write(string.Format("Send Packet : RQ_SHOT_CLIP_INFO"));
        }

        /// <summary>
        /// Decodes the shot clip info reply and dispatches it.
        /// </summary>
        public void On_rs_shot_clip_info(MDPacket Packet)
        {
            rs_shot_clip_info packet = new rs_shot_clip_info();
            packet.ProcessPacket(Packet);
            Event.Call_rs_shot_clip_info(packet);
            LogFile.Write(string.Format("Receive Packet : RS_SHOT_CLIP_INFO"));
        }

        /// <summary>
        /// Copies the clip ID and sharing type into the request, then serializes and sends.
        /// </summary>
        public void On_rq_shot_clip_shared(long shotClipID, int sharedType)
        {
            rq_shot_clip_shared packet = new rq_shot_clip_shared();
            packet.shotClipID = shotClipID;
            packet.sharedType = sharedType;

            MDPacket mpacket = new MDPacket();
            packet.ProcessPacket(mpacket);
            if (networkSocket.Send(mpacket))
            {
                // noop
            }
            LogFile.Write(string.Format("Send Packet : RQ_SHOT_CLIP_SHARED"));
        }

        /// <summary>
        /// Decodes the sharing reply and hands it to listeners.
        /// </summary>
        public void On_rs_shot_clip_shared(MDPacket Packet)
        {
            rs_shot_clip_shared packet = new rs_shot_clip_shared();
            packet.ProcessPacket(Packet);
            Event.Call_rs_shot_clip_shared(packet);
            LogFile.Write(string.Format("Receive Packet : RS_SHOT_CLIP_SHARED"));
        }

        /// <summary>
        /// Decodes championship match info and dispatches it.
        /// </summary>
        public void On_rs_champ_match_info(MDPacket Packet)
        {
            rs_champ_match_info packet = new rs_champ_match_info();
            packet.ProcessPacket(Packet);
            Event.Call_rs_champ_match_info(packet);
            LogFile.Write(string.Format("Receive Packet : RS_CHAMP_MATCH_INFO"));
        }

        /// <summary>
        /// Argument-free request for the weekly championship result.
        /// </summary>
        public void On_rq_champ_weekresult()
        {
            rq_champ_weekresult packet = new rq_champ_weekresult();
            MDPacket mpacket = new MDPacket();
            packet.ProcessPacket(mpacket);
            networkSocket.Send(mpacket);
            LogFile.Write(string.Format("Send Packet : RQ_CHAMP_WEEKRESULT"));
        }

        /// <summary>
        /// Decodes the weekly result reply, dispatches, then logs.
        /// </summary>
        public void On_rs_champ_weekresult(MDPacket Packet)
        {
            rs_champ_weekresult packet = new rs_champ_weekresult();
            packet.ProcessPacket(Packet);
            Event.Call_rs_champ_weekresult(packet);
            LogFile.Write(string.Format("Receive Packet : RS_CHAMP_WEEKRESULT"));
        }

        /// <summary>
        /// count is an sbyte, so its type alone limits it to -128 through 127; start is an int.
        /// Both are copied unchanged.
        /// </summary>
        public void On_rq_champ_ranklist(int start, sbyte count)
        {
            rq_champ_ranklist packet = new rq_champ_ranklist();
            packet.start = start;
            packet.count = count;
            MDPacket mpacket = new MDPacket();
            packet.ProcessPacket(mpacket);
            if (networkSocket.Send(mpacket))
            {
                // noop
            }
            LogFile.Write(string.Format("Send Packet : RQ_CHAMP_RANKLIST"));
        }

        /// <summary>
        /// Decodes the championship rank list reply and dispatches it.
        /// </summary>
        public void On_rs_champ_ranklist(MDPacket Packet)
        {
            rs_champ_ranklist packet = new rs_champ_ranklist();
            packet.ProcessPacket(Packet);
            Event.Call_rs_champ_ranklist(packet);
            LogFile.Write(string.Format("Receive Packet : RS_CHAMP_RANKLIST"));
        }

        /// <summary>
        /// Argument-free confirmation of the weekly result, sent without checking Send's return
        /// value.
        /// </summary>
        public void On_rq_champ_confirm_weekresult()
        {
            rq_champ_confirm_weekresult packet = new rq_champ_confirm_weekresult();
            MDPacket mpacket = new MDPacket();
            packet.ProcessPacket(mpacket);
            networkSocket.Send(mpacket);
            LogFile.Write(string.Format("Send Packet : RQ_CHAMP_CONFIRM_WEEKRESULT"));
        }

        /// <summary>
        /// Decodes the confirmation reply and passes it to listeners.
        /// </summary>
        public void On_rs_champ_confirm_weekresult(MDPacket Packet)
        {
            rs_champ_confirm_weekresult packet = new rs_champ_confirm_weekresult();
            packet.ProcessPacket(Packet);
            Event.Call_rs_champ_confirm_weekresult(packet);
            LogFile.Write(string.Format("Receive Packet : RS_CHAMP_CONFIRM_WEEKRESULT"));
        }

        /// <summary>
        /// Sends only the cue serial, copied before serialization.
        /// </summary>
        public void On_rq_cue_transcend(long cueSerial)
        {
            rq_cue_transcend packet = new rq_cue_transcend();
            packet.cueSerial = cueSerial;

            MDPacket mpacket = new MDPacket();
            packet.ProcessPacket(mpacket);
            if (networkSocket.Send(mpacket))
            {
                // noop
            }
            LogFile.Write(string.Format("Send Packet : RQ_CUE_TRANSCEND"));
        }

        /// <summary>
        /// Decodes the transcend reply, dispatches, then logs.
        /// </summary>
        public void On_rs_cue_transcend(MDPacket Packet)
        {
            rs_cue_transcend packet = new rs_cue_transcend();
            packet.ProcessPacket(Packet);
            Event.Call_rs_cue_transcend(packet);
            LogFile.Write(string.Format("Receive Packet : RS_CUE_TRANSCEND"));
        }

        /// <summary>
        /// Decodes arena group data and dispatches it with no other state changes.
        /// </summary>
        public void On_rs_arena_group_data(MDPacket Packet)
        {
            rs_arena_group_data packet = new rs_arena_group_data();
            packet.ProcessPacket(Packet);
            Event.Call_rs_arena_group_data(packet);
            LogFile.Write(string.Format("Receive Packet : RS_ARENA_GROUP_DATA"));
        }

        /// <summary>
        /// Decodes arena data and passes it to listeners.
        /// </summary>
        public void On_rs_arena_data(MDPacket Packet)
        {
            rs_arena_data packet = new rs_arena_data();
            packet.ProcessPacket(Packet);
            Event.Call_rs_arena_data(packet);
            LogFile.Write(string.Format("Receive Packet : RS_ARENA_DATA"));
        }

        /// <summary>
        /// Argument-free arena info request. Both Send outcomes reach the log line.
        /// </summary>
        public void On_rq_arena_info()
        {
            rq_arena_info packet = new rq_arena_info();

            MDPacket mpacket = new MDPacket();
            packet.ProcessPacket(mpacket);
            if (networkSocket.Send(mpacket))
            {
                // noop
            }
            LogFile.Write(string.Format("Send Packet : RQ_ARENA_INFO"));
        }

        /// <summary>
        /// Decodes the arena info reply and dispatches it.
        /// </summary>
        public void On_rs_arena_info(MDPacket Packet)
        {
            rs_arena_info packet = new rs_arena_info();
            packet.ProcessPacket(Packet);
            Event.Call_rs_arena_info(packet);
            LogFile.Write(string.Format("Receive Packet : RS_ARENA_INFO"));
        }

        /// <summary>
        /// The idx argument goes into arenaIndex. As with the championship list, count is an sbyte
        /// and start an int, and none of them are checked here.
        /// </summary>
        public void On_rq_arena_rank_list(int idx, int start, sbyte count)
        {
            rq_arena_rank_list packet = new rq_arena_rank_list();
            packet.arenaIndex = idx;
            packet.start = start;
            packet.count = count;

            MDPacket mpacket = new MDPacket();
            packet.ProcessPacket(mpacket);
            if (networkSocket.Send(mpacket))
            {
                // noop
            }
            LogFile.Write(string.Format("Send Packet : RQ_ARENA_RANK_LIST"));
        }

        /// <summary>
        /// Decodes the arena rank list reply, dispatches, then logs.
        /// </summary>
        public void On_rs_arena_rank_list(MDPacket Packet)
        {
            rs_arena_rank_list packet = new rs_arena_rank_list();
            packet.ProcessPacket(Packet);
            Event.Call_rs_arena_rank_list(packet);
            LogFile.Write(string.Format("Receive Packet : RS_ARENA_RANK_LIST"));
        }

        /// <summary>
        /// Copies the group, arena and stage numbers into the registration request unchanged.
        /// </summary>
        public void On_rq_pvp_arena_register(int groupId, int arenaIndex, int stageIndex)
        {
            rq_pvp_arena_register packet = new rq_pvp_arena_register();
            packet.groupId = groupId;
            packet.arenaIndex = arenaIndex;
            packet.stageIndex = stageIndex;

            MDPacket mpacket = new MDPacket();
            packet.ProcessPacket(mpacket);
            if (networkSocket.Send(mpacket))
            {
                // noop
            }
            LogFile.Write(string.Format("Send Packet : RQ_PVP_ARENA_REGISTER"));
        }

        /// <summary>
        /// Decodes the arena registration reply and hands it to listeners.
        /// </summary>
        public void On_rs_pvp_arena_register(MDPacket Packet)
        {
            rs_pvp_arena_register packet = new rs_pvp_arena_register();
            packet.ProcessPacket(Packet);
            Event.Call_rs_pvp_arena_register(packet);
            LogFile.Write(string.Format("Receive Packet : RS_PVP_ARENA_REGISTER"));
        }

        /// <summary>
        /// Stores the arena index and sends. Both Send outcomes reach the log line.
        /// </summary>
        public void On_rq_arena_gacha_box(int arenaidx)
        {
            rq_arena_gacha_box packet = new rq_arena_gacha_box();
            packet.arenaIndex = arenaidx;
            MDPacket mpacket = new MDPacket();
            packet.ProcessPacket(mpacket);
            if (networkSocket.Send(mpacket))
            {
                // noop
            }
            LogFile.Write(string.Format("Send Packet : RQ_ARENA_GACHA_BOX"));
        }

        /// <summary>
        /// Logs before dispatching, like the invite and guild info handlers, so the line is written
        /// even if a listener throws.
        /// </summary>
        public void On_rs_arena_gacha_box(MDPacket Packet)
        {
            rs_arena_gacha_box packet = new rs_arena_gacha_box();
            packet.ProcessPacket(Packet);
            LogFile.Write(string.Format("Receive Packet : RS_ARENA_GACHA_BOX"));
            Event.Call_rs_arena_gacha_box(packet);
        }

        /// <summary>
        /// Sends an argument-free arena entry request with the same serialize, send and log
        /// sequence as the other plain senders.
        /// </summary>
        public void On_rq_arena_entry()
        {
            rq_arena_entry packet = new rq_arena_entry();

            MDPacket mpacket = new MDPacket();
            packet.ProcessPacket(mpacket);
            if (networkSocket.Send(mpacket))
            {
                // noop
            }
            LogFile.Write(string.Format("Send Packet : RQ_ARENA_ENTRY"));
        }
    }
}
