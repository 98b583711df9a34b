/*
 * Shows one stage button on a paged mission map. Set turns the slot index and the selected page
 * into a stage ID. It then sets the lock state, up to three star sprites from saved stage data,
 * and an optional reward cue preview.
 */
using UnityEngine;
using LordeTec;

public class MissionStageCardVP : MonoBehaviour
{
    public UISprite StageBG;
    public UIButtonX StageButton;
    public GameObject StageLock;
    public UILabel StageLvlLabel;
    public Transform StageStarTransform;

    private UISprite[] stageCompletionSprites;

    public UITexture RewardCueTexture;
    public TweenAlpha RewardCueTweenAlpha;

    private int stageID;
    private bool locked;
    private bool completed;
    private int stars;

    /// <summary>
    /// Caches the UISprite of each of the first three children of StageStarTransform on first use,
    /// so that transform needs at least three children.
    /// </summary>
    public UISprite[] StageCompletionSprites()
    {
        if (null != stageCompletionSprites)
        {
            return stageCompletionSprites;
        }

        stageCompletionSprites = new UISprite[3];
        for (int i = 0; i < 3; i++)
        {
            stageCompletionSprites[i] = StageStarTransform.GetChild(i).GetComponent<UISprite>();
        }

        return stageCompletionSprites;
    }

    public void Set(int index)
    {
        var model = UIModelManager.CushionStageMenu;

        // There are eight stages per page, numbered from 1: slot 3 on page 2 gives 3 + 16 + 1 =
        // 20.
        stageID = index + model.SelectedPage * 8 + 1;
        locked = GeneralUtils.IsSingleMissionLocked(stageID);
        MissionStage stageData = NetData.Instant.FindMissionStageData(1, stageID);

        StageLvlLabel.text = stageID.ToString();
        StageButton.isEnabled = !locked;
        StageButton.ID = stageID;
        StageLock.SetActive(locked);

        // Without stage data the stage counts as not completed, with zero stars.
        if (stageData != null)
        {
            completed = true;
            stars = stageData.stars;
        }
        else
        {
            completed = false;
            stars = 0;
        }

        for (int i = 0; i < 3; i++)
        {
            // Stars below the earned count are white and the rest black; with 2 stars, sprites 0
            // and 1 are white and sprite 2 is black.
            StageCompletionSprites()[i].color = completed && i < stars ? Color.white : Color.black;
        }
        // The cue preview and its tween are reset before the check, so a card set again for
        // another stage does not keep the old preview.
        RewardCueTexture.gameObject.SetActive(false);
        RewardCueTweenAlpha.value = 1;
        RewardCueTweenAlpha.enabled = false;
        // The preview shows only when entry 3 of this stage's reward list has items; the first
        // item's two values build the cue data.
        if (model.SingleMissionRewardItems[stageID][3].Count > 0)
        {
            CueData cueData = CueModel.CreateShopCueData(model.SingleMissionRewardItems[stageID][3][0][0], model.SingleMissionRewardItems[stageID][3][0][1]);
            RewardCueTexture.gameObject.SetActive(true);
            RewardCueTexture.mainTexture = cueData.Image;
            TweenUtils.Set(RewardCueTweenAlpha, 1, 0.15f, 0.8f, UITweener.Method.Linear);
        }
    }
}
