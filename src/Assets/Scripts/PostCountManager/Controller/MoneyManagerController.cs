/*
 * Controller with no behaviour: its constructor, Unsubscribe, InitData and ResetData are all
 * empty.
 */
using UnityEngine;

public class MoneyManagerController : Controller 
{
	public MoneyManagerController ()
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
