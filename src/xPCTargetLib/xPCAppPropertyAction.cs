/*
 * Offers an action that shows the properties of the application loaded on the selected xPC target.
 * IsEnable admits only an xPCTargetInfo selection whose Engine exists and IsLoaded. Perform wraps
 * the engine's target application in an Application and shows it in a PropertyDialog. Any failure
 * is shown to the user and logged.
 */
using System;
using SmartFrameWork.Utils;
using SmartFrameWork;
using log4net;
using System.ComponentModel;

namespace xPCTargetLib
{
    [LicenseProvider(typeof(Licensing.LicenseKeyProvider))]

    public class xPCAppPropertyAction:SmartFrameWork.Action
    {
        static xPCAppPropertyAction()
        {
            LicenseManager.Validate(typeof(xPCAppPropertyAction));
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
            else if(!target.Engine.IsLoaded)
                result = false;

            return result;
        }

        public override void perform(ActionContext context)
        {
            try
            {
                xPCTargetInfo target;
                Application app;

                target = context.Selection as xPCTargetInfo;

                // If the target's application is not an xPCApplication, this cast throws and the
                // catch below reports it.
                app = new Application((MathWorks.xPCTarget.FrameWork.xPCApplication)target.Engine.Target.Application);

                PropertyDialog dialog = new PropertyDialog();

                dialog.ShowProperty(app);
            }
            catch(Exception exp)
            {
                DialogUtils.ShowError("xPC target property view error", exp);
                this.Logger.Error("xPC target property view error", exp);
            }
        }
    }
}
