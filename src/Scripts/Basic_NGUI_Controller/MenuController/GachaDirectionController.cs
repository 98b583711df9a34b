/*
 * Runs the gacha reveal animation in a popup and reports when it finishes. OpenGachaDirectionPopup
 * stores the single and free flags and the end callback, marks the run as active and shows the
 * view; InitData instantiates a box, line and card effect chosen by those flags. The box appears
 * on the black background's first render, and its animation events reveal the line and then the
 * card, which has the view call CallReserveFunction after 1.5 seconds. Until that call clears
 * isRunning, HideView does nothing, so the popup cannot be closed mid-animation.
 */
using UnityEngine;
using System.Collections.Generic;

public class GachaDirectionController : MenuController
{
    public delegate void DirectionEnd();

    /// <summary>
    /// blackBG is looked up only when popupVP is set, and the view gets a back reference so its
    /// delayed end call can reach this controller.
    /// </summary>
    public GachaDirectionController(PopupVP popupVP, GachaDirectionVP childVP) : base (popupVP) {
        this.childVP = childVP;
        if (popupVP != null) {
            this.blackBG = popupVP.transform.Find("BlackBG").GetComponent<UISprite>();
        }
        if (this.childVP != null) {
            this.childVP.SetController(this);
        }
    }

    public override void Unsubscribe() {
        base.Unsubscribe();
    }

    public override void ShowView() {
        base.ShowView();
    }
    
    public override void HideView () {
        if (isRunning) {
            return; 
        }

        base.HideView();
        popupVP.ExitButton.gameObject.SetActive(false);
        // The callback runs once and is then cleared, so a later HideView does not repeat it.
        if (OnDirectionEnd != null) {
            OnDirectionEnd();
        }
        OnDirectionEnd = null;
    }

    protected override void InitData() {
        CreateBox();
    }
    
    protected override void ResetData() {
        // Destroys the copies made by CreateBox so the next run builds fresh ones.
        if(box != null) {
            Object.Destroy(box);
        }
        if (line != null) {
            Object.Destroy(line);
        }
        if (card != null) {
            Object.Destroy(card);
        }
    }

    public void OpenGachaDirectionPopup(DirectionEnd OnDirectionEnd, bool isSingle, bool isFree) {
        this.isSingle = isSingle;
        this.isFree = isFree;
        this.isRunning = true;
        this.OnDirectionEnd = OnDirectionEnd;
        popupVP.ExitButton.gameObject.SetActive(false);
        ShowView();
    }

    public void CallReserveFunction() {
        isRunning = false;
        HideView();
    }

    void CreateBox() {
        GameObject[] gameObjects = null;
        // isFree chooses TargetBox2 over TargetBox1, and isSingle chooses the 1 variants over the
        // 10 variants for line and card.
        if (isSingle && isFree) {            
            gameObjects = new GameObject[] { childVP.TargetBox2, childVP.FxLine1, childVP.FxCard1 };
        } else if (isSingle && !isFree) {
            gameObjects = new GameObject[] { childVP.TargetBox1, childVP.FxLine1, childVP.FxCard1 };
        } else if (!isSingle && isFree) {
            gameObjects = new GameObject[] { childVP.TargetBox2, childVP.FxLine10, childVP.FxCard10 };
        } else {
            gameObjects = new GameObject[] { childVP.TargetBox1, childVP.FxLine10, childVP.FxCard10 };
        }

        // The copies sit under the scaled UI root; multiplying by the inverse of its x scale
        // undoes that, so with a root scale of 0.002 each copy gets local scale 500 and, if the
        // parents in between have unit scale, ends at world scale 1.
        float scale = 1 / NGUITools.FindInParents<UIRoot>(childVP.gameObject).transform.localScale.x;

        box = Object.Instantiate(gameObjects[0]) as GameObject;
        // All three start inactive and are switched on in turn: the box on first render, then line
        // and card by animation events.
        box.SetActive(false);
        NGUITools.SetLayer(box, childVP.gameObject.layer);
        box.transform.parent = childVP.InstantParent;
        box.transform.localPosition = new Vector3(0, 0, 0);
        box.transform.localScale = new Vector3(1f, 1f, 1f) * scale;
        box.GetComponent<ReceiveAnimationEvent>().OnEventMessage = ReceiveAnimationEvent;

        line = Object.Instantiate(gameObjects[1]) as GameObject;
        line.SetActive(false);
        NGUITools.SetLayer(line, childVP.gameObject.layer);
        line.transform.parent = childVP.InstantParent;
        line.transform.localPosition = new Vector3(0.0f, 164f, 0.0f);
        line.transform.localScale = new Vector3(1f, 1f, 1f) * scale;

        card = Object.Instantiate(gameObjects[2]) as GameObject;
        card.SetActive(false);
        NGUITools.SetLayer(card, childVP.gameObject.layer);
        card.transform.parent = childVP.InstantParent;
        card.transform.localPosition = new Vector3(0.0f, 184f, 0.0f);
        card.transform.localScale = new Vector3(1f, 1f, 1f) * scale;

        // Showing the box waits for the background's render callback, where its drawCall is read
        // to set the effect's render queue.
        blackBG.mOnRender += FirstArragementFX;

        childVP.PlayEffectSound("POOL_GACHA_ENTER", 1.0f, 1, 0.1f);
        childVP.PlayEffectSound("POOL_GACHA_SHAKE", 1.0f, 1, 1.06f);
    }

    void FirstArragementFX(Material mat) {
        // Unsubscribes itself first, so the box is shown only on the first render after CreateBox.
        blackBG.mOnRender -= FirstArragementFX;

        if (box != null) {
            box.SetActive(true);
            ArragementFXRendQue(box.transform, 5);
        }
    }

    void ArragementFXRendQue(Transform targetFX, int offset) {
        // Every material under the target gets the background's final queue plus offset, for
        // example 3000 + 5 = 3005, so the effect draws after the background.
        int num1 = blackBG.drawCall.finalRenderQueue + offset;
        List<Renderer> list1 = new List<Renderer>();
        GlobalUtility.FindAllRendererTransform(targetFX, list1);
        foreach (Renderer rendererComponent in list1) {
            if (rendererComponent.material != null) {
                rendererComponent.material.renderQueue = num1;
            }
        }
    }

    void ReceiveAnimationEvent(string message) {
        if (message.Equals("SHOW_FX_LINE")) {
            line.SetActive(true);
            ArragementFXRendQue(line.transform, 5);
            childVP.PlayEffectSound("POOL_GACHA_LOOP", 0.5f, 1, 0.0f);
        } else if (message.Equals("SHOW_FX_CARD")) {
            card.SetActive(true);
            ArragementFXRendQue(card.transform, 5);
            // Queues the end of the run; the view calls CallReserveFunction after 1.5 seconds.
            childVP.ReserveInvokeAnimationEnd(1.5f);
            // Ten cards play the card-out sound ten times at 0.1 s steps after a 0.1 s wait; a
            // single card plays it once after 0.8 s.
            childVP.PlayEffectSound("POOL_GACHA_CARDOUT", 1.0f, isSingle ? 1 : 10, isSingle ? 0.8f : 0.1f);
        }
    }

    private GachaDirectionVP childVP;
    private DirectionEnd OnDirectionEnd;
    private UISprite blackBG;
    private bool isRunning = false;
    private GameObject box;
    private GameObject line;
    private GameObject card;
    private bool isSingle = true;
    private bool isFree = true;
}
