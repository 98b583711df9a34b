/*
 * A test variant of the same effect layering. On Awake it activates the first child and raises the
 * effect's panel ten depths above the reference texture's panel. On the first render it sets every
 * effect material's render queue five above the draw call, then reactivates the holder one frame
 * later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CueEffectTester : MonoBehaviour
{
    UITexture thisTexture;

    GameObject EffectHolder;
    Transform Effect;
    Color bgColor;

    /// <summary>
    /// Coroutines cannot run on an inactive object, so setup is immediate there and deferred one
    /// frame otherwise.
    /// </summary>
    private void Awake()
    {
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine(StartDepth());
        }
        else
        {
            StartDepther();
        }
    }

    IEnumerator StartDepth()
    {
        yield return 0;
        StartDepther();
    }

    void StartDepther()
    {
        EffectHolder = transform.GetChild(0).gameObject;
        EffectHolder.SetActive(true);
        Effect = transform.GetChild(0).GetChild(0);

        // When the effect has a "BG2" child, that child becomes the reference texture instead of
        // this object's own UITexture.
        if (Effect.FindChild("BG2") == null)
        {
            thisTexture = GetComponent<UITexture>();
        }
        else
        {
            thisTexture = Effect.FindChild("BG2").GetComponent<UITexture>();
        }

        if (Effect.GetComponent<UIPanel>() != null)
        {
            if (thisTexture.panel != null)
            {
                Effect.GetComponent<UIPanel>().depth = thisTexture.panel.depth + 10;
            }
            else
            {
                Effect.GetComponent<UIPanel>().depth = GeneralUtils.FindParentPanel(transform.parent).depth + 10;
            }
        }

        thisTexture.onRender += new UIDrawCall.OnRenderCallback(UpdateDepth);
    }

    void UpdateDepth(Material mat)
    {
        // With a final render queue of 3000 this gives 3005.
        int renderQueue = thisTexture.drawCall.finalRenderQueue + 5;

        List<Renderer> rlist = new List<Renderer>();
        GlobalUtility.FindAllRendererTransform(Effect, rlist);
        foreach (Renderer r in rlist)
        {
            if (r.material != null)
            {
                r.material.renderQueue = renderQueue;
            }
        }

        // Unhooking makes this a one-time adjustment.
        thisTexture.onRender -= UpdateDepth;

        StartCoroutine(Delayer());
    }

    IEnumerator Delayer()
    {
        yield return 0;
        EffectHolder.SetActive(true);
    }
}
