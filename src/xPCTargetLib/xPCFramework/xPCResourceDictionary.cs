namespace xPCFramework
{
    /// <summary>
    /// Element names and separator of the model description file (.xml) that xPCModelParser reads.
    /// </summary>
    public static class xPCResourceDictionary
    {
        public const string STR_ID_XPC_MODEL = "Model";
        public const string STR_ID_XPC_SUB_SYSTEM = "SubSystem";
        public const string STR_ID_XPC_SIGNAL = "Signal";
        public const string STR_ID_XPC_BLOCK = "Block";
        public const string STR_ID_XPC_PARAMETER = "Parameter";
        public const string STR_ID_XPC_NAME = "Name";
        public const string STR_ID_XPC_BLOCK_NAME = "BlockName";
        public const string STR_ID_XPC_SIGNAL_NAME = "SignalName";
        public const string STR_ID_LENGTH = "Length";
        public const string STR_ID_XPC_SEPERATER = "/";
    }
}
