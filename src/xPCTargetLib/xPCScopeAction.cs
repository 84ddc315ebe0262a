/*
 * Offers an action that opens a scope editor for the selected xPC target as a child window. Unlike
 * the other target actions, IsEnable only checks that the selection is an xPCTargetInfo and does
 * not test the engine state. Perform sets the editor's Info and MDI parent and shows it without
 * blocking, reporting any failure to the user and the log.
 */
using System;
using System.Windows.Forms;
using SmartFrameWork;
using SmartFrameWork.Utils;
using log4net;

using CookComputing.XmlRpc;
using System.ComponentModel;

namespace xPCTargetLib
{
    [LicenseProvider(typeof(Licensing.LicenseKeyProvider))]
    public class xPCScopeAction: SmartFrameWork.Action
    {
        static xPCScopeAction()
        {
            LicenseManager.Validate(typeof(xPCScopeAction));
        }

        public override bool IsEnable(ActionContext context)
        {
            xPCTargetInfo target;
            target = context.Selection as xPCTargetInfo;

            bool res = true;
            if (target==null)
                res=false;
            return res;
        }

        public override void perform(ActionContext context)
        {
            
            try
            {
                xPCScopeEditor editor = new xPCScopeEditor();

                xPCTargetInfo info;
                    info = context.Selection as xPCTargetInfo;

                    editor.Info = info;

                    // The context window must be a Form; otherwise this cast throws before the
                    // editor is shown.
                    editor.MdiParent = (Form)context.Window;

                editor.Show();

            }
            catch (Exception exp)
            {
                DialogUtils.ShowError("xPC Metrics view visualize error", exp);
                this.Logger.Error("xPC Metrics view visualize error", exp);
            }
        }
    }
}
