/*
 * Shows the player's message packs as cards in a grid. The first ShowView creates a card for each
 * index in the account's myMessagePacks. Later ShowViews add cards only for indices not yet in
 * messagePackIndex, so existing cards are never removed or refreshed. Each pass ends with a list
 * reset.
 */
using System.Collections.Generic;
using LordeTec;

public class MyEquipmentMessageController : Controller
{
    private MyEquipmentMessageVP VP = null;
    /// <summary>
    /// The account object is captured at construction, and later reads of myMessagePacks go through
    /// this same reference.
    /// </summary>
    private ProfileAccount myInventory = null;
    private bool firstCreation = true;
    /// <summary>
    /// Pack indices that already have a card; UpdateMessagePack skips these.
    /// </summary>
    private HashSet<int> messagePackIndex = new HashSet<int>();
    public MyEquipmentMessageController(MyEquipmentMessageVP vp)
    {
        VP = vp;
        myInventory = NetData.Instant.AccountProfile.account;
    }

    public override void Unsubscribe()
    {
        
    }

    public override void ShowView()
    {
        VP.Show();
        base.ShowView();

        if (firstCreation)
            CreateMessagePack();
        else
            UpdateMessagePack();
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

    #region Other functions...

    private void CreateMessagePack()
    {
        firstCreation = false;

        foreach (int packIndex in myInventory.myMessagePacks)
            CreateMessageCard(packIndex);

        VP.SoftReset();
    }

    private void UpdateMessagePack()
    {
        foreach (int packIndex in myInventory.myMessagePacks)
        {
            if (messagePackIndex.Contains(packIndex))
                continue;
            CreateMessageCard(packIndex);
        }

        VP.FullReset();
    }

    private void CreateMessageCard(int index)
    {
        UnityEngine.GameObject go = NetData.Instant.Instantiater(VP.MessageTemplate);
        UnityEngine.Transform trans = go.transform;
        trans.parent = VP.GridTransform;
        trans.localScale = UnityEngine.Vector3.one;
        trans.localPosition = UnityEngine.Vector3.zero;
        go.name = index.ToString();

        ChatPackCardVP vp = go.GetComponent<ChatPackCardVP>();
        // The owned label is hidden on every card in this list.
        vp.OwnedLabel.gameObject.SetActive(false);
        messagePackIndex.Add(index);

        vp.Set(index);
    }
    #endregion Other functions...
}
