/*
 * Provides a menu action that unloads the model from the selected target. IsEnable follows the
 * engine's IsLoaded flag, and perform stops the engine, unloads the application and writes a
 * console message. Any exception is shown in a dialog and logged.
 */
using System;
using System.ComponentModel;
using SmartFrameWork;
using SmartFrameWork.Utils;

namespace xPCTargetLib
{
    /// <summary>
    /// 卸载应用action
    /// </summary>
    [LicenseProvider(typeof(Licensing.LicenseKeyProvider))]
    public class xPCUnloadAppAction : SmartFrameWork.Action
    {
        /// <summary>
        /// Runs once before first use; a missing licence makes Validate throw, so the type cannot
        /// be initialized.
        /// </summary>
        static xPCUnloadAppAction()
        {
            LicenseManager.Validate(typeof(xPCUnloadAppAction));
        }

        /// <summary>
        /// 运行时检查
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public override bool IsEnable(ActionContext context)
        {
            bool rt = false;
            xPCTargetInfo target = context.Selection as xPCTargetInfo;
            if (target != null && target.Engine != null)
            {
                // No licence module is checked here; the action depends only on the engine
                // reporting a loaded model.
                rt = target.Engine.IsLoaded;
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
                if (target != null && target.Engine != null)
                {
                    // The engine is stopped first so the model is not unloaded while it is still
                    // running; if Stop throws, UnloadApp is skipped.
                    target.Engine.Stop();
                    target.Engine.UnloadApp();
                    SmartFrameWork.Console.WriteLine(target.Text + " model is unloaded", MessageType.INF, "");
                }
            }
            catch (Exception ex)
            {
                DialogUtils.ShowError("Unload model file failured.", ex);
                Logger.Error("Unload model file failured.", ex);
            }
        }
        
    }
}
