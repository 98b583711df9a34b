/// <summary>
/// Holds the purchase packs for the purchase popup, rebuilt from scratch on each login event
/// response from the entries whose type is 2. Each pack keeps its picture in a Textures object that
/// is handed to the download call and later read by the popup controller. A pack also keeps the
/// shop serial and index that are sent with the purchase request.
/// </summary>
public sealed class Textures
{
    public UnityEngine.Texture2D Texture;
}

public sealed class EventPurchasePack
{
	public Textures Texture = new Textures();

	public string Message;

	public string Title;

	public string URL;

	public int ID;

	public int ShopIndex;

	public long ShopSerial;

	public bool Purchased;
}

public sealed class EventPurchaseFullPopupModel
{
	public BetterList<EventPurchasePack> EventPurchasePacks = new BetterList<EventPurchasePack>();

	public void Set(rs_login_event_data Protocol)
	{
		EventPurchasePacks.Clear();

		for (int i = 0; i < Protocol.types.Count; ++i)
		{
			if (Protocol.types[i] != 2)
			{
				continue;
			}

			EventPurchasePack eventPurchasePack = new EventPurchasePack();
			// The 1000000 offset keeps pack ids apart from event page ids, which use i + 1000 and
			// i + 11000.
			eventPurchasePack.ID = i + 1000000;

			if (Protocol.msgs[i].Contains(".jpg") || Protocol.msgs[i].Contains(".jpeg") || Protocol.msgs[i].Contains(".png"))
			{
				if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.OSXEditor
					|| UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer)
				{
					// On iOS and the macOS editor, a _IOS.jpg variant of the picture is requested
					// instead.
					MonoSingleton<LordeTec.NetData>.Instant.DownloadPictureLocalCache(GeneralUtils.RemoveFileExtension(Protocol.msgs[i]) + "_IOS.jpg", eventPurchasePack.Texture, eventPurchasePack.ID);
				}
				else
				{
					MonoSingleton<LordeTec.NetData>.Instant.DownloadPictureLocalCache(Protocol.msgs[i], eventPurchasePack.Texture, eventPurchasePack.ID);
				}
			}
			else
			{
				eventPurchasePack.Message = Protocol.msgs[i];
			}

			eventPurchasePack.Title = Protocol.titles[i];
			eventPurchasePack.ShopSerial = Protocol.param1[i];
			eventPurchasePack.ShopIndex = Protocol.param2[i];
			eventPurchasePack.Purchased = false;
			EventPurchasePacks.Add(eventPurchasePack);
		}
	}
}
