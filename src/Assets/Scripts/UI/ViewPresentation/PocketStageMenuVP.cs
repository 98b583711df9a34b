/*
 * Empty view shell for the pocket stage menu, used by its controller.
 */
using UnityEngine;

public class PocketStageMenuVP : ViewPresentation {
}
