/*
 * Opens the profile popup from the in-game player portraits. Start wires the click handlers and
 * renames each button to its match player's serial ID. The handlers do nothing during replays,
 * tutorials and exercise matches.
 */
using UnityEngine;
using LordeTec;

public class InGameProfilePopup : MonoBehaviour {
  public UIButton Profile1;
  public UIButton Profile1Sprite;
  public UIButton Profile2;
  public UIButton Profile2Sprite;

  void Start() {
    EventDelegate.Add(Profile1.onClick, OnClickMyProfile, false);
    EventDelegate.Add(Profile2.onClick, OnClickOpponentProfile, false);
    EventDelegate.Add(Profile2Sprite.onClick, OnClickOpponentProfile, false);
    MatchPlayerInfo matchinfo1 = MonoSingleton<NetData>.Instant.MatchPlayer1;
    if (matchinfo1 != null)
    {
      // Renaming is skipped for a player whose match info is null, and those buttons keep their
      // scene names.
      Profile1.name = matchinfo1.serialID.ToString();
      Profile1Sprite.name = matchinfo1.serialID.ToString();
    }
    MatchPlayerInfo matchinfo2 = MonoSingleton<NetData>.Instant.MatchPlayer2;
    if (matchinfo2 != null)
    {
      Profile2.name = matchinfo2.serialID.ToString();
      Profile2Sprite.name = matchinfo2.serialID.ToString();
    }
  }

  void OnClickMyProfile() {
    if (MatchHelper.isVideoOrGameReplay()) {
      return;
    }

    if (MatchHelper.isTutorialMode() || MatchHelper.isExerciseMatch()) {
      return;
    }

    ReferenceManager.ShowProfilePopup();
  }

  /// <summary>
  /// Uses the same guards and the same ShowProfilePopup call as OnClickMyProfile.
  /// </summary>
  void OnClickOpponentProfile() {
    if (MatchHelper.isVideoOrGameReplay()) {
      return;
    }

    if (MatchHelper.isTutorialMode() || MatchHelper.isExerciseMatch()) {
      return;
    }

    ReferenceManager.ShowProfilePopup();
  }
}
