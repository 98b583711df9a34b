using UnityEngine;

public class MyCuesPopupVP : PopupVP
{
  public MyCuesVP GridVP;
}

/// <summary>
/// Grid holding the cue cards. CueTemplate is cloned once per owned cue.
/// </summary>
public class MyCuesVP : ListVP
{
  public GameObject CueTemplate;
}
