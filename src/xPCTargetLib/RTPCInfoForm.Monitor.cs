using DevExpress.XtraEditors;
using SmartCore;
using SmartFrameWork;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace xPCTargetLib
{
    public partial class RTPCInfoForm : XtraForm
    {
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            int[] indices = gridViewDataElements.GetSelectedRows();
            List<IDataElement> list = new List<IDataElement>();
            foreach (int row in indices)
            {
                list.Add((DataElementMonitorManager.Elements[row]));
            }
            if (list.Count == 0)
            {
                XtraMessageBox.Show("");
            }
            foreach (IDataElement item in list)
            {
                SetRefreshFromMemory(item, true);
            }
        }

        private void Delete()
        {
            int[] indices = gridViewDataElements.GetSelectedRows();
            List<IDataElement> list = new List<IDataElement>();
            foreach (int row in indices)
            {
                // Rows are resolved to elements before any removal, because Remove shifts indexes
                // in Elements and later rows would then point at different elements. Row handles
                // serve directly as indexes, so grid order must match Elements.
                list.Add((DataElementMonitorManager.Elements[row]));
            }
            foreach (IDataElement item in list)
            {
                DataElementMonitorManager.RemoveElement(item);
            }
        }

        private void LoadSpy()
        {
            string spyFolder = string.Format("", System.Windows.Forms.Application.StartupPath);
            if (!Directory.Exists(spyFolder))
            {
                Directory.CreateDirectory(spyFolder);
            }
            // SaveSpy writes to spyPath, so LoadSpy must run first.
            spyPath = spyFolder + "";
            if (File.Exists(spyPath))
            {
                RTPCSpyInfoFile spyFile;
                spyFile = SpyParser.Open(spyPath);
                // One failing mapping ends the loop and is logged; elements added before it stay
                // monitored.
                try
                {
                    foreach (RTPCSpy spyInfo in spyFile.Mappings)
                    {
                        if ((spyInfo != null))
                        {
                            ProjectInfo project = Window.Workspace.Active as ProjectInfo;
                            IDataElement element = (IDataElement)(project.Repository.GetElementByID(spyInfo.Element));
                            // IDs missing from the repository, or elements already monitored, are
                            // skipped, so loading twice adds no duplicates.
                            if ((element != null) && (DataElementMonitorManager.Elements.Contains(element) == false))
                            {
                                element.Description = spyInfo.Description;
                                element.Value = spyInfo.Value;
                                DataElementMonitorManager.AddElement(element);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }
            }
        }

        private void SaveSpy()
        {
            RTPCSpy spyInfo;
            try
            {
                RTPCSpyInfoFile spyFile = new RTPCSpyInfoFile();
                // With nothing monitored, no file is written and the next load restores the older
                // set.
                if ((DataElementMonitorManager.Elements.Count > 0))
                {
                    foreach (IDataElement item in DataElementMonitorManager.Elements)
                    {
                        spyInfo = new RTPCSpy();
                        spyInfo.Description = item.Description;
                        spyInfo.Element = item.Identifier;
                        if ((item.Value != null))
                        {
                            // Values go through their string form into a double. A value that does
                            // not parse throws before Save, so the previous file stays unchanged.
                            spyInfo.Value = double.Parse(item.Value.ToString());
                        }
                        spyFile.Mappings.Add(spyInfo);
                    }
                    SpyParser.Save(spyPath, spyFile);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
    }
}
