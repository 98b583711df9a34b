public abstract class Controller 
{
	//Generic Properties and Methods for View Controller
	public bool IsActive = false;

	public abstract void Unsubscribe();

	/// <summary>
	/// IsActive is set before InitData runs and cleared before ResetData.
	/// </summary>
	public virtual void ShowView()
	{
		IsActive = true;
		InitData();
	}

	public virtual void HideView()
	{
		IsActive = false;
		ResetData();
	}

	protected abstract void InitData();

	protected abstract void ResetData();

}
