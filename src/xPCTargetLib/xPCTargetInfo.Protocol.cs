using SmartFrameWork;
using xPCSCore;
namespace xPCTargetLib
{
    public partial class xPCTargetInfo : SmartFrameWork.FolderInfo, SmartFrameWork.IFolderInfo
    {
        public xPCTargetInfo(SmartFrameWork.FolderInfo _Parent) : base(_Parent)
        {

        }

        /// <summary>
        /// A second connect on an open target is refused with -1 and never reopens it, so the
        /// caller must disconnect first.
        /// </summary>
        public override int ExecuteConnect()
        {
            if (IsConnected == false)
            {
                Info("xPC Target is trying to connect throght " + this.Address);
                return Open();
            }
            else
            {
                string s = string.Format("xPCTarget {0} is already open.", this.Address);
                Info(s);
                Info("Please disconnect first befor doing anything.");
                return -1;
            }
        }
        public override int ExecuteDisconnect()
        {
            return Close();
        }

        public override int ExecuteClear()
        {
            // Both file sets are cleared in turn, and the result is always 1 whatever those calls
            // return.
            ClearDlmFiles();
            ClearDescriptionFiles();
            return 1;
        }


        /// <summary>
        /// The dialog's values are written back only when it returns OK, so cancelling leaves every
        /// property of this target as it was.
        /// </summary>
        public override void Config()
        {
            xPCConfigDialog dialog = new xPCConfigDialog();
            dialog.CopyData(this);
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                dialog.PasteData(this);
            }
        }

        #region ProtocolWrapper Interfaces

        #region System

        public  int GetHostName(ref string name)
        {
            return ExecuteGetHostName(ref name);
        }

     

        #endregion

        #region Target

        public int InsertTarget(string descriptionFile)
        {
            return ExecuteInsertTarget(descriptionFile);
        }

        public int RemoveTarget(string name)
        {
            return ExecuteRemoveTarget(name);
        }

        public int ClearTargets()
        {
            return ExecuteClearTargets();
        }        

        /// <summary>
        /// The list comes back through the ref string and goes only to the log, so callers receive
        /// just the status code.
        /// </summary>
        public int ListTargets()
        {
            string str = null;             
            int ret = ExecuteListTargets(ref str);
            Info(str);
            return ret;
        }

        /// <summary>
        /// Always returns -1 and leaves attribList as passed in, whatever name or listType is
        /// given.
        /// </summary>
        public int TargetAttributesExist(string name, ref EnumValuePairList attribList, int listType)
        {
            Info("Method not implemented.");
            return -1;
        }

        /// <summary>
        /// Always returns -1 and leaves attribList as passed in, whatever name or listType is
        /// given.
        /// </summary>
        public int TargetGetAttributes(string name, ref EnumValuePairList attribList, int listType)
        {
            Info("Method not implemented.");
            return -1;
        }

        #endregion

    

        #endregion

        #region Engine, files and manager

        /// <summary>
        /// Extension of the model file that a target runs.
        /// </summary>
        public const string xPC_FILE_EXT = ".dlm";

        private bool IsConnected
        {
            get { return Engine != null && Engine.IsConnected; }
        }

        private string Address
        {
            get { return IpAddress + ":" + Port; }
        }

        private void Info(string text)
        {
            SmartFrameWork.Console.WriteLine(text, MessageType.Information, Text);
        }

        private int Open()
        {
            return Engine != null && Engine.ConnectTarget() ? 1 : -1;
        }

        private int Close()
        {
            if (Engine == null)
                return -1;
            Engine.Stop();
            Engine.DisconnectTarget();
            return 1;
        }

        private void ClearDlmFiles()
        {
            Items.RemoveAll(item => item is FileInfo && item.Name == DlmFile);
            DlmFile = null;
        }

        private void ClearDescriptionFiles()
        {
            Items.RemoveAll(item => item is FileInfo && item.Name == DescriptionFile);
            DescriptionFile = null;
        }

        /// <summary>
        /// The project's model registry, added on first use as Validate does.
        /// </summary>
        private xPCManager Manager
        {
            get
            {
                SmartCore.Repository repository = (Root as SmartCore.ProjectInfo).Repository;
                if (!repository.Managers.ContainsKey(xPCManager.TYPE))
                    repository.Managers.Add(xPCManager.TYPE, new xPCManager());
                return repository.Managers[xPCManager.TYPE] as xPCManager;
            }
        }

        private int ExecuteGetHostName(ref string name)
        {
            name = System.Net.Dns.GetHostName();
            return 1;
        }

        private int ExecuteInsertTarget(string descriptionFile)
        {
            xPCModel parsed = new xPCModelParser().Parse(descriptionFile);
            if (parsed == null)
                return -1;
            Manager.AddModel(parsed.Name, parsed);
            return 1;
        }

        private int ExecuteRemoveTarget(string name)
        {
            Manager.RemoveModel(name);
            return 1;
        }

        private int ExecuteClearTargets()
        {
            Manager.Elements.Clear();
            return 1;
        }

        private int ExecuteListTargets(ref string list)
        {
            list = string.Join(", ", Manager.Elements.Keys);
            return 1;
        }

        #endregion
    }
}
