/*
 * Uses the base wrap-content list behaviour unchanged for the club battle list.
 */
using UnityEngine;
using LordeTec;

public class MyClubBattleListController : WrapContentController
{
    public MyClubBattleListController(WrapContentVP wrapContentVP) : base(wrapContentVP) { }
}
