/*
 * Forwards touch input on this object to the cue controller. Awake subscribes to the sibling
 * UIEventListener's press, click, drag-start and drag events, and each handler passes
 * UICamera.lastTouchPosition to the matching CueController call. Drag end is subscribed but
 * forwards nothing.
 */
using UnityEngine;

public class CueInputUI : MonoBehaviour {

    UIEventListener eventListener;

    public CueInputUI() {
    }

    void Awake( ) {
        // Needs a UIEventListener on the same GameObject. Without one, GetComponent returns null
        // and the subscriptions below throw in Awake.
        eventListener = this.GetComponent<UIEventListener>();
        eventListener.onPress += OnCuePress;
        eventListener.onClick += OnCueClick;
        eventListener.onDragStart += OnCueDragStart;
        eventListener.onDrag += OnCueDrag;
        eventListener.onDragEnd += OnCueDragEnd;
    }

    void Start() {
    }

    void Update() {
    }

    void OnCuePress( GameObject go, bool pressed )
    {
		LordeTec.CueController.Instant.CueTouchPress(pressed, UICamera.lastTouchPosition);
    }

    void OnCueClick( GameObject go )
    {
        LordeTec.CueController.Instant.CueTouchClick(UICamera.lastTouchPosition);
    }

    void OnCueDragStart( GameObject go )
    {
        // drag start
		LordeTec.CueController.Instant.CueTouchStart(UICamera.lastTouchPosition);
    }

    void OnCueDrag( GameObject go, Vector2 delta )
    {
        // drag
		LordeTec.CueController.Instant.CueTouchDrag(UICamera.lastTouchPosition);
    }

    void OnCueDragEnd( GameObject go )
    {
        // drag end
    }

}
