/*
 * Controls the Google Play button and the inner menu of achievement and leaderboard buttons it
 * unfolds. Awake deactivates the whole object on platforms other than Android and the Windows
 * editor. isShowInnerMenu tracks the inner menu: showing tweens its scale to 1 over 0.25 seconds,
 * and hiding sets its x scale to 0 at once, which also happens after opening either window.
 */
using UnityEngine;

public class GuiGoogleControler : MonoBehaviour
{
    private UICollection googleAchivementUI;
    private bool isShowInnerMenu = false;

    void Awake()
    {
        googleAchivementUI = GetComponent<UICollection>();
        if(Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.WindowsEditor)
            gameObject.SetActive(false);
    }
        
    public void OnClickGoogleLogin()
    {
        // While the menu is hidden, a logged-out user gets a login request instead, and the menu
        // stays closed until a later click.
        if(isShowInnerMenu == false)
        {
            if(MonoSingleton<GooglePlay>.Instant.IsLogin == true)
            {
                ShowInnerMenu();
            }
            else
            {
                MonoSingleton<GooglePlay>.Instant.Login();
            }
        }
        else
        {
            HideInnerMenu();
        }
    }

    public void OnClickOpenAchivement()
    {
        ScriptSingleton<AchievementManager>.Instant.OpenAchievmentWindow();
        HideInnerMenu();
    }

    public void OnClickOpenLeaderBoard()
    {
        ScriptSingleton<AchievementManager>.Instant.OpenLeaderboardWindow();
        HideInnerMenu();
    }

    void ShowInnerMenu()
    {
        GameObject obj_Btns = googleAchivementUI.GetUIGameObject("Object_InnerButton");
        TweenScale.Begin(obj_Btns, 0.25f, new Vector3(1f, 1f, 1f));

        isShowInnerMenu = true;
    }

    void HideInnerMenu()
    {
        GameObject obj_Btns = googleAchivementUI.GetUIGameObject("Object_InnerButton");
        obj_Btns.transform.localScale = new Vector3(0f, 1f, 1f);

        isShowInnerMenu = false;
    }
}
