/*
 * Drives the scrolling list of app friends to whom a post can be sent, with one send button per
 * row and a send-all button. The list fills only once two things have both happened since
 * InitData: InFocus was called, and the model raised KFriendDataReady. Whichever comes second
 * triggers PopulateData. SetData writes a friend's serial into child object names; the click
 * handler parses it back to send the request, and the model's success events then disable the
 * clicked button or every row button.
 */
using System.Collections.Generic;
using UnityEngine;
using LordeTec;

public class SendPostMenuController : WrapContentController
{
	/// <summary>
	/// Both fields are static, so all instances share them and each new constructor overwrites
	/// them.
	/// </summary>
	private static SendPostMenuVP VP;
	private static SendPostMenuModel sendPostMenu;

	private List<GameObject> sendPost = new List<GameObject>();
	/// <summary>
	/// Set when a send button is clicked, so the single-send success callback knows which button to
	/// disable.
	/// </summary>
	private UIButtonX currSendButton;

	private bool inFocus;
	private bool dataReady;

	private Vector3 temp;
	
	public SendPostMenuController(WrapContentVP wrapContentVP) : base (wrapContentVP)
	{
		VP = (SendPostMenuVP)wrapContentVP;
		VP.SendAllButton.Clicked += OnClickSendAll;

		// Row i's send button comes from SendButtons()[i], which is built from the same children
		// in the same order, so both use the same row index.
		for (int i = 0; i < VP.WrapContentTransform.childCount; i++)
		{
			EventDelegate.Add(VP.WrapContentTransform.GetChild(i).FindChild("GO/graphics/avatarPicture").GetChild(0).GetComponent<UIButton>().onClick, ReferenceManager.ShowProfilePopup);
			VP.SendButtons()[i].Clicked += OnClickSendPost;
		}
        
		ReferenceManager.KakaoFriendDataReady += KakaoFriendDataReady;
		sendPostMenu = UIModelManager.SendPostMenu;
		sendPostMenu.KFriendDataReady += DataReady;
        sendPostMenu.KFriendSendPost += OnSendPostSuccess;
		sendPostMenu.KFriendSendAllPost += OnSendPostAllSuccess;
	}

    public override void Unsubscribe()
    {
        base.Unsubscribe();
		sendPostMenu.KFriendDataReady -= DataReady;
		sendPostMenu.KFriendSendPost -= OnSendPostSuccess;
		sendPostMenu.KFriendSendAllPost -= OnSendPostAllSuccess;
        ReferenceManager.KakaoFriendDataReady -= KakaoFriendDataReady;
		// The model and ReferenceManager handlers are removed before this check, so they are
		// detached even without a view; only the button handlers need it.
		if (VP == null)
			return;
		
		VP.SendAllButton.Clicked -= OnClickSendAll;
		
		for (int i = 0; i < VP.SendButtons().Length; i++)
		{
			VP.SendButtons()[i].Clicked -= OnClickSendPost;
		}
    }
    
	private void KakaoFriendDataReady()
	{
		if (!VP.IsActive) 
			return;

		sendPostMenu.ReceivedKakaoFriendData();
	}
	
	public override void InitData()
	{ 
		base.InitData();
		VP.Show();
		ResetToTop();

		// Both flags are cleared on each open, so focus or data from an earlier visit cannot
		// trigger population.
		inFocus = dataReady = false;
		VP.NoSendFriendLabel.SetActive(false);
	}

	public void ResetData()
    { 
		VP.Hide();
	}
	
	public void InFocus()
	{
		inFocus = true;
		LoadReceivedData();
	}


	public void RequestData()
	{
		FriendMenuModel.RequestKakaoFriendData();
	}
	
	
	private void DataReady()
	{
		if (!VP.IsActive)
			return;
		
		dataReady = true;
		LoadReceivedData();
	}
	
	
	private void LoadReceivedData()
	{
		if (!inFocus || !dataReady)
			return;
	
		PopulateData();
	}
    
	protected override void PopulateData()
    {
		// The row count is the number of nicknames; the other friend lists are indexed by the same
		// realIndex, so they must be at least as long.
		dataCount = sendPostMenu.KAppFriends.nickName.Count;
        
		base.PopulateData();
        
        if (dataCount == 0)
        {
            VP.NoSendFriendLabel.SetActive(true);
        }
	}
	
	
	protected override void SetItemData(GameObject go, int wrapIndex, int realIndex)
	{
		base.SetItemData(go, wrapIndex, realIndex);
		
		if (!VP.WrapContent.enabled) 
			return;
	}
	
	
	protected override void SetData(Transform scrollItemTransform, int wrapIndex, int realIndex)
	{
		base.SetData(scrollItemTransform, wrapIndex, realIndex);
        scrollItemTransform.FindChild("GO/labels/friendName").GetComponent<UILabel>().text = sendPostMenu.KAppFriends.nickName[realIndex];
        
    	// Levels above 100 are clamped in the model's own list, before both the level table lookup
    	// and the level label read it; e.g. 130 becomes 100 for both.
    	if(sendPostMenu.KAppFriends.lvl[realIndex] > 100)
    	{
    		sendPostMenu.KAppFriends.lvl[realIndex] = 100;
    	}              
    	
        scrollItemTransform.FindChild("GO/labels/friendRank").GetComponent<UILabel>().text = TableUtil.lvlTable(sendPostMenu.KAppFriends.lvl[realIndex]).lvl_Title;

		scrollItemTransform.FindChild("GO/labels/friendLvL").GetComponent<UILabel>().text = sendPostMenu.KAppFriends.lvl[realIndex].ToString();
		scrollItemTransform.FindChild("GO/labels/sendMoney").GetComponent<UILabel>().text = 25.ToString();
		scrollItemTransform.FindChild("GO/graphics/playerLvl").GetComponent<UISprite>().spriteName = GeneralUtils.GradeSprite(sendPostMenu.KAppFriends.grade[realIndex]);
		NetData.Instant.DownloadPicture(sendPostMenu.KAppFriends.profileImageUrl[realIndex], scrollItemTransform.FindChild("GO/graphics/avatarPicture").GetComponent<UITexture>());
		scrollItemTransform.FindChild("GO/graphics/avatarPicture").GetChild(0).name = sendPostMenu.KAppFriends.userSerial[realIndex].ToString();
		
		UIButtonX _button = scrollItemTransform.FindChild("GO/SendButton").GetComponent<UIButtonX>();
		// Sending is allowed only once elapsePresentTime reaches 24 × 60 × 60 = 86,400. Below
		// that, e.g. at 3,600, the button is disabled and relabelled.
		if (sendPostMenu.KAppFriends.elapsePresentTime[realIndex] < 24 * 60 * 60)
		{
			_button.Disable();
			_button.transform.GetChild(0).GetComponent<UILabel>().text = Localization.Get("12100104");
		}
		else 
		{
			_button.Enable();
			_button.transform.GetChild(0).GetComponent<UILabel>().text = Localization.Get("12100103");
		}

		// OnClickSendPost reads the friend's serial back from this name with long.Parse.
		_button.transform.GetChild(0).name = sendPostMenu.KAppFriends.userSerial[realIndex].ToString();
	}

	private void OnClickSendPost()
	{
		currSendButton = (UIButtonX)UIButton.current;
		long sendID = long.Parse(currSendButton.transform.GetChild(0).name);              
		NetworkSession.Instant.On_rq_send_post(sendID);
	}

	private void OnSendPostSuccess()
	{
		if (!VP.IsActive)
			return;

        currSendButton.Disable();
	}

	private void OnClickSendAll()
	{
		NetworkSession.Instant.On_rq_send_post_all();
	}

	private void OnSendPostAllSuccess()
	{
		if (!VP.IsActive)
			return;

		// Disables every pooled row button and sets its label. Rows rebound later through SetData
		// take their state from elapsePresentTime again.
		foreach (UIButtonX btn in VP.SendButtons())
		{
			btn.Disable();
			btn.transform.GetChild(0).GetComponent<UILabel>().text = Localization.Get("12100104");
		}
	}

	private void ResetToTop()
	{
		// Restores a fixed scroll position and clip offset, undoing any scrolling left from an
		// earlier visit.
		temp = VP.ScrollView.transform.localPosition;
		temp.y = 7.5f;
		VP.ScrollView.transform.localPosition = temp;

		VP.ScrollView.GetComponent<UIPanel>().clipOffset = new Vector2(0, 2.5f);
	}
}
