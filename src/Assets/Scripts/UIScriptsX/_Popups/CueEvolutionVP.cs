/*
 * Scroll view holding six cue cards for the grade popup. CueDataVP caches the components of the
 * first six grid children.
 */
using UnityEngine;

public class CueEvolutionVP : MonoBehaviour
{
    public UIScrollView ScrollView;
    public Transform ScrollViewTransform;
    public Transform GridTransform;

    private CueGradePopupCueDataVP[] cueDataVP;

    /// <summary>
    /// Unity calls Reset in the editor when the component is added or reset. It fills only the
    /// references that are still empty, using this object and its first child.
    /// </summary>
    void Reset()
    {
        if (!ScrollView)
        {
            ScrollView = GetComponent<UIScrollView>();
        }
        if (!ScrollViewTransform)
        {
            ScrollViewTransform = transform;
        }
        if(!GridTransform)
        {
            GridTransform = transform.GetChild(0);
        }
    }

    public CueGradePopupCueDataVP[] CueDataVP()
    {
        if (cueDataVP != null) return cueDataVP;


        cueDataVP = new CueGradePopupCueDataVP[6];
        for (int i = 0; i < 6; ++i)
        {
            cueDataVP[i] = GridTransform.GetChild(i).GetComponent<CueGradePopupCueDataVP>();
        }

        return cueDataVP;
    }
}
