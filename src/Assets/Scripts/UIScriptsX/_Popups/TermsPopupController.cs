/*
 * Shows three legal documents in tabs. The constructor prefers patched documents from
 * GlobalGameData, found by name. If any one of the three is missing, it loads all three from the
 * bundled text assets instead. InitData copies the texts into labels on the first open only and
 * resets to the first tab on every open. Tab clicks switch which active marker is shown.
 */
using UnityEngine;

public class TermsPopupController : PopupController
{
    private TermsPopupVP VP;

    /// <summary>
    /// These placeholder assets are replaced in the constructor; Find returns null when no name
    /// matches.
    /// </summary>
    private TextAsset privacy = new TextAsset();
    private TextAsset service = new TextAsset();
    private TextAsset location = new TextAsset();

    private bool firstLoad = true;

    public TermsPopupController(TermsPopupVP popupVP) : base(popupVP)
    {
        ReferenceManager.OpenTermsPopup += ShowView;
        VP = popupVP;
        VP.SATabButton.Clicked += OnClickTabButton;
        VP.PPTabButton.Clicked += OnClickTabButton;
        VP.LOTabButton.Clicked += OnClickTabButton;
        
        if (LordeTec.GlobalGameData.Verify() && LordeTec.GlobalGameData.Instant.documentPatchDataList != null)
        {
            privacy = LordeTec.GlobalGameData.Instant.documentPatchDataList.Find(f => f.name.Equals("Korean_Private"));
            service = LordeTec.GlobalGameData.Instant.documentPatchDataList.Find(f => f.name.Equals("Korean_Term"));
            location = LordeTec.GlobalGameData.Instant.documentPatchDataList.Find(f => f.name.Equals("Korean_Location"));

            // The log only checks two of the three documents.
            if (privacy != null && service != null)
                LogFile.Write("Terms Patch On Load!");
        }

        // Reloading all three keeps patched and bundled texts from being mixed.
        if (privacy == null || service == null || location == null)
        {
            privacy = ScriptSingleton<AssetFiles>.Instant.LoadAsset("Table/Korean_Private.txt") as TextAsset;
            service = ScriptSingleton<AssetFiles>.Instant.LoadAsset("Table/Korean_Term.txt") as TextAsset;
            location = ScriptSingleton<AssetFiles>.Instant.LoadAsset("Table/Korean_Location.txt") as TextAsset;

            LogFile.Write("Terms Resources On Load!");
        }
    }

    public override void Unsubscribe()
    {
        ReferenceManager.OpenTermsPopup -= ShowView;
        base.Unsubscribe();
    }

    public override void ShowView()
    {
        base.ShowView();
    }

    public override void HideView()
    {
        base.HideView();
    }

    protected override void InitData()
    {
        base.InitData();

        // Label texts are set once; later opens reuse them.
        if (firstLoad)
        {
            VP.SALabel.text = service.text;
            VP.PALabel.text = privacy.text;
            VP.LOLabel.text = location.text;
            firstLoad = false;
        }

        // Every open starts on the first tab.
        VP.SAActive.SetActive(true);
        VP.PPActive.SetActive(false);
        VP.LOActive.SetActive(false);
    }

    /// <summary>
    /// The clicked tab is found through UIButton.current, and any button other than the first two
    /// counts as the third. Clicking the tab that is already active does nothing.
    /// </summary>
    void OnClickTabButton()
    {
        if (UIButton.current == VP.SATabButton)
        {
            if (VP.SAActive.activeSelf)
                return;

            VP.SAActive.SetActive(true);
            VP.PPActive.SetActive(false);
            VP.LOActive.SetActive(false);
        }
        else if (UIButton.current == VP.PPTabButton)
        {
            if (VP.PPActive.activeSelf)
                return;

            VP.SAActive.SetActive(false);
            VP.PPActive.SetActive(true);
            VP.LOActive.SetActive(false);
        }
        else
        {
            if (VP.LOActive.activeSelf)
                return;

            VP.SAActive.SetActive(false);
            VP.PPActive.SetActive(false);
            VP.LOActive.SetActive(true);
        }
    }
}
