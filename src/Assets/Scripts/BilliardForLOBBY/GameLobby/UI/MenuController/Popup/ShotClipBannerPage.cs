/*
 * One server banner: source URL, texture, cache ID and do-not-show flag.
 */
using LordeTec;

public sealed class ShotClipBannerPage 
{
    public string URL;

    public Textures BannerTexture = new Textures();

    public int ID;

    public bool DoNotShow;
}
