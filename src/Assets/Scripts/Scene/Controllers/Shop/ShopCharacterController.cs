/*
 * Hosts three shop sub-panels (direct buy, character cards and messages) and switches between them
 * with the toggles found under the view's Toggles child. The toggles are sorted by name so that
 * toggle i maps to categoryControllers[i]. ShowView opens the character card panel first, and each
 * toggle change hides the current panel and shows the one whose toggle is on. Unsubscribe and
 * ResetData are passed down to every sub-panel.
 */
using UnityEngine;
using LordeTec;

public class ShopCharacterController : Controller
{
    public ShopCharacterVP VP;

    /// <summary>
    /// The sub-panel currently shown; it is null after ResetData.
    /// </summary>
    private Controller defaultMenu;
    private Controller[] categoryControllers;

    private ShopMessageController directBuyController;
    private ShopCharacterCardController characterCardController;
    private ShopMessageController messageController;

    private UIToggle[] togglesUI;

    public ShopCharacterController(ShopCharacterVP vp)
    {
        VP = vp;

        if (VP != null)
        {
            Transform toggleParent = VP.transform.Find("Toggles");

            if (toggleParent != null)
            {
                togglesUI = toggleParent.GetComponentsInChildren<UIToggle>(true);
                // Sorting by name keeps the toggle order in line with the categoryControllers
                // array built below, whatever order the hierarchy returns.
                System.Array.Sort(togglesUI, delegate(UIToggle s1, UIToggle s2) { return string.Compare(s1.name, s2.name); });

                foreach (UIToggle toggle in togglesUI)
                {
                    EventDelegate.Add(toggle.onChange, OnClickCategoryToggle);
                }
            }
        }

        directBuyController = new ShopMessageController(VP.DirectBuyVP);
        characterCardController = new ShopCharacterCardController(VP.CharacterCardVP);
        messageController = new ShopMessageController(VP.ShopMessageVP);

        defaultMenu = directBuyController;

        categoryControllers = new Controller[]
        {
            directBuyController,
            characterCardController,
            messageController
        };

        if (NetworkSession.Verify())
        {
        }
    }

    public override void Unsubscribe()
    {
        for (int i = 0; i < categoryControllers.Length; i++)
        {
            if (categoryControllers[i] != null)
            {
                categoryControllers[i].Unsubscribe();
            }
        }

        if (NetworkSession.Verify())
        {
        }
    }

    public override void ShowView()
    {
        VP.Show();
        base.ShowView();

        // Index 1 is the character card panel, so it opens first whichever toggle is set.
        if (categoryControllers.Length > 1)
        {
            defaultMenu = categoryControllers[1];
            defaultMenu.ShowView();
        }
    }

    protected override void InitData()
    {

    }

    /// <summary>
    /// Shows the panel of the first toggle that is on. Choosing the panel already shown does
    /// nothing, and nothing changes when no toggle is on.
    /// </summary>
    private void OnClickCategoryToggle()
    {
        for (int i = 0; i < togglesUI.Length; ++i)
        {
            if (togglesUI[i].value)
            {
                if (defaultMenu != null)
                {
                    if (defaultMenu == categoryControllers[i])
                        break;

                    defaultMenu.HideView();
                }

                defaultMenu = categoryControllers[i];
                defaultMenu.ShowView();
                break;
            }
        }
    }

    public override void HideView()
    {
        base.HideView();
        VP.Hide();
    }

    protected override void ResetData()
    {
        for (int i = 0; i < categoryControllers.Length; i++)
        {
            categoryControllers[i].HideView();            
        }

        defaultMenu = null;
    }
}
