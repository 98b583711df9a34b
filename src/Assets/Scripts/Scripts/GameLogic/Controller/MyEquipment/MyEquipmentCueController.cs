/*
 * Fills a list view with the player's cues in sorted order. The list view asks GetMyCueSerialCount
 * for its length and CreateCueCard for each slot by index, so SortMyCueList must rebuild
 * CueSerials before the view is reset. When ReferenceManager.CueChangeData fires, the list is
 * re-sorted and reset and UpdateView is raised. Card buttons carry the cue serial in their ID,
 * which the click handlers read back to find the cue.
 */
using System.Collections.Generic;
using LordeTec;

public class MyEquipmentCueController : Controller
{
    public delegate void _UpdateView();
    /// <summary>
    /// Raised after an equipped-cue change has re-sorted the list; the menu controller hooks it to
    /// refresh the cue tab's alarm icon.
    /// </summary>
    public event _UpdateView UpdateView;

    private MyEquipmentCueVP VP = null;
    /// <summary>
    /// Row order for the list view: slot i of the view shows the cue with serial
    /// CueSerials[i].serial.
    /// </summary>
    private List<CueOrder> CueSerials = new List<CueOrder>();
    private class CueOrder
    {
        public long serial;
        public int orderName;
    }

    public MyEquipmentCueController(MyEquipmentCueVP vp)
    {
        // Paired with the removal in Unsubscribe.
        ReferenceManager.CueChangeData += UpdateEquippedCue;

        VP = vp;
        VP.m_ListView.OnUpdateItem = CreateCueCard;
        vp.m_ListView.OnGetItemCount = GetMyCueSerialCount;
    }
    
    protected override void InitData()
    {
       
    }

    protected override void ResetData()
    {
        
    }

    public override void Unsubscribe()
    {
        ReferenceManager.CueChangeData -= UpdateEquippedCue;
    }

    public override void ShowView()
    {
        base.ShowView();
        VP.Show();
        SortMyCueList();
        VP.m_ListView.Init();
        VP.m_ListView.Reset();
    }

    public override void HideView()
    {
        base.HideView();
        VP.Hide();
    }
    
    public void SortMyCueList()
    {
        CueSerials.Clear();
        foreach (CueData cue in CueModel.MyCueData.Values)
        {
            // The sort key is parsed from a string, so int.Parse throws FormatException if
            // CueOrderSort returns anything non-numeric.
            int cueOrderNumber = int.Parse(CueUtils.CueOrderSort(cue));
            CueOrder newOrder = new CueOrder();
            newOrder.serial = cue.Serial;
            newOrder.orderName = cueOrderNumber;
            if (!CueSerials.Contains(newOrder))
                CueSerials.Add(newOrder);
        }

        // Ascending by order number; List.Sort is not stable, so cues with equal numbers may
        // change places between sorts.
        CueSerials.Sort((CueOrder a, CueOrder b) => a.orderName < b.orderName ? -1 : a.orderName > b.orderName ? 1 : 0);
    }

    private void CreateCueCard(int index, UnityEngine.GameObject go)
    {
        long serial = CueSerials[index].serial; 
        CueMyEquipmentCardVP vp = go.GetComponent<CueMyEquipmentCardVP>();
        CueData data = CueModel.MyCueData[serial];
        go.transform.localScale = UnityEngine.Vector3.one;
        vp.Set(data);
		
        // A GameObject passed here may already have been bound; a nonzero ID marks a button whose
        // handler is attached, so the handler is added once and the ID is just retargeted to the
        // current cue.
        if (vp.CardButton.ID == 0)
            vp.CardButton.Clicked += OnClickCueDetail;
        vp.CardButton.ID = data.Serial;

        if (vp.UseButton.ID == 0)
            vp.UseButton.Clicked += OnClickCueChange;
        vp.UseButton.ID = data.Serial;

        if (vp.DisassembleButton.ID == 0)
            vp.DisassembleButton.Clicked += OnClickCueDisassemble;
        vp.DisassembleButton.ID = data.Serial;

        // The upgrade highlight is checked only for the equipped cue.
        if (CueModel.IsMyEquippedCue(data.Serial))
            CueUpgradeCheck(data, vp);

        go.name = data.Serial.ToString();
    }

    private int GetMyCueSerialCount()
    {
        return CueSerials.Count;
    }

    private void UpdateEquippedCue()
    {
        SortMyCueList();
        VP.m_ListView.Reset();
        if(UpdateView != null)
            UpdateView();
    }

    private void OnClickCueDetail()
    {
        // UIButton.current is the clicked button; its ID holds the serial stored in CreateCueCard.
        UIModelManager.UpgradeMenu.SetCurrentCueData(CueModel.MyCueData[((UIButtonX)UIButton.current).ID]);
        ReferenceManager.ShowCueUpgradeMenu();
    }

    private void OnClickCueDisassemble()
    {
        if (!CueUtils.IsCueDisassemblePossible(CueModel.MyCueData[((UIButtonX)UIButton.current).ID]))
            return;

        UIModelManager.UpgradeMenu.SetCurrentCueData(CueModel.MyCueData[((UIButtonX)UIButton.current).ID]);
        ReferenceManager.ShowCueDisassemblePopup();
        ReferenceManager.CreateTranscendGrid();
    }

    private void OnClickCueChange()
    {
        CueData cueData = CueModel.MyCueData[((UIButtonX)UIButton.current).ID];
        // Pressing use on the cue that is already equipped sends no request.
        if (CueModel.IsMyEquippedCue(cueData.Serial))
            return;
        
        NetworkSession.Instant.On_rq_cue_change(cueData.Serial);
    }

    private void CueUpgradeCheck(CueData cueData, CueMyEquipmentCardVP vp)
    {
        if (CueUtils.CueUpgradeCheck(cueData))
            vp.Upgrade();
    }
}
