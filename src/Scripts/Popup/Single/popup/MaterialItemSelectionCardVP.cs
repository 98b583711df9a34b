/*
 * Extends a material card with plus and minus buttons that set how many of an owned material are
 * selected. The count lives in the bound data's SelectionCount and is shown as selected/owned. Set
 * shows the minus button only when something is selected, and the plus button only while the
 * selection is below the owned count. The click handlers change the count by one and keep the same
 * label and buttons in step.
 */
using LordeTec;
using UnityEngine;

public class MaterialItemSelectionCardVP : MaterialsCardVP
{
    public UIButtonX AddItemButton;
    public UIButtonX RemoveItemButton;

    public MaterialData CurrentData;

    //##########################################################
    #region INITIALIZE
    //##########################################################
    void Awake()
    {
        AddItemButton.Clicked += OnClickAddItemButton;
        RemoveItemButton.Clicked += OnClickRemoveItemButton;
    }
    //##########################################################
    #endregion
    //##########################################################


    //##########################################################
    #region DATA_APPLY_UPDATE
    //##########################################################

    public override void Set(MaterialData data)
    {
        CurrentData = data;
        if (CurrentData.SelectionCount > 0)
        {
            RemoveItemButton.gameObject.SetActive(true);
        }
        else
        {
            RemoveItemButton.gameObject.SetActive(false);
        }

        if (CurrentData.SelectionCount >= CurrentData.Count)
        {
            AddItemButton.gameObject.SetActive(false);
        }
        else
        {
            AddItemButton.gameObject.SetActive(true);
        }

        AddItemButton.ID = data.Index;
        RemoveItemButton.ID = data.Index;
        
        // The label is written after base.Set, so it shows selected/owned: 2 selected of 5 owned
        // reads "2/5".
        base.Set(data);
        OwnAmountLabel.text = CurrentData.SelectionCount + "/" + CurrentData.Count;
    }
    //##########################################################
    #endregion
    //##########################################################

    //##########################################################
    #region EVENT_CLICK
    //##########################################################
    void OnClickAddItemButton()
    {
        CurrentData.SelectionCount++;
        OwnAmountLabel.text = CurrentData.SelectionCount + "/" + CurrentData.Count;
        
        // After an increment the count is at least 1, so minus reappears, for example on going
        // from 0 to 1.
        if(RemoveItemButton.gameObject.activeSelf == false && CurrentData.SelectionCount > 0)
        {
            RemoveItemButton.gameObject.SetActive(true);
        }

        // Plus hides once the selection reaches the owned count, for example going from 4 to 5
        // with 5 owned.
        if(CurrentData.SelectionCount >= CurrentData.Count)
        {
            AddItemButton.gameObject.SetActive(false);
        }
    }

    void OnClickRemoveItemButton()
    {        
        CurrentData.SelectionCount--;
        OwnAmountLabel.text = CurrentData.SelectionCount + "/" + CurrentData.Count;

        // After a decrement from the limit, plus reappears, for example going from 5 to 4 with 5
        // owned.
        if(AddItemButton.gameObject.activeSelf == false && CurrentData.SelectionCount < CurrentData.Count)
        {
            AddItemButton.gameObject.SetActive(true);
        }

        // Minus hides when the selection returns to zero.
        if (CurrentData.SelectionCount <= 0)
        {            
            RemoveItemButton.gameObject.SetActive(false);
        }
    }
    //##########################################################
    #endregion
    //##########################################################
}
