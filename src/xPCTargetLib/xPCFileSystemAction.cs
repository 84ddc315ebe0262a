/*
 * Offers an action that opens a file browser on the selected xPC target. IsEnable requires an
 * xPCTargetInfo selection with an Engine that IsConnected, which is a looser test than requiring a
 * loaded application. Perform hands the engine's Target to a modal FileBrowser and reports any
 * failure to the user and the log.
 */
using System;
using SmartFrameWork.Utils;
using SmartFrameWork;
using log4net;
using System.ComponentModel;

namespace xPCTargetLib
{
    [LicenseProvider(typeof(Licensing.LicenseKeyProvider))]

    public class xPCFileSystemAction:SmartFrameWork.Action
    {
        static xPCFileSystemAction()
        {
            LicenseManager.Validate(typeof(xPCFileSystemAction));
        }

        public override bool IsEnable(ActionContext context)
        {
            xPCTargetInfo target;
            target = context.Selection as xPCTargetInfo;

            bool result = true;
            if (target == null)
                result = false;
            else if(target.Engine==null)
                result = false;
            else if(!target.Engine.IsConnected)
                result = false;

            return result;
        }

        public override void perform(ActionContext context)
        {
            try
            {
                xPCTargetInfo target;
                target = context.Selection as xPCTargetInfo;

                FileBrowser dialog = new FileBrowser();


                dialog.Target  = target.Engine.Target;

                dialog.ShowDialog();
                // ShowDialog blocks until the browser closes, so the form is disposed only after
                // the user is done with it.
                dialog.Dispose();
            }
            catch (Exception exp)
            {
                DialogUtils.ShowError("xPC file system browsing error", exp);
                this.Logger.Error("xPC file system browsing error", exp);
            }
        }
    }
}
