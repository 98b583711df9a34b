/*
 * Builds the data behind the "obtained items" popup from server reward results, and the popup's
 * controller reads it. The ObtainItemsFullPopupModel receives deconstruct, gacha, club gacha,
 * quest and single-mission results, either through ReferenceManager events subscribed in its
 * constructor or through public setters. Each result becomes a title, a DataCount and an
 * ObtainItemsStruct queue of {index, amount-or-param, category} triples, sorted by category.
 * Disassembly results go into a dictionary instead. The controller later pops these queues one
 * item per card animation, so a setter must run before the popup is opened.
 */
using UnityEngine;
using System.Collections.Generic;
using LordeTec;

/// <summary>
/// First-in-first-out queue of three-int entries; the backing list is created lazily on the first
/// Push, so a default struct works as an empty queue.
/// </summary>
public struct ObtainItemsStruct {
    List<int[]> itemsList;
    public void Push(int categoryNo, int param1, int param2) {
        if (itemsList == null) {
            itemsList = new List<int[]>();
        }
        // The category goes last, so consumers read item[0] as the item index, item[1] as the
        // amount or param1 and item[2] as the category number.
        int[] item = new int[3] { param1, param2, categoryNo };
        itemsList.Add(item);
    }

    public int[] Pop() {
        // When the queue is empty an empty array comes back rather than null, so callers loop
        // until Length is 0.
        int[] item = new int[0];
        if (itemsList != null && itemsList.Count > 0) {
            item = itemsList[0];
            // RemoveAt(0) shifts the remaining entries forward, which keeps the order in which
            // items were pushed or sorted.
            itemsList.RemoveAt(0);
        }
        return item;
    }

    public int Count() {
        int count = 0;
        if (itemsList != null) {
            count = itemsList.Count;
        }
        return count;
    }

    public void Clear() {
        if (itemsList != null) {
            itemsList.Clear();
        }
    }

    /// <summary>
    /// Orders by category ascending and then by the second slot ascending; for example {9,5,1}
    /// sorts before {3,2,2}, and {4,7,1} sorts after {8,3,1}.
    /// </summary>
    static System.Comparison<int[]> si = delegate(int[] s1, int[] s2) {
        return s1[2] < s2[2] ? -1 : s1[2] > s2[2] ? 1 :
               s1[1] < s2[1] ? -1 : s1[1] > s2[1] ? 1 : 0;
    };

    public void SortCategoryNo() {
        if (itemsList != null) {
            // List.Sort is not stable, so entries equal in both category and second slot may come
            // out in any order.
            itemsList.Sort(si);
        }
    }
}


public class ObtainItemsFullPopupModel {
    public string Title;
    public Dictionary<int, int> DisassembledMaterials = new Dictionary<int, int>();
    /// <summary>
    /// Number of result entries counted by the last setter; the controller uses it to choose
    /// single-card or multi-card layouts.
    /// </summary>
    public int DataCount;
    public ObtainItemsStruct GachaItems = new ObtainItemsStruct();
    public bool IsSinglePayedGacha;
    public bool IsDailyQuestMission;
    public ObtainItemsStruct QuestMissionRewardItems = new ObtainItemsStruct();
    /// <summary>
    /// Counts MONEY entries in the last quest reward; these are never queued, and the controller
    /// skips the item popup when the count is above zero.
    /// </summary>
    public int QuestMoneyCount;
    public ObtainItemsStruct SingleMissionRewardItems = new ObtainItemsStruct();

    /// <summary>
    /// The model instance subscribes itself, so deconstruct and single-mission results reach it
    /// without being called directly.
    /// </summary>
    public ObtainItemsFullPopupModel() {
        ReferenceManager.CueDeconstructData += ProcessDisassembleData;
        ReferenceManager.SingleMissionRewardItemData += SetSingleMissionRewardResult;
    }

    void ProcessDisassembleData(rs_cue_deconstruct Data) {        
        DisassembledMaterials.Clear();
        Title = Localization.Get("22000206");
        DataCount = Data.materialSerial.Count;
        for (int i = 0; i < DataCount; i++) {
            // Keys are material table indexes looked up from serials, so two serials that share an
            // index make Dictionary.Add throw.
            DisassembledMaterials.Add(InventoryModel.MyMaterialsSerial[Data.materialSerial[i]].Index, Data.materialAmount[i]);
        }
        // With crystals gained, the crystal popup is shown first and the deconstruct popup is
        // passed as its follow-up; otherwise the deconstruct popup opens at once.
        if( Data.gainCrystal > 0 ) {
            UIModelManager.ObtainCashFullPopup.CashAmount = Data.gainCrystal;
            ReferenceManager.ShowObtainCrystalFXPopup(Localization.Get("22000694"), ReferenceManager.ShowCueDeconstructPopup);
        }
        else {
            ReferenceManager.ShowCueDeconstructPopup();
        }
    }

    public void SetGachaResult(rs_reward_item_list Data, bool useFilter, bool payedGacha, string obtainPopupTitle) {
        GachaItems.Clear();
        IsSinglePayedGacha = payedGacha;      
        Title = obtainPopupTitle;
        // DataCount counts every entry that passes the filter, including types that the switch
        // ignores and that are never queued.
        DataCount = 0;
        for (int i = 0; i < Data.itemIndex.Count; i++) {
            // With useFilter set, only indices that GeneralUtils.IsOdd accepts are kept; without
            // it every entry is processed.
            if (useFilter && !GeneralUtils.IsOdd(i)) continue;
            DataCount += 1;
            // The category number fixes the sort order: materials 0, parts 1, pool 2, chapter 4.
            // Pool and chapter store param1 in the second slot, and the others store the amount.
            switch (Data.itemType[i]) {
                case (int)REWARD_REWARD_TYPE.CHAPTER:
                    GachaItems.Push(4, Data.itemIndex[i], Data.param1[i]);
                    break;
                case (int)REWARD_REWARD_TYPE.POOL:
                    GachaItems.Push(2, Data.itemIndex[i], Data.param1[i]);
                    break;
                case (int)REWARD_REWARD_TYPE.PARTS:
                    GachaItems.Push(1, Data.itemIndex[i], Data.itemAmount[i]);
                    break;
                case (int)REWARD_REWARD_TYPE.MATERIAL:
                    GachaItems.Push(0, Data.itemIndex[i], Data.itemAmount[i]);
                    break;
            }
        }
        GachaItems.SortCategoryNo();
        
    }
    //홈 맴버 뽑기
    public void SetClubGachaResult(rs_reward_item_list Data)
    {
        GachaItems.Clear();

        // For any other shop entry the method returns right after clearing the queue, so Title and
        // DataCount keep the values from the previous result.
        if( TableUtil.shopTable( Data.rewardParam ).index == 110007 )
        {
            Title = Localization.Get("22000695");
        }
        else if( TableUtil.shopTable( Data.rewardParam ).index == 110008 )
        {
            Title = Localization.Get("22000696");
        }
        else
        {
            return;
        }

        DataCount = 0;
        
        
        for( int i = 0; i < Data.itemIndex.Count; i++ )
        {
            DataCount += 1;
            switch( Data.itemType[i] )
            {
                case (int)REWARD_REWARD_TYPE.MONEY:
                    GachaItems.Push( 3, Data.itemIndex[i], Data.itemAmount[i] );
                    break;
                case (int)REWARD_REWARD_TYPE.POOL:
                    GachaItems.Push( 2, Data.itemIndex[i], Data.param1[i] );
                    break;
                case (int)REWARD_REWARD_TYPE.PARTS:
                    GachaItems.Push( 1, Data.itemIndex[i], Data.itemAmount[i] );
                    break;
                case (int)REWARD_REWARD_TYPE.MATERIAL:
                    GachaItems.Push( 0, Data.itemIndex[i], Data.itemAmount[i] );
                    break;
            
            }

        }
        GachaItems.SortCategoryNo();

    }

    public void SetQuestRewardResult(rs_reward_item_list Data) {
        QuestMissionRewardItems.Clear();
        QuestMoneyCount = 0;
        DataCount = Data.itemIndex.Count;
        // Title and IsDailyQuestMission change only for the two reward types handled here; for any
        // other type they keep their earlier values.
        switch (Data.rewardType) {
            case (int)REWARD_REWARD_TYPE.MISSION_LIMIT://퀘스트 보상
                IsDailyQuestMission = TableUtil.missionTable(Data.rewardParam).mission_Group == BS_DATA.MISSION_GROUP_TYPE.MISSION_DAILY;
                Title = IsDailyQuestMission ? Localization.Get("22000200") : Localization.Get("22000201");
                break;
            case (int)REWARD_REWARD_TYPE.MAIN_QUEST://업적 보상
                Title = Localization.Get("22000202");
                break;
        }

        // Title is set before this loop because the cash popup opened inside it reuses Title.
        for (int i = 0; i < DataCount; i++) {
            switch(Data.itemType[i]) {
                case (int)REWARD_REWARD_TYPE.MONEY:
                    if( Data.itemIndex[i] == (int)ECashType.Cash ) {
                        UIModelManager.ObtainCashFullPopup.CashAmount = Data.itemAmount[i];
                        ReferenceManager.ShowObtainCashFXPopup(Title);
                    }
                    QuestMoneyCount += 1;
                    break;
                case (int)REWARD_REWARD_TYPE.POOL:
                    QuestMissionRewardItems.Push(2, Data.itemIndex[i], Data.param1[i]);
                    break;
                case (int)REWARD_REWARD_TYPE.PARTS:
                    QuestMissionRewardItems.Push(1, Data.itemIndex[i], Data.itemAmount[i]);
                    break;
                case (int)REWARD_REWARD_TYPE.MATERIAL:
                    QuestMissionRewardItems.Push(0, Data.itemIndex[i], Data.itemAmount[i]);
                    break;
            }
        }
        QuestMissionRewardItems.SortCategoryNo();
    }

    public void SetSingleMissionRewardResult(rs_reward_item_list Data) {
        SingleMissionRewardItems.Clear();
        DataCount = Data.itemIndex.Count;
        
        // The reward param is put into the localized format string as its {0} argument.
        Title = string.Format(Localization.Get("22000348"), Data.rewardParam);

        for (int i = 0; i < DataCount; i++) {
            switch (Data.itemType[i]) {
                case (int)REWARD_REWARD_TYPE.MONEY:
                    SingleMissionRewardItems.Push(3, Data.itemIndex[i], Data.itemAmount[i]);
                    break;
                case (int)REWARD_REWARD_TYPE.POOL:
                    SingleMissionRewardItems.Push(2, Data.itemIndex[i], Data.param1[i]);
                    break;
                case (int)REWARD_REWARD_TYPE.PARTS:
                    SingleMissionRewardItems.Push(1, Data.itemIndex[i], Data.itemAmount[i]);
                    break;
                case (int)REWARD_REWARD_TYPE.MATERIAL:
                    SingleMissionRewardItems.Push(0, Data.itemIndex[i], Data.itemAmount[i]);
                    break;
            }
        }
        SingleMissionRewardItems.SortCategoryNo();
        // The queue is filled and sorted before the popup is queued, so the controller finds the
        // items ready when it opens.
        QueueManager.QueueSingleMissionReward();
    }
}
