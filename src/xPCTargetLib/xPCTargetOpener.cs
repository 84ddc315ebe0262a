/*
 * Opens an xPCTargetInfo selection by building a tree from its model and adding that tree to the
 * framework's DataElementView. Licensing is checked twice: once per type in the static constructor
 * and once per instance in the constructor, both before any opener member can be used. Open does
 * the work and reads both the window and the selection from the ActionContext, so the caller must
 * have set both. A null tree and an exception during opening both show the same missing-file
 * message.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using log4net;
using System.Windows.Forms;

using SmartFrameWork;
using SmartFrameWork.Utils;
using SmartFrameWork.SmartLicence;
using SmartDev.SoftwareProtect;
using xPCFramework;

using SmartCore;
using xPCFramework.Properties;

namespace xPCTargetLib
{
    /// <summary>
    /// xPCTarget模型打开。
    /// - opener 类的实现需要加LicenseProvider 属性
    /// - opener 类需要实现 IProjectOpener 接口或 IFileInfoOpener
    /// </summary>
    [LicenseProvider(typeof(Licensing.LicenseKeyProvider))]
    public class xPCTargetOpener : IFileInfoOpener
    {
        #region auto opener functions

        /// <summary>
        /// Runs once before the type is first used. An exception from LicenseManager.Validate here
        /// leaves the type unusable for the rest of the process.
        /// </summary>
        static xPCTargetOpener()
        {
            LicenseManager.Validate(typeof(xPCTargetOpener));
        }

        public xPCTargetOpener()
        {
            logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            // Runs on every new instance, after the logger is set.
            SmartLicenseUtils.CheckLicense(this);
        }

        ILog logger;
        /// <summary>
        /// Logger
        /// </summary>
        [Browsable(false)]
        public ILog Logger
        {
            get { return logger; }
            set { logger = value; }
        }

        /// <summary>
        /// 获取可打开的文件类型。
        /// </summary>
        public Type InfoType
        {
            get { return typeof(xPCTargetInfo); }
        }

        /// <summary>
        /// 获取InfoType对应的文件扩展名。
        /// </summary>
        public string Extension
        {
            // Comes from xPCTargetInfo, so this opener and xPCTargetRunner report the same
            // extension.
            get { return xPCTargetInfo.xPC_FILE_EXT; }
        }

        /// <summary>
        /// Add file to appication record.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="record_name">record name</param>
        public void Add2AppRecord(ActionContext context, string record_name)
        {
        }

        /// <summary>
        /// 编译文件，生成每个引用所需的python包。
        /// </summary>
        /// <param name="context"></param>
        public void GeneratePyLib(ActionContext context)
        {
        }
        /// <summary>
        /// 打开文件。
        /// </summary>
        /// <param name="context"></param>
        public void Open(ActionContext context)
        {
            try
            {
                DataElementView view = context.Window.GetView(DataElementView.NAME) as DataElementView;
                xPCTargetInfo info = context.Selection as xPCTargetInfo;
                // If the view is not found or the selection is not an xPCTargetInfo, Open returns
                // without any message.
                if (view != null )
                {
                    if (info != null)
                    {
                        xPCTreeBuilder treeBuilder = new xPCTreeBuilder();
                        // A null result is treated as a missing file.
                        TreeNode node = treeBuilder.BuildTree(info.Model);
                        if (node != null)
                        {
                            // The node carries the xPCTargetInfo it was built from.
                            node.Tag = info;
                            view.AddTree(node);
                        }
                        else
                        {
                            DialogUtils.ShowError(Resources.xPC_FILE_MISSING);
                        }
                    }
                    
                }
            }
            catch (Exception ex)
            {
                // An exception from building or adding the tree shows the missing-file text with
                // the exception attached. It is also logged under the open-error message.
                DialogUtils.ShowError(Resources.xPC_FILE_MISSING, ex);
                Logger.Error(Resources.xPC_OPEN_ERROR, ex);
            }
        }
        #endregion
    }
}
