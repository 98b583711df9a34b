/*
 * View side of the global chat bar. It holds the mini, one-line and big balloon objects and the
 * input field, and passes clicks on to the controller set through SetController. It also cycles
 * the main panel's transparency. Through MonoInvoke and CancelMonoInvoke, the controller can
 * schedule or cancel the private handlers below by name.
 */
using UnityEngine;

public class GlobalChattingVP : PopupVP {
    public GameObject mini;
    public GameObject oneLine;
    public GameObject bigballoon;

    [Header("OtherObjects")]
    //입력창
    public UIInput ChatInput;

    [HideInInspector]
    GlobalChattingController controller = null;

    public void SetController(GlobalChattingController con)
    {
        controller = con;
    }

    [HideInInspector]
    UIScrollBar[] scrolls = new UIScrollBar[2];
    
    public void SetScrollBar()
    {
        // Both scroll bars are found by child path. SetScrollBar must run before OnScrollBottom,
        // which assumes both slots are filled.
        scrolls[0] = transform.Find("Main/ReceiveListScrollBar").GetComponent<UIScrollBar>();
        scrolls[1] = transform.Find("Mini/ReceiveListScrollBar").GetComponent<UIScrollBar>();
    }

    UIPanel panel = null;
    float alpha = 1f;

    public void SetPanelAlpha()
    {
        if (panel == null)
        {
            panel = gameObject.transform.Find("Main").GetComponent<UIPanel>();
        }

        // Each call lowers alpha by a quarter and wraps back to full: 1, 0.75, 0.5, 0.25, then 1
        // again. The label shows the value as a percentage.
        alpha -= 0.25f;

        if (alpha < 0.25f)
        {
            alpha = 1f;
        }

        panel.alpha = alpha;
        gameObject.transform.Find("Main/Alpha").GetComponent<UILabel>().text = string.Format("투명도 {0:###}%", panel.alpha * 100);
    }

    public void SetPanelAlphaZero()
    {
        if (panel == null)
        {
            panel = gameObject.transform.Find("Main").GetComponent<UIPanel>();
        }

        // Hides the panel without changing the stored alpha, so SetPanelAlphaRestore returns to
        // the last cycled step.
        panel.alpha = 0f;
        gameObject.transform.Find("Main/Alpha").GetComponent<UILabel>().text = string.Format("투명도 {0:###}%", panel.alpha * 100);
    }

    public void SetPanelAlphaRestore()
    {
        if (panel == null)
        {
            panel = gameObject.transform.Find("Main").GetComponent<UIPanel>();
        }

        panel.alpha = alpha;
        gameObject.transform.Find("Main/Alpha").GetComponent<UILabel>().text = string.Format("투명도 {0:###}%", panel.alpha * 100);
    }

    public void CancelMonoInvoke(string functionName) {
        CancelInvoke(functionName);
    }

    public void MonoInvoke(string functionName, float time) {
        Invoke(functionName, time);
    }

    public void OpenBigUI() {
        if(controller != null) {
            controller.OpenBigUI();
        }
    }


    private void OnScrollBottom() {
        if(scrolls != null && scrolls.Length == 2) {
            // A value of 1 scrolls both lists to their end.
            scrolls[0].value = 1f;
            scrolls[1].value = 1f;
        }
    }

    private void OnHideOneLineMessage() {
        if(oneLine != null && oneLine.activeSelf) {
            Transform tr = oneLine.transform.Find( "OneLineTemplete" );
            // A zero x scale collapses the template, and disabling its tween stops it from scaling
            // the template back.
            tr.localScale = new Vector3( 0, 1f );
            tr.GetComponent<TweenScale>().enabled = false;
        }
    }

    private void OnDestroyBigBalloon() {
        if (controller != null) {
            controller.DestroyCopyBalloon();
        }
    }

}
