namespace xPCTargetLib
{
    /// <summary>
    /// The plug-in's texts. In this namespace the name hides xPCFramework.Properties.Resources, so
    /// the framework's texts are reached through it too.
    /// </summary>
    internal class Resources : xPCFramework.Properties.Resources
    {
        public static string ImportErrorMessage { get { return "Error while importing the xPC target."; } }
        public static string PingMessage { get { return "The target {0} answers."; } }
        public static string NoPingMessage { get { return "The target {0} does not answer."; } }
        public static string PingErrorMessage { get { return "Error while pinging the target."; } }
        public static string RebootErrorMessage { get { return "Error while rebooting the target."; } }
    }

    /// <summary>
    /// Texts of the model tree.
    /// </summary>
    internal static class Resource
    {
        public static string StrBySignal { get { return "Signals"; } }
        public static string StrByParam { get { return "Parameters"; } }
    }
}
