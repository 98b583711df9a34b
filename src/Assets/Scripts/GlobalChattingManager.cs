/*
 * Keeps the guild chat history for the global chat bar. It builds a view controller on the current
 * scene's popup layer, merges server chat batches and single messages into one list keyed by
 * serial, and stores that list in PlayerPrefsX under indexed keys. Initialize must run first: it
 * loads the saved list, sends the stored recent serial with a chat list request, and reads the
 * filter-word table. Outgoing text goes through FilteringMessage, which strips extra spaces and BB
 * codes and masks filter words. UI calls pass through to the controller and do nothing after
 * Reset.
 */
using UnityEngine;
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections.Generic;


public class GlobalChattingManager : ScriptSingleton<GlobalChattingManager> {
    /// <summary>
    /// Filter words, one per line of the language table. It stays null when no table was found, and
    /// then FilteringMessage tags text instead of masking it. Reset does not clear it, so the table
    /// is read only on the first Initialize.
    /// </summary>
    List<string> filterChat = null;

    /////////////////////////////////////////////////////////////////////////////////////////////////////////////
    public long RecentChatSerial
    {
        get
        {
            long value = 0;
            // Returns the serial last stored under this key; DeleteMessageList sets it back to 0.
            value = PlayerPrefsX.GetLong("ChatMessage_RecentSerial");
            return value;
        }
        set
        {
            PlayerPrefsX.SetLong("ChatMessage_RecentSerial", value);
        }
    }
    /////////////////////////////////////////////////////////////////////////////////////////////////////////////
    GlobalChattingController controller = null;

    public void Initialize()
    {
        if (GeneralUtils.CurrSceneLobby())
        {
            // In the lobby the bar is placed under the popup menu; in any other scene it goes
            // beside the in-game profile popup.
            controller = new GlobalChattingController(CreateLobbyPopupPrefab());
        }
        else
        {
            controller = new GlobalChattingController(CreateInGamePopupPrefab());
        }

        controller.HideView();

        //채팅 저장된 메세지 불러오기
        LoadMessageList();

        //최근서버 메세지 가져오기
        if (MonoSingleton<LordeTec.NetworkSession>.Verify())
        {
            // The stored serial is sent with the chat list request, and only when a network
            // session exists.
            MonoSingleton<LordeTec.NetworkSession>.Instant.On_rq_Guild_Chat_List(RecentChatSerial);
        }

        if (filterChat == null)
        {
            // The asset path depends on the system language setting. A missing or non-text asset
            // leaves filterChat null.
            InputChatFilterData(ScriptSingleton<AssetFiles>.Instant.LoadAsset(string.Format("Table/ChatFilter_{0}.txt", ScriptSingleton<PlayerSetting>.Instant.GetSystemLanguage())) as TextAsset);
        }
    }

    public void Reset() {
        if(controller != null) {
            // Unsubscribe is called before the reference is dropped. With controller null, every
            // UI method below returns early until Initialize runs again.
            controller.Unsubscribe();
        }
        controller = null;
    }


    /////////////////////////////////////////////////////////////////////////////////////////////////////////////

    #region - Save & Load Field

    //////////////////////////////////
    //채팅 메세지 필드 중복방지
    List<GuildChatMessageStruct> chatMessage = new List<GuildChatMessageStruct>();

    //채팅 메세지 필드추가
    public void CollectMessageList(rs_guild_chat_list Protocol)
    {
        // Walks the reply's parallel lists by index, so every list must be at least as long as
        // chatSerial. Find returns a default struct with serial 0 when nothing matches, so serial
        // 0 means the message is new, and messages already held are skipped.
        for(int i=0; i<Protocol.chatSerial.Count; i++)
        {
            GuildChatMessageStruct msg = chatMessage.Find(f => f.chatSerial == Protocol.chatSerial[i]);
            if (msg.chatSerial == 0)
            {
                // The send time is rebuilt as local now minus elapseTime seconds; for example,
                // elapseTime 90 gives a time a minute and a half before this call.
                chatMessage.Add(new GuildChatMessageStruct(Protocol.chatSerial[i], Protocol.profile[i], Protocol.nickname[i], Protocol.level[i], Protocol.message[i], DateTime.Now.AddSeconds(-1 * Protocol.elapseTime[i]), Protocol.profileBorder[i], Protocol.avatar[i]));
            }
        }
    }

    //채팅 메세지 필드정렬
    public void SortMessageList()
    {
        // Orders messages oldest first by serial, so the trim below removes the oldest ones.
        chatMessage.Sort((GuildChatMessageStruct s1, GuildChatMessageStruct s2) =>
        {
            if (s1.chatSerial < s2.chatSerial)
                return -1;
            else if (s1.chatSerial > s2.chatSerial)
                return +1;
            return 0;
        });

        //리스트 Size 50 초과시 50개로제한
        if (chatMessage.Count > 50) {
           // Keeps the 50 highest serials: with 57 messages, RemoveRange(0, 7) drops the first
           // seven.
           chatMessage.RemoveRange( 0, chatMessage.Count - 50);
        }
    }

    //////////////////////////////////
    //채팅 메세지 불러오기
    public void RestoreMessageList()
    {
        // Replays the whole list into the view with the restore flag set. Nothing happens before
        // Initialize or after Reset.
        if (controller != null)
        {
            for (int i = 0; i < chatMessage.Count; i++)
            {
                controller.AddChatMessage(chatMessage[i], true);
            }

        }
    }

    //채팅 메세지 리스트 추가
    public void AddMessageList(int listItemCount, GuildChatMessageStruct msg)
    {
        // Uses the same zero-serial check as CollectMessageList, so a message already held is
        // ignored.
        GuildChatMessageStruct message = chatMessage.Find(f => f.chatSerial == msg.chatSerial);
        if (message.chatSerial == 0)
        {
            // Works as a window of listItemCount entries: at capacity, the oldest entry at index 0
            // makes room for the new one. This assumes the list is oldest first, as
            // SortMessageList leaves it.
            if (chatMessage.Count >= listItemCount)
            {
                chatMessage.RemoveAt(0);
            }
            chatMessage.Add(msg);
        }
    }

    //채팅 메세지 단일 추가
    public void AddChatMessage(GuildChatMessageStruct message, bool isRestore = false)
    {
        // Unlike the UI methods this does not check controller, so Initialize must have run with
        // no Reset since.
        controller.AddChatMessage(message, isRestore);
    }

    //채팅 메시지리스트 단일저장
    public void SaveMessageList(int i, GuildChatMessageStruct msg)
    {
        // Each field of slot i gets its own key with the index appended, for example
        // ChatMessageSave_msg_3. The time is stored as DateTime ticks.
        PlayerPrefsX.SetLong("ChatMessageSave_serial_" + i, msg.chatSerial);
        PlayerPrefsX.SetString("ChatMessageSave_nickName_" + i, msg.nickName);
        PlayerPrefsX.SetString("ChatMessageSave_profileURL_" + i, msg.profileURL);
        PlayerPrefsX.SetInt("ChatMessageSave_level_" + i, msg.level);
        PlayerPrefsX.SetString("ChatMessageSave_msg_" + i, msg.msg);
        PlayerPrefsX.SetLong("ChatMessageSave_time_" + i, msg.time.Ticks);
        PlayerPrefsX.SetInt("ChatMessageSave_profileBorder_" + i, msg.profileBorder);
        PlayerPrefsX.SetInt("ChatMessageSave_avatar_" + i, msg.avatar);
        // The count is written as i + 1 on every call, so after SaveMessageListAll it equals the
        // list length, and LoadMessageList reads exactly slots 0 to Count-1.
        PlayerPrefsX.SetInt("ChatMessageSave_count", i + 1);
    }

    //리스트 채팅 메세지 전부저장
    public void SaveMessageListAll()
    {
        for(int i=0; i<chatMessage.Count; i++)
        {
            // Slots are written in list order, so after SortMessageList slot 0 holds the oldest
            // message.
            SaveMessageList(i, chatMessage[i]);
        }
    }

    //채팅 메시지리스트 불러오기
    public void LoadMessageList()
    {
        chatMessage.Clear();
        chatMessage = new List<GuildChatMessageStruct>();

        for (int i = 0; i < PlayerPrefsX.GetInt("ChatMessageSave_count"); i++)
        {
            // A missing nickname falls back to NoName and a missing level to 1. The time is
            // rebuilt from the stored ticks.
            GuildChatMessageStruct msg = 
                new GuildChatMessageStruct(PlayerPrefsX.GetLong("ChatMessageSave_serial_" + i)
                    , PlayerPrefsX.GetString("ChatMessageSave_profileURL_" + i)
                    , PlayerPrefsX.GetString("ChatMessageSave_nickName_" + i, "NoName")
                    , PlayerPrefsX.GetInt("ChatMessageSave_level_" + i, 1)
                    , PlayerPrefsX.GetString("ChatMessageSave_msg_" + i)
                    , new DateTime(PlayerPrefsX.GetLong("ChatMessageSave_time_" + i))
                    , PlayerPrefsX.GetInt("ChatMessageSave_profileBorder_" + i)
                    , PlayerPrefsX.GetInt("ChatMessageSave_avatar_" + i));

            // Slots whose stored serial reads as 0 are skipped, which matches the
            // zero-means-absent rule of the Find checks.
            if (msg.chatSerial != 0)
            {
                chatMessage.Add(msg);
            }
        }
    }

    //채팅 메세지 리스트 지우기
    public void DeleteMessageList()
    {
      
        chatMessage.Clear();
        chatMessage = new List<GuildChatMessageStruct>();

        // The count key is removed only after this loop, because the loop reads it as its bound.
        for (int i = 0; i < PlayerPrefsX.GetInt("ChatMessageSave_count"); i++)
        {
            PlayerPrefsX.DeleteKey("ChatMessageSave_serial_" + i);
            PlayerPrefsX.DeleteKey("ChatMessageSave_nickName_" + i);
            PlayerPrefsX.DeleteKey("ChatMessageSave_profileURL_" + i);
            PlayerPrefsX.DeleteKey("ChatMessageSave_level_" + i);
            PlayerPrefsX.DeleteKey("ChatMessageSave_msg_" + i);
            PlayerPrefsX.DeleteKey("ChatMessageSave_time_" + i);
            PlayerPrefsX.DeleteKey("ChatMessageSave_profileBorder_" + i);
            PlayerPrefsX.DeleteKey("ChatMessageSave_avatar_" + i);
        }

        PlayerPrefsX.DeleteKey("ChatMessageSave_count");
        // With the serial reset to 0, the next Initialize sends 0 with its chat list request.
        RecentChatSerial = 0;
    }

    #endregion


    /////////////////////////////////////////////////////////////////////////////////////////////////////////////
    #region - UI

    public void OpenInGameUI() {
        if(controller == null) {
            return;
        }

        // Turns the one-line toggle on before opening the one-line bar; Close turns it back off.
        controller.SwitchOneLineUIToogle(true);
        controller.OpenOneLineUI();
    }

    public void OpenMiniUI() {
        if(controller == null) {
            return;
        }

        // Both mini variants open the small view and differ only in which of the controller's two
        // anchor points they use.
        controller.OpenSmallUI(controller.anchorPoint);
    }

    public void OpenMiniUI2() {
        if(controller == null) {
            return;
        }

        controller.OpenSmallUI(controller.anchorPoint2);
    }

    public void OpenMiniUI(Transform anchorTransform) {
        if(controller == null) {
            return;
        }

        controller.OpenSmallUI(anchorTransform);
    }

    public void OpenMainUI() {
        if(controller == null) {
            return;
        }

        // Blocks the small view before the big one opens.
        controller.SetSmallUIBlock(true);
        controller.OpenBigUI();
    }

    public void Close() {
        if(controller == null) {
            return;
        }

        controller.SwitchOneLineUIToogle(false);
        controller.CloseAllUI();
    }

    public void ToggleOneLineUI() {
        if(controller == null) {
            return;
        }

        controller.ToggleOneLineUI();
    }

    public bool IsActiveMainUI() {
        if(controller != null) {
            // Reports controller.IsActive, or false when there is no controller.
            return controller.IsActive;
        }

        return false;
    }
    #endregion
    /////////////////////////////////////////////////////////////////////////////////////////////////////////////

    #region - Filtering Chat
    string replaceWord = "***";
    
    public void InputChatFilterData(TextAsset ta)
    {
        if (ta != null)
        {                                        //줄바꿈 구분자 저장
            // Lines are split on CRLF only. Empty entries, such as the one after a trailing
            // newline, are skipped by the length check in FilteringMessage.
            filterChat = new List<string>(ta.text.Split(new string[] { "\r\n" }, StringSplitOptions.None));
        }
    }

    public string FilteringMessage(string msg)
    {
        // The start time only feeds the debug log of how long filtering took.
        float t1 = Time.realtimeSinceStartup;
        if (filterChat != null)
        {
            // Spaces are collapsed and BB codes removed before matching, so masking works on the
            // text that will be shown.
            msg = TrimString(msg);
            msg = RemoveBBCode(msg);

            foreach (string filter in filterChat)
            {
                // Matching ignores case, but the output copies slices of the original msg, so
                // unmasked text keeps its case.
                string s1 = msg.ToLower();
                string s2 = filter.ToLower();

                if (s2.Length > 0 && s1.Contains(s2))
                {
                    int count = 0;
                    StringBuilder sb = new StringBuilder();
                    // Example: with msg "Hello BAD word" and filter "bad", s1 splits into "hello "
                    // and " word". The loop appends msg.Substring(0, 6) "Hello ", then ***, moves
                    // count to 6 + 3 = 9, then appends msg.Substring(9, 5) " word", giving "Hello
                    // *** word". Each filter works on the result of the one before.
                    var splitString = s1.Split(new string[] { s2 }, StringSplitOptions.None);
                    for (int i = 0; i < splitString.Length; i++)
                    {
                        sb.Append(msg.Substring(count, splitString[i].Length));
                        if (i + 1 < splitString.Length)
                        {
                            sb.Append(replaceWord);
                            count += (s2.Length + splitString[i].Length);
                        }
                    }
                    msg = sb.ToString();
                }
            }
            float t2 = Time.realtimeSinceStartup - t1;
            Debug.Log("filtering successfully in " + t2 + " seconds");
            return msg;
        }
        else
        {
            // Without a filter table the text comes back unchanged apart from this prefix.
            return "[NonFilter] " + msg;
        }
    }

    //string 앞뒤 공백제거
    string TrimString(string msg)
    {
        StringBuilder sb = new StringBuilder();
        // Splitting on the space character with empty entries removed, then joining with single
        // spaces, trims both ends and collapses runs. For example, "  hi   there " becomes "hi
        // there". Tabs and other whitespace are left alone.
        string[] msgArray = msg.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        foreach (string s in msgArray)
        {
            sb.Append(s + " ");
        }

        return sb.ToString().TrimEnd();
    }

    //본문메시지에 BB코드 항목 방지
    string RemoveBBCode(string msg)
    {
        string[] regexFilter = new string[]
        {
            @"\[((\/?[bius])|(\/?su[bp]))\]",                   //[b][/b][i][/i][u][/u][s][/s][sub][/sub][sup][/sup]
            @"(\[\/?url\=?\]?)|(\/\])",                         //[url=]message[/url]
            @"\[(([0-9a-fA-F]{6,8})|(\-))\]",                   //[-] or [RRGGBB] or [RRGGBBAA]
        };

        // The three patterns run in order and every match is deleted: style tags such as [b] or
        // [/sub], pieces of url tags, and color tags [RRGGBB], [RRGGBBAA] or [-].
        for (int i = 0; i < regexFilter.Length; i++)
        {
            msg = Regex.Replace(msg, regexFilter[i], string.Empty);
        }
        return msg;
    }
    #endregion
    /////////////////////////////////////////////////////////////////////////////////////////////////////////////

    #region - Instantiate Prefab
    //Prefab 인스턴스 - 로비
    GlobalChattingVP CreateLobbyPopupPrefab()
    {
        Transform parent = PopupMenu.Instant.transform;
        // Both builders create the same LocalChattingBar prefab at unit scale and differ only in
        // the parent. The prefab must carry a GlobalChattingVP component.
        GameObject localChattingPrefab = AssetObject.CreateGameObject("GUI/UI_Global/LocalChattingBar.prefab", parent, Vector3.one);
        return localChattingPrefab.GetComponent<GlobalChattingVP>();
    }

    //Prefab 인스턴스 - 인게임
    GlobalChattingVP CreateInGamePopupPrefab()
    {
        Transform parent = InGameUIControllerManager.Instant.ProfilePopupVP.transform.parent;
        GameObject localChattingPrefab = AssetObject.CreateGameObject("GUI/UI_Global/LocalChattingBar.prefab", parent, Vector3.one);
        return localChattingPrefab.GetComponent<GlobalChattingVP>();
    }
    #endregion
    /////////////////////////////////////////////////////////////////////////////////////////////////////////////

}
