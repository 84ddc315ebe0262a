/*
 * Checks whether the selected target answers a ping and tells the user the result, naming the
 * target's IP address. An unreachable target is reported as information. Exceptions from reaching
 * the engine or target are shown as errors and logged. A license check runs once, before the type
 * is first used.
 */
using log4net;
using MathWorks.xPCTarget.FrameWork;
using SmartFrameWork;
using SmartFrameWork.Utils;
using System;
using System.ComponentModel;

namespace xPCTargetLib
{
    [LicenseProvider(typeof(Licensing.LicenseKeyProvider))]
    public class xPCPingAction : SmartFrameWork.Action
    {
        public override bool IsEnable(ActionContext context)
        {
            xPCTargetInfo selection = context.Selection as xPCTargetInfo;
            // Perform depends on this check, since it reads the selection without a null test.
            return (selection != null);
        }

        public override void perform(ActionContext context)
        {
            try
            {
                xPCTargetInfo selection = context.Selection as xPCTargetInfo;
                // A false result is a normal outcome, not an error; only exceptions take the catch
                // path.
                bool reachable = selection.Engine.Target.Ping();
                if (reachable)
                {
                    DialogUtils.ShowInformation(string.Format(Resources.PingMessage, selection.IpAddress));
                }
                else
                {
                    DialogUtils.ShowInformation(string.Format(Resources.NoPingMessage, selection.IpAddress));
                }
            }
            catch (Exception ex)
            {
                DialogUtils.ShowError(Resources.PingErrorMessage, ex);
                Logger.Error(Resources.PingErrorMessage, ex);
            }
        }

        /// <summary>
        /// If the license check fails, the type cannot be initialised and the action is unusable.
        /// </summary>
        static xPCPingAction()
        {
            LicenseManager.Validate(typeof(xPCPingAction));
        }
    }
}
