/*
 * Pushes the current post count to every post count display whenever ReferenceManager raises
 * PostCountUpdate. The count is read once from NetData.Instant, and the same value goes to each
 * view.
 */
using LordeTec;

public class PostCountManagerController : Controller
{
	private PostCountManagerVP VP; 
    
	public PostCountManagerController (PostCountManagerVP vp)
	{
        ReferenceManager.PostCountUpdate += UpdatePostCount;
		VP = vp;
	}
    
	public override void Unsubscribe()
	{
        ReferenceManager.PostCountUpdate -= UpdatePostCount;
	}
    
	protected override void InitData()
	{ 
	}

	protected override void ResetData()
	{ 
	}
    
    private void UpdatePostCount()
    {
        int updatedPostCount = NetData.Instant.PostCount;
        foreach (PostCountVP vp in VP.PostCountVP())
        {
            vp.Set(updatedPostCount);
        }
    }
}
