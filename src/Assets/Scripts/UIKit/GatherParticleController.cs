// GatherParticleModel 요청을 GatherParticleVP 연출로
public class GatherParticleController : Controller
{
	private GatherParticleModel Data;
	private GatherParticleVP VP;

	/// <summary>
	/// Subscribes ShowView to the model's StartGather, so every SetStart plays the effect;
	/// Unsubscribe must undo this.
	/// </summary>
	public GatherParticleController()
	{
		Data = UIModelManager.GatherParticle;
		VP = UIControllerManager.Instant.GatherParticleVP;
		Data.StartGather += ShowView;
	}

	public override void Unsubscribe()
	{
		Data.StartGather -= ShowView;
	}

	public override void ShowView()
	{
		base.ShowView();
		VP.Play(Data.StartPosition, Data.Target, OnGatherFinished);
	}

	/// <summary>
	/// Hides the view before Finished, so the model's callback runs with the view already closed.
	/// </summary>
	private void OnGatherFinished()
	{
		HideView();
		Data.Finished();
	}

	protected override void InitData()
	{
	}

	protected override void ResetData()
	{
	}
}
