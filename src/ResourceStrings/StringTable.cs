namespace ResourceStrings
{
	/// <summary>
	/// The obfuscator's string table. The encoded table is not part of the source, so nothing is
	/// decoded: every id gives an empty string.
	/// </summary>
	internal static class StringTable
	{
		public static string GetString(int id)
		{
			return string.Empty;
		}
	}
}
