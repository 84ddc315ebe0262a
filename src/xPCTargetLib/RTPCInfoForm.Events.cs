/*
 * Event handlers for a form that drives a target PC: choosing model and description files,
 * connecting and disconnecting its engine, loading, unloading, starting and stopping an
 * application, and editing a grid of data elements. Each action handler reaches the engine through
 * TargetPC and GetEngine and does nothing when either is null. Exceptions from a handler go to an
 * error dialog instead of propagating. A timer tick recomputes every button's enabled state from
 * the engine's state, so the handlers never toggle buttons themselves. Model loading is handed to
 * ModelLoadContext on a pool thread, which reports its own outcome.
 */
using System;
using System.Data;
using System.Windows.Forms;

using SmartCore;
using SmartFrameWork;

using CookComputing.XmlRpc;

using System.Management;

using log4net;
using System.IO;
using FileInfo = System.IO.FileInfo;
using System.Threading.Tasks;
using xPCFramework;
using DevExpress.XtraGrid;
using DevExpress.XtraEditors;
using System.Runtime.CompilerServices;
using SmartFrameWork.Utils;

namespace xPCTargetLib
{
    public partial class RTPCInfoForm : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Asks for the model file first. Only when one is chosen does it fill the name and then
        /// open a second prompt for the description, so one click can set both paths.
        /// </summary>
        private void btnBrowseMDL_Click(object sender, EventArgs e)
        {
            string modelPath = PromptOpenFile(ResourceStrings.StringTable.GetString(2608), ResourceStrings.StringTable.GetString(2628)) as string;
            if (modelPath != null)
            {
                txtDlm.Text = modelPath;

                FileInfo fileInfo = new FileInfo(modelPath);
                if (fileInfo.Exists)
                {
                    // The name is the text before the first dot, so "plant.v2.dlm" gives "plant".
                    // It is only set when the file exists, so choosing a missing file leaves the
                    // previous name in place.
                    txtName.Text = fileInfo.Name.Split(new char[] { '.' })[0];
                }

                // Cancelling this second prompt keeps the model path just written and leaves the
                // old description.
                string descriptionPath = PromptOpenFile(ResourceStrings.StringTable.GetString(2638), ResourceStrings.StringTable.GetString(576)) as string;
                if (descriptionPath != null)
                {
                    txtDescription.Text = descriptionPath;
                }
            }
        }

        private void btnBrowseDes_Click(object sender, EventArgs e)
        {
            // Same prompt as the second step of btnBrowseMDL_Click, for changing the description
            // on its own.
            string descriptionPath = PromptOpenFile(ResourceStrings.StringTable.GetString(2638), ResourceStrings.StringTable.GetString(576)) as string;
            if (descriptionPath != null)
            {
                txtDescription.Text = descriptionPath;
            }
        }

        private void btnConnect_Click(object sender, EventArgs e)
        {
            try
            {
                if (TargetPC != null && GetEngine(TargetPC) != null)
                {
                    if (ConnectEngine(GetEngine(TargetPC)))
                    {
                        // The background task is started here only when an application is already
                        // running after connecting, so connecting to a running target resumes it
                        // without a Start click.
                        if (IsAppRunning(GetEngine(TargetPC)))
                        {
                            StartBackgroundTask(GetEngine(TargetPC));
                        }
                        LogMessage(ResourceStrings.StringTable.GetString(1202) + GetIpAddress(TargetPC) + ResourceStrings.StringTable.GetString(1228) + GetPort(TargetPC) + ResourceStrings.StringTable.GetString(1234), SmartFrameWork.MessageType.Information, ResourceStrings.StringTable.GetString(450));
                    }
                    else
                    {
                        // A false return from ConnectEngine is only logged as an error. The error
                        // dialog is reserved for exceptions.
                        LogMessage(ResourceStrings.StringTable.GetString(2658) + GetIpAddress(TargetPC) + ResourceStrings.StringTable.GetString(1228) + GetPort(TargetPC), SmartFrameWork.MessageType.Error, ResourceStrings.StringTable.GetString(450));
                    }
                }
            }
            catch (Exception ex)
            {
                ShowErrorDialog(ResourceStrings.StringTable.GetString(2718), ex);
            }
        }

        private void btnDisconnect_Click(object sender, EventArgs e)
        {
            try
            {
                if (TargetPC != null && GetEngine(TargetPC) != null)
                {
                    // The background task is stopped before the engine is disconnected; unload and
                    // stop use the same stop-task-first order.
                    StopBackgroundTask(GetEngine(TargetPC));
                    DisconnectEngine(GetEngine(TargetPC));
                    LogMessage(GetElementText(TargetPC) + ResourceStrings.StringTable.GetString(1384), SmartFrameWork.MessageType.Information, ResourceStrings.StringTable.GetString(450));
                }
            }
            catch (Exception ex)
            {
                ShowErrorDialog(ResourceStrings.StringTable.GetString(1432), ex);
            }
        }

        private void btnLoad_Click(object sender, EventArgs e)
        {
            try
            {
                ModelLoadContext context = new ModelLoadContext();
                context.form = this;
                // The path is the folder, a resource string and the DLM file joined together.
                // File.Exists below turns a missing file into an error message instead of a load
                // attempt.
                context.modelPath = GetFolderPath(TargetPC) + ResourceStrings.StringTable.GetString(408) + GetDlmFile(TargetPC);

                if (TargetPC != null && GetEngine(TargetPC) != null && File.Exists(context.modelPath))
                {
                    // Loading runs on a pool thread. Exceptions thrown inside context.LoadModel end up
                    // on the task, not in the catch below.
                    Task.Factory.StartNew(new System.Action(context.LoadModel));
                }
                else
                {
                    // Reached when there is no target, no engine or no file at the built path.
                    ShowErrorMessage(ResourceStrings.StringTable.GetString(2778));
                }
            }
            catch (Exception ex)
            {
                // Only catches exceptions raised while building the path or scheduling the task.
                ShowErrorDialog(ResourceStrings.StringTable.GetString(2816), ex);
            }
        }

        private void btnUnload_Click(object sender, EventArgs e)
        {
            try
            {
                if (TargetPC != null && GetEngine(TargetPC) != null)
                {
                    StopBackgroundTask(GetEngine(TargetPC));
                    UnloadApplication(GetEngine(TargetPC));
                    LogMessage(GetElementText(TargetPC) + ResourceStrings.StringTable.GetString(876), SmartFrameWork.MessageType.Information, ResourceStrings.StringTable.GetString(450));
                }
            }
            catch (Exception ex)
            {
                ShowErrorDialog(ResourceStrings.StringTable.GetString(2900), ex);
            }
        }

        private void btnStart_Click(object sender, EventArgs e)
        {
            try
            {
                if (TargetPC != null && GetEngine(TargetPC) != null)
                {
                    // The model is started before the background task. btnStop_Click reverses this
                    // and stops the task before the model.
                    StartTargetModel(GetEngine(TargetPC));
                    StartBackgroundTask(GetEngine(TargetPC));
                    LogMessage(GetElementText(TargetPC) + ResourceStrings.StringTable.GetString(586), SmartFrameWork.MessageType.Information, ResourceStrings.StringTable.GetString(450));
                }
            }
            catch (Exception ex)
            {
                ShowErrorDialog(ResourceStrings.StringTable.GetString(618), ex);
            }
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            try
            {
                if (TargetPC != null && GetEngine(TargetPC) != null)
                {
                    StopBackgroundTask(GetEngine(TargetPC));
                    StopTargetModel(GetEngine(TargetPC));
                    LogMessage(GetElementText(TargetPC) + ResourceStrings.StringTable.GetString(696), SmartFrameWork.MessageType.Information, ResourceStrings.StringTable.GetString(450));
                }
            }
            catch (Exception ex)
            {
                ShowErrorDialog(ResourceStrings.StringTable.GetString(728), ex);
            }
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // Exceptions on a tick are only logged, so a failing state query does not raise a
            // dialog on every tick.
            try
            {
                IsEnable();
                // Refreshing the data source each tick lets the grid show current values of the
                // registered elements without rebinding.
                gridControlDataElements.RefreshDataSource();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        private void IsEnable()
        {
            // Because && binds tighter than ||, Validate is enabled when there is no target or
            // engine. It is also enabled when the engine is not connected, has no model loaded and
            // has no app running, all at once. A connected but idle engine therefore disables it.
            btnValidate.Enabled = !(TargetPC != null && GetEngine(TargetPC) != null) || !IsEngineConnected(GetEngine(TargetPC)) && !IsModelLoaded(GetEngine(TargetPC)) && !IsAppRunning(GetEngine(TargetPC));
            
            // Both browse buttons follow IsPcConnected on the engine's target rather than
            // IsEngineConnected.
            btnBrowseDes.Enabled = !(TargetPC != null && GetEngine(TargetPC) != null) || !IsPcConnected(GetTarget(GetEngine(TargetPC)));
            btnBrowseDlm.Enabled = !(TargetPC != null && GetEngine(TargetPC) != null) || !IsPcConnected(GetTarget(GetEngine(TargetPC)));
            // Connect and Disconnect test different states. Connect checks IsEngineConnected on
            // the engine, while Disconnect checks IsPcConnected on its target.
            btnConnect.Enabled = TargetPC != null && GetEngine(TargetPC) != null && !IsEngineConnected(GetEngine(TargetPC));
            btnDisconnect.Enabled = TargetPC != null && GetEngine(TargetPC) != null && IsPcConnected(GetTarget(GetEngine(TargetPC)));
            // Load needs a connected engine with no app running. It does not check whether a model
            // is already loaded.
            btnLoad.Enabled = TargetPC != null && GetEngine(TargetPC) != null && IsEngineConnected(GetEngine(TargetPC)) && !IsAppRunning(GetEngine(TargetPC));
            btnUnload.Enabled = TargetPC != null && GetEngine(TargetPC) != null && IsModelLoaded(GetEngine(TargetPC));
            // Start and Stop share the connected-and-loaded conditions and differ only in whether
            // IsAppRunning is negated.
            btnStart.Enabled = TargetPC != null && GetEngine(TargetPC) != null && IsEngineConnected(GetEngine(TargetPC)) && IsModelLoaded(GetEngine(TargetPC)) && !IsAppRunning(GetEngine(TargetPC));
            btnStop.Enabled = TargetPC != null && GetEngine(TargetPC) != null && IsEngineConnected(GetEngine(TargetPC)) && IsModelLoaded(GetEngine(TargetPC)) && IsAppRunning(GetEngine(TargetPC));
        }

        private void gridControlDataElements_DragEnter(object sender, DragEventArgs e)
        {
            // Only drags carrying a DataElementIdentifier get an effect; for any other data the
            // Effect is left unchanged.
            var dataElementId = e.Data.GetData(typeof(DataElementIdentifier)) as DataElementIdentifier;
            if (dataElementId != null)
            {
                e.Effect = e.AllowedEffect;
            }
        }

        private void gridControlDataElements_DragDrop(object sender, DragEventArgs e)
        {            
            var element = e.Data.GetData(typeof(DataElementIdentifier)) as DataElementIdentifier;
            try
            {
                if (element != null)
                {
                    // The dropped identifier is resolved against the repository of the workspace's
                    // active project, and nothing is added when no element is found.
                    ProjectInfo projectInfo = GetActiveItem(GetWorkspace(Window)) as ProjectInfo;
                    IDataElement de = FindElementById(GetRepository(projectInfo), GetIdentifier(element)) as IDataElement;
                    if (de != null)
                    {
                        // The found element is given the dropped identifier before it is
                        // registered with this form.
                        SetIdentifier(de, GetIdentifier(element));
                        RegisterDataElement(de);
                    }
                }
            }
            catch (Exception ex)
            {
                // A failing drop is only logged and leaves the grid unchanged.
                Logger.Error(ex);
            }
        }
        private void gridControlDataElements_KeyUp(object sender, KeyEventArgs e)
        {
            // If delete key is pressed
            if (e.KeyCode == Keys.Delete)
            {
                // Same deletion path as btnDelete_Click.
                Delete();
            }
        }
        private void btnClear_Click(object sender, EventArgs e)
        {
            // Unlike Delete, this removes every element rather than a selection.
            RemoveAllElements();
        }
        private void btnDelete_Click(object sender, EventArgs e)
        {
            Delete();
        }

        private void btnScopes_Click(object sender, EventArgs e)
        {
            // Each click opens a new non-modal scope editor as an MDI child of window, bound to
            // the same TargetPC.
            xPCScopeEditor form = new xPCScopeEditor();
            form.Info = this.TargetPC;
            form.MdiParent = window;
            form.Show();
        }

        /// <summary>
        /// Carries the form and model path into the pool thread. LoadModel reads form.TargetPC when
        /// it runs rather than when the task was scheduled.
        /// </summary>
        private sealed class ModelLoadContext
        {

            public string modelPath;

            public RTPCInfoForm form;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void LoadModel()
            {
                // The boolean returned by LoadApp is discarded. Success is judged afterwards from
                // the engine's IsLoaded, and a false value shows an error instead of the success
                // message.
                LoadAppOnEngine(GetTargetEngine(form.TargetPC), modelPath);
                bool notLoaded = !IsEngineLoaded(GetTargetEngine(form.TargetPC));
                if (notLoaded)
                {
                    ShowErrorDialog(ResourceStrings.StringTable.GetString(10150));
                    return;
                }
                // The success message is the model path followed by a resource string, written to
                // the framework console with the same category as the form's log messages.
                WriteMessage(ConcatStrings(modelPath, ResourceStrings.StringTable.GetString(414)), MessageType.Information, ResourceStrings.StringTable.GetString(450));
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object GetTargetEngine(object o)
            {
                // These static helpers take object and cast inside. A value of the wrong type
                // throws InvalidCastException, which from LoadModel ends up on the task.
                return ((xPCTargetInfo)o).Engine;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool LoadAppOnEngine(object o, object o2)
            {
                return ((xPCTargetEngine)o).LoadApp((string)o2);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool IsEngineLoaded(object o)
            {
                return ((xPCTargetEngine)o).IsLoaded;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void ShowErrorDialog(object o)
            {
                DialogUtils.ShowError((string)o);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object ConcatStrings(object o, object o2)
            {
                // With C# string concatenation a null operand counts as empty, so a null path
                // gives just the suffix.
                return (string)o + (string)o2;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void WriteMessage(object o, MessageType messageType2, object o3)
            {
                SmartFrameWork.Console.WriteLine((string)o, messageType2, (string)o3);
            }
        }
    }
}
