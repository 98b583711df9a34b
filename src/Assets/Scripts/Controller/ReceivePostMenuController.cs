/*
 * Drives the received-mail list. It requests the post list from the server and fills a recycled
 * scroll list once the data has arrived and the menu is in focus. It also handles claiming one
 * post or all posts. Server replies reach the model through ReferenceManager and come back as
 * model events, so the view changes only in those event handlers. Claiming all posts shows one
 * reward popup after another: each popup's close callback calls the same method to show the next
 * item of that kind, then the chain moves on to the next kind.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using LordeTec;

public class ReceivePostMenuController : WrapContentController
{
	/// <summary>
	/// Static, so every instance shares the last view and model assigned in a constructor.
	/// </summary>
	private static ReceivePostMenuVP VP;
	private static ReceivePostMenuModel receivePostMenu;
	/// <summary>
	/// inFocus and dataReady must both be true before the list is built; InitData clears both.
	/// </summary>
	private bool inFocus;
	private bool dataReady;
	/// <summary>
	/// Positions in the model's per-type index lists for the claim-all popup chain; all reset to
	/// zero in OnReceiveAllPostSuccess.
	/// </summary>
	private int cashCounter;
	private int crystalCounter;
	private int cueCounter;
	private int characterCounter;
	private int transcendCounter;
	private Vector3 temp;
	private  static GachaDirectionController.DirectionEnd ov;
	
	public ReceivePostMenuController(WrapContentVP wrapContentVP) : base(wrapContentVP) 
	{
		VP = (ReceivePostMenuVP)wrapContentVP;
		
		VP.ReceiveAllPostsButton.Clicked += OnClickReceiveAllPosts;
		
		// Every recycled card shares the same two handlers; the clicked card is identified through
		// UIButtonX.current.ID.
		for (int i = 0; i < VP.ReceivePostCards ().Length; i++) 
		{
			VP.ReceivePostCards () [i].ProfileImageButton.Clicked += OnClickProfile;
			VP.ReceivePostCards () [i].ReceiveButton.Clicked += OnClickReceivePost;
		}
		
		receivePostMenu = UIModelManager.ReceivePostMenu;
		receivePostMenu.ReceivedPostData += DataReady;
		receivePostMenu.ReadPostData += OnReceivePostSuccess;
		receivePostMenu.ReadPostDatas += OnReceiveAllPostSuccess;
		
		// Post-list replies arrive here and are forwarded into the model, which then raises
		// ReceivedPostData.
		ReferenceManager.PostData += ReceivePostData;
	}
	
	public override void Unsubscribe ()
	{
		base.Unsubscribe ();
		
		receivePostMenu.ReceivedPostData -= DataReady;
		receivePostMenu.ReadPostData -= OnReceivePostSuccess;
		receivePostMenu.ReadPostDatas -= OnReceiveAllPostSuccess;
		
		ReferenceManager.PostData -= ReceivePostData;
		
		if (VP == null) {
			return;
		}
		
		VP.ReceiveAllPostsButton.Clicked -= OnClickReceiveAllPosts;
	}
	
	private void ReceivePostData(List<PostDatas> postData)
	{
		receivePostMenu.ReceivePostData (postData);
	}
	
	/// <summary>
	/// Hides the empty-list label, requests a fresh post list and scrolls back to the top. The list
	/// stays unbuilt until the reply arrives and InFocus has been called.
	/// </summary>
	public override void InitData()
	{
		base.InitData ();
		
		VP.Show ();
		inFocus = false;
		dataReady = false;
		
		VP.NoReceievedLabel.SetActive (false);
		
		NetworkSession.Instant.On_rq_post_list ();
		VP.WrapContent.SortAlphabetically();
		
		ResetToTop ();
	}

	/// <summary>
	/// Publishes the unclaimed count: with 5 posts of which 2 are marked Received, PostCount
	/// becomes 3.
	/// </summary>
	public void UpdatePostCount()
	{
		int receivedCount = 0;

		for (int i = 0; i < receivePostMenu.PostData.Count; i++)
		{
			if (receivePostMenu.PostData [i].Received)
				receivedCount++;
		}

		NetData.Instant.PostCount = receivePostMenu.PostData.Count - receivedCount;
	}
	
	public void ResetData()
	{
		VP.Hide ();
	}
	
	public void InFocus()
	{
		inFocus = true;
		
		LoadReceivedData ();
	}
	
	private void DataReady()
	{
		// Replies that arrive while the view is inactive are dropped without setting dataReady.
		if (!VP.IsActive)
			return;
		
		dataReady = true;
		
		LoadReceivedData ();
	}
	
	private void LoadReceivedData()
	{
		// Called from both InFocus and DataReady, so the list is built by whichever of the two
		// happens last.
		if (!inFocus || !dataReady)
			return;
		
		PopulateData ();
	}
	
	protected override void PopulateData()
	{
		// Sets the inherited dataCount to the post count before base.PopulateData builds the list.
		dataCount = receivePostMenu.PostData.Count;
		
		base.PopulateData ();

		// With no posts the empty label is shown again, since InitData hid it.
		if (receivePostMenu.PostData.Count <= 0) {
			VP.NoReceievedLabel.SetActive (true);
		}
	}
	
	protected override void SetData (Transform scrollItemTransform, int wrapIndex, int realIndex)
	{
		base.SetData (scrollItemTransform, wrapIndex, realIndex);
		
		// wrapIndex picks the recycled card and realIndex picks the post; a realIndex outside
		// PostData makes the list indexer throw.
		VP.ReceivePostCards () [wrapIndex].Set (receivePostMenu.PostData [realIndex], realIndex);
	}
	
	private void OnClickProfile()
	{
		// A card whose ID is 0 opens no profile popup.
		if (UIButtonX.current.ID == 0)
			return;
		
		ReferenceManager.ShowProfilePopup ();
	}
	
	private void OnClickReceivePost()
	{
		// The card's ID is cast to int and sent as the post to read; the reply comes back through
		// the model's ReadPostData event.
		NetworkSession.Instant.On_rq_read_post ((int)UIButtonX.current.ID);
	}
	
	/// <summary>
	/// Collects serials of unclaimed posts for one bulk request, leaving out type-8 posts, which
	/// this path never claims.
	/// </summary>
	private void OnClickReceiveAllPosts()
	{
		List<long> serialList = new List<long>();
		int gachaPostCount = 0;
		
		for (int i = 0; i < receivePostMenu.PostData.Count; i++) 
		{
			if (receivePostMenu.PostData [i].Received)
				continue;
			
			if (receivePostMenu.PostData [i].PostType == 8)
			{
				gachaPostCount++;
			}
			else
				serialList.Add (receivePostMenu.PostData [i].PostSerial);
		}

		// Three outcomes are possible. When any post qualifies, a bulk request is sent with a
		// loading screen. When only type-8 posts remain unclaimed, one toast is shown. When
		// nothing is unclaimed, a different toast is shown. Example: a single unclaimed type-8
		// post sends no request and shows the first toast.
		if (serialList.Count > 0)
		{
			NetworkSession.Instant.On_rq_read_post_list (serialList);
			PopupManager.Instant.AddLoadingScreen (false);
		}
		else if (gachaPostCount > 0)
		{
			PopupManager.Instant.AddToastMsg (null, Localization.Get ("22020030"));
		}
		else
		{
			PopupManager.Instant.AddToastMsg (null, Localization.Get ("12100301"));
		}
	}
	
	private void OnReceivePostSuccess()
	{
		// Picks the reward popup for the single claimed post by its parsed item type. Several
		// branches find the post's message through PostSerialIndexList, which maps the reply's
		// serial back to its position in PostData.
		switch(UIModelManager.ReceivePostMenu.CurrReceiveItemType)
		{
		case ReceivePostMenuModel.ReceiveItemType.COIN:
		case ReceivePostMenuModel.ReceiveItemType.SILVER_TROPHY:
		case ReceivePostMenuModel.ReceiveItemType.CUEPIECE:
		case ReceivePostMenuModel.ReceiveItemType.MATERIAL:
		case ReceivePostMenuModel.ReceiveItemType.ARENATICKET:
		case ReceivePostMenuModel.ReceiveItemType.GOLD_TROPHY:
			ReferenceManager.ShowReceivePostPopup (false);
			break;
		case ReceivePostMenuModel.ReceiveItemType.CRYSTAL:
			UIModelManager.ObtainCashFullPopup.CashAmount = receivePostMenu.ReadPost.ItemAmount;
			ReferenceManager.ShowObtainCrystalFXPopup (receivePostMenu.PostData [receivePostMenu.PostSerialIndexList [receivePostMenu.ReadPost.PostSerial]].Message, null);
			break;
		case ReceivePostMenuModel.ReceiveItemType.CASH:
			UIModelManager.ObtainCashFullPopup.CashAmount = receivePostMenu.ReadPost.ItemAmount;
			ReferenceManager.ShowObtainCashFXPopup (receivePostMenu.PostData [receivePostMenu.PostSerialIndexList [receivePostMenu.ReadPost.PostSerial]].Message);
			break;
		case ReceivePostMenuModel.ReceiveItemType.CUE:
			ReferenceManager.ReceivedPostCue (receivePostMenu.ReadPost.ItemIndex, receivePostMenu.ReadPost.CueGrade);
			break;
		case ReceivePostMenuModel.ReceiveItemType.CHARACTER:
			ReferenceManager.ReceivedPostCharacter (receivePostMenu.ReadPost.ItemIndex, receivePostMenu.ReadPost.CueGrade, receivePostMenu.ReadPost.CueLevel);
			break;
		case ReceivePostMenuModel.ReceiveItemType.GACHA:
			// The gacha result object comes from ReferenceManager, not from ReadPost.
			UIControllerManager.Instant.GachaDirectionController.OpenGachaDirectionPopup ((GachaDirectionController.DirectionEnd)ReferenceManager.ReceivedPostGachaData, true, false);
			break;
			
		case ReceivePostMenuModel.ReceiveItemType.TRANSCEND:
			UIModelManager.ObtainCashFullPopup.CashAmount = receivePostMenu.ReadPost.ItemAmount;
			ReferenceManager.ShowObtainTranscendItemFXPopup (receivePostMenu.PostData [receivePostMenu.PostSerialIndexList [receivePostMenu.ReadPost.PostSerial]].Message, null);
			break;
			
		case ReceivePostMenuModel.ReceiveItemType.CUE_COUPON:
			UIModelManager.ObtainCashFullPopup.CashAmount = receivePostMenu.ReadPost.ItemAmount;
			ReferenceManager.ShowObtainCueCoupon(receivePostMenu.ReadPost.ItemIndex, receivePostMenu.PostData [receivePostMenu.PostSerialIndexList [receivePostMenu.ReadPost.PostSerial]].Message, receivePostMenu.PostData [receivePostMenu.PostSerialIndexList [receivePostMenu.ReadPost.PostSerial]].ItemAmount, null);
			break;
		case ReceivePostMenuModel.ReceiveItemType.CUE_FREE_COUPON_ONCE:
			UIModelManager.ObtainCashFullPopup.CashAmount = receivePostMenu.ReadPost.ItemAmount;
			ReferenceManager.ShowObtainCueFreeCouponOnce(receivePostMenu.PostData [receivePostMenu.PostSerialIndexList [receivePostMenu.ReadPost.PostSerial]].Message, receivePostMenu.PostData [receivePostMenu.PostSerialIndexList [receivePostMenu.ReadPost.PostSerial]].ItemAmount, null);
			break;
		default:
			break;
		}
		
		// Marks the claimed post as received after the popup call, then redraws the cards.
		receivePostMenu.PostData [receivePostMenu.PostSerialIndexList [receivePostMenu.ReadPost.PostSerial]].Received = true;
		
		for (int i = 0; i < VP.ReceivePostCards ().Length; i++) 
		{
			// Cards beyond the post count are skipped; each redraw passes the card's own ID as the
			// post index.
			if (receivePostMenu.PostData.Count > i) {
				SetData (null, i, VP.ReceivePostCards () [i].ID);
			}
		}
	}
	
	private void OnReceiveAllPostSuccess()
	{
		// Hides the loading screen shown by OnClickReceiveAllPosts and shows the summary popup.
		PopupManager.Instant.HideLoadingScreen ();
		ReferenceManager.ShowReceivePostPopup (true);
		cashCounter = 0;
		crystalCounter = 0;
		cueCounter = 0;
		characterCounter = 0;
		transcendCounter = 0;
		
		// Starts the chain at the first kind that has entries, in the order cash, crystal, cue,
		// character, transcend item. Example: with no cash entries and two crystal entries, the
		// first crystal popup opens and its close callback opens the second.
		if (receivePostMenu.CashIndexList.Count > cashCounter)
			OpenNextObtainCashPopup ();
		else if (receivePostMenu.CrystalIndexList.Count > crystalCounter)
			OpenNextObtainCrystalPopup ();
		else if (receivePostMenu.CueIndexList.Count > cueCounter)
			OpenNextObtainCuePopup();
		else if (receivePostMenu.CharacterIndexList.Count > characterCounter)
			OpenNextObtainCharacterPopup();
		else
			OpenNextObtainTranscendItemPopup ();
		
		// Every post in ReadPosts is marked received once the chain has started, and the cards are
		// then redrawn as claimed.
		for (int i = 0; i < receivePostMenu.ReadPosts.Count; i++) 
		{
			receivePostMenu.PostData [receivePostMenu.PostSerialIndexList [receivePostMenu.ReadPosts [i].PostSerial]].Received = true;
		}
		
		for (int i = 0; i < VP.ReceivePostCards ().Length; i++) 
		{
			if (receivePostMenu.PostData.Count > i) {
				SetData (null, i, VP.ReceivePostCards () [i].ID);
			}
		}
	}
	
	/// <summary>
	/// Each OpenNext method shows one popup for the entry at its counter, passes itself as the
	/// close callback and advances the counter. Once its list is used up, it hands on to the next
	/// kind.
	/// </summary>
	private void OpenNextObtainCashPopup()
	{
		if (receivePostMenu.CashIndexList.Count <= cashCounter)
		{
			OpenNextObtainCrystalPopup ();
			return;
		}
		
		ReadPostData readPostData = receivePostMenu.ReadPosts [receivePostMenu.CashIndexList [cashCounter]];
		UIModelManager.ObtainCashFullPopup.CashAmount = readPostData.ItemAmount;
		ReferenceManager.ShowObtainCashFXPopup (receivePostMenu.PostData [receivePostMenu.PostSerialIndexList [readPostData.PostSerial]].Message, OpenNextObtainCashPopup);
		
		// The counter moves on after the popup call, so the callback finds the next entry.
		cashCounter++;
	}
	
	private void OpenNextObtainCrystalPopup()
	{
		if (receivePostMenu.CrystalIndexList.Count <= crystalCounter)
		{
			OpenNextObtainCuePopup ();
			return;
		}
		
		ReadPostData readPostData = receivePostMenu.ReadPosts [receivePostMenu.CrystalIndexList [crystalCounter]];
		UIModelManager.ObtainCashFullPopup.CashAmount = readPostData.ItemAmount;
		ReferenceManager.ShowObtainCrystalFXPopup (receivePostMenu.PostData [receivePostMenu.PostSerialIndexList [readPostData.PostSerial]].Message, OpenNextObtainCrystalPopup);
		
		crystalCounter++;
	}
	
	private void OpenNextObtainCuePopup()
	{
		if (receivePostMenu.CueIndexList.Count <= cueCounter)
		{
			OpenNextObtainCharacterPopup ();
			return;
		}
		
		ReadPostData readPostData = receivePostMenu.ReadPosts[receivePostMenu.CueIndexList[cueCounter]];
		// ItemIndex and CueGrade from the read result build the cue data shown in the popup.
		ReferenceManager.ReceivedGachaCue(CueModel.CreateShopCueData(readPostData.ItemIndex, readPostData.CueGrade), OpenNextObtainCuePopup);
		
		cueCounter++;
	}
	
	private void OpenNextObtainCharacterPopup()
	{
		if (receivePostMenu.CharacterIndexList.Count <= characterCounter)
		{
			OpenNextObtainTranscendItemPopup ();
			return;
		}
		
		ReadPostData readPostData = receivePostMenu.ReadPosts[receivePostMenu.CharacterIndexList[characterCounter]];
		ReferenceManager.ReceivedNormalCharacter(CharacterModel.CreateLibraryCharacterData(readPostData.ItemIndex, readPostData.CueGrade), null, OpenNextObtainCharacterPopup);
		
		characterCounter++;
	}
	
	private void OpenNextObtainTranscendItemPopup()
	{
		// Last kind in the chain, so an exhausted list ends it.
		if (receivePostMenu.TranscendIndexList.Count <= transcendCounter)
			return;
		
		ReadPostData readPostData = receivePostMenu.ReadPosts [receivePostMenu.TranscendIndexList [transcendCounter]];
		UIModelManager.ObtainCashFullPopup.CashAmount = readPostData.ItemAmount;
		ReferenceManager.ShowObtainCrystalFXPopup (receivePostMenu.PostData [receivePostMenu.PostSerialIndexList [readPostData.PostSerial]].Message, OpenNextObtainTranscendItemPopup);
		
		transcendCounter++;
	}
	
	private void ResetToTop()
	{
		
		
		// Position and clip offset are set together with opposite y values, 8 and -8. Changing one
		// without the other would shift the content against the panel's clipping area.
		temp = VP.ScrollView.transform.localPosition;
		
		temp.y = 8;
		
		VP.ScrollView.transform.localPosition = temp;

		VP.ScrollView.GetComponent<UIPanel> ().clipOffset = new Vector2 (0f, -8);

	}
}
