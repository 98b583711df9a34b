/*
 * Shows toasts for rewards taken from posts, using data in UIModelManager.ReceivePostMenu. The
 * OpenReceivePostPopup event calls ShowView(bool). A single post yields one toast built from
 * ReadPost. Several posts yield a queue of messages built from the totals and the per-type index
 * lists. Queued toasts appear one at a time, each 0.3 s after the last, through a coroutine
 * started on the NetData singleton.
 */
using UnityEngine;
using System.Text;
using System.Collections;
using System.Collections.Generic;

using LordeTec;

public class ReceivePostPopupController : PopupController
{
    /// <summary>
    /// VP and receivePost are static, so every instance shares them and the latest constructor call
    /// sets both.
    /// </summary>
    static ReceivePostPopupVP VP;
    static ReceivePostMenuModel receivePost;

    /// <summary>
    /// Index of the next queued toast to show; reset to 0 each time a new queue is built.
    /// </summary>
    int toastCount = 0;
    //하나의 string toast 메시지에서 string을 바로 bulider에 append하여 계산하도록하여 최대한 가비지를 아낀다.
    StringBuilder builder = new StringBuilder();

    //던전 이펙트 보상 -> 마테리얼 1개 3개 -> Toast 4개 동시에 출력. 이 문제를 Toast Queue를 통해 해결       
    BetterList<string> ToastQueue = new BetterList<string>();
    /// <summary>
    /// One WaitForSeconds is reused for every step. The field initializer can read QUEUE_DELAY
    /// because it is a constant.
    /// </summary>
    WaitForSeconds delay = new WaitForSeconds(QUEUE_DELAY);
    const float QUEUE_DELAY = 0.3f;
        
    public ReceivePostPopupController(PopupVP popupVP) : base(popupVP)
    {
        VP = (ReceivePostPopupVP) popupVP;
        receivePost = UIModelManager.ReceivePostMenu;        
        // The event is wired to ShowView(bool), not to the empty parameterless override.
        ReferenceManager.OpenReceivePostPopup += ShowView;
    }

    public override void Unsubscribe()
    {
        base.Unsubscribe();
        ReferenceManager.OpenReceivePostPopup -= ShowView;
    }

    protected override void InitData()
    {
        // Both panels are hidden first. Only a CUE item turns the cue panel back on, and the
        // currency panel stays hidden for every type.
        VP.Cue.SetActive(false);
        VP.Currency.SetActive(false);
        
        switch (receivePost.CurrReceiveItemType)
        {
            case ReceivePostMenuModel.ReceiveItemType.COIN:
            case ReceivePostMenuModel.ReceiveItemType.CASH:
            case ReceivePostMenuModel.ReceiveItemType.SILVER_TROPHY:
            case ReceivePostMenuModel.ReceiveItemType.GOLD_TROPHY:
            case ReceivePostMenuModel.ReceiveItemType.CRYSTAL:
            case ReceivePostMenuModel.ReceiveItemType.MATERIAL:
            case ReceivePostMenuModel.ReceiveItemType.ARENATICKET:
            case ReceivePostMenuModel.ReceiveItemType.CUE_COUPON:
                break;

            case ReceivePostMenuModel.ReceiveItemType.CUE:
                VP.Cue.SetActive(true);
                break;

            case ReceivePostMenuModel.ReceiveItemType.CUEPIECE:
                break;
        }
    }
    
    void ShowView(bool isMultiplePosts)
    {
        if (isMultiplePosts)
        {
            ShowMultiPost();
        }
        else
        {
            ShowSinglePost();
        }
    }

    /// <summary>
    /// Left empty and without a base call, so opening produces only the toasts.
    /// </summary>
    public override void ShowView()
    {
    }

    //하나의 메일만 읽은 경우
    void ShowSinglePost()
    {
        // The shared builder is cleared before use. ToString copies its contents into a new
        // string, so the builder can be reused at once.
        builder.Length = 0;

        // Each type builds one message from localized parts and the post's amount; CUE has no case
        // here and produces no toast. Example: a coin post with ItemAmount 500 gives the text of
        // key 12100205, a space, 500, a space, then the text of key 12100203.
        switch (receivePost.CurrReceiveItemType)
        {
            case ReceivePostMenuModel.ReceiveItemType.COIN:
                CreateToast(builder.Append(Localization.Get("12100205")).Append(" ")
                                   .Append(receivePost.ReadPost.ItemAmount).Append(" ")
                                   .Append(Localization.Get("12100203")).ToString());
                break;

            case ReceivePostMenuModel.ReceiveItemType.CASH:
                CreateToast(builder.Append(Localization.Get("12100205")).Append(" ")
                                   .Append(receivePost.ReadPost.ItemAmount).Append(" ")
                                   .Append(Localization.Get("12100204")).ToString());
                break;

            case ReceivePostMenuModel.ReceiveItemType.SILVER_TROPHY:
                CreateToast(builder.Append(Localization.Get("12100205")).Append(" ")
                                   .Append(receivePost.ReadPost.ItemAmount).Append(" ")
                                   .Append(Localization.Get("22000292")).ToString());
                    break;

            case ReceivePostMenuModel.ReceiveItemType.GOLD_TROPHY:
                CreateToast(builder.Append(Localization.Get("12100205")).Append(" ")
                                  .Append(receivePost.ReadPost.ItemAmount).Append(" ")
                                  .Append(Localization.Get("22044001")).ToString());
                break;

            case ReceivePostMenuModel.ReceiveItemType.CRYSTAL:
                CreateToast(builder.Append(Localization.Get("22000383")).Append(" ")
                                   .Append(receivePost.ReadPost.ItemAmount).Append(" ")
                                   .Append(Localization.Get("22000380")).ToString());
                break;

            case ReceivePostMenuModel.ReceiveItemType.MATERIAL:
                // The material name comes from the material table entry for ItemIndex, and the
                // amount is formatted into the 22000234 string. Arena tickets and cue coupons use
                // the same lookup.
                CreateToast(builder.Append(Localization.Get("12100205")).Append(" ")
                    .Append(Localization.Get(TableUtil.materialTable(receivePost.ReadPost.ItemIndex).Material_Name.ToString())).Append(" ")
                    .Append(string.Format(Localization.Get("22000234"), receivePost.ReadPost.ItemAmount)).ToString());
                break;

            case ReceivePostMenuModel.ReceiveItemType.CUEPIECE:
                // Cue pieces are named through CueUtils from ItemIndex and use the 22000235 amount
                // string.
                CreateToast(builder.Append(Localization.Get("12100205")).Append(" ")
                    .Append(CueUtils.CueNameFromCuePieceIndex(receivePost.ReadPost.ItemIndex)).Append(" ")
                    .Append(string.Format(Localization.Get("22000235"), receivePost.ReadPost.ItemAmount)).ToString());
                break;

            case ReceivePostMenuModel.ReceiveItemType.ARENATICKET:
                CreateToast(builder.Append(Localization.Get("12100205")).Append(" ")
                    .Append(Localization.Get(TableUtil.materialTable(receivePost.ReadPost.ItemIndex).Material_Name.ToString())).Append(" ")
                    .Append(string.Format(Localization.Get("22000234"), receivePost.ReadPost.ItemAmount)).ToString());
                break;

            case ReceivePostMenuModel.ReceiveItemType.CUE_COUPON:
                CreateToast(builder.Append(Localization.Get("12100205")).Append(" ")
                    .Append(Localization.Get(TableUtil.materialTable(receivePost.ReadPost.ItemIndex).Material_Name.ToString())).Append(" ")
                    .Append(string.Format(Localization.Get("22000234"), receivePost.ReadPost.ItemAmount)).ToString());
                break;
        }
    }
    
    //여러개의 메일을 동시에 받은 경우
    void ShowMultiPost()
    {
        // The queue is rebuilt from scratch on each call.
        ToastQueue.Clear();

        // Each total adds one toast only when positive, in the order gold, silver trophy, gold
        // trophy.
        if (receivePost.TotalGoldAmount > 0)
        {
            builder.Length = 0;
            ToastQueue.Add(builder.Append(Localization.Get("12100205")).Append(" ")
                                  .Append(receivePost.TotalGoldAmount).Append(" ")
                                  .Append(Localization.Get("12100203")).ToString());
        }

        if (receivePost.TotalSilverTrophyAmount > 0)
        {
            builder.Length = 0;
            ToastQueue.Add(builder.Append(Localization.Get("22000293")).Append(" ")
                                  .Append(string.Format(Localization.Get("22000234"),
                                                        receivePost.TotalSilverTrophyAmount)).ToString());
        }

        if (receivePost.TotalGoldTrophyAmount > 0)
        {
            builder.Length = 0;
            ToastQueue.Add(builder.Append(Localization.Get("22044000")).Append(" ")
                                  .Append(string.Format(Localization.Get("22000234"),
                                                        receivePost.TotalGoldTrophyAmount)).ToString());
        }

        //큐피스
        for (var i = 0;  i < receivePost.CuePieceIndexList.Count; i++)
        {
            // Each list holds positions into ReadPosts, not item indices; the item index and
            // amount are read from that post.
            int index = receivePost.CuePieceIndexList[i];
            builder.Length = 0;
            ToastQueue.Add(builder.Append(Localization.Get("12100205")).Append(" ")
                .Append(CueUtils.CueNameFromCuePieceIndex(receivePost.ReadPosts[index].ItemIndex)).Append(" ")
                .Append(string.Format(Localization.Get("22000235"), receivePost.ReadPosts[index].ItemAmount)).ToString());
        }

        //재료
        for (var i = 0; i < receivePost.MaterialIndexList.Count; i++)
        {
            int index = receivePost.MaterialIndexList[i];
            builder.Length = 0;
            ToastQueue.Add(builder.Append(Localization.Get("12100205")).Append(" ")
                .Append(Localization.Get(TableUtil.materialTable(receivePost.ReadPosts[index].ItemIndex).Material_Name.ToString())).Append(" ")
                .Append(string.Format(Localization.Get("22000234"), receivePost.ReadPosts[index].ItemAmount)).ToString());
        }

        // 대전 입장권
        for (var i = 0; i < receivePost.ArenaTicketIndexList.Count; i++)
        {
            int index = receivePost.ArenaTicketIndexList[i];
            builder.Length = 0;
            ToastQueue.Add(builder.Append( Localization.Get("12100205")).Append(" ")
                .Append(Localization.Get(TableUtil.materialTable(receivePost.ReadPosts[index].ItemIndex).Material_Name.ToString())).Append(" ")
                .Append(string.Format(Localization.Get("22000234"), receivePost.ReadPosts[index].ItemAmount)).ToString());
        }

        //쿠폰
        for (var i = 0; i < receivePost.CueCouponIndexList.Count; i++)
        {
            int index = receivePost.CueCouponIndexList[i];
            builder.Length = 0;
            ToastQueue.Add(builder.Append(Localization.Get("12100205")).Append(" ")
                .Append(Localization.Get(TableUtil.materialTable(receivePost.ReadPosts[index].ItemIndex).Material_Name.ToString())).Append(" ")
                .Append(string.Format(Localization.Get("22000234"), receivePost.ReadPosts[index].ItemAmount)).ToString());
        }

        // Worked example: a gold total of 100 and two material posts make three entries. The first
        // shows now, the second after 0.3 s and the third after 0.6 s.
        toastCount = 0;
        IterateQueue();
    }

    IEnumerator QueueDelay()
    {
        yield return delay;
        IterateQueue();
    }
    
    void IterateQueue()
    {
        // Stops the chain once every entry is shown; with an empty queue nothing appears and no
        // coroutine starts.
        if (toastCount >= ToastQueue.size) return;
        CreateToast(ToastQueue[toastCount]);
        toastCount++;
        // The coroutine runs on the NetData singleton, which waits QUEUE_DELAY and then calls back
        // here for the next entry.
        MonoSingleton<NetData>.Instant.StartCoroutiner(QueueDelay());
    }

    void CreateToast(string text)
    {
        // The toast is cloned from VP.ToastTemplate and placed under the PopupMenu transform; the
        // clone must carry a PostReceiveToastVP component.
        GameObject ReceiveToastInstance = MonoSingleton<NetData>.Instant.Instantiater(VP.ToastTemplate);
        ReceiveToastInstance.transform.parent = PopupMenu.Instant.transform;
        ReceiveToastInstance.GetComponent<PostReceiveToastVP>().SetText(text);       
    }
}
