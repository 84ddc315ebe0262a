/*
 * Builds one keyed set per model from its parameters and signals and registers it under a
 * caller-chosen name in the inherited Elements store, or removes that entry. The license check
 * runs once, when the type is first used.
 */
using DevExpress.XtraEditors;
using Licensing;
using SmartCore;
using SmartFrameWork.Utils;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using xPCFramework;
namespace xPCTargetLib
{
    [LicenseProvider(typeof(ProductLicenseProvider))]
    public class xPCManager : DataElementManager
    {
        public static readonly string TYPE = "xPCManager";

        /// <summary>
        /// A failed license check throws here, so the type cannot be used at all.
        /// </summary>
        static xPCManager()
        {
            LicenseManager.Validate(typeof(xPCManager));
        }

        public void AddModel(string name, xPCModel model)
        {
            // A name already registered is ignored, so the earlier model stays in place.
            if (Elements.ContainsKey(name)) return;

            var models = new Dictionary<string, IDataElement>();

            List<xPCParameter> parameters = model.GetParameters();
            // Parameters are keyed by FullName; a repeated key shows an error dialog and is
            // skipped, so the first entry wins.
            foreach (var p in parameters)
            {
                if (models.ContainsKey(p.FullName))
                {
                    DialogUtils.ShowError("Duplicate signals are not allowed for " + p.FullName);
                }
                else
                {
                    models.Add(p.FullName, p);
                }
            }

            List<xPCSignal> signals = model.GetAllSignals();
            foreach (var signal in signals)
            {
                // The key uses the model's own Name, not the registration name: model "M1" with
                // signal "out" gives "M1_out". A clash with a parameter or an earlier signal is
                // reported and skipped.
                string fullname = model.Name + "_" + signal.SigName;
                if (models.ContainsKey(fullname))
                {
                    DialogUtils.ShowError("Duplicate signals are not allowed for " + signal.SigName);
                }
                else
                {
                    models.Add(fullname, signal);
                }
            }

            Elements.Add(name, models);
        }

        public void RemoveModel(string name)
        {
            if (!Elements.ContainsKey(name)) return;

            Elements.Remove(name);
        }
    }
}
