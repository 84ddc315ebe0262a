using System;
using SmartCore;
using SmartFrameWork;
using xPCTargetLib;
namespace ScriptLib
{
    public partial class TargetController : MarshalByRefObject, IxPCTargetApi, IService
    {
        private SmartFrameWork.SmartLicence.ProductLicense license;
        private xPCTargetConnector connector;
        private xPCTargetRunner runner;
        private xPCLoadAppAction loadAction;
        private xPCUnloadAppAction unloadAction;

        /// <summary>
        /// Returns null when the active workspace item is not a ProjectInfo or when it has no
        /// xPCTargetInfo element with this name. Every target operation treats null as failure and
        /// returns false.
        /// </summary>
        protected xPCTargetInfo GetFileInfo(string name)
        {
            ProjectInfo pj;
            xPCTargetInfo res;
            pj = ScriptContext.Window.Workspace.Active as ProjectInfo;
            if (pj != null)
            {
                res = pj.GetElement(typeof(xPCTargetInfo), name) as xPCTargetInfo;
            }
            else
            {
                res = null;
            }
            return res;
        }

        public bool Connect(string name)
        {
            // Connect alone checks the licence module; disconnect, download, unload, start and
            // stop run without it, so a script can still tidy up after the module is deactivated.
            bool active = license.GetModuleKeyValue(SmartFrameWork.SmartLicence.LicenseModule.xPCTarget);
            if (!active)
            {
                // The message box blocks the calling script until the user closes it, and Connect
                // then returns false without looking up the target.
                System.Windows.Forms.MessageBox.Show("The license is not activated.", SmartFrameWork.SmartLicence.SoftwareInfo.SoftName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                return false;
            }
            bool result;
            xPCTargetInfo info = GetFileInfo(name);
            if (info != null)
            {
                SmartFrameWork.ActionContext ctx = new SmartFrameWork.ActionContext();
                ctx.Selection = info;
                // The connector's own check decides whether connecting is allowed, so a call that
                // cannot proceed returns false instead of reaching Connect.
                bool isConn = connector.CanConnect(ctx);
                if (!isConn)
                {
                    result = false;
                }
                else
                {
                    // True here means the connect was requested after the check passed; any
                    // outcome after that is not reported back to the script.
                    connector.Connect(ctx);
                    result = true;
                }
            }
            else
            {
                result = false;
            }
            return result;
        }

        public bool DisConnect(string name)
        {
            bool result;
            xPCTargetInfo info = GetFileInfo(name);
            if (info != null)
            {
                SmartFrameWork.ActionContext ctx = new SmartFrameWork.ActionContext();
                ctx.Selection = info;
                bool isConn = connector.CanDisconnect(ctx);
                if (!isConn)
                {
                    result = false;
                }
                else
                {
                    connector.Disconnect(ctx);
                    result = true;
                }
            }
            else
            {
                result = false;
            }
            return result;
        }

        public bool Download(string name)
        {
            bool result;
            xPCTargetInfo info = GetFileInfo(name);
            if (info != null)
            {
                SmartFrameWork.ActionContext ctx = new SmartFrameWork.ActionContext();
                ctx.Selection = info;
                // The same check-then-act pattern as Connect: each operation asks its action
                // whether it is enabled for this selection and runs it only when it is.
                bool active = loadAction.IsEnable(ctx);
                if (!active)
                {
                    result = false;
                }
                else
                {
                    loadAction.perform(ctx);
                    result = true;
                }
            }
            else
            {
                result = false;
            }
            return result;
        }

        public bool Unload(string name)
        {
            bool result;
            xPCTargetInfo info = GetFileInfo(name);
            if (info != null)
            {
                SmartFrameWork.ActionContext ctx = new SmartFrameWork.ActionContext();
                ctx.Selection = info;
                bool active = unloadAction.IsEnable(ctx);
                if (!active)
                {
                    result = false;
                }
                else
                {
                    unloadAction.perform(ctx);
                    result = true;
                }
            }
            else
            {
                result = false;
            }
            return result;
        }

        public bool Start(string name)
        {
            bool result;
            xPCTargetInfo info = GetFileInfo(name);
            if (info != null)
            {
                SmartFrameWork.ActionContext ctx = new SmartFrameWork.ActionContext();
                ctx.Selection = info;
                // Start and Stop share one runner, so what CanRun and CanStop allow depends on
                // that runner's state.
                bool isRunable = runner.CanRun(ctx);
                if (!isRunable)
                {
                    result = false;
                }
                else
                {
                    runner.Run(ctx);
                    result = true;
                }
            }
            else
            {
                result = false;
            }
            return result;
        }

        public bool Stop(string name)
        {
            bool result;
            xPCTargetInfo info = GetFileInfo(name);
            if (info != null)
            {
                SmartFrameWork.ActionContext ctx = new SmartFrameWork.ActionContext();
                ctx.Selection = info;
                bool isStop = runner.CanStop(ctx);
                if (!isStop)
                {
                    result = false;
                }
                else
                {
                    runner.Stop(ctx);
                    result = true;
                }
            }
            else
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// The signal string is used as an element ID in the active project's repository, not as a
        /// display name. The element is cast directly to IDataElement.
        /// </summary>
        public object GetSignalValue(string signal)
        {
            ProjectInfo pj = ScriptContext.Window.Workspace.Active as ProjectInfo;
            IDataElement data = (IDataElement)pj.Repository.GetElementByID(signal);
            return data.Value;
        }

        /// <summary>
        /// The value is passed through unchanged; any conversion or checking is left to the data
        /// element.
        /// </summary>
        public void SetParameterValue(string signal, object sigValue)
        {
            ProjectInfo pj = ScriptContext.Window.Workspace.Active as ProjectInfo;
            IDataElement data = (IDataElement)pj.Repository.GetElementByID(signal);
            data.Value = sigValue;
        }

        public TargetController()
        {
            // The licence is loaded once here, but Connect reads the module key on every call.
            license = SmartFrameWork.SmartLicence.ProductLicenseManager.LoadLicense(SmartFrameWork.SmartLicence.SoftwareInfo.SoftName) as SmartFrameWork.SmartLicence.ProductLicense;
            connector = new xPCTargetConnector();
            runner = new xPCTargetRunner();
            loadAction = new xPCLoadAppAction();
            unloadAction = new xPCUnloadAppAction();
            // Each new instance registers itself in the shared services pool.
            IService service = this;
            SmartFrameWork.ServicesPool.AddService(service);
        }
    }
}
