/*
 * Adds nothing to WrapContentVP, for the club battle list.
 */
using UnityEngine;

public class MyClubBattleListVP : WrapContentVP
{ }
