/*
 * Decides when an xPCTargetInfo selection can be started or stopped, and drives its Engine to do
 * so. CanRun and CanStop read the same connection and load flags but opposite values of
 * AppRunning, so for a connected, loaded engine exactly one of them is true. Run and Stop call the
 * engine in mirrored order, and each writes a warning-level line to the framework console after
 * both calls return. The product license is read once in the constructor and kept in a field,
 * which CanRun consults on every call.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using log4net;

using SmartFrameWork;
using SmartFrameWork.Utils;
using SmartDev.SoftwareProtect;
using xPCFramework;

using xPCFramework.Properties;
using SmartFrameWork.SmartLicence;

namespace xPCTargetLib
{
    /// <summary>
    /// 目标机自动运行runner。
    /// - runner 类的实现需要加LicenseProvider 属性
    /// - runner 类需要实现 IProjectRunner 接口或 IFileInfoRunner
    /// </summary>
    [LicenseProvider(typeof(Licensing.LicenseKeyProvider))]
    public class xPCTargetRunner : IFileInfoRunner
    {
        #region auto runner functions

        static xPCTargetRunner()
        {
            LicenseManager.Validate(typeof(xPCTargetRunner));
        }

        /// <summary>
        /// Loaded once per instance, so this runner does not see license changes made after it was
        /// constructed.
        /// </summary>
        ProductLicense license;
        public xPCTargetRunner()
        {
            license = ProductLicenseManager.LoadLicense(SoftwareInfo.SoftName);
            logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            SmartLicenseUtils.CheckLicense(this);
        }

        ILog logger;
        /// <summary>
        /// 获取/设置 Logger。
        /// </summary>
        [Browsable(false)]
        public ILog Logger
        {
            get { return logger; }
            set { logger = value; }
        }

        /// <summary>
        /// 获取可运行的文件类型。
        /// </summary>
        public Type InfoType
        {
            get { return typeof(xPCTargetInfo); }
        }

        /// <summary>
        /// 获取 InfoType 对应的文件扩展名。
        /// </summary>
        public string Extension
        {
            get { return xPCTargetInfo.xPC_FILE_EXT; }
        }

        /// <summary>
        /// 检测指定文件是否可以运行
        /// </summary>
        /// <param name="context"></param>
        /// <returns>true:可运行；false:不可运行</returns>
        public bool CanRun(ActionContext context)
        {

            // Only CanRun checks the ProjecTarget module, so a running model can still be reported
            // as stoppable without it.
            if (!license.GetModuleKeyValue(LicenseModule.ProjecTarget))
                return false;

            xPCTargetInfo info = context.Selection as xPCTargetInfo;
            // For example, an engine that is connected and loaded but already running gives false
            // here and true in CanStop. A disconnected engine gives false in both.
            return info != null && info.Engine != null && info.Engine.IsConnected && info.Engine.IsLoaded && !info.Engine.AppRunning;
        }

        /// <summary>
        /// 检测指定文件是否可以停止
        /// </summary>
        /// <param name="context"></param>
        /// <returns>true:可停止；false:不可停止</returns>
        public bool CanStop(ActionContext context)
        {
            xPCTargetInfo info = context.Selection as xPCTargetInfo;
            return info != null && info.Engine != null && info.Engine.IsConnected && info.Engine.IsLoaded && info.Engine.AppRunning;
        }

        /// <summary>
        /// 运行指定文件。
        /// </summary>
        /// <param name="context"></param>
        public void Run(ActionContext context)
        {
            try
            {
                xPCTargetInfo info = context.Selection as xPCTargetInfo;
                if (info != null && info.Engine != null)
                {
                    // StartModel is called before Start. Stop reverses this order, calling Stop
                    // before StopModel.
                    info.Engine.StartModel();
                    info.Engine.Start();
                    // Reached only when both engine calls return without throwing.
                    SmartFrameWork.Console.WriteLine(info.Text + Resources.xPC_COMPILE_START, MessageType.Warning, Resources.xPC_SYSTEM_CONSOLE);
                }
            }
            catch (Exception ex)
            {
                // Engine failures are shown in a dialog with the exception and also logged. They
                // are not rethrown.
                DialogUtils.ShowError(Resources.xPC_COMPILE_ERROR, ex);
                Logger.Error(Resources.xPC_COMPILE_ERROR, ex);
            }
        }

        /// <summary>
        /// 停止指定的文件
        /// </summary>
        /// <param name="context"></param>
        public void Stop(ActionContext context)
        {
            try
            {
                xPCTargetInfo info = context.Selection as xPCTargetInfo;
                // Unlike CanStop, this checks only that an engine exists, not whether it is
                // connected, loaded or running.
                if (info != null && info.Engine != null)
                {
                    info.Engine.Stop();
                    info.Engine.StopModel();
                    // As in Run, the console line is written only after both engine calls return.
                    SmartFrameWork.Console.WriteLine(info.Text + Resources.xPC_COMPILE_STOPPED, MessageType.Warning, Resources.xPC_SYSTEM_CONSOLE);
                }
            }
            catch (Exception ex)
            {
                DialogUtils.ShowError(Resources.xPC_STOP_ERROR, ex);
                Logger.Error(Resources.xPC_STOP_ERROR);
            }
        }
        #endregion
    }
}
