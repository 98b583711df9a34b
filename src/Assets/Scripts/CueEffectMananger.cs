/*
 * Places an effect next to a UI texture so that it draws just around that texture. StartDepther
 * tints a "BG" child and puts it below the texture's depth. It also raises the effect's panel
 * above the texture's panel and hooks the texture's render callback. On the next render,
 * UpdateDepth(Material) gives every renderer in the effect a render queue just above the texture's
 * draw call, then unhooks itself. Delayer then shows or hides the holder one frame later according
 * to FXOn, which NoFX can clear beforehand.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CueEffectMananger : MonoBehaviour
{
    /// <summary>
    /// One offset used three ways: background depth below the texture, panel depth above the
    /// texture's panel, and render queue above the texture's draw call.
    /// </summary>
    const int bufferRenderQueue = 10;
    Color bgColor;
    bool FXOn;
    GameObject FXHolder;
    Transform FX;
    UITexture cueTexture;
    UITexture bgTexture;

    public void InitEffect(Color color)
    {
        bgColor = color;
        FXHolder = transform.GetChild(0).gameObject;
        FXOn = true;

        // Unity cannot start a coroutine on an inactive object, so the setup runs immediately
        // there and waits one frame otherwise.
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine(StartDepth());
        }
        else
        {
            StartDepther();
        }
    }

    public void InitEffect(Color color, ref GameObject cueFX)
    {
        bgColor = color;
        FXHolder = cueFX;
        FXOn = true;

        if (gameObject.activeInHierarchy)
        {
            StartCoroutine(StartDepth());
        }
        else
        {
            StartDepther();
        }
    }

    public void NoFX()
    {
        FXOn = false;
    }

    public void UpdateDepth()
    {
        FXOn = true;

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
        // With no children there is no default holder, so the setup is skipped entirely.
        if (transform.childCount == 0)
            return;

        if (FXHolder == null)
        {
            FXHolder = transform.GetChild(0).gameObject;
        }

        // The holder must have at least one child; its first child is the effect root that all
        // later steps work on.
        FX = FXHolder.transform.GetChild(0);
        FXHolder.SetActive(true);
        cueTexture = GetComponent<UITexture>();


        if (FX.FindChild("BG") != null)
        {
            bgTexture = FX.FindChild("BG").GetComponent<UITexture>();
            bgTexture.color = bgColor;
            bgTexture.depth = cueTexture.depth - bufferRenderQueue;
        }

        if (FX.GetComponent<UIPanel>() != null)
        {
            if (cueTexture.panel != null)
            {
                FX.GetComponent<UIPanel>().depth = cueTexture.panel.depth + bufferRenderQueue;
            }
            else
            {
                FX.GetComponent<UIPanel>().depth = GeneralUtils.FindParentPanel(transform.parent).depth + bufferRenderQueue;
            }
        }

        // The callback's delegate type selects the UpdateDepth(Material) overload, not the
        // parameterless public UpdateDepth.
        cueTexture.onRender += new UIDrawCall.OnRenderCallback(UpdateDepth);
    }

    void UpdateDepth(Material mat)
    {
        if (FX == null)
        {
            cueTexture.onRender -= UpdateDepth;
            return;
        }

        // For example, a final render queue of 3000 gives every effect material 3010.
        int renderQueue = cueTexture.drawCall.finalRenderQueue + bufferRenderQueue;

        List<Renderer> rlist = new List<Renderer>();
        GlobalUtility.FindAllRendererTransform(FX, rlist);
        for (int i = 0; i < rlist.Count; ++i)
        {
            if (rlist[i].material != null)
            {
                rlist[i].material.renderQueue = renderQueue;
            }
        }

        // Unhooking here makes the queue update run once per StartDepther call.
        cueTexture.onRender -= UpdateDepth;

        StartCoroutine(Delayer());
    }

    IEnumerator Delayer()
    {
        yield return 0;
        FXHolder.SetActive(FXOn);
    }
}
