/*
 * Imports a new target configuration, entered through a configuration dialog, into the open
 * project. The configuration goes into the project's target folder; if the project has none, a new
 * folder is created under its module folder, or at the project root when that is absent too. Once
 * it is added, the dlm and description files become child file nodes, and the configuration keeps
 * only their Name values. Validation then runs, and a failure removes the configuration again.
 * Every error is shown to the user and logged.
 */
using log4net;
using MathWorks.xPCTarget.FrameWork;
using SmartCore;
using SmartFrameWork;
using SmartFrameWork.Utils;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace xPCTargetLib
{
    [LicenseProvider(typeof(Licensing.LicenseKeyProvider))]
    public class xPCImportAction : SmartFrameWork.Action
    {
        public override bool IsEnable(ActionContext context)
        {
            // Enabled only when a project is open and a target folder is selected, but perform
            // finds the folder through the project itself and does not use the selection.
            return (((context.Project != null) && (context.Selection is xPCTargetFolderInfo)));
        }

        public override void perform(ActionContext context)
        {
            try
            {
                xPCTargetInfo configuration = new xPCTargetInfo();
                xPCConfigDialog dialog = new xPCConfigDialog();
                dialog.Configuration = configuration;
                // Any result other than OK discards the unsaved configuration and leaves the
                // project unchanged.
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    // If Project is not a ProjectInfo, project is null and the next call throws,
                    // which lands in the outer catch.
                    ProjectInfo project = context.Project as ProjectInfo;
                    xPCTargetFolderInfo folder = project.GetFolder(typeof(xPCTargetFolderInfo)) as xPCTargetFolderInfo;
                    if (folder == null)
                    {
                        ModuleFolderInfo moduleFolder = project.GetFolder(typeof(ModuleFolderInfo)) as ModuleFolderInfo;
                        if (moduleFolder != null)
                        {
                            folder = new xPCTargetFolderInfo();
                            moduleFolder.Add(folder);
                        }
                        else
                        {
                            folder = new xPCTargetFolderInfo();
                            project.Add(folder);
                        }
                    }
                    // When Add returns false, only a generic error is shown and no file nodes are
                    // created.
                    if (folder.Add(configuration))
                    {
                        FileInfo fileInfo = new FileInfo();
                        // FullName must be set before Name is read, and DlmFile must be read
                        // before it is overwritten below, so the node keeps the full path while
                        // the configuration keeps only the Name.
                        fileInfo.FullName = configuration.DlmFile;
                        fileInfo.Text = fileInfo.Name;
                        configuration.Add(fileInfo);
                        configuration.DlmFile = fileInfo.Name;
                        FileInfo descriptionInfo = new FileInfo();
                        descriptionInfo.FullName = configuration.DescriptionFile;
                        descriptionInfo.Text = descriptionInfo.Name;
                        configuration.Add(descriptionInfo);
                        configuration.DescriptionFile = descriptionInfo.Name;
                        try
                        {
                            // Runs after both file nodes are attached and the paths are rewritten,
                            // so validation sees the final state.
                            configuration.Validate();
                        }
                        catch (Exception ex)
                        {
                            // Only the configuration is removed; a folder created above for it
                            // stays in the project.
                            configuration.Remove();
                            DialogUtils.ShowError(Resources.ImportErrorMessage, ex);
                            Logger.Error(Resources.ImportErrorMessage, ex);
                        }
                    }
                    else
                    {
                        DialogUtils.ShowError(Resources.ImportErrorMessage);
                    }
                }
            }
            catch (Exception ex)
            {
                DialogUtils.ShowError(Resources.ImportErrorMessage, ex);
                Logger.Error(Resources.ImportErrorMessage, ex);
            }
        }

        /// <summary>
        /// Runs once, before the type is first used; if licensing fails, the exception surfaces as
        /// a TypeInitializationException and the action cannot be used.
        /// </summary>
        static xPCImportAction()
        {
            LicenseManager.Validate(typeof(xPCImportAction));
        }
    }
}
