/*
 * Loads the 2D UI root prefab, keeps it across scene loads, and places a blind overlay and a
 * loading screen under its center anchor. Anchor children whose names are in a keep list survive
 * ClearCenterAnchor, and all other children are destroyed. The properties stay null until
 * Initialize has run CreateDefaultUI.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GlobalGUI : MonoSingleton<GlobalGUI>
{
    public UIRoot GuiRoot { get; private set; }

    public Transform GuiCenterAnchor { get; private set; }

    public UIBlind GuiBlind { get; private set; }

    /// <summary>
    /// Names of center-anchor children that ClearCenterAnchor spares. A name is never added twice,
    /// and removing a name that is not in the list does nothing.
    /// </summary>
    private List<string> dontDestroyChildUIList = new List<string>();

    public bool Initialize()
    {
        this.gameObject.hideFlags = HideFlags.HideInHierarchy;

        return this.CreateDefaultUI();
    }

    public void AddDontDestroyUI(string name)
    {
        if (dontDestroyChildUIList.Contains(name) == false)
        {
            dontDestroyChildUIList.Add(name);
        }
    }

    public void DeleteDontDestroyUI(string name)
    {
        dontDestroyChildUIList.Remove(name);
    }

    public void ClearCenterAnchor()
    {
        if (GuiCenterAnchor != null)
        {
            List<string> keepList = new List<string>();
            // Destroy takes effect at the end of the frame, so childCount and the child indices
            // stay stable through this loop.
            for (int i = 0; i < GuiCenterAnchor.childCount; ++i)
            {
                if (dontDestroyChildUIList.Contains(GuiCenterAnchor.GetChild(i).name) == false)
                {
                    UnityEngine.Object.Destroy(GuiCenterAnchor.GetChild(i).gameObject);
                }
                else
                {
                    keepList.Add(GuiCenterAnchor.GetChild(i).name);
                }
            }
            // Only names that matched a current child are kept, so a registered name with no
            // matching child is dropped here.
            dontDestroyChildUIList = keepList;
        }
    }

    private bool CreateDefaultUI()
    {
        GameObject uiRootObject = AssetObject.CreateGameObject("GUI/UI Root (2D).prefab");
        // If the root prefab fails to load, the anchor stays null and nothing else is created, yet
        // the method still returns true.
        if (uiRootObject != null)
        {
            GuiRoot = uiRootObject.GetComponent<UIRoot>();
            GuiCenterAnchor = uiRootObject.transform.Find("GUICamera/CenterAnchor");
            UnityEngine.Object.DontDestroyOnLoad(uiRootObject);
        }

        if (GuiCenterAnchor != null)
        {
            GameObject blindObject = AssetObject.CreateGameObject("GUI/BlindResource.prefab");
            if (blindObject != null)
            {
                // Setting parent keeps the world transform, so local position and scale are reset
                // to put the object at the anchor's origin at unit scale.
                blindObject.transform.parent = GuiCenterAnchor;
                blindObject.transform.localPosition = Vector3.zero;
                blindObject.transform.localScale = Vector3.one;
                GuiBlind = blindObject.GetComponent<UIBlind>();
                AddDontDestroyUI(blindObject.name);
            }

            // This object is not added to the keep list, so ClearCenterAnchor destroys it.
            GameObject loadingObject = AssetObject.CreateGameObject("GUI/UI_Common/Prefab/UI_LoadingScreen.prefab");
            if (loadingObject != null)
            {
                loadingObject.transform.parent = GuiCenterAnchor;
                loadingObject.transform.localPosition = Vector3.zero;
                loadingObject.transform.localScale = Vector3.one;
            }
        }
        return true;
    }
}
