/*
 * Fills a popup's grid with reward entries, one clone of the ObtainItem template per reward. The
 * rewards come from one of five inputs: a mission record, attendance lists titled by popup type or
 * by day, a roulette result, or parallel type/index/amount arrays. After any input check, each
 * overload destroys the grid's old children and sets title and subtitle. For each entry it clones
 * the template, shows either the 'type' sprite or the 'texture' image by reward kind, fills the
 * icon and 'amount' text, and destroys the entry when a table lookup fails. It then lays the grid
 * out with ObtainGrid.Reposition unless it returned early. The roulette overload hides the entry
 * after a SPECIAL reward under it until FirstEnd_SpecialShowTween reveals it.
 */
using System.Collections.Generic;
using LordeTec;
using UnityEngine;

/// <summary>
/// ObtainItem must have children named 'type' (UISprite), 'texture' (UITexture) and 'amount'
/// (UILabel), because every fill path finds them by those names with FindChild and dereferences the
/// result at once, so a missing child throws.
/// </summary>
public class EventObtainPopupVP : PopupVP
{
    [Header("MAIN")]
    public UILabel PopupTitle;
    public UILabel SubTitle;
    public Transform ObtainItem;
    /// <summary>
    /// Every shown entry is a direct child of this grid, and its Reposition is what places them. An
    /// entry parented elsewhere, such as the hidden follower of a SPECIAL reward, is not placed by
    /// it.
    /// </summary>
    public UIGrid ObtainGrid;
    /// <summary>
    /// The mission, typed attendance and roulette overloads reset and replay this pop-in scale
    /// tween. The day-titled attendance overload and the array overload leave it untouched.
    /// </summary>
    public TweenScale TweenScale;

	/// <summary>
	/// Effect prefab cloned under each SPECIAL roulette entry, at that entry's local origin with
	/// unit scale.
	/// </summary>
	public GameObject RouletteObtainParticle;
	/// <summary>
	/// Duration in seconds of both reveal rotations: the SPECIAL entry turning from 0 to 90
	/// degrees, and its follower turning from -180 to -90.
	/// </summary>
	const float ROULETTE_OBTAIN_SHOWTIME = 0.6f;
    
    /// <summary>
    /// Chooses the title key in the attendance and array overloads. Only the array overload has a
    /// case for ACCUMULATE_ATTEND; the typed attendance overload leaves the title as it was for
    /// that value.
    /// </summary>
    public enum PopupType
    {
        NORMAL = 0,
        ACCUMULATE_ATTEND = 1,
        EVENT = 2,

        EVENT_NEW = 3,
        EVENT_RETURN = 4
    }

    /// <summary>
    /// Only forwards to PopupVP.Show. None of the Setting_ObtainGrid overloads call Show, so
    /// content and display are set by separate calls.
    /// </summary>
    public override void Show()
    {
        base.Show();
    }

    public void Setting_ObtainGrid(BS_MISSIONINFO Data)
    {
        // The sound plays before any content is built, so it is heard even when the reward is
        // rejected further down.
        MonoSingleton<JukeBox>.Instant.Play("POOL_COM_TAB", false);

        // Resetting to the beginning before PlayForward replays the pop-in even when an earlier
        // fill left the tween at its end.
        TweenScale.ResetToBeginning();
        TweenScale.PlayForward();

        // Removes entries from any earlier fill, so the grid holds only this mission's entry.
        NGUITools.DestroyChildren(ObtainGrid.transform);

        PopupTitle.text = Localization.Get("22050026");
        SubTitle.text = string.Empty;

        // A mission yields a single entry, named after the mission index.
        GameObject objTemp = Instantiate(ObtainItem.gameObject) as GameObject;

        objTemp.transform.parent = ObtainGrid.transform;
        objTemp.transform.localScale = Vector3.one;
        objTemp.name = Data.index.ToString();

        objTemp.SetActive(true);

        // Reward types 2 and 7 show an image in 'texture', and every other type shows a sprite in
        // 'type'. Exactly one of the two children is left active.
        if (Data.Reward_Type == 2 || Data.Reward_Type == 7)
        {
            objTemp.transform.FindChild("type").gameObject.SetActive(false);
            objTemp.transform.FindChild("texture").gameObject.SetActive(true);
        }
        else
        {
            objTemp.transform.FindChild("type").gameObject.SetActive(true);
            objTemp.transform.FindChild("texture").gameObject.SetActive(false);
        }

        switch (Data.Reward_Type)
        {
            case 1:
                // Type 1 picks the sprite by Reward_Index: 1 gold, 2 rubi, 3 crystal, 5
                // silverTrophy, 12 goldTrophy. Any other index keeps the template's sprite and
                // amount text as cloned.
                switch (Data.Reward_Index)
                {
                    case 1:
                        objTemp.transform.FindChild("type").GetComponent<UISprite>().spriteName = "gold";
                        objTemp.transform.FindChild("amount").GetComponent<UILabel>().text = string.Format(Localization.Get("22050008"), Data.Reward_Value);
                        break;

                    case 2:
                        objTemp.transform.FindChild("type").GetComponent<UISprite>().spriteName = "rubi";
                        objTemp.transform.FindChild("amount").GetComponent<UILabel>().text = string.Format(Localization.Get("22050008"), Data.Reward_Value);
                        break;

                    case 3:
                        objTemp.transform.FindChild("type").GetComponent<UISprite>().spriteName = "crystal";
                        objTemp.transform.FindChild("amount").GetComponent<UILabel>().text = string.Format(Localization.Get("22050008"), Data.Reward_Value);
                        break;

                    case 5:
                        objTemp.transform.FindChild("type").GetComponent<UISprite>().spriteName = "silverTrophy";
                        objTemp.transform.FindChild("amount").GetComponent<UILabel>().text = string.Format(Localization.Get("22050008"), Data.Reward_Value);
                        break;

                    case 12:
                        objTemp.transform.FindChild("type").GetComponent<UISprite>().spriteName = "goldTrophy";
                        objTemp.transform.FindChild("amount").GetComponent<UILabel>().text = string.Format(Localization.Get("22050008"), Data.Reward_Value);
                        break;
                    
                    default:
                        break;
                }
                break;

            case 2:
                // Reward_Index is the cue table key. A missing row destroys the clone and returns,
                // which skips Reposition and leaves the grid empty.
                BS_CUETABLE Cue = TableUtil.cueTable(Data.Reward_Index);
                if (Cue == null)
                {
                    Destroy(objTemp);
                    return;
                }

                string CueName = Localization.Get(Cue.cue_Name.ToString());
                // The image path uses the cue row's own index; for example, index 12 gives
                // GUI/UI_Table/UI_CueProfile/12.png. The 'as' cast yields null if the loaded asset
                // is not a Texture2D.
                string CueResources = "GUI/UI_Table/UI_CueProfile/" + Cue.index + ".png";
                objTemp.transform.FindChild("texture").GetComponent<UITexture>().mainTexture = ScriptSingleton<AssetFiles>.Instant.LoadAsset(CueResources) as Texture2D;
                // This key formats two slots: the count first, then the localized cue name.
                objTemp.transform.FindChild("amount").GetComponent<UILabel>().text = string.Format(Localization.Get("12300015"), Data.Reward_Value, CueName);
                break;

            case 6:
                // The material row's Icon_Name becomes the sprite. A missing row is logged with
                // the index and aborts the fill, as the cue case does.
                BS_MATERIAL Data_Meterial = TableUtil.materialTable(Data.Reward_Index);
                if (Data_Meterial == null)
                {
                    Debug.Log("Setting_ObtainGrid MATERIAL ERROR!!! idx = " + Data.Reward_Index);
                    Destroy(objTemp);
                    return;
                }
                    
                objTemp.transform.FindChild("type").GetComponent<UISprite>().spriteName = Data_Meterial.Icon_Name;
                objTemp.transform.FindChild("amount").GetComponent<UILabel>().text = string.Format(Localization.Get("22050008"), Data.Reward_Value);
                break;

            case 7:
                // Reward_Value serves both as the count shown and as the second argument when
                // building the CharacterData. That data's evolution row supplies the portrait, and
                // a missing character or evolution row aborts the fill.
                BS_CHAR Char = TableUtil.CharTable(Data.Reward_Index);
                CharacterData CharData = CharacterModel.CreateLibraryCharacterData(Char, Data.Reward_Value);
                BS_CHAR_EVOLUTION Evolution = TableUtil.CharEvolutionTable(CharData);
                
                if (Char == null || Evolution == null)
                {
                    Destroy(objTemp);
                    return;
                }

                string CharName = Localization.Get(Char.Char_Name.ToString());
                // The portrait path is built from the evolution row's Portrait_Image under
                // GUI/UI_Table/UI_Char/, not from the character index.
                string CharResources = "GUI/UI_Table/UI_Char/" + Evolution.Portrait_Image + ".png";
                objTemp.transform.FindChild("texture").GetComponent<UITexture>().mainTexture = ScriptSingleton<AssetFiles>.Instant.LoadAsset(CharResources) as Texture2D;
                objTemp.transform.FindChild("amount").GetComponent<UILabel>().text = string.Format(Localization.Get("12300015"), Data.Reward_Value, CharName);
                break;

            default:
                break;
        }

        // Only reached when no lookup failed, so it lays out exactly one entry.
        ObtainGrid.Reposition();
    }

    /// <summary>
    /// Builds one entry per attendance row, in list order. A failed lookup skips its row with
    /// continue, so the remaining rows and the final Reposition still run.
    /// </summary>
    public void Setting_ObtainGrid(List<BS_ATTENDANCE> listTemp, PopupType type)
    {
        MonoSingleton<JukeBox>.Instant.Play("POOL_COM_TAB", false);

        TweenScale.ResetToBeginning();
        TweenScale.PlayForward();

        NGUITools.DestroyChildren(ObtainGrid.transform);

        // ACCUMULATE_ATTEND has no case here, so for it the title keeps whatever text the label
        // already held.
        switch (type)
        {
            case PopupType.NORMAL:
                PopupTitle.text = Localization.Get("22050016");
                break;
            case PopupType.EVENT:
                PopupTitle.text = Localization.Get("22050015");
                break;
            case PopupType.EVENT_NEW:
                PopupTitle.text = Localization.Get("22050013");
                break;
            case PopupType.EVENT_RETURN:
                PopupTitle.text = Localization.Get("22050014");
                break;
            default:
                break;
        }

        SubTitle.text = string.Empty;

        // An empty list leaves the grid empty but titled.
        for (int i = 0; i < listTemp.Count; i++)
        {
            GameObject objTemp = Instantiate(ObtainItem.gameObject) as GameObject;

            objTemp.transform.parent = ObtainGrid.transform;
            objTemp.transform.localScale = Vector3.one;
            // Names join the attendance day with the 1-based position; for example, day 3 as the
            // second row gives Day_3_2, so rows sharing a day stay distinct.
            objTemp.name = string.Format("Day_{0}_{1}", listTemp[i].Attendance_Day, i + 1);

            objTemp.SetActive(true);

            if (listTemp[i].Attendance_Reward_Type == 2 || listTemp[i].Attendance_Reward_Type == 7)
            {
                objTemp.transform.FindChild("type").gameObject.SetActive(false);
                objTemp.transform.FindChild("texture").gameObject.SetActive(true);
            }
            else
            {
                objTemp.transform.FindChild("type").gameObject.SetActive(true);
                objTemp.transform.FindChild("texture").gameObject.SetActive(false);
            }

            switch (listTemp[i].Attendance_Reward_Type)
            {
                case 1:
                    // Type 1 here maps index 4 to silverTrophy, where the mission overload uses 5,
                    // and has no goldTrophy case. Unmatched indices keep the template's sprite and
                    // text.
                    switch (listTemp[i].Attendance_Reward_index)
                    {
                        case 1:
                            objTemp.transform.FindChild("type").GetComponent<UISprite>().spriteName = "gold";
                            objTemp.transform.FindChild("amount").GetComponent<UILabel>().text = string.Format(Localization.Get("22050008"), listTemp[i].Attendance_Reward_Param1);
                            break;

                        case 2:
                            objTemp.transform.FindChild("type").GetComponent<UISprite>().spriteName = "rubi";
                            objTemp.transform.FindChild("amount").GetComponent<UILabel>().text = string.Format(Localization.Get("22050008"), listTemp[i].Attendance_Reward_Param1);
                            break;

                        case 3:
                            objTemp.transform.FindChild("type").GetComponent<UISprite>().spriteName = "crystal";
                            objTemp.transform.FindChild("amount").GetComponent<UILabel>().text = string.Format(Localization.Get("22050008"), listTemp[i].Attendance_Reward_Param1);
                            break;

                        case 4:
                            objTemp.transform.FindChild("type").GetComponent<UISprite>().spriteName = "silverTrophy";
                            objTemp.transform.FindChild("amount").GetComponent<UILabel>().text = string.Format(Localization.Get("22050008"), listTemp[i].Attendance_Reward_Param1);
                            break;
                        default:
                            break;
                    }
                    break;

                case 2:
                    // The index and amount fields are cast to int for the table and character
                    // calls. string.Format receives the uncast values.
                    BS_CUETABLE Cue = TableUtil.cueTable((int)listTemp[i].Attendance_Reward_index);
                    if (Cue == null)
                    {
                        // The clone is already a grid child at this point. Destroy takes effect at
                        // the end of the frame, so the clone is still under the grid when
                        // Reposition runs in this call.
                        Destroy(objTemp);
                        continue;
                    }

                    string CueName = Localization.Get(Cue.cue_Name.ToString());
                    string CueResources = "GUI/UI_Table/UI_CueProfile/" + Cue.index + ".png";
                    objTemp.transform.FindChild("texture").GetComponent<UITexture>().mainTexture = ScriptSingleton<AssetFiles>.Instant.LoadAsset(CueResources) as Texture2D;
                    objTemp.transform.FindChild("amount").GetComponent<UILabel>().text = string.Format(Localization.Get("12300015"), listTemp[i].Attendance_Reward_Param1, CueName);
                    break;

                case 6:
                    BS_MATERIAL Data_Meterial = TableUtil.materialTable((int)listTemp[i].Attendance_Reward_index);
                    if (Data_Meterial == null)
                    {
                        Debug.Log("Setting_ObtainGrid MATERIAL ERROR!!! idx = " + listTemp[i].Attendance_Reward_index);
                        Destroy(objTemp);
                        continue;
                    }

                    objTemp.transform.FindChild("type").GetComponent<UISprite>().spriteName = Data_Meterial.Icon_Name;
                    objTemp.transform.FindChild("amount").GetComponent<UILabel>().text = string.Format(Localization.Get("22050008"), listTemp[i].Attendance_Reward_Param1);
                    break;

                case 7:
                    BS_CHAR Char = TableUtil.CharTable((int)listTemp[i].Attendance_Reward_index);
                    CharacterData CharData = CharacterModel.CreateLibraryCharacterData(Char, (int)listTemp[i].Attendance_Reward_Param1);
                    BS_CHAR_EVOLUTION Evolution = TableUtil.CharEvolutionTable(CharData);
                    
                    if (Char == null || Evolution == null)
                    {
                        Destroy(objTemp);
                        continue;
                    }
                    string CharResources = "GUI/UI_Table/UI_Char/" + Evolution.Portrait_Image + ".png";
                    objTemp.transform.FindChild("texture").GetComponent<UITexture>().mainTexture = ScriptSingleton<AssetFiles>.Instant.LoadAsset(CharResources) as Texture2D;
                    objTemp.transform.FindChild("amount").GetComponent<UILabel>().text = string.Format(Localization.Get("12300015"), listTemp[i].Attendance_Reward_Param1, Localization.Get(Char.Char_Name.ToString()));
                    break;

                default:
                    break;
            }

            objTemp.SetActive(true);
        }

        ObtainGrid.Reposition();
    }

    /// <summary>
    /// Builds the same row-by-row entries as the typed attendance overload, but titles them by day
    /// and plays neither the sound nor the scale tween.
    /// </summary>
    public void Setting_ObtainGrid(List<BS_ATTENDANCE> listTemp, int Day)
    {
        NGUITools.DestroyChildren(ObtainGrid.transform);

        // The key is a format string, and Day fills its first slot; for example, Day 7 puts 7
        // there.
        PopupTitle.text = string.Format(Localization.Get("22050020"), Day);
        SubTitle.text = string.Empty;

        for (int i = 0; i < listTemp.Count; i++)
        {
            GameObject objTemp = Instantiate(ObtainItem.gameObject) as GameObject;

            objTemp.transform.parent = ObtainGrid.transform;
            objTemp.transform.localScale = Vector3.one;
            objTemp.name = string.Format("Day_{0}_{1}", listTemp[i].Attendance_Day, i + 1);

            objTemp.SetActive(true);

            if (listTemp[i].Attendance_Reward_Type == 2 || listTemp[i].Attendance_Reward_Type == 7)
            {
                objTemp.transform.FindChild("type").gameObject.SetActive(false);
                objTemp.transform.FindChild("texture").gameObject.SetActive(true);
            }
            else
            {
                objTemp.transform.FindChild("type").gameObject.SetActive(true);
                objTemp.transform.FindChild("texture").gameObject.SetActive(false);
            }

            // The mapping matches the typed overload: type 1 by index 1 to 4, types 2, 6 and 7 by
            // table lookup, and any other type keeps the template's content.
            switch (listTemp[i].Attendance_Reward_Type)
            {
                case 1:
                    switch (listTemp[i].Attendance_Reward_index)
                    {
                        case 1:
                            objTemp.transform.FindChild("type").GetComponent<UISprite>().spriteName = "gold";
                            objTemp.transform.FindChild("amount").GetComponent<UILabel>().text = string.Format(Localization.Get("22050008"), listTemp[i].Attendance_Reward_Param1);
                            break;

                        case 2:
                            objTemp.transform.FindChild("type").GetComponent<UISprite>().spriteName = "rubi";
                            objTemp.transform.FindChild("amount").GetComponent<UILabel>().text = string.Format(Localization.Get("22050008"), listTemp[i].Attendance_Reward_Param1);
                            break;

                        case 3:
                            objTemp.transform.FindChild("type").GetComponent<UISprite>().spriteName = "crystal";
                            objTemp.transform.FindChild("amount").GetComponent<UILabel>().text = string.Format(Localization.Get("22050008"), listTemp[i].Attendance_Reward_Param1);
                            break;

                        case 4:
                            objTemp.transform.FindChild("type").GetComponent<UISprite>().spriteName = "silverTrophy";
                            objTemp.transform.FindChild("amount").GetComponent<UILabel>().text = string.Format(Localization.Get("22050008"), listTemp[i].Attendance_Reward_Param1);
                            break;
                        default:
                            break;
                    }
                    break;

                case 2:
                    BS_CUETABLE Cue = TableUtil.cueTable((int)listTemp[i].Attendance_Reward_index);
                    if (Cue == null)
                    {
                        Destroy(objTemp);
                        continue;
                    }

                    string CueName = Localization.Get(Cue.cue_Name.ToString());
                    string CueResources = "GUI/UI_Table/UI_CueProfile/" + Cue.index + ".png";
                    objTemp.transform.FindChild("texture").GetComponent<UITexture>().mainTexture = ScriptSingleton<AssetFiles>.Instant.LoadAsset(CueResources) as Texture2D;
                    objTemp.transform.FindChild("amount").GetComponent<UILabel>().text = string.Format(Localization.Get("12300015"), listTemp[i].Attendance_Reward_Param1, CueName);
                    break;

                case 6:
                    BS_MATERIAL Data_Meterial = TableUtil.materialTable((int)listTemp[i].Attendance_Reward_index);
                    if (Data_Meterial == null)
                    {
                        Debug.Log("Setting_ObtainGrid MATERIAL ERROR!!! idx = " + listTemp[i].Attendance_Reward_index);
                        Destroy(objTemp);
                        continue;
                    }

                    objTemp.transform.FindChild("type").GetComponent<UISprite>().spriteName = Data_Meterial.Icon_Name;
                    objTemp.transform.FindChild("amount").GetComponent<UILabel>().text = string.Format(Localization.Get("22050008"), listTemp[i].Attendance_Reward_Param1);
                    break;

                case 7:
                    BS_CHAR Char = TableUtil.CharTable((int)listTemp[i].Attendance_Reward_index);
                    CharacterData CharData = CharacterModel.CreateLibraryCharacterData(Char, (int)listTemp[i].Attendance_Reward_Param1);
                    BS_CHAR_EVOLUTION Evolution = TableUtil.CharEvolutionTable(CharData);
                    
                    if (Char == null || Evolution == null)
                    {
                        Destroy(objTemp);
                        continue;
                    }

                    string CharResources = "GUI/UI_Table/UI_Char/" + Evolution.Portrait_Image + ".png";
                    objTemp.transform.FindChild("texture").GetComponent<UITexture>().mainTexture = ScriptSingleton<AssetFiles>.Instant.LoadAsset(CharResources) as Texture2D;
                    objTemp.transform.FindChild("amount").GetComponent<UILabel>().text = string.Format(Localization.Get("12300015"), listTemp[i].Attendance_Reward_Param1, Localization.Get(Char.Char_Name.ToString()));
                    break;

                default:
                    break;
            }

            objTemp.SetActive(true);
        }

        ObtainGrid.Reposition();
    }

    /// <summary>
    /// Roulette result with no subtitle; forwards an empty string to the full overload.
    /// </summary>
    public void Setting_ObtainGrid(rs_roulette Data)
    {
    	Setting_ObtainGrid(Data, string.Empty);
    }

    /// <summary>
    /// Data.types, values and param1 are read at the same i as itemIndex, whose Count sets the
    /// loop, so they must be at least that long. For a SPECIAL entry param1 is the event list key.
    /// For other entries param1 is the count shown, and values is the cue, material or character
    /// key.
    /// </summary>
    public void Setting_ObtainGrid(rs_roulette Data, string subTitle)
    {
        MonoSingleton<JukeBox>.Instant.Play("POOL_COM_TAB", false);

        TweenScale.ResetToBeginning();
        TweenScale.PlayForward();

        NGUITools.DestroyChildren(ObtainGrid.transform);

        PopupTitle.text = Localization.Get("22050021");
        // This is the only fill path that shows a subtitle, taken as given from the caller.
        SubTitle.text = subTitle;
        
		GameObject objTemp;
        
        // firstChange holds from a SPECIAL entry until the next entry reaches a firstChange check.
        // tempFinalItemTransform keeps that SPECIAL entry so the next one can be hidden under it.
        bool firstChange = false;
		// Set when any SPECIAL entry is built, so the extra sound plays after layout.
		bool bShowFinalItem = false;
        
        Transform tempFinalItemTransform = null;
        for (int i = 0; i < Data.itemIndex.Count; i++)
        {
            objTemp = Instantiate(ObtainItem.gameObject) as GameObject;

            objTemp.transform.parent = ObtainGrid.transform;
            objTemp.transform.localScale = Vector3.one;
            objTemp.name = Data.itemIndex[i].ToString();
            objTemp.SetActive(true);

            // CHARACTER, CUE and SPECIAL use the image child; every other type uses the sprite
            // child.
            if (Data.types[i] == (int)EventPageVP.RewardType.CHARACTER || Data.types[i] == (int)EventPageVP.RewardType.CUE || Data.types[i] == (int)EventPageVP.RewardType.SPECIAL)
            {
                objTemp.transform.FindChild("type").gameObject.SetActive(false);
                objTemp.transform.FindChild("texture").gameObject.SetActive(true);                    
            }
            else
            {
                objTemp.transform.FindChild("type").gameObject.SetActive(true);
                objTemp.transform.FindChild("texture").gameObject.SetActive(false);
            }

            switch((EventPageVP.RewardType)Data.types[i])
            {
                case EventPageVP.RewardType.GOLD:
                    objTemp.transform.FindChild("type").GetComponent<UISprite>().spriteName = "gold";
                    objTemp.transform.FindChild("amount").GetComponent<UILabel>().text = string.Format(Localization.Get("22050008"), Data.param1[i]);

                    // Worked case for types [SPECIAL, GOLD, CRYSTAL]. SPECIAL arms firstChange, so
                    // GOLD is moved under the SPECIAL entry, hidden, and queued on its rotation.
                    // firstChange is then cleared, so CRYSTAL goes into the grid. The grid shows
                    // SPECIAL and CRYSTAL, and GOLD appears when SPECIAL finishes turning.
                    if (firstChange)
                    {
                        objTemp.transform.parent = tempFinalItemTransform;
                        // EventDelegate binds by method name, so renaming
                        // FirstEnd_SpecialShowTween breaks this hookup without a compile error.
                        // The delegate's one parameter slot receives this entry's Transform.
                        EventDelegate Dcb = new EventDelegate(gameObject.GetComponent<EventObtainPopupVP>(), "FirstEnd_SpecialShowTween");
                        EventDelegate.Parameter Param = new EventDelegate.Parameter();
                        Param.obj = objTemp.transform;
                        Param.expectedType = typeof(Transform);
                        Dcb.parameters[0] = Param;
                        
                        // rotate target prefab is parent's object.
                        objTemp.transform.parent.GetComponent<TweenRotation>().onFinished.Add(Dcb);

                        firstChange = false;
                        // Hidden until the callback activates it. As a child of the SPECIAL entry
                        // rather than the grid, it takes no grid cell.
                        objTemp.SetActive(false);
                    }
                    else
                    {
                        // With no SPECIAL pending, the entry stays a normal grid child.
                        objTemp.transform.parent = ObtainGrid.transform;
                    }
                    break;

                // CASH and CRYSTAL follow the GOLD path exactly, except for the sprite name.
                case EventPageVP.RewardType.CASH:
                    objTemp.transform.FindChild("type").GetComponent<UISprite>().spriteName = "rubi";
                    objTemp.transform.FindChild("amount").GetComponent<UILabel>().text = string.Format(Localization.Get("22050008"), Data.param1[i]);

                    if (firstChange)
                    {
                        objTemp.transform.parent = tempFinalItemTransform;
                        EventDelegate Dcb = new EventDelegate(gameObject.GetComponent<EventObtainPopupVP>(), "FirstEnd_SpecialShowTween");
                        EventDelegate.Parameter Param = new EventDelegate.Parameter();
                        Param.obj = objTemp.transform;
                        Param.expectedType = typeof(Transform);
                        Dcb.parameters[0] = Param;

                        // rotate target prefab is parent's object.
                        objTemp.transform.parent.GetComponent<TweenRotation>().onFinished.Add(Dcb);

                        firstChange = false;
                        objTemp.SetActive(false);                        
                    }
                    else
                    {
                        objTemp.transform.parent = ObtainGrid.transform;
                    }
                    break;

                case EventPageVP.RewardType.CRYSTAL:
                    objTemp.transform.FindChild("type").GetComponent<UISprite>().spriteName = "crystal";
                    objTemp.transform.FindChild("amount").GetComponent<UILabel>().text = string.Format(Localization.Get("22050008"), Data.param1[i]);
                    
                    if (firstChange)
                    {
                        objTemp.transform.parent = tempFinalItemTransform;
                        EventDelegate Dcb = new EventDelegate(gameObject.GetComponent<EventObtainPopupVP>(), "FirstEnd_SpecialShowTween");
                        EventDelegate.Parameter Param = new EventDelegate.Parameter();
                        Param.obj = objTemp.transform;
                        Param.expectedType = typeof(Transform);
                        Dcb.parameters[0] = Param; 
                 
                        // rotate target prefab is parent's object.
                        objTemp.transform.parent.GetComponent<TweenRotation>().onFinished.Add(Dcb);

                        firstChange = false;
                        objTemp.SetActive(false);                        
                    }
                    else
                    {
                        objTemp.transform.parent = ObtainGrid.transform;
                    }
                    break;

                case EventPageVP.RewardType.CUE:
                    // A missing cue row is written to LogFile, and the clone is destroyed before
                    // break leaves the switch. firstChange is not cleared, so the staging passes
                    // to the next entry that reaches a check.
                    BS_CUETABLE Cue = TableUtil.cueTable(Data.values[i]);
                    if (Cue == null)
                    {
                        LogFile.Write("Setting_ObtainGrid MATERIAL ERROR!!! idx = " + Data.values[i]);
                        Destroy(objTemp);
                        break;
                    }
                    
                    string CueName = Localization.Get(Cue.cue_Name.ToString());
                    string CueResources = "GUI/UI_Table/UI_CueProfile/" + Cue.index + ".png";
                    objTemp.transform.FindChild("texture").GetComponent<UITexture>().mainTexture = ScriptSingleton<AssetFiles>.Instant.LoadAsset(CueResources) as Texture2D;
                    objTemp.transform.FindChild("amount").GetComponent<UILabel>().text = string.Format(Localization.Get("12300015"), Data.param1[i], CueName);
                    
                    if (firstChange)
                    {
                        objTemp.transform.parent = tempFinalItemTransform;
                        EventDelegate Dcb = new EventDelegate(gameObject.GetComponent<EventObtainPopupVP>(), "FirstEnd_SpecialShowTween");
                        EventDelegate.Parameter Param = new EventDelegate.Parameter();
                        Param.obj = objTemp.transform;
                        Param.expectedType = typeof(Transform);
                        Dcb.parameters[0] = Param; 
                        // rotate target prefab is parent's object.
                        objTemp.transform.parent.GetComponent<TweenRotation>().onFinished.Add(Dcb);
                        
                        firstChange = false;
                        objTemp.SetActive(false);                        
                    }
                    else
                    {
                        objTemp.transform.parent = ObtainGrid.transform;
                    }
                    break;

                case EventPageVP.RewardType.MATERIAL:
                    // A missing material is logged to the console and the clone destroyed, with
                    // firstChange left pending as in the cue case.
                    BS_MATERIAL Data_Meterial = TableUtil.materialTable(Data.values[i]);
                    if (Data_Meterial == null)
                    {
                        Debug.Log("Setting_ObtainGrid MATERIAL ERROR!!! idx = " + Data.values[i]);
                        Destroy(objTemp);
                        break;
                    }
                    
                    objTemp.transform.FindChild("type").GetComponent<UISprite>().spriteName = Data_Meterial.Icon_Name;
                    objTemp.transform.FindChild("amount").GetComponent<UILabel>().text = string.Format(Localization.Get("22050008"), Data.param1[i]);

                    if (firstChange)
                    {
                        objTemp.transform.parent = tempFinalItemTransform;
                        EventDelegate Dcb = new EventDelegate(gameObject.GetComponent<EventObtainPopupVP>(), "FirstEnd_SpecialShowTween");
                        EventDelegate.Parameter Param = new EventDelegate.Parameter();
                        Param.obj = objTemp.transform;
                        Param.expectedType = typeof(Transform);
                        Dcb.parameters[0] = Param;

                        // rotate target prefab is parent's object.
                        objTemp.transform.parent.GetComponent<TweenRotation>().onFinished.Add(Dcb);

                        firstChange = false;
                        objTemp.SetActive(false);
                    }
                    else
                    {
                        objTemp.transform.parent = ObtainGrid.transform;
                    }

                    break;

                case EventPageVP.RewardType.CHARACTER:
                    // The character row is checked before CharacterData is built from it and
                    // param1, then the evolution row is checked. Either failure destroys the clone
                    // and leaves firstChange pending.
                    BS_CHAR Data_Char = TableUtil.CharTable(Data.values[i]);
                    if (Data_Char == null)
                    {
                        Debug.Log("Setting_ObtainGrid CHARACTER ERROR!!! idx = " + Data.values[i]);
                        Destroy(objTemp);
                        break;
                    }

                    CharacterData CharData = CharacterModel.CreateLibraryCharacterData(Data_Char, Data.param1[i]);
                    BS_CHAR_EVOLUTION Data_Evolution = TableUtil.CharEvolutionTable(CharData);
                    if (Data_Evolution == null)
                    {
                        Debug.Log("Setting_ObtainGrid CHARACTER ERROR!!! idx = " + Data.values[i]);
                        Destroy(objTemp);
                        break;
                    }

                    string CharResources = "GUI/UI_Table/UI_Char/" + Data_Evolution.Portrait_Image + ".png";
                    objTemp.transform.FindChild("texture").GetComponent<UITexture>().mainTexture = ScriptSingleton<AssetFiles>.Instant.LoadAsset(CharResources) as Texture2D;
                    objTemp.transform.FindChild("amount").GetComponent<UILabel>().text = string.Format(Localization.Get("12300015"), Data.param1[i], Localization.Get(Data_Char.Char_Name.ToString()));

                    if (firstChange)
                    {
                        objTemp.transform.parent = tempFinalItemTransform;
                        EventDelegate Dcb = new EventDelegate(gameObject.GetComponent<EventObtainPopupVP>(), "FirstEnd_SpecialShowTween");
                        EventDelegate.Parameter Param = new EventDelegate.Parameter();
                        Param.obj = objTemp.transform;
                        Param.expectedType = typeof(Transform);
                        Dcb.parameters[0] = Param;

                        // rotate target prefab is parent's object.
                        objTemp.transform.parent.GetComponent<TweenRotation>().onFinished.Add(Dcb);

                        firstChange = false;
                        objTemp.SetActive(false);
                    }
                    else
                    {
                        objTemp.transform.parent = ObtainGrid.transform;
                    }
                    break;

				case EventPageVP.RewardType.SPECIAL:
					// SPECIAL: param1 keys the event list row. Its Img_URL parsed as an int, plus
					// a fixed offset, is the key into EventPageVP.EventImageList, which gives the
					// RouletteItems position whose downloaded texture is shown.
					BS_EVENT_LIST table = TableUtil.EventList(Data.param1[i]);
					int imageWeb = GeneralUtils.ParseStringToInt(table.Img_URL) + 50000000;

					int listIndex = UIControllerManager.Instant.EventPageVP.EventImageList[imageWeb];
					objTemp.transform.FindChild("texture").GetComponent<UITexture>().mainTexture = UIControllerManager.Instant.EventPageVP.RouletteItems[listIndex].Download_Img.Texture;
					// The label shows the text localized from the key Event_Name plus 1000; no
					// count is shown for this reward.
					objTemp.transform.FindChild("amount").GetComponent<UILabel>().text = Localization.Get((table.Event_Name + 1000).ToString());
					
					// A new TweenRotation turns the SPECIAL entry about Y from 0 to 90 degrees
					// over ROULETTE_OBTAIN_SHOWTIME, after a 0.5 s delay. The next entry's reveal
					// is queued on its onFinished list, which is why the staged branches look it
					// up on the parent.
					TweenRotation TweenPrefab = objTemp.AddComponent<TweenRotation>();
					Vector3 vFrom = new Vector3(0, 0, 0);
					Vector3 vTo = new Vector3(0, 90, 0);
					TweenUtils.Set(TweenPrefab, vFrom, vTo, ROULETTE_OBTAIN_SHOWTIME, UITweener.Method.EaseOut);
					TweenPrefab.delay = 0.5f;
					
					// The particle is parented to the SPECIAL entry at its origin with unit scale,
					// and SetParticleDepth receives it together with the entry's texture widget.
					GameObject RouletteParticle = Instantiate(RouletteObtainParticle) as GameObject;
					RouletteParticle.transform.parent = objTemp.transform;
					RouletteParticle.transform.localPosition = Vector3.zero;
					RouletteParticle.transform.localScale = Vector3.one;
					GeneralUtils.SetParticleDepth(objTemp.transform.FindChild("texture").GetComponent<UIWidget>(), RouletteParticle.transform);
                    // The SPECIAL entry itself stays a grid child and is laid out normally.
                    objTemp.transform.parent = ObtainGrid.transform;

					// Arms the staging for the next entry. A SPECIAL that is last in the list
					// leaves nothing queued on its rotation.
					firstChange = true;
					tempFinalItemTransform = objTemp.transform;
					bShowFinalItem = true;
					break;
                    
                default:
                    // Unknown reward types are destroyed, and firstChange is left as it was.
                    Destroy(objTemp);
                    break;
            }
        }

        // Only direct grid children are placed, so the hidden follower of a SPECIAL is not
        // positioned by the grid.
        ObtainGrid.Reposition();
        
        // Plays once per fill, after layout, however many SPECIAL entries there were.
        if (bShowFinalItem)
        {
            MonoSingleton<JukeBox>.Instant.Play("POOL_TUTORIAL_END", false);
        }
    }

    /// <summary>
    /// Called from the SPECIAL entry's rotation onFinished with the hidden follower's Transform. It
    /// activates the follower and adds a new TweenRotation from -180 to -90 about Y, with no delay.
    /// The parent has stopped at 90, so the follower's combined Y angle goes from -90 to 0 and it
    /// turns face-on just as the parent sits edge-on.
    /// </summary>
    public void FirstEnd_SpecialShowTween(Transform NextTarget)
    {
        NextTarget.gameObject.SetActive(true);

        TweenRotation Tween = NextTarget.gameObject.AddComponent<TweenRotation>();
        Vector3 From = new Vector3(0, -180, 0);
        Vector3 To = new Vector3(0, -90, 0);
        
        TweenUtils.Set(Tween, From, To, ROULETTE_OBTAIN_SHOWTIME, UITweener.Method.EaseOut);
    }

    /// <summary>
    /// Takes three parallel arrays, one entry per position. If the lengths differ, it logs them and
    /// returns before clearing the grid, so the previous entries and title stay on screen.
    /// </summary>
    public void Setting_ObtainGrid(PopupType popupType, int AccumDay, int[] type, int[] index, int[] amount)
    {
        if (type.Length != amount.Length || type.Length != index.Length)
        {
            Debug.Log(string.Format("{0} / {1} / {2}", type.Length, amount.Length, index.Length));
            return;
        }

        NGUITools.DestroyChildren(ObtainGrid.transform);

        switch (popupType)
        {
            case PopupType.NORMAL:
                PopupTitle.text = Localization.Get("22050016");
                break;
            case PopupType.ACCUMULATE_ATTEND:
                // A positive AccumDay is formatted into the day title; for example, 5 fills its
                // slot with 5. Zero or negative falls back to the same key EVENT uses.
                if (AccumDay <= 0)
                    PopupTitle.text = Localization.Get("22050015");
                else
                    PopupTitle.text = string.Format(Localization.Get("22050020"), AccumDay);
                break;
            case PopupType.EVENT:
                PopupTitle.text = Localization.Get("22050015");
                break;
            case PopupType.EVENT_NEW:
                PopupTitle.text = Localization.Get("22050013");
                break;
            case PopupType.EVENT_RETURN:
                PopupTitle.text = Localization.Get("22050014");
                break;
            default:
                break;
        }

        SubTitle.text = string.Empty;

        // Unlike the other overloads, each clone is filled before it is parented, so a failed
        // lookup destroys it before it ever joins the grid.
        for (int i = 0; i < type.Length; i++)
        {
            GameObject objTemp = Instantiate(ObtainItem.gameObject) as GameObject;

            // Type 9 is the only type that shows the image child. Every other type, unknown ones
            // included, shows the sprite child.
            objTemp.transform.FindChild("type").gameObject.SetActive(type[i] != 9);
            objTemp.transform.FindChild("texture").gameObject.SetActive((type[i] == 9 ? 1 : 0) == 1);

            // Types 1 to 4 set fixed sprites, with type 4 showing the 'cue' sprite and a plain
            // count. Type 5 looks up a material by index. There is no default case, so other types
            // keep the template's sprite and text and are still added.
            switch (type[i])
            {
                case 1:
                    objTemp.transform.FindChild("type").GetComponent<UISprite>().spriteName = "gold";
                    objTemp.transform.FindChild("amount").GetComponent<UILabel>().text = string.Format(Localization.Get("22050008"), amount[i]);
                    break;
                case 2:
                    objTemp.transform.FindChild("type").GetComponent<UISprite>().spriteName = "rubi";
                    objTemp.transform.FindChild("amount").GetComponent<UILabel>().text = string.Format(Localization.Get("22050008"), amount[i]);
                    break;
                case 3:
                    objTemp.transform.FindChild("type").GetComponent<UISprite>().spriteName = "crystal";
                    objTemp.transform.FindChild("amount").GetComponent<UILabel>().text = string.Format(Localization.Get("22050008"), amount[i]);
                    break;
                case 4:
                    objTemp.transform.FindChild("type").GetComponent<UISprite>().spriteName = "cue";
                    objTemp.transform.FindChild("amount").GetComponent<UILabel>().text = string.Format(Localization.Get("22050008"), amount[i]);
                    break;
                case 5:
                    BS_MATERIAL Data_Material = TableUtil.materialTable(index[i]);
                    if (Data_Material == null)
                    {
                        Debug.Log("Setting_ObtainGrid Material ERROR!!!");

                        Destroy(objTemp);
                        continue;
                    }
                    objTemp.transform.FindChild("type").GetComponent<UISprite>().spriteName = Data_Material.Icon_Name;
                    objTemp.transform.FindChild("amount").GetComponent<UILabel>().text = string.Format(Localization.Get("22050008"), amount[i]);
                    break;
                case 9:
                    // Here index is the evolution table key itself, and the displayed name comes
                    // from the evolution row's Char_Name.
                    BS_CHAR_EVOLUTION Data_Char = TableUtil.CharEvolutionTable(index[i]);
                    if (Data_Char == null)
                    {
                        Debug.Log("Setting_ObtainGrid Char ERROR!!!");

                        Destroy(objTemp);
                        continue;
                    }
                    string charResourceName = "GUI/UI_Table/UI_Char/" + Data_Char.Portrait_Image + ".png";
                    objTemp.transform.FindChild("texture").GetComponent<UITexture>().mainTexture = ScriptSingleton<AssetFiles>.Instant.LoadAsset(charResourceName) as Texture2D;
                    objTemp.transform.FindChild("amount").GetComponent<UILabel>().text = string.Format(Localization.Get("12300015"), amount[i], Localization.Get(Data_Char.Char_Name.ToString()));
                    break;
            }

            // Only entries that passed their lookup reach the parenting and unit scale.
            objTemp.transform.parent = ObtainGrid.transform;
            objTemp.transform.localScale = Vector3.one;

            objTemp.gameObject.SetActive(true);
        }

        ObtainGrid.Reposition();
    }
}
