/// <summary>
/// Carries one event page's text, URLs, type, ID and do-not-show flag, plus a page texture and a
/// banner texture, each starting as a new Textures instance.
/// </summary>
public sealed class EventPage
{
	public string Message;
	public string Title;
	public string Time;
	public string Popularity;
	public string URL;
	public string linkURL;

	public int Type = 0;
	public int ID = 0;
	public bool DoNotShow = false;

	public Textures Texture = new Textures();
	public Textures BannerTexture = new Textures();
}
