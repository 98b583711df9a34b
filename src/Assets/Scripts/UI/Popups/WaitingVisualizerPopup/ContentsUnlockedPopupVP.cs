/*
 * View exposing the three panels the contents-unlocked controller toggles per state.
 */
using UnityEngine;

public class ContentsUnlockedPopupVP : PopupVP
{
  [SerializeField]
  public GameObject Stageclear;
  [SerializeField]
  public GameObject FirstLvlClear;
  [SerializeField]
  public GameObject SecondLvlClear;
}
