/*
 * View for the arena purchase popup. OpenPopup switches between the ticket section and the entry
 * certificate section and sets the title. It writes the shop cost into the price label and records
 * the mode in status, which the controller's click handler reads.
 */
using UnityEngine;
using LordeTec;

public class ArenaTicketPopupVP : PopupVP
{
	#region Title Label
	[Header("Title")]
	public UILabel uiTitleLabel;
	#endregion
	
	#region Ticket Root
	[Header("Ticket Purchase")]
	public GameObject objTicketRoot;
	
	public UILabel uiTicketCount;
	#endregion
	
	#region Certificate Root
	[Header("Certificate Purchase")]
	public GameObject objCertificateRoot;
	
	public UILabel uiArenaRoundLabel;
	
	public UILabel uiDescLable2;
	#endregion
	
	#region Purchase Button
	[Header("Purchase Button")]
	public UILabel uiDiaCountLabel;
	
	public UIButtonX purchaseButton;
	
	/// <summary>
	/// TICKET means a ticket purchase and FAIL means an entry payment. ArenaTicketPopupController
	/// resets it to NONE after each click or cash shortfall.
	/// </summary>
	[SerializeField] public aStatus status = aStatus.NONE;
	#endregion
	
	#region Open
	public void OpenPopup(bool isTicketPurchase, ArenaRound round)
	{
		int ticketCnt = 0;
		
		if(isTicketPurchase)
		{
			status = aStatus.TICKET;
			
			objTicketRoot.SetActive(true);
			objCertificateRoot.SetActive(false);
	
			uiTitleLabel.text = Localization.Get("22030225");
			
			BS_SHOPTABLE table = TableUtil.shopTable(100600);
			
			// shop_Param_1 is shown as the quantity; for example, 5 displays "X 5".
			uiTicketCount.text = string.Format("X {0}", table.shop_Param_1);
			// The cost is cast to int for display and for the controller's cash comparison.
			ticketCnt = (int)table.shop_PaymentCost;
		}
		else
		{
			status = aStatus.FAIL;
			
			objTicketRoot.SetActive(false);
			objCertificateRoot.SetActive(true);
	
			uiTitleLabel.text = Localization.Get("22030227");
			
			BS_SHOPTABLE table = TableUtil.shopTable(111010);
			ticketCnt = (int)table.shop_PaymentCost;
			
			// A round other than the three listed leaves the label's previous text in place.
			switch(round)
			{
			case ArenaRound.Arena1:
				uiArenaRoundLabel.text = Localization.Get("22030206");
				break;
				
			case ArenaRound.Arena2:
				uiArenaRoundLabel.text = Localization.Get("22030207");
				break;
				
			case ArenaRound.Arena3:
				uiArenaRoundLabel.text = Localization.Get("22030208");
				break;
			}
			
			// The localized text is a format string with the cost in {0}; for example, a cost of
			// 30 fills in "30".
			uiDescLable2.text = string.Format(Localization.Get("22030228"), ticketCnt);
		}
		
		// Both branches show the shop cost on the button label.
		uiDiaCountLabel.text = ticketCnt.ToString();
	}
	#endregion
}
