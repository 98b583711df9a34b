/// <summary>
/// Card view that applies base data, then calls DisableMetaData and DisableFXScreenRatioMulti.
/// </summary>
public class CharacterCardLibraryVP : CharacterCardVP
{
	public override void Set(CharacterData data)
	{
		base.Set(data);
		DisableMetaData();
		DisableFXScreenRatioMulti();
	}
}
