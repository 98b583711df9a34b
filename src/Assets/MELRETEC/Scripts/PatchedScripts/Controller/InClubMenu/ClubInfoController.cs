/*
 * A Controller whose constructor and all three overrides are empty, so it adds no behavior of its
 * own.
 */
using UnityEngine;

public class ClubInfoController : Controller
{
    public ClubInfoController()
    {

    }

    public override void Unsubscribe()
    {
    }

    protected override void InitData()
    {
    }

    protected override void ResetData()
    {
    }
}
