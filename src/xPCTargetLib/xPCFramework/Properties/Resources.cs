namespace xPCFramework.Properties
{
    /// <summary>
    /// Console and error texts of the xPC framework.
    /// </summary>
    public class Resources
    {
        /// <summary>
        /// The internal constructor keeps other assemblies from creating instances; only the static
        /// properties are used.
        /// </summary>
        internal Resources()
        {
        }

        public static string xPC_SYSTEM_CONSOLE { get { return "xPC Target"; } }
        /// <summary>
        /// Starts with a space and a dash, so it reads as a suffix after another text.
        /// </summary>
        public static string xPC_COMPILE_START { get { return " - started"; } }
        public static string xPC_COMPILE_STOPPED { get { return " - stopped"; } }
        public static string xPC_COMPILE_ERROR { get { return "Error while starting the model."; } }
        public static string xPC_STOP_ERROR { get { return "Error while stopping the model."; } }
        public static string xPC_FILE_MISSING { get { return "The model description of the target is missing."; } }
        public static string xPC_OPEN_ERROR { get { return "Error while opening the target."; } }
    }
}
