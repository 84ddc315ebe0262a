/*
 * Sends a reboot command to the selected target. Any exception is only logged, so the user gets no
 * dialog, unlike the import and ping actions.
 */
using log4net;
using MathWorks.xPCTarget.FrameWork;
using SmartFrameWork;
using System;
using System.ComponentModel;

namespace xPCTargetLib
{
    [LicenseProvider(typeof(Licensing.LicenseKeyProvider))]
    public class xPCRebootAction : SmartFrameWork.Action
    {
        public override bool IsEnable(ActionContext context)
        {
            xPCTargetInfo selection = context.Selection as xPCTargetInfo;
            // Perform casts the selection again without a null check and depends on this guard.
            return (selection != null);
        }

        public override void perform(ActionContext context)
        {
            try
            {
                xPCTargetInfo selection = context.Selection as xPCTargetInfo;
                // No success message follows, so a completed call gives no visible feedback.
                selection.Engine.Target.Reboot();
            }
            catch (Exception ex)
            {
                Logger.Error(Resources.RebootErrorMessage, ex);
            }
        }

        /// <summary>
        /// The licence is validated once, before the type is first used.
        /// </summary>
        static xPCRebootAction()
        {
            LicenseManager.Validate(typeof(xPCRebootAction));
        }
    }
}
