/*
 * View side of the gacha reveal: it holds the effect prefabs and the parent for their copies, and
 * runs the timed sound and end steps for GachaDirectionController.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GachaDirectionVP : ViewPresentation
{
    public Transform InstantParent;
    public GameObject TargetBox1;
    public GameObject TargetBox2;
    public GameObject FxLine1;
    public GameObject FxLine10;
    public GameObject FxCard1;
    public GameObject FxCard10;

    private GachaDirectionController controller;

    public void SetController(GachaDirectionController controller) {
        this.controller = controller;
    }

    public void ReserveInvokeAnimationEnd(float time) {
        // Invoke finds InvokeAnimationEnd by its name string, so renaming that method breaks the
        // delayed end.
        Invoke("InvokeAnimationEnd", time);
    }
    private void InvokeAnimationEnd() {
        if(controller != null) {
            controller.CallReserveFunction();
        }
    }

    public void PlayEffectSound(string key, float volume, int repeatCount, float delay) {
        StartCoroutine(PlaySound(key, volume, repeatCount, delay));
    }

    IEnumerator PlaySound(string key, float volume, int repeatCount, float delay) {
        // Waits delay seconds, then plays the clip repeatCount times at 0.1 s steps; repeatCount
        // 10 with delay 0.1 plays at 0.1, 0.2, up to 1.0 s.
        yield return new WaitForSeconds(delay);
        for (int i = 0; i < repeatCount; i++) {
            MonoSingleton<JukeBox>.Instant.PlayAudioSource(key, false, volume, 4);
            yield return new WaitForSeconds(0.1f);
        }
    }
}
