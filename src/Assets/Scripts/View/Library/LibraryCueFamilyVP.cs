/*
 * Exposes the cue family cards as an array.
 */
using UnityEngine;

public class LibraryCueFamilyVP : ListVP {

    private CueLibraryCardVP[] cueCards;
    /// <summary>
    /// Built on the first call from the CueLibraryCardVP on each child of GridTransform, in child
    /// order. Children added later are not picked up.
    /// </summary>
    public CueLibraryCardVP[] CueCards()
    {
        if (cueCards != null) return cueCards;

        int cueCount = GridTransform.childCount;

        cueCards = new CueLibraryCardVP[cueCount];

        for (int i = 0; i < cueCount; i++)
        {
            cueCards[i] = GridTransform.GetChild(i).GetComponent<CueLibraryCardVP>();
        }

        return cueCards;
    }

}
