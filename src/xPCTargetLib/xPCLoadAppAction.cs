/*
 * Provides a menu action that loads a model file onto the selected target. IsEnable lets it run
 * only when the AUTOTEST licence module is on and the target's engine is connected. perform builds
 * the file path from the target's folder and file name, checks that the file exists, asks the
 * engine to load it, and reports errors through a dialog and the log.
 */
using System;
using System.ComponentModel;
using SmartFrameWork;
using SmartFrameWork.SmartLicence;
using SmartFrameWork.Utils;
using System.IO;

namespace xPCTargetLib
{
    /// <summary>
    /// 加载应用action
    /// </summary>
    [LicenseProvider(typeof(Licensing.LicenseKeyProvider))]
    public class xPCLoadAppAction : SmartFrameWork.Action
    {
        /// <summary>
        /// Runs once before first use; if no valid licence key is found, Validate throws and the
        /// type cannot be initialized.
        /// </summary>
        static xPCLoadAppAction()
        {
            LicenseManager.Validate(typeof(xPCLoadAppAction));
        }

        /// <summary>
        /// 运行时检查
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public override bool IsEnable(ActionContext context)
        {
            // The module licence is checked on each call, so the action is disabled whenever the
            // licence lacks AUTOTEST.
            bool licenseValid = ProductLicenseManager.LoadLicense(SoftwareInfo.SoftName).GetModuleKeyValue(LicenseModule.AUTOTEST);
            bool rt = false;
            if (licenseValid)
            {
                xPCTargetInfo target = context.Selection as xPCTargetInfo;
                // IsConnected is compared with true, so a selection that is not an xPCTargetInfo,
                // or has no engine, leaves the action disabled.
                if (target != null && target.Engine != null && target.Engine.IsConnected == true)
                {
                    rt = true;
                }
            }
            return rt;
        }

        /// <summary>
        /// 执行
        /// </summary>
        /// <param name="context">当前action</param>
        public override void perform(ActionContext context)
        {
            try
            {
                xPCTargetInfo target = context.Selection as xPCTargetInfo;
                // The model is expected in the target's folder, where the import put it. For
                // example, Path "C:\T" and DlmFile "m.dlm" give "C:\T\m.dlm".
                string appPath = target.Path + @"\" + target.DlmFile;
                if (target == null || target.Engine == null || !File.Exists(appPath))
                {
                    DialogUtils.ShowError("The file is not exist");
                    return;
                }
                // A false result from LoadApp writes nothing; only exceptions reach the dialog and
                // the log.
                bool loaded = target.Engine.LoadApp(appPath);
                if (loaded)
                {
                    SmartFrameWork.Console.WriteLine(appPath + "路径下的文件为:", MessageType.INF, "");
                }
            }
            catch (Exception ex)
            {
                DialogUtils.ShowError("Load model file failured.", ex);
                Logger.Error("Load model file failured.", ex);
            }
        }

    }
}
