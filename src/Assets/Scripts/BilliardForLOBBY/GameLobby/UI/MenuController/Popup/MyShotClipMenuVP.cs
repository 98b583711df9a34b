/*
 * Holds the popup's scene references (banner, buttons, reward hint, scroll grid, loading state,
 * item template) for the controller to drive. Grid items are not cached: shotClipVP builds a new
 * array from the grid's children on every read, so index i always means the current child i.
 * SetChatBox shows the reward hint with an icon and an amount for the given reward type.
 */
using UnityEngine;

public class MyShotClipMenuVP : PopupVP
{
    //=================================================================================
    // Editable fields, properties
    //=================================================================================
    [Header("Sprite")]
    public UITexture eventPageImg;
    public TweenRotation tweenRot;
    public GameObject shotClipGuide;

    [Header("Button")]
    public UIButtonX openCafe;
    public UIButtonX cafeContest;
    public UIButtonX weekelyShotClip;
    public UIButtonX deleateButton;
    public UIButtonX playClipButton;

    [Header("RewardGuide")]
    public UILabel hashTag;

    [Header("RewardGuide")]
    public GameObject chatBox;
    public UISprite chatBoxRewordIcon;
    public UILabel chatBoxRewordCount;
    public UILabel chatBoxLable;

    [Header("ScrollView")]
    public UIScrollView scrollView;
    public Transform gridTransform;

    [Header("LoadingAnimation")]
    public GameObject LoadingAnimation;
    public GameObject objects;

    private ShotClipTemplateVP[] _shotClipVP;
    public ShotClipTemplateVP[] shotClipVP
    {
        get
        {
            // Every read allocates a new array and looks up each component, so loops that index it
            // repeatedly pay that cost per access.
            _shotClipVP = new ShotClipTemplateVP[gridTransform.childCount];
            for (int i = 0; i < gridTransform.childCount; i++)
            {
                _shotClipVP[i] = gridTransform.GetChild(i).GetComponent<ShotClipTemplateVP>();
            }
            return _shotClipVP;
        }
    }
    [Header("Template")]
    public GameObject ShotClipTemplate;


    public void SetChatBox(bool isOn)
    {
        chatBox.SetActive(isOn);
        // This overload always shows a count of 20, whatever the configured amount.
        chatBoxRewordCount.text = string.Format("X{0}", 20);
    }

    public void SetChatBox(bool isOn, int rewardType, int rewardAmount)
    {
        chatBox.SetActive(isOn);
        // Types 1 to 3 set both icon and count; any other type only toggles visibility and leaves
        // the previous icon and text.
        switch (rewardType)
        {
            case 1:
                chatBoxRewordIcon.spriteName = "gold";
                chatBoxRewordCount.text = string.Format("X{0}", rewardAmount);
                break;
            case 2:
                chatBoxRewordIcon.spriteName = "rubi";
                chatBoxRewordCount.text = string.Format("X{0}", rewardAmount);
                break;
            case 3:
                chatBoxRewordIcon.spriteName = "crystal";
                chatBoxRewordCount.text = string.Format("X{0}", rewardAmount);
                break;
        }
    }
}
