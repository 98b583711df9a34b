/*
 * Shows the player's club emblem, opens the global chat UI on button press, and displays a
 * transient chat bubble. ShowChatMsg activates the bubble, sets its text and restarts all of its
 * tweeners; ChatMsgFinish hides it again.
 */
using UnityEngine;
using LordeTec;

public class InGameClubUI : MonoBehaviour
{
    [SerializeField] public GameObject objChatMsg;

    // Use this for initialization
    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
		UISprite clubMark = transform.FindChild ("ClubMark").GetComponent<UISprite> ();
		clubMark.spriteName = UIModelManager.MyClub.MyClubData.EmblemSprite;
	}

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.C))
        {
        }
    }

    public void OnBtnPress()
    {
        ScriptSingleton<GlobalChattingManager>.Instant.OpenMainUI();
    }

    public void ChatMsgFinish()
    {
        objChatMsg.SetActive(false);
    }

	public void ShowChatMsg(string profileURL, string nickName, int level, string msg)
	{
		objChatMsg.SetActive (true);

		Transform txtMsg = objChatMsg.transform.FindChild ("MsgText");
		// NGUI colour tags draw the nickname in one colour and the message in black.
		txtMsg.GetComponent<UILabel> ().text = "[3C390CFF]"+nickName+" : [000000FF]"+msg;
		

		UITweener[] tw = objChatMsg.GetComponents<UITweener> ();
		foreach (UITweener tpos in tw) {
			tpos.enabled = true;
			tpos.ResetToBeginning ();
		}
	}

}
