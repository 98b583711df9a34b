/// <summary>
/// Creates and initializes the Android implementation. Get returns null until Initialize has run.
/// </summary>
public class FirebaseManager : ScriptSingleton<FirebaseManager>
{
	private FirebaseInterface instance;

	public void Initialize()
	{
		instance = new FirebaseAndroid();
		instance.Initialize();
	}

	public FirebaseInterface Get()
	{
		return instance;
	}
}
