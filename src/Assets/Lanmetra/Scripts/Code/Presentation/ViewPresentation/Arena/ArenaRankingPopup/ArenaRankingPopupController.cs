/*
 * Drives the arena ranking wrap list. On show, and whenever the VP raises GridResetEvent after a
 * ranking response, it counts the rows in arenaVP.rankList and switches between the empty notice
 * and the own-rank card. The base wrap logic then places the items, and each one is filled through
 * ArenaCardVP.SetCard. Unsubscribe has to run to detach both handlers that the constructor
 * attaches to the VP.
 */
using UnityEngine;
using System;

/// <summary>
/// Arena ranking popup controller.
/// </summary>
public class ArenaRankingPopupController : WrapContentController
{
    private ArenaRankingPopupVP VP;
    
    bool inFocus = false;
    
    public ArenaRankingPopupController(WrapContentVP wrapContentVP) : base (wrapContentVP as WrapContentVP)
    {
        VP = (wrapContentVP as ArenaRankingPopupVP);
        VP.GridResetEvent += PopulateData;
        wrapContentVP.StartDummyFinish += OnEventStartDummyFinish;
        
        inFocus = false;
    }
    
    public override void Unsubscribe ()
    {
        base.Unsubscribe ();
        VP.GridResetEvent -= PopulateData;
        wrapContentVP.StartDummyFinish -= OnEventStartDummyFinish;
    }
    
    public override void InitData()
    {
        base.InitData();
        inFocus = false;
        VP.InitSettingTapMenu();    //Tap Toggle만 단순 Setting. (Rank List는 따로 Protocol)
    }
    public override void ShowView ()
    {
        base.ShowView ();
        PopulateData();         //갱신당시 UI Rank List정보만 Setting됨
    }
    
    public void InFocus()
    {
        this.inFocus = true;
    }
    
    protected override void PopulateData()
    {
        if(VP.arenaVP.rankList != null)
        {
            // A null rankList counts as zero rows, which shows the notice label and hides the
            // own-rank card.
            dataCount = VP.arenaVP.rankList.userSerial.Count;       //서버에서 받은 랭킹 리스트수
        }
        else
        {
            dataCount = 0;
        }
        
        if(dataCount <= 0)            //데이터 없을 때 팝업 처리
        {
            VP.noticeLabel.gameObject.SetActive(true);
            VP.MyRankCardTransform.gameObject.SetActive(false);
        }
        else
        {
            VP.noticeLabel.gameObject.SetActive(false);
            VP.MyRankCardTransform.gameObject.SetActive(true);
        }
        
        base.PopulateData();
        VP.WrapContent.SortAlphabetically();
    }
    
    protected override void SetItemData(GameObject go, int wrapIndex, int realIndex)
    {
        base.SetItemData(go, wrapIndex, realIndex);
    }
    
    protected override void SetData(Transform scrollItemTransform, int wrapIndex, int realIndex)
    {
        base.SetData(scrollItemTransform, wrapIndex, realIndex);
        // With no rows the base still lays out the items, but no card is filled, so SetCard never
        // indexes into empty lists.
        if(dataCount == 0)
            return;
        
        // wrapIndex picks the reused grid object, and realIndex picks the ranking row it shows.
        VP.GridItem[wrapIndex].GetComponent<ArenaCardVP>().SetCard(realIndex);
    }
    
    private void PopulateMyRankData()
    {
        if(VP.arenaVP.myInfo.arenaRank > 5)
        {
            VP.MyRankCardTransform.gameObject.SetActive(true);
            VP.MyRankCardTransform.localPosition = VP.DefaultMyCardPos();
        }
        else
        {
            VP.MyRankCardTransform.gameObject.SetActive(false);
        }
    }
    
    #region EventHandler
    public void OnEventStartDummyFinish()
    {
        // Repositions the grid items once the wrap VP reports that its dummy start sequence has
        // finished.
        base.PopulateTransform();
    }
    #endregion
}
