using UnityEngine;

public class MoneyManagerCountroller : Controller 
{
	public MoneyManagerCountroller ()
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
