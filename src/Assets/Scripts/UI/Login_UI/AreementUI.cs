/*
 * Shows three terms texts and makes the user toggle agreement before moving on. The texts come
 * from patched documents in the global game data when all three are found; otherwise all three are
 * reloaded from bundled assets. Each toggle flips a flag and swaps a button with its pressed twin.
 * Once the service and privacy flags are both set, the choice is saved and the title scene loads.
 */
using System;
using UnityEngine;

public class AreementUI : MonoBehaviour
{
	[Header("Buttons")]
	public UIButton SAButton;
	public UIButton PPButton;
	public UIButton SAButtonPressed;
	public UIButton PPButtonPressed;
	public UIButton LOButton;
	public UIButton LOButtonPressed;

	private bool SAAgree = false, PPAgree = false, LOAgree = false;

	public UILabel SALabel;
	public UILabel PALabel;
	public UILabel LOLabel;

    private TextAsset privacy;
    private TextAsset service;
    private TextAsset location;


    void Start()
    {
        // Both buttons of each pair share one handler, which tells them apart through
        // UIButton.current.
        EventDelegate.Add(SAButton.onClick, OnClickAgreeButton);
        EventDelegate.Add(PPButton.onClick, OnClickAgreeButton);
        EventDelegate.Add(LOButton.onClick, OnClickAgreeButton);
        EventDelegate.Add(SAButtonPressed.onClick, OnClickAgreeButton);
        EventDelegate.Add(PPButtonPressed.onClick, OnClickAgreeButton);
        EventDelegate.Add(LOButtonPressed.onClick, OnClickAgreeButton);

        TweenPosition tween = GetComponent<TweenPosition>();
        tween.enabled = true;
        tween.method = UITweener.Method.EaseIn;

        if (LordeTec.GlobalGameData.Verify() && LordeTec.GlobalGameData.Instant.documentPatchDataList != null)
        {
            privacy = LordeTec.GlobalGameData.Instant.documentPatchDataList.Find(f => f.name.Equals("Korean_Private"));
            service = LordeTec.GlobalGameData.Instant.documentPatchDataList.Find(f => f.name.Equals("Korean_Term"));
            location = LordeTec.GlobalGameData.Instant.documentPatchDataList.Find(f => f.name.Equals("Korean_Location"));

            if (privacy != null && service != null)
                LogFile.Write("Terms Patch On Load!");
        }

        // If any one document is missing, all three are replaced by the bundled copies, so patched
        // and bundled texts are never mixed.
        if (privacy == null || service == null || location == null)
        {
            privacy = ScriptSingleton<AssetFiles>.Instant.LoadAsset("Table/Korean_Private.txt") as TextAsset;
            service = ScriptSingleton<AssetFiles>.Instant.LoadAsset("Table/Korean_Term.txt") as TextAsset;
            location = ScriptSingleton<AssetFiles>.Instant.LoadAsset("Table/Korean_Location.txt") as TextAsset;

            LogFile.Write("Terms Resources On Load!");
        }

        SALabel.text = service.text;
        PALabel.text = privacy.text;
        LOLabel.text = location.text;
    }

	void OnClickAgreeButton()
	{
		if (UIButton.current == SAButton || UIButton.current == SAButtonPressed)
		{
			// The flag and the visible twin are flipped together, so they stay in step only if
			// they start in step: false with the normal button shown.
			if (SAAgree == false) SAAgree = true;
			else SAAgree = false;

			if (SAButton.gameObject.activeSelf)
			{
				SAButton.gameObject.SetActive(false);
				SAButtonPressed.gameObject.SetActive(true);
			}
			else
			{
				SAButton.gameObject.SetActive(true);
				SAButtonPressed.gameObject.SetActive(false);
			}
		}

		else if (UIButton.current == PPButton || UIButton.current == PPButtonPressed)
		{
			if (PPAgree == false) PPAgree = true;
			else PPAgree = false;

			if (PPButton.gameObject.activeSelf)
			{
				PPButton.gameObject.SetActive(false);
				PPButtonPressed.gameObject.SetActive(true);
			}
			else
			{
				PPButton.gameObject.SetActive(true);
				PPButtonPressed.gameObject.SetActive(false);
			}
		}

		else if (UIButton.current == LOButton || UIButton.current == LOButtonPressed)
		{
			if (LOAgree == false) LOAgree = true;
			else LOAgree = false;

			if (LOButton.gameObject.activeSelf)
			{
				LOButton.gameObject.SetActive(false);
				LOButtonPressed.gameObject.SetActive(true);
			}
			else
			{
				LOButton.gameObject.SetActive(true);
				LOButtonPressed.gameObject.SetActive(false);
			}
		}

		CheckAgree();
	}

	void CheckAgree()
	{
		// LOAgree is not checked, so the location agreement is optional for leaving; the pressed
		// twins' button components are disabled before the scene change.
		if (SAAgree == true && PPAgree == true)
		{
			SAButtonPressed.enabled = false;
			PPButtonPressed.enabled = false;
			LOButtonPressed.enabled = false;
			PlayerPrefsX.SetBool("agreement2", true);
			TitleUIStart();
		}
	}

	void TitleUIStart()
	{
		ScriptSingleton<AGSceneManager>.Instant.ChangeScene(AGSceneManager.SceneType.TitleScene);
	}
}
