using UnityEngine;
using Facebook.Unity;

#if UNITY_EDITOR
using UnityEditor;
#endif

public class GenericUpdatePopup : GenericPopup
{
    public UIButton HelpButton;

    public void Set()
    {
        EventDelegate.Add(HelpButton.onClick, OnClickHelpButton);
    }

    void OnClickHelpButton()
    {
        Application.OpenURL("https://help.example/notes/install-and-update-error-963");
    }
}
