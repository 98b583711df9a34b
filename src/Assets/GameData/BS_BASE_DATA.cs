/*
 * Gives each derived table row its index, read first by Load.
 */
namespace LordeTec
{
	public abstract class BS_BASE_DATA : BS_DATA
	{
		protected BS_BASE_DATA() { }
		
		public int		index			{ get; private set; }

		protected void Load( TextAssetReader reader )
		{
			index			=	reader.ReadInt32() ;
		}
	}
}
