/*
 * Looks up UI pieces by string key for the scripts that drive a screen. Awake turns the inspector
 * list into a dictionary keyed by each entry's name, or by the GameObject's name when that is
 * empty. The getters find the GameObject by key and fetch a component from it. The set methods
 * wrap those getters to change sprites, textures, labels, active state and button state. The
 * dictionary is filled only in Awake, so lookups made earlier find nothing; a missing key is
 * logged and returns null.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class UICollectionData
{
    public string name;
    public GameObject gameObject;
}

public class UICollection : MonoBehaviour
{
    /// <summary>
    /// Inspector-edited list; entries with no GameObject are skipped when the dictionary is built.
    /// </summary>
    public List<UICollectionData> componentList = new List<UICollectionData>();

    private Dictionary<string, object> componentDict = new Dictionary<string, object>();

    void Awake()
    {
        LogFile.Register(this);
        LogFile.SetConsoleView(this, false);

        LogFile.Write(this, "UI Collection Start!");

        foreach (UICollectionData data in componentList)
        {
            if (data.gameObject == null) continue;

            string key = string.IsNullOrEmpty(data.name) ? data.gameObject.name : data.name;
            // On duplicate keys the first entry in the list wins and later ones are dropped
            // silently; for example, with two entries both named "Title", only the first can be
            // reached.
            if (!componentDict.ContainsKey(key))
                componentDict.Add(key, data);
        }
        LogFile.Write(this, "UI Collection End.");
    }

    void OnDestroy()
    {
        LogFile.Write(this, "OnDestroy()");
        LogFile.Unregister(this);
    }

    public bool Varify
    {
        get
        {
            // True once Awake has stored at least one entry; an empty list, or one whose entries
            // all lack a GameObject, leaves it false.
            return (componentDict != null && componentDict.Count > 0);
        }
    }

    #region get objects
    public UILabel GetLabel(string key)
    {
        return GetUIComponent<UILabel>(key);
    }

    public UISprite GetSprite(string key)
    {
        return GetUIComponent<UISprite>(key);
    }

    public UIImageButton GetImageButton(string key)
    {
        return GetUIComponent<UIImageButton>(key);
    }

    public GameObject GetUIGameObject(string key)
    {
        if (componentDict.ContainsKey(key))
        {
            // Awake stores only UICollectionData values, so this check passes for every key that
            // exists.
            if (componentDict[key].GetType() == typeof(UICollectionData))
            {
                UICollectionData data = (UICollectionData)componentDict[key];
                return data.gameObject;
            }
            else
            {
                LogFile.Write(this, "Castting Error!!");
                return null;
            }
        }
        else
        {
            LogFile.Write(this, "Not Have Key!!");
            return null;
        }
    }


    public T GetUIComponent<T>(string key) where T : Component
    {
        if (componentDict.ContainsKey(key))
        {
            if (componentDict[key].GetType() == typeof(UICollectionData))
            {
                UICollectionData data = (UICollectionData)componentDict[key];
                GameObject go = data.gameObject;
                // If the GameObject has no component of type T this returns null without logging,
                // unlike the missing-key case.
                return go.GetComponent<T>();
            }
            else
            {
                LogFile.Write(this, "Castting Error!!");
                return null;
            }
        }
        else
        {
            LogFile.Write(this, "Not Have Key!!");
            return null;
        }
    }
    #endregion

    #region set objects
    public void ChangeSprite(string targetKey, string spriteName)
    {
        GetSprite(targetKey).spriteName = spriteName;
        // MakePixelPerfect resizes the sprite to the pixel size of the newly chosen atlas sprite.
        GetSprite(targetKey).MakePixelPerfect(); // 스프라이트의 내부 사이즈에 맞춤.
    }

    public void ChangeSprite(string targetKey, string objectName, string spriteName)
    {
        // With no object name, only the first UISprite found on the keyed object or its children
        // is changed.
        if (string.IsNullOrEmpty(objectName))
            GetUIGameObject(targetKey).GetComponentInChildren<UISprite>().spriteName = spriteName;
        else
        {
            // Passing true includes inactive children, and every sprite whose name matches is
            // changed, not just the first.
            UISprite[] arrTarget = GetUIGameObject(targetKey).GetComponentsInChildren<UISprite>(true);

            foreach (UISprite e in arrTarget)
            {
                if (e.name.Equals(objectName))
                {
                    e.spriteName = spriteName;
                }
            }
        }
    }

    public void ChangeTexture(string targetKey, Texture mainTexture)
    {
        UITexture texture = GetUIComponent<UITexture>(targetKey);
        texture.mainTexture = mainTexture;
    }

    public void SetActive(string targetKey, bool sw)
    {
        GameObject target = GetUIGameObject(targetKey);
        if (target != null)
            target.SetActive(sw);
    }

    public void SetDisableButton(string targetKey, bool sw)
    {
        UIImageButton btn = GetImageButton(targetKey);
        if (btn != null)
        {
            UIButtonLabelColor btnLCObj = btn.GetComponent<UIButtonLabelColor>();

            // The enabled flag goes straight to the label color components, so true restores their
            // default colors and false applies their disabled colors, on this object and its
            // children.
            btn.isEnabled = sw;
            if (btnLCObj != null)
                btnLCObj.OnDisableColorAll(sw);
        }
    }

    public void SetLabel(string targetKey, string text)
    {
        UILabel lbl = GetLabel(targetKey);
        if (lbl != null)
            lbl.text = text;
    }

    public void SetLabel(string targetKey, string objectName, string text)
    {
        if (string.IsNullOrEmpty(objectName))
            GetUIGameObject(targetKey).GetComponentInChildren<UILabel>().text = text;
        else
        {
            // Unlike the sprite overload, this stops at the first label with a matching name;
            // inactive labels are included in the search.
            UILabel[] arrTarget = GetUIGameObject(targetKey).GetComponentsInChildren<UILabel>(true);

            foreach (UILabel e in arrTarget)
            {
                if (e.name.Equals(objectName))
                {
                    e.text = text;
                    break;
                }
            }
        }
    }
    #endregion
}
