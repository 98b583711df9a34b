/*
 * Shows event pages full screen, either a single chosen page or a sequence that skips pages marked
 * do-not-show. In sequence mode the checkmark is visible. Each close stores the checkmark state in
 * the current page and moves to the next showable page by running InitData again instead of
 * hiding. When no page is left, the popup hides and the after-login queue advances. A finished
 * download refreshes the texture only if its ID matches the shown page.
 */
using UnityEngine;
using LordeTec;

public class EventPageFullPopupController : FSPopupController
{
	private EventPageFullPopupVP VP;
	private EventPageFullPopupModel Data;

	private int eventIndex;
	private EventPage eventPage;

	public EventPageFullPopupController(EventPageFullPopupVP fsPopupVP) : base(fsPopupVP)
	{
		ReferenceManager.OpenMultiEventPagePopup += ShowMultiPage;
		ReferenceManager.OpenSingleEventPagePopup += ShowSinglePage;
        if (MonoSingleton<NetData>.Verify())
        {
            NetData.FinishedDownload += UpdateEventPageTexture;
        }

		VP = fsPopupVP;
		VP.CheckmarkButton.Clicked += OnClickCheckmark;
		VP.TextureEventButton.Clicked += RedirectWebPage;
		Data = UIModelManager.EventPageFullPopup;
	}

    public override void Unsubscribe()
    {
        ReferenceManager.OpenMultiEventPagePopup -= ShowMultiPage;
        ReferenceManager.OpenSingleEventPagePopup -= ShowSinglePage;
        if (MonoSingleton<NetData>.Verify())
        {
            NetData.FinishedDownload -= UpdateEventPageTexture;
        }

        base.Unsubscribe();
    }

	private void ShowMultiPage()
	{
		VP.CheckmarkButton.gameObject.SetActive(true);

		eventIndex = 0;
		for (int i = 0; i < Data.EventPages.size; i++)
		{
			eventPage = Data.EventPages[i];
			if (eventPage.DoNotShow)
				continue;

			ShowView();

			return;
		}

		// With no pages, or every page marked do-not-show, the popup never opens and the
		// after-login queue moves on at once.
		QueueManager.IterateAfterLoginQueue();
	}

	private void ShowSinglePage()
	{
		VP.CheckmarkButton.gameObject.SetActive(false);

        eventPage = Data.EventPages[Data.CurrEventPageIndex];
		ShowView();
	}

    #region StateMachine

    public override void ShowView()
	{
		base.ShowView();
	}

	public override void HideView()
	{
		// An inactive checkmark button means single-page mode, so closing hides at once without
		// advancing the queue.
		if (!VP.CheckmarkButton.gameObject.activeSelf)
		{
			base.HideView();
		}

		else
		{
			eventPage.DoNotShow = VP.Checkmark.activeSelf;

			// Example: with pages A, B, C where B is do-not-show, closing on A resumes at index 1,
			// skips B and shows C.
			int startPage = Data.EventPages.IndexOf(eventPage) + 1;
			for (int i = startPage; i < Data.EventPages.size; i++)
			{
				eventPage = Data.EventPages[i];
				if (eventPage.DoNotShow)
					continue;

				InitData();

				return;
			}

			base.HideView();
			QueueManager.IterateAfterLoginQueue();
		}
	}

    protected override void InitData()
    {
        base.InitData();

        // The loading animation stays on while the page still holds the white placeholder texture.
        VP.LoadingAnimation.SetActive(eventPage.Texture.Texture == UIDefine.WhiteTexture);
        VP.EventPageTexture.mainTexture = eventPage.Texture.Texture;

        // Cleared for each page, so a tick on one page does not carry over to the next.
        VP.Checkmark.SetActive(false);
	}

    protected override void ResetData()
    {
        base.ResetData();

        for (int i = 0; i < Data.EventPages.size; i++)
        {
            // Every page's flag is saved by its URL, including pages not viewed this time.
            Data.SetEventPageDoNotShow(Data.EventPages[i].URL, Data.EventPages[i].DoNotShow);
        }
    }

    #endregion

    #region Callbacks

    private void OnClickCheckmark()
	{
		VP.Checkmark.SetActive(!VP.Checkmark.activeSelf);
	}

	private void UpdateEventPageTexture(int id)
	{
		if (!IsActive) return;

		if (id != eventPage.ID) return;		
		VP.EventPageTexture.mainTexture = eventPage.Texture.Texture;
		VP.LoadingAnimation.SetActive(false);
	}

	private void RedirectWebPage()
	{
		if (string.IsNullOrEmpty(eventPage.linkURL)) return;

		Application.OpenURL(string.Format("{0}", eventPage.linkURL));
	}

    #endregion
}
