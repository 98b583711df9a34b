/*
 * Keeps one card per owned material in the consumables grid, keyed by material serial. The first
 * ShowView builds cards for every entry of InventoryModel.MyMaterialsSerial. Each later ShowView
 * does three things: it refreshes existing cards in place, adds cards for new serials, and
 * destroys cards whose serial is no longer in InventoryModel.MaterialSerials. Each pass then
 * resets the list view.
 */
using System.Collections.Generic;
using LordeTec;

public class MyEquipmentConsumablesController : Controller
{
    private MyEquipmentConsumablesVP VP = null;
    /// <summary>
    /// True until the first ShowView; it decides between building every card and the incremental
    /// update.
    /// </summary>
    private bool firstCreation = true;
    /// <summary>
    /// Card view per material serial; its key set is what UpdateMaterials compares against the
    /// inventory.
    /// </summary>
    private Dictionary<long, MaterialsCardVP> materialsCard = new Dictionary<long, MaterialsCardVP>();

    public MyEquipmentConsumablesController(MyEquipmentConsumablesVP vp)
    {
        VP = vp;
    }

    #region Override functions...

    public override void Unsubscribe()
    {
        
    }

    public override void ShowView()
    {
        VP.Show();
        base.ShowView();

        if (firstCreation)
            CreateMaterials();
        else
            UpdateMaterials();
    }

    public override void HideView()
    {
        base.HideView();
        VP.Hide();
    }

    protected override void InitData()
    {
        
    }

    protected override void ResetData()
    {
        
    }
    #endregion Override functions...
    #region Other functions...

    private void CreateMaterials()
    {
        // Cleared up front, so every later ShowView takes the incremental update path.
        firstCreation = false;

        foreach (MaterialData materialData in InventoryModel.MyMaterialsSerial.Values)
            CreateMaterialCard(materialData);

        VP.SoftReset();
    }

    private void UpdateMaterials()
    {
		// 보유 재료 정보 갱신, 새 재료는 카드 생성
        foreach (MaterialData materialData in InventoryModel.MyMaterialsSerial.Values)
        {
            if (materialsCard.ContainsKey(materialData.Serial))
                materialsCard[materialData.Serial].Set(materialData);
            else
                CreateMaterialCard(materialData);
        }

		// 소모된 재료 삭제
        List<long> cardKey = new List<long>(materialsCard.Keys);
        // The keys are copied into a list first because removing from a Dictionary while
        // enumerating it throws.
        for (int i = 0; i < cardKey.Count; i++)
        {
            long data = cardKey[i];
            if (InventoryModel.MaterialSerials.Contains(data))
                continue;
            materialsCard[data].gameObject.SetActive(false);
            NetData.Instant.Destroyer(materialsCard[data].gameObject);
            materialsCard.Remove(data);
        }
				
        VP.FullReset();
    }

    private void CreateMaterialCard(MaterialData materialData)
    {
        // A material with no table row gets no card and no dictionary entry, so each later update
        // tries to create it again and logs again.
        if (TableUtil.materialTable(materialData.Index) == null)
        {
            LogFile.Write("정의되지 않은 Index가 들어왔습니다. / Index = " + materialData.Index);
            return;
        }

        UnityEngine.GameObject go = NetData.Instant.Instantiater(VP.MaterialTemplate);
        UnityEngine.Transform trans = go.transform;
        trans.parent = VP.GridTransform;
        trans.localScale = UnityEngine.Vector3.one;
        trans.localPosition = UnityEngine.Vector3.zero;
        // The card is named by material index, not serial, so two cards of the same material share
        // a name.
        go.name = materialData.Index.ToString();

        MaterialsCardVP vp = go.GetComponent<MaterialsCardVP>();
        materialsCard.Add(materialData.Serial, vp);

        vp.Set(materialData);
    }

    #endregion Other functions...
}
