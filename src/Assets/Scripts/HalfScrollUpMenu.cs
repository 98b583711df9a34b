/*
 * Slides a half-height submenu (minigame or practice) up over a scrolling menu when one of its
 * buttons is pressed, and slides it back down when pressed again or when the blackout behind it is
 * clicked. Two flags coordinate this: halfScrollActive records whether the submenu is open, and
 * halfScrollAnimationActive blocks input while a tween runs until the tween's one-shot finish
 * callback clears it. Opening raises the depth of the pressed button's sibling widgets by the
 * blackout's depth so they draw above it, and closing subtracts the same amount, so each open must
 * be followed by exactly one close. Start must run before any press, because it caches the tween
 * endpoints and the blackout depth.
 */
using UnityEngine;

using LordeTec;
using System.Linq;


public class HalfScrollUpMenu : MonoBehaviour 
{
	public GameObject halfScrollUpMenu;

    [Header("BackgroundObjects")]
    public GameObject ScrollUpBackground;
    public GameObject BackgroundTriangle;
    public GameObject MainScrollMenuBlackout;

    [Header("Menus")]
    public GameObject MinigameMenu;
    public GameObject PracticeMenu;

    [Header("MinigameButtons")]
    public UIButton SlotsButton;
    public UIButton ScratchButton;
    public UIButton HiLoButton;

    [Header("PracticeButtons")]
    //practice
    public UIButton Practice1;
    public UIButton Practice2;

    /// <summary>
    /// Widgets under the pressed button's parent, captured on open so that exactly the same set has
    /// its depth restored on close.
    /// </summary>
    private UIWidget[] currMenuUIWidgets;

    private Vector3 halfScrollUpOutside;
    private Vector3 halfScrollUpInside;

    private GameObject currHalfScrollUp;
    private UIButton pressedMenuButton;

    private bool halfScrollActive;
    private bool halfScrollAnimationActive;


    /// <summary>
    /// Read once in Start from the blackout widget; added to the lifted widgets on open and
    /// subtracted on close.
    /// </summary>
    private int blackOutDepth;

    /// <summary>
    /// Assigned in Awake, so the most recently awakened instance is the one returned.
    /// </summary>
    private static HalfScrollUpMenu _Instant = null;
    public static HalfScrollUpMenu Instant
    {
        get
        {
            return _Instant;
        }
    }

    private void Awake()
    {
        _Instant = this;
    }

    void Start ()
	{
        MainScrollMenuBlackout.SetActive(false);

        blackOutDepth = MainScrollMenuBlackout.GetComponent<UIWidget>().depth;

        // The authored from/to of the background tween are cached as the closed and open
        // positions, because open and close pass them to TweenUtils.Set in opposite order.
        halfScrollUpOutside = ScrollUpBackground.GetComponent<TweenPosition>().from;
        halfScrollUpInside = ScrollUpBackground.GetComponent<TweenPosition>().to;
        
        EventDelegate.Add(Practice1.onClick, OnClickPractice);
        EventDelegate.Add(Practice2.onClick, OnClickPractice);
        EventDelegate.Add(SlotsButton.onClick, OnClickRoulette);
        EventDelegate.Add(HiLoButton.onClick, OnClickHilo);
    }

    /// <summary>
    /// Toggles the submenu; a press while either tween is still running is ignored.
    /// </summary>
    public void OnPressHalfScrollUpMenu(UIButton button)
    {
        if (!halfScrollAnimationActive)
        {
            if (!halfScrollActive)
            {
                HalfScrollUpMenuOpen(button);
            }
            else
            {
                HalfScrollUpMenuClose();
            }
        }
    }

    private void HalfScrollUpMenuOpen(UIButton currButton)
    {
        if (halfScrollActive || halfScrollAnimationActive) return;

        pressedMenuButton = currButton;

        halfScrollActive = true;
        halfScrollAnimationActive = true;


        halfScrollUpMenu.SetActive(true);

        MainScrollMenuBlackout.SetActive(true);
       

        TweenAlpha ta = MainScrollMenuBlackout.transform.GetComponentInChildren<TweenAlpha>();
        TweenUtils.TweenAlphaFadeIn(ta, 0.6f);
        

        // The submenu is chosen by the GameObject name of the pressed button; any other name only
        // logs an error.
        if (pressedMenuButton.name == "MinigameButton")
        {
            currHalfScrollUp = MinigameMenu;

            MinigameMenu.SetActive(true);
        }
        else if (pressedMenuButton.name == "PracticeButton")
        {
            currHalfScrollUp = PracticeMenu;
            
            PracticeMenu.SetActive(true);
        }
        else
        {
            LogFile.Error("HalfScroll ButtonName Not Found");
        }

        // Example: with blackout depth 10, a sibling widget at depth 3 becomes 13 and draws above
        // the blackout.
        currMenuUIWidgets = currButton.transform.parent.GetComponentsInChildren<UIWidget>();
        foreach (UIWidget widget in currMenuUIWidgets)
        {
            widget.depth += blackOutDepth;
        }

        Vector3 ScrollTrianglePos = BackgroundTriangle.transform.position;
        // Moves the pointer triangle horizontally under the pressed button, keeping its height.
        BackgroundTriangle.transform.position = new Vector3(currButton.transform.position.x, ScrollTrianglePos.y, 0);
        
        // Stops drags on this button from scrolling the list while the submenu is open;
        // TurnOffHalfScrollUpMenu re-enables it.
        currButton.GetComponent<UIDragScrollView>().enabled = false;

        TweenPosition tp = ScrollUpBackground.GetComponent<TweenPosition>();
        TweenUtils.Set(tp, halfScrollUpOutside, halfScrollUpInside, 0.4f, UITweener.Method.EaseIn);
        // One-shot finish callback clears the animation flag so the next press is accepted.
        tp.SetOnFinished(EventDelegate.Add(tp.onFinished, HalfScrollAnimationFinished, true));

        // Registered one-shot, so clicking the blackout closes the submenu once per open.
        EventDelegate.Add(MainScrollMenuBlackout.GetComponent<UIEventTrigger>().onClick, HalfScrollUpMenuClose, true);
    }

    public void HalfScrollUpMenuClose()
    {
        // Closes only when open and idle.
        if (!halfScrollActive || halfScrollAnimationActive) return;

        halfScrollActive = false;
        halfScrollAnimationActive = true;

        // blackout
        TweenAlpha ta = MainScrollMenuBlackout.transform.GetComponentInChildren<TweenAlpha>();
        if (ta != null)
        {
            TweenUtils.TweenAlphaFadeOut(ta, 0.6f);
        }

        //backgournd
        TweenPosition tp = ScrollUpBackground.GetComponent<TweenPosition>();
        TweenUtils.Set(tp, halfScrollUpInside, halfScrollUpOutside, 0.4f, UITweener.Method.EaseOut);
        tp.SetOnFinished(EventDelegate.Add(tp.onFinished, TurnOffHalfScrollUpMenu, true));
    }

    private void TurnOffHalfScrollUpMenu()
    {
        // Clears the animation flag first, then undoes everything opening changed.
        HalfScrollAnimationFinished();

        foreach (UIWidget widget in currMenuUIWidgets)
        {
            widget.depth -= blackOutDepth;
        }
        pressedMenuButton.GetComponent<UIDragScrollView>().enabled = true;
        currHalfScrollUp.SetActive(false);
        halfScrollUpMenu.SetActive(false);
    }

    private void OnClickPractice()
    {
        MonoSingleton<NetworkSession>.Instant.On_rq_pvp_register(41);
        GlobalGameData.Instant.matchType = MatchType.Exercise;
    }

    private void OnClickRoulette()
    {
        ReferenceManager.ShowRouletteMinigame();
    }

    private void OnClickHilo()
    {
        ReferenceManager.ShowHiloMinigame();
    }

    private void HalfScrollAnimationFinished()
    {
        halfScrollAnimationActive = false;
    }
}
