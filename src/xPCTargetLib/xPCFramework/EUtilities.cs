namespace xPCFramework
{
    public static class EUtilities
    {
        /// <summary>
        /// Gives the text of a description-file resource; each id of xPCResourceDictionary is its
        /// own text.
        /// </summary>
        public static string GetResource(string id)
        {
            return id;
        }
    }
}
