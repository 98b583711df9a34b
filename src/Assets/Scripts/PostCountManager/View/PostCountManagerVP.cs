/*
 * Holds the main menu and bottom menu post count views and hands them out as one array, so the
 * controller can update them together.
 */
using UnityEngine;

public class PostCountManagerVP : ViewPresentation 
{
    public PostCountVP MainMenuPostCountVP;
    public PostCountVP BottomMenuPostCountVP;

	private PostCountVP[] postCountVP;
    
    public PostCountVP[] PostCountVP()
    {
        // The array is built on the first call and then cached, so reassigning either field
        // afterwards does not change what is returned.
        if (postCountVP != null)
            return postCountVP;

        postCountVP = new PostCountVP[] {
            MainMenuPostCountVP,
            BottomMenuPostCountVP
        };
        return postCountVP;
    }
}
