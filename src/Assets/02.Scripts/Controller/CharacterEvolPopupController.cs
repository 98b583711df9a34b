/*
 * Shows a popup that merges a selected character with another owned copy that has the same index
 * and grade and is at its max level. SetInfo puts the chosen character on the left card and the
 * oldest such copy on the right card; the button either sends the upgrade request or closes the
 * popup. A successful server reply starts a tween carrying a start effect. When the tween
 * finishes, an end effect is spawned over the left card, and timed callbacks refresh the left card
 * from NetData and remove the effect. Closing the popup always runs the accept callback passed to
 * SetInfo.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterEvolPopupController : PopupController {
    private CharacterEvolPopupVP VP;

    private EventDelegate.Callback acceptCallback;

    /// <summary>
    /// True only when SetInfo found a character to consume; GoButtonAction uses it to choose
    /// between sending the upgrade request and closing the popup.
    /// </summary>
    private bool IsUpgradeOk = false;
    private GameObject EndEffectObject;
    /// <summary>
    /// Template effects found under the view and cloned when used: index 0 is cloned by StartTween
    /// and index 1 by DirectionEnd.
    /// </summary>
    private Transform[] effectFull = new Transform[2];

    public CharacterEvolPopupController(CharacterEvolPopupVP popupVP) : base(popupVP) {
        VP = popupVP;
        if (VP != null) {
            VP.EvolButton.Clicked += GoButtonAction;
            effectFull[0] = VP.transform.Find("Popup/UIFX_Upgrade_S");
            effectFull[1] = VP.transform.Find("Popup/UIFX_Upgrade_E");
        }
        // The upgrade-response subscription is guarded by the same Verify check that Unsubscribe
        // uses to remove it.
        if (MonoSingleton<LordeTec.NetworkSession>.Verify()) {
            MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_char_upgrade_event += rs_char_upgrade;
        }
    }

    public override void Unsubscribe() {
        base.Unsubscribe();
        if (MonoSingleton<LordeTec.NetworkSession>.Verify()) {
            MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_char_upgrade_event -= rs_char_upgrade;
        }
    }

    public override void ShowView() {
        base.ShowView();
    }

    public override void HideView() {
        base.HideView();
        // The callback runs on every close, including the close that SetInfo triggers for a null
        // character.
        if (acceptCallback != null) {
            acceptCallback();
        }
    }

    protected override void InitData() {
        base.InitData();
    }

    /// <summary>
    /// Scans owned characters for a different serial with the same charIndex and charGrade whose
    /// level is at least MaxLvl, and returns the one with the earliest createDate. For example,
    /// matches with createDate 5, 3 and 9 return the one with 3. Returns null when there is no
    /// match or when NetData or its character map is missing.
    /// </summary>
    private CharacterData GetConsumeCharacter(CharacterData selectedCharacter) {
        CharacterData consumeCharacter = null;
        if (selectedCharacter != null && MonoSingleton<LordeTec.NetData>.Verify() && MonoSingleton<LordeTec.NetData>.Instant.MyCharacterData != null) {
            List<CharacterData> matchingCharacter = new List<CharacterData>();
            foreach (KeyValuePair<long, CharacterData> data in MonoSingleton<LordeTec.NetData>.Instant.MyCharacterData) {
                // Skips the selected character itself so it can never be chosen to consume itself.
                if (selectedCharacter.charSerial != data.Value.charSerial) {
                    if (selectedCharacter.charIndex == data.Value.charIndex) {
                        if (selectedCharacter.charGrade == data.Value.charGrade) {
                            if (data.Value.charLevel >= data.Value.MaxLvl) {
                                matchingCharacter.Add(data.Value);
                            }
                        }
                    }
                }
            }
            // Sorts by ascending createDate so that index 0 holds the oldest candidate.
            matchingCharacter.Sort((s1, s2) => s1.createDate < s2.createDate ? -1 : s1.createDate > s2.createDate ? 1 : 0);
            if (matchingCharacter.Count > 0) {
                consumeCharacter = matchingCharacter[0];
            }
        }
        return consumeCharacter;
    }

    public void SetInfo(CharacterData selectedCharacter, EventDelegate.Callback acceptCallback) {
        // Stored before anything else so that the HideView call on the null path runs this new
        // callback.
        this.acceptCallback = acceptCallback;
        if (selectedCharacter != null) {
            VP.LeftCard.Set(selectedCharacter);
            CharacterData consumeCharacter = GetConsumeCharacter(selectedCharacter);
            // With no candidate, the explanation label is shown, the right card is hidden and the
            // button text changes; because IsUpgradeOk is false, the button now only closes the
            // popup.
            if (consumeCharacter == null) {
                IsUpgradeOk = false;
                VP.ExplainLabel.enabled = true;
                VP.RightCard.gameObject.SetActive(false);
                VP.EvolButton.transform.Find("L_AcceptButtonLabel").GetComponent<UILabel>().text = Localization.Get("22000253");
            } else {
                IsUpgradeOk = true;
                VP.ExplainLabel.enabled = false;
                VP.RightCard.gameObject.SetActive(true);
                VP.RightCard.Set(consumeCharacter);
                VP.EvolButton.transform.Find("L_AcceptButtonLabel").GetComponent<UILabel>().text = Localization.Get("22010045");
            }
        } else {
            HideView();
        }
    }

    private void GoButtonAction() {
        if (IsUpgradeOk) {
            GoEvolCharacter();
        } else {
            HideView();
        }
    }

    private void GoEvolCharacter() {
        // The loading screen shown here is hidden in rs_char_upgrade when the reply arrives.
        MonoSingleton<PopupManager>.Instant.AddLoadingScreen(true);
        long baseCharSerial = VP.LeftCard.CharData.charSerial;
        List<long> materialCharSerial = new List<long>();
        // The right card's character is sent as the only material.
        materialCharSerial.Add(VP.RightCard.CharData.charSerial);
        MonoSingleton<LordeTec.NetworkSession>.Instant.On_rq_char_upgrade(baseCharSerial, materialCharSerial);
    }

    private void StartTween() {
        if (VP.DirectionTween != null) {
            // Clones the start effect, draws it above the panel, halves its particle size and
            // parents it to the tween object at x = -108.
            GameObject startObject = GameObject.Instantiate(effectFull[0].gameObject) as GameObject;
            NGUITools.SetLayer(startObject, this.VP.gameObject.layer);
            ArragementFXRendQue(startObject.transform, 10);
            ParticleSystemSize(startObject.transform, 0.5f);
            startObject.gameObject.SetActive(true);
            startObject.transform.parent = VP.DirectionTween.transform;
            startObject.transform.localPosition = new Vector3(-108f, 0);
            startObject.transform.localScale = Vector3.one;


            // The third argument (true) registers DirectionEnd as a one-shot NGUI finish handler,
            // so it fires once per run.
            EventDelegate.Add(VP.DirectionTween.onFinished, DirectionEnd, true);
            VP.DirectionTween.delay = 1f;
            VP.DirectionTween.duration = 0.6f;
            VP.DirectionTween.enabled = true;
            VP.DirectionTween.gameObject.SetActive(true);
            // Restarts the tween from its start values after a 1 s delay and plays it for 0.6 s.
            VP.DirectionTween.ResetToBeginning();
            // Hides the right card at 0.6 s, which fires before the tween ends at about 1.6 s.
            // Each CallInvoke fires before the next one is scheduled, which matters because the
            // view keeps only one pending callback.
            VP.CallInvoke(InvokeHideRightCard, 0.6f);
        }
    }
    private void rs_char_upgrade(rs_char_upgrade Protocol) {
        // The loading screen is hidden for every result, but only result 0 starts the effect
        // sequence; any other result leaves the popup unchanged.
        MonoSingleton<PopupManager>.Instant.HideLoadingScreen();

        //성공
        if (Protocol.result == 0) {
            StartTween();
        }
    }

    private void ParticleSystemSize(Transform targetFX, float size) {
        // Passing true includes inactive children; a factor of 0.5 turns a start size of 2 into 1.
        foreach (ParticleSystem particle in targetFX.GetComponentsInChildren<ParticleSystem>(true)) {
            particle.startSize *= size;
        }
    }

    private void ArragementFXRendQue(Transform targetFX, int offset) {
        // Makes the effect draw above the UI by giving every renderer material a render queue of
        // the panel's highest draw-call queue plus offset. For example, a highest queue of 3005
        // with offset 10 gives 3015. Nothing changes when there is no parent panel or no draw
        // calls.
        UIPanel parentPanel = NGUITools.FindInParents<UIPanel>(VP.gameObject);
        if (parentPanel == null) {
            return;
        }
        var drawCalls = new List<UIDrawCall>(parentPanel.drawCalls);
        if (drawCalls.Count == 0) {
            return;
        }
        // Descending sort, so index 0 holds the highest render queue.
        drawCalls.Sort((d1, d2) => d1.renderQueue > d2.renderQueue ? -1 : d1.renderQueue < d2.renderQueue ? 1 : 0);
        int highQueue = drawCalls[0].renderQueue + offset;
        List<Renderer> renderList = new List<Renderer>();
        GlobalUtility.FindAllRendererTransform(targetFX, renderList);
        foreach (Renderer renderer in renderList) {
            if (renderer.material != null) {
                renderer.material.renderQueue = highQueue;
            }
        }
    }

    private void DirectionEnd() {
        // The whole sequence is skipped when no tweener is current. Otherwise it destroys the
        // tween object's first child, hides the tween object, spawns the end effect on the left
        // card and schedules the card refresh 0.4 s later.
        if (TweenScale.current != null) {
            GameObject.Destroy(TweenScale.current.transform.GetChild(0).gameObject);
            TweenScale.current.gameObject.SetActive(false);

            //최종 End Effect  UIFX_Upgrade_E
            EndEffectObject = GameObject.Instantiate(effectFull[1].gameObject) as GameObject;
            NGUITools.SetLayer(EndEffectObject, this.VP.gameObject.layer);
            ArragementFXRendQue(EndEffectObject.transform, 10);
            ParticleSystemSize(EndEffectObject.transform, 0.5f);
            EndEffectObject.transform.parent = VP.LeftCard.transform;
            EndEffectObject.transform.localPosition = new Vector3(0, 0);
            EndEffectObject.transform.localScale = Vector3.one;
            EndEffectObject.gameObject.SetActive(true);
            VP.CallInvoke(InvokeLeftcardReSetting, 0.4f);
        }

    }

    private void InvokeHideRightCard() {
        VP.RightCard.gameObject.SetActive(false);
    }

    private void InvokeDeleteEndEffect() {
        if (EndEffectObject != null) {
            GameObject.Destroy(EndEffectObject);
        }
    }

    /// <summary>
    /// Reloads the left card's character by serial so that the upgraded data is shown. If the
    /// serial isn't found, SetInfo receives null and closes the popup, but the lines after it still
    /// run.
    /// </summary>
    private void InvokeLeftcardReSetting() {
        CharacterData selectedCharacter = null;
        if (MonoSingleton<LordeTec.NetData>.Verify() && MonoSingleton<LordeTec.NetData>.Instant.MyCharacterData != null) {
            if (MonoSingleton<LordeTec.NetData>.Instant.MyCharacterData.TryGetValue(VP.LeftCard.CharData.charSerial, out selectedCharacter)) {
            }
        }
        SetInfo(selectedCharacter, acceptCallback);
        // These overrides run after SetInfo whatever it found, so the right card stays hidden and
        // the button only closes the popup; the end effect is deleted 2 s later.
        IsUpgradeOk = false;
        VP.ExplainLabel.enabled = false;
        VP.RightCard.gameObject.SetActive(false);
        VP.CallInvoke(InvokeDeleteEndEffect, 2.0f);
    }
}
