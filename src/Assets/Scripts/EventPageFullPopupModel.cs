/*
 * Builds the list of event pages for the full-screen event popup from two server responses, the
 * login event list and the redirect event list. It also remembers, per picture, whether the player
 * chose to hide it for the day. Both Set overloads share EventPages and the
 * addEvent/addRedirectEvent flags: the first response of a round clears the list and the second
 * appends to it. Once both have arrived, the flags reset, so the next round starts from an empty
 * list. Hide choices are stored in PlayerPrefs, keyed by the picture address.
 */
using System;

public sealed class EventPageFullPopupModel
{
    public int CurrEventPageIndex;

    public BetterList<EventPage> EventPages = new BetterList<EventPage>();

    public bool addEvent;
    public bool addRedirectEvent;

    public void Set(rs_login_event_data Protocol)
    {
        // Only the first response of a round clears the list. For example, login arrives with both
        // flags false and clears; redirect then arrives with addEvent true and appends after the
        // login pages.
        if (addEvent == false && addRedirectEvent == false)
        {
            EventPages.Clear();
        }
        addEvent = true;
        for (int i = 0; i < Protocol.types.Count; ++i)
        {
            // The index i is shared by types, msgs, titles, beginDate and endDate, so each of
            // those lists must be at least as long as types.
            if (Protocol.types[i] != 1) continue;

            EventPage eventPage = new EventPage();
            eventPage.ID = i + 1000;
            // Any text containing one of these extensions is treated as a picture address;
            // anything else becomes a plain text message that is never hidden.
            if (Protocol.msgs[i].Contains(".jpg") || Protocol.msgs[i].Contains(".jpeg") || Protocol.msgs[i].Contains(".png"))
            {
                MonoSingleton<LordeTec.NetData>.Instant.DownloadPictureLocalCache(Protocol.msgs[i], eventPage.Texture, eventPage.ID);
                // The banner is requested under its own id, ID + 10000, so entry 2 uses 1002 for
                // the picture and 11002 for the banner.
                MonoSingleton<LordeTec.NetData>.Instant.DownloadPictureLocalCache(GeneralUtils.RemoveFileExtension(Protocol.msgs[i]) + "_banner.jpg", eventPage.BannerTexture, eventPage.ID + 10000);
                eventPage.URL = Protocol.msgs[i];
                eventPage.DoNotShow = GetEventPageDoNotShow(Protocol.msgs[i]);
            }
            else
            {
                eventPage.Message = Protocol.msgs[i];
                eventPage.DoNotShow = false;
            }
            eventPage.Time = GeneralUtils.GetEventShortDate(Protocol.beginDate[i]) + " ~ " + GeneralUtils.GetEventShortDate(Protocol.endDate[i]);
            eventPage.Popularity = "HOT";
            eventPage.Title = Protocol.titles[i];
            EventPages.Add(eventPage);
        }
        if (addEvent && addRedirectEvent)
        {
            addEvent = false;
            addRedirectEvent = false;
        }
    }

    public void Set(rs_redirect_event Protocol)
    {
        if (addEvent == false && addRedirectEvent == false)
        {
            EventPages.Clear();
        }
        addRedirectEvent = true;
        for (int i = 0; i < Protocol.types.Count; ++i)
        {
            if (Protocol.types[i] != 5) continue;   // Redirect Type

            EventPage eventPage = new EventPage();
            eventPage.ID = i + 1000;    // same with rs_login_event_data protocol
            if (Protocol.imgUrl[i].Contains(".jpg") || Protocol.imgUrl[i].Contains(".jpeg") || Protocol.imgUrl[i].Contains(".png"))
            {
                MonoSingleton<LordeTec.NetData>.Instant.DownloadPictureLocalCache(Protocol.imgUrl[i], eventPage.Texture, eventPage.ID);
                MonoSingleton<LordeTec.NetData>.Instant.DownloadPictureLocalCache(GeneralUtils.RemoveFileExtension(Protocol.imgUrl[i]) + "_banner.jpg", eventPage.BannerTexture, eventPage.ID + 10000);
                eventPage.URL = Protocol.imgUrl[i];
                eventPage.linkURL = Protocol.linkUrl[i];
                eventPage.DoNotShow = GetEventPageDoNotShow(Protocol.imgUrl[i]);
            }
            else
            {
                eventPage.Message = Protocol.imgUrl[i];
                eventPage.DoNotShow = false;
            }
            eventPage.Time = GeneralUtils.GetEventShortDate(Protocol.beginDate[i]) + " ~ " + GeneralUtils.GetEventShortDate(Protocol.endDate[i]);
            eventPage.Popularity = "HOT";
            EventPages.Add(eventPage);
        }
        if (addEvent && addRedirectEvent)
        {
            addEvent = false;
            addRedirectEvent = false;
        }
    }

    public void SetEventPageDoNotShow(string key, bool doNotShow)
    {
        PlayerPrefsX.SetBool(key, doNotShow);
        // Today is stored as one integer, year × 10000 + month × 100 + day (month 3 day 7 adds
        // 307), so any later day compares greater.
        PlayerPrefsX.SetInt(key + "date", DateTime.Now.Year * 10000 + DateTime.Now.Month * 100 + DateTime.Now.Day);
    }

    private bool GetEventPageDoNotShow(string key)
    {
        bool doNotShow = PlayerPrefsX.GetBool(key, false);

        if (doNotShow == true)
        {
            // A stored hide flag counts only while its saved date is today or later, so it lapses
            // on the next day.
            return PlayerPrefsX.GetInt(key + "date") >= DateTime.Now.Year * 10000 + DateTime.Now.Month * 100 + DateTime.Now.Day;
        }

        return false;
    }
}
