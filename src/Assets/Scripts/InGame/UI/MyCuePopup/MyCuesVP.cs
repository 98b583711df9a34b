/*
 * Extends ListVP with one inspector-assigned GameObject field, CueTemplate.
 */
using UnityEngine;

public class MyCuesVP : ListVP
{
  public GameObject CueTemplate;
}
