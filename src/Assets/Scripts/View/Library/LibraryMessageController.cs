/*
 * Shows the message pack list. The first ShowView creates one card per entry in
 * TableUtil.messageTableDics; later calls only reset the grid without rebuilding it.
 */
using UnityEngine;
using System.Collections.Generic;
using LordeTec;

public class LibraryMessageController : Controller
{
    private LibraryMessageVP VP;

    private bool firstCreation = true;

    public LibraryMessageController(LibraryMessageVP vp)
    {
        VP = vp;
    }

    public override void Unsubscribe()
    {
    }

    public override void ShowView()
    {
        VP.Show();
        base.ShowView();

        if (firstCreation) CreateMessagePack();
        else UpdateMessagePack();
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

    void CreateMessagePack()
    {
        firstCreation = false;

        foreach (KeyValuePair<int, List<BS_MESSAGETABLE>> pair in TableUtil.messageTableDics)
        {
            GameObject pack = MonoSingleton<NetData>.Instant.Instantiater(VP.MessageTemplate);

            Transform trans = pack.transform;
            trans.parent = VP.GridTransform;
            trans.localScale = Vector3.one;

            // The name prefix records ownership at creation time: "0_" when the key is not in
            // myMessagePacks and "1_" when it is, so an owned key 12 gives "1_12".
            // UpdateMessagePack does not rename the cards.
            if (!MonoSingleton<NetData>.Instant.AccountProfile.account.myMessagePacks.Contains(pair.Key))
            {
                pack.name = "0_" + pair.Key.ToString();
            }
            else
            {
                pack.name = "1_" + pair.Key.ToString();
            }

            // The card is set from the index of the first row in the pack's list, so an empty list
            // would throw here.
            pack.GetComponent<ChatPackCardVP>().Set(TableUtil.messageTableDics[pair.Key][0].index);
        }

        VP.SoftReset();
    }

    void UpdateMessagePack()
    {
        VP.FullReset();
    }

}
