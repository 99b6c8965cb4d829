namespace Localization
{
	/// <summary>
	/// Hidden string lookup: hands back the text of the entry number it is given.
	/// </summary>
	internal static class ResourceStringTable
	{
		public static string Ww9JhoOZ0O( int id )
		{
			return id.ToString();
		}
	}
}
