/// <summary>
/// Holds the current content-unlocked state, Idle at construction, and defines the states the
/// contents-unlocked popup switches on.
/// </summary>
public class ContentsUnlockedPopupModel
{
  public ContentUnlockedState CurrentContentUnlockedState = ContentUnlockedState.Idle;

  public enum ContentUnlockedState
  {
    StageClear,
    FirstLvlClear,
    SecondLvlClear,
    Idle
  }
  
  public ContentsUnlockedPopupModel()
  {
    ReferenceManager.NewLevelData += GainNewLevel;
  }

  void GainNewLevel(int newLevel)
  {
  }
}
