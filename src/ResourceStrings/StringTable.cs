namespace ResourceStrings
{
	/// <summary>
	/// The obfuscator's string table. The encoded table is not part of the source, so nothing is
	/// decoded: every id gives an empty string. GetString, Get and iAGT7PZUW are one lookup.
	/// </summary>
	internal static class StringTable
	{
		public static string GetString(int id)
		{
			return string.Empty;
		}

		public static string Get(int id)
		{
			return GetString(id);
		}

		public static string iAGT7PZUW(int id)
		{
			return GetString(id);
		}
	}
}
