/*
 * Collects small static helpers for the RTPCInfoForm partial class. Most take loosely typed object
 * arguments, cast them to a concrete WinForms, DevExpress, log4net, SmartFrameWork, SmartCore or
 * xPC target type, and forward one call or property access. Callers chain them, passing one
 * helper's result into the next, as ShowTarget does with GetEngine, GetTarget and RebootTargetPC.
 * The casts are checked only at run time, so an argument of the wrong type throws
 * InvalidCastException at the call. The only shared state reached is static: rtpcApplication for
 * device lookup and registration, and DataElementMonitorManager for monitored data elements.
 */
using DevExpress.XtraEditors;
using MathWorks.xPCTarget.FrameWork;
using SmartFrameWork;
using SmartFrameWork.Utils;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Action = System.Action;

namespace xPCTargetLib
{
	public partial class RTPCInfoForm : XtraForm
	{
		/// <summary>
		/// Reboots the target PC behind this form's TargetPC rather than displaying anything. If
		/// TargetPC is null, the casts pass but reading Engine throws NullReferenceException.
		/// </summary>
		private void ShowTarget()
		{
			// The order is fixed by the data: the xPCTargetInfo yields its engine, the engine
			// yields its xPCTargetPC, and only that PC object can be rebooted.
			RebootTargetPC(GetTarget(GetEngine(this.TargetPC)));
		}

		/// <summary>
		/// GetCurrentMethod describes the method it runs in, so this returns the MethodBase of
		/// CurrentMethod itself, not of its caller. Passing that to GetDeclaringType therefore
		/// yields RTPCInfoForm.
		/// </summary>
		internal static object CurrentMethod()
		{
			return System.Reflection.MethodBase.GetCurrentMethod();
		}

		/// <summary>
		/// The cast accepts any MemberInfo, which includes the MethodBase returned by
		/// CurrentMethod.
		/// </summary>
		internal static Type GetDeclaringType(object member) => ((System.Reflection.MemberInfo)member).DeclaringType;

		/// <summary>
		/// log4net names the logger after the type and hands back the same logger for repeated
		/// calls with that type.
		/// </summary>
		internal static object CreateLogger(Type type)
		{
			return log4net.LogManager.GetLogger(type);
		}

		internal static void SetDataSource(object bindingSource, object dataSource) => ((System.Windows.Forms.BindingSource)bindingSource).DataSource = dataSource;

		internal static object GetStartupPath()
		{
			return System.Windows.Forms.Application.StartupPath;
		}

		/// <summary>
		/// Only one argument is supplied, so the format may reference {0} alone. Using {1} throws
		/// FormatException, and a null format throws ArgumentNullException.
		/// </summary>
		internal static object FormatText(object format, object arg)
		{
			return string.Format((string)format, arg);
		}

		internal static bool DirectoryExists(object path)
		{
			return System.IO.Directory.Exists((string)path);
		}

		/// <summary>
		/// CreateDirectory also creates missing parent folders and does nothing if the folder
		/// already exists. It returns the DirectoryInfo, so a prior DirectoryExists check is not
		/// required.
		/// </summary>
		internal static object EnsureDirectory(object path)
		{
			return System.IO.Directory.CreateDirectory((string)path);
		}

		/// <summary>
		/// No separator is inserted, and a null part counts as empty. For example, "C:\app" and
		/// "\cfg" give "C:\app\cfg", while "C:\app" and "cfg" give "C:\appcfg".
		/// </summary>
		internal static object JoinStrings(object first, object second)
		{
			return string.Concat((string)first, (string)second);
		}

		internal static object GetDevice(object name)
		{
			// Looks up a device by name in the static rtpcApplication, which RegisterDevice also
			// writes to.
			return rtpcApplication.GetRTPCDevice((string)name);
		}

		internal static bool FileExists(object path)
		{
			return System.IO.File.Exists((string)path);
		}

		internal static void RegisterDevice(object name, object info)
		{
			// Adds the xPCTargetInfo under the given name in the same static registry that
			// GetDevice reads.
			rtpcApplication.RegisterincaDevice((string)name, (xPCTargetInfo)info);
		}

		internal static object GetFolderPath(object folder) => ((SmartFrameWork.FolderInfo)folder).Path;

		internal static object GetElementText(object element) => ((SmartFrameWork.Element)element).Text;

		internal static void SetControlText(object control, object text) => ((System.Windows.Forms.Control)control).Text = (string)text;

		internal static object GetIpAddress(object info) => ((xPCTargetInfo)info).IpAddress;

		internal static object GetPort(object info) => ((xPCTargetInfo)info).Port;

		internal static object GetDlmFile(object info) => ((xPCTargetInfo)info).DlmFile;

		internal static object ConcatThree(object first, object second, object third)
		{
			return string.Concat((string)first, (string)second, (string)third);
		}

		internal static object GetDescriptionFile(object info) => ((xPCTargetInfo)info).DescriptionFile;

		internal static object GetEngine(object info) => ((xPCTargetInfo)info).Engine;

		internal static object GetTarget(object engine) => ((xPCTargetEngine)engine).Target;

		internal static bool IsPcConnected(object pc) => ((xPCTargetPC)pc).IsConnected;

		internal static void ShowErrorDialog(object message, object exception)
		{
			DialogUtils.ShowError((string)message, (Exception)exception);
		}

		internal static object GetTaskFactory()
		{
			return Task.Factory;
		}

		/// <summary>
		/// Resolves to System.Action through the using alias, and the options let the caller
		/// request behaviour such as LongRunning. StartNewTask below is the same call with default
		/// options.
		/// </summary>
		internal static object StartTask(object factory, object action, TaskCreationOptions options) => ((TaskFactory)factory).StartNew((Action)action, options);

		/// <summary>
		/// Uses log4net's Error(message, exception) overload, so the exception is logged alongside
		/// the message.
		/// </summary>
		internal static void LogError(object log, object message, object exception) => ((log4net.ILog)log).Error(message, (Exception)exception);

		/// <summary>
		/// Reports reachability as a bool and does not throw for an unreachable target.
		/// </summary>
		internal static bool PingTarget(object pc) => ((xPCTargetPC)pc).Ping();

		internal static void ShowInfoDialog(object message)
		{
			DialogUtils.ShowInformation((string)message);
		}

		internal static void ShowErrorMessage(object message)
		{
			DialogUtils.ShowError((string)message);
		}

		internal static object GetControlText(object control) => ((System.Windows.Forms.Control)control).Text;

		internal static void ClearElements(object container) => ((SmartFrameWork.ElementContainer)container).Clear();

		internal static void SetElementText(object element, object text) => ((SmartFrameWork.Element)element).Text = (string)text;

		internal static void SetFolderName(object folder, object name) => ((SmartFrameWork.FolderInfo)folder).Name = (string)name;

		internal static void SetIpAddress(object info, object address) => ((xPCTargetInfo)info).IpAddress = (string)address;

		internal static void SetPort(object info, object port) => ((xPCTargetInfo)info).Port = (string)port;

		internal static void SetDlmFile(object info, object file) => ((xPCTargetInfo)info).DlmFile = (string)file;

		internal static void SetDescriptionFile(object info, object file) => ((xPCTargetInfo)info).DescriptionFile = (string)file;

		internal static void SetFileFullName(object file, object fullName) => ((SmartFrameWork.FileInfo)file).FullName = (string)fullName;

		internal static object GetFileName(object file) => ((SmartFrameWork.FileInfo)file).Name;

		internal static bool AddElement(object container, object element) => ((SmartFrameWork.ElementContainer)container).Add((SmartFrameWork.Element)element);

		internal static object GetFilePath(object file) => ((SmartFrameWork.FileInfo)file).Path;

		/// <summary>
		/// The comparison is ordinal and case-sensitive. Two nulls count as equal, while null and
		/// "" do not.
		/// </summary>
		internal static bool AreStringsEqual(object first, object second)
		{
			return (string)first == (string)second;
		}

		internal static void ValidateElement(object element) => ((SmartFrameWork.Element)element).Validate();

		internal static void RemoveObservable(object observable) => ((SmartFrameWork.Observable)observable).Remove();

		internal static object ConcatFour(object first, object second, object third, object fourth)
		{
			return string.Concat((string)first, (string)second, (string)third, (string)fourth);
		}

		/// <summary>
		/// Sends a synchronous ICMP echo, blocking the calling thread until a reply arrives or the
		/// default timeout ends. A null host throws ArgumentNullException.
		/// </summary>
		internal static object SendPing(object ping, object host) => ((System.Net.NetworkInformation.Ping)ping).Send((string)host);

		/// <summary>
		/// Only IPStatus.Success means the host answered. TimedOut and other values still come back
		/// as a normal reply.
		/// </summary>
		internal static System.Net.NetworkInformation.IPStatus GetPingStatus(object reply) => ((System.Net.NetworkInformation.PingReply)reply).Status;

		internal static object GetFrameworkView(object window, object name) => ((SmartFrameWork.FrameWorkWindow)window).GetView((string)name);

		internal static object GetModel(object info) => ((xPCTargetInfo)info).Model;

		internal static object CreateTree(object builder, object model) => ((xPCTreeBuilder)builder).BuildTree((xPCModel)model);

		internal static void SetNodeTag(object node, object tag) => ((System.Windows.Forms.TreeNode)node).Tag = tag;

		internal static void AddTreeNode(object view, object node) => ((SmartCore.DataElementView)view).AddTree((System.Windows.Forms.TreeNode)node);

		internal static object PromptOpenFile(object title, object filter)
		{
			return DialogUtils.OpenFileDialog((string)title, (string)filter);
		}

		internal static bool FileSystemExists(object info) => ((System.IO.FileSystemInfo)info).Exists;

		internal static object GetFileSystemName(object info) => ((System.IO.FileSystemInfo)info).Name;

		/// <summary>
		/// Empty entries are kept: "a,,b" split on ',' gives three parts, "a", "" and "b".
		/// </summary>
		internal static object SplitString(object text, object separators) => ((string)text).Split((char[])separators);

		internal static bool ConnectEngine(object engine) => ((xPCTargetEngine)engine).ConnectTarget();

		internal static bool IsAppRunning(object engine) => ((xPCTargetEngine)engine).AppRunning;

		internal static void StartBackgroundTask(object task) => ((SmartFrameWork.BackgroundTask)task).Start();

		/// <summary>
		/// Joins every array element without separators, and null elements add nothing.
		/// </summary>
		internal static object ConcatStrings(object parts)
		{
			return string.Concat((string[])parts);
		}

		/// <summary>
		/// Writes to the SmartFrameWork console, with the message type and source passed through
		/// unchanged.
		/// </summary>
		internal static void LogMessage(object message, SmartFrameWork.MessageType type, object source)
		{
			SmartFrameWork.Console.WriteLine((string)message, type, (string)source);
		}

		internal static void StopBackgroundTask(object task) => ((SmartFrameWork.BackgroundTask)task).Stop();

		internal static void DisconnectEngine(object engine) => ((xPCTargetEngine)engine).DisconnectTarget();

		/// <summary>
		/// Uses the default creation options, unlike StartTask, which takes them explicitly.
		/// </summary>
		internal static object StartNewTask(object factory, object action) => ((TaskFactory)factory).StartNew((Action)action);

		internal static void UnloadApplication(object engine) => ((xPCTargetEngine)engine).UnloadApp();

		internal static void StartTargetModel(object engine) => ((xPCTargetEngine)engine).StartModel();

		internal static void StopTargetModel(object engine) => ((xPCTargetEngine)engine).StopModel();

		internal static void RefreshGrid(object grid) => ((DevExpress.XtraGrid.GridControl)grid).RefreshDataSource();

		internal static void LogErrorMessage(object log, object message) => ((log4net.ILog)log).Error(message);

		internal static bool IsEngineConnected(object engine) => ((xPCTargetEngine)engine).IsConnected;

		internal static bool IsModelLoaded(object engine) => ((xPCTargetEngine)engine).IsLoaded;

		/// <summary>
		/// Disabling a WinForms control also disables its child controls.
		/// </summary>
		internal static void SetControlEnabled(object control, bool enabled) => ((System.Windows.Forms.Control)control).Enabled = enabled;

		internal static object GetDragData(object args) => ((System.Windows.Forms.DragEventArgs)args).Data;

		internal static Type ResolveType(RuntimeTypeHandle handle)
		{
			return Type.GetTypeFromHandle(handle);
		}

		/// <summary>
		/// Returns null when the dragged data holds nothing of the requested type.
		/// </summary>
		internal static object GetDataOfType(object data, Type type) => ((System.Windows.Forms.IDataObject)data).GetData(type);

		internal static System.Windows.Forms.DragDropEffects GetAllowedEffect(object args) => ((System.Windows.Forms.DragEventArgs)args).AllowedEffect;

		/// <summary>
		/// An effect outside AllowedEffect is treated by WinForms as no drop, so callers read
		/// GetAllowedEffect first.
		/// </summary>
		internal static void SetDragEffect(object args, System.Windows.Forms.DragDropEffects effect) => ((System.Windows.Forms.DragEventArgs)args).Effect = effect;

		internal static object GetWorkspace(object window) => ((SmartFrameWork.FrameWorkWindow)window).Workspace;

		internal static object GetActiveItem(object workspace) => ((SmartFrameWork.Workspace)workspace).Active;

		internal static object GetRepository(object project) => ((SmartCore.ProjectInfo)project).Repository;

		internal static object GetIdentifier(object identifier) => ((SmartCore.DataElementIdentifier)identifier).Identifier;

		/// <summary>
		/// Resolves an element by its identifier string in the project's repository.
		/// </summary>
		internal static object FindElementById(object repository, object id) => ((SmartCore.Repository)repository).GetElementByID((string)id);

		internal static void SetIdentifier(object element, object identifier) => ((SmartCore.IDataElement)element).Identifier = (string)identifier;

		/// <summary>
		/// Adds the element to the static monitor set. RemoveAllElements clears that whole set, and
		/// UnregisterDataElement removes one element.
		/// </summary>
		internal static void RegisterDataElement(object element)
		{
			DataElementMonitorManager.AddElement((SmartCore.IDataElement)element);
		}

		internal static System.Windows.Forms.Keys GetKeyCode(object args) => ((System.Windows.Forms.KeyEventArgs)args).KeyCode;

		internal static void RemoveAllElements()
		{
			DataElementMonitorManager.RemoveAll();
		}

		internal static object FetchSelectedRows(object view) => ((DevExpress.XtraGrid.Views.Base.ColumnView)view).GetSelectedRows();

		/// <summary>
		/// The cast demands exactly List&lt;IDataElement&gt;, so any other collection type throws
		/// InvalidCastException.
		/// </summary>
		internal static int CountElements(object list) => ((System.Collections.Generic.List<SmartCore.IDataElement>)list).Count;

		internal static void SetRefreshFromMemory(object element, bool refresh) => ((SmartCore.IDataElement)element).RefreshFromMemory = refresh;

		internal static void UnregisterDataElement(object element)
		{
			DataElementMonitorManager.RemoveElement((SmartCore.IDataElement)element);
		}

		internal static object GetSpyElement(object spy) => ((RTPCSpy)spy).Element;

		internal static object GetSpyDescription(object spy) => ((RTPCSpy)spy).Description;

		internal static void SetElementDescription(object element, object description) => ((SmartCore.IDataElement)element).Description = (string)description;

		internal static double GetSpyValue(object spy) => ((RTPCSpy)spy).Value;

		internal static void SetElementValue(object element, object value) => ((SmartCore.IDataElement)element).Value = value;

		internal static object GetElementDescription(object element) => ((SmartCore.IDataElement)element).Description;

		internal static void SetSpyDescription(object spy, object description) => ((RTPCSpy)spy).Description = (string)description;

		internal static object GetElementIdentifier(object element) => ((SmartCore.IDataElement)element).Identifier;

		internal static void SetSpyElement(object spy, object element) => ((RTPCSpy)spy).Element = (string)element;

		internal static object GetElementValue(object element) => ((SmartCore.IDataElement)element).Value;

		internal static double ParseDouble(object text)
		{
			return Convert.ToDouble((string)text);
		}

		internal static void SetSpyValue(object spy, double value) => ((RTPCSpy)spy).Value = value;

		/// <summary>
		/// Hands the target info to the scope editor so it works against the same target.
		/// </summary>
		internal static void SetScopeInfo(object editor, object info) => ((xPCScopeEditor)editor).Info = (xPCTargetInfo)info;

		internal static void SetMdiParent(object form, object parent) => ((System.Windows.Forms.Form)form).MdiParent = (System.Windows.Forms.Form)parent;

		internal static void ShowControl(object control) => ((System.Windows.Forms.Control)control).Show();

		internal static void DisposeObject(object disposable) => ((IDisposable)disposable).Dispose();

		/// <summary>
		/// Calls the form's own Dispose(bool). Passing true releases managed resources as well.
		/// </summary>
		internal static void DisposeForm(object form, bool disposing) => ((RTPCInfoForm)form).Dispose(disposing);

		/// <summary>
		/// Must be matched by EndInit on the same component once its properties are set.
		/// </summary>
		internal static void BeginInitialize(object component) => ((ISupportInitialize)component).BeginInit();

		internal static void SuspendControlLayout(object control) => ((System.Windows.Forms.Control)control).SuspendLayout();

		internal static object GetTextEditProperties(object edit) => ((TextEdit)edit).Properties;

		internal static object GetSpinEditProperties(object edit) => ((SpinEdit)edit).Properties;

		internal static void SuspendFormLayout(object form) => ((XtraForm)form).SuspendLayout();

		/// <summary>
		/// NoInlining keeps this method as its own stack frame. The actual work is the Reboot call
		/// on the xPCTargetPC.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void RebootTargetPC(object o)
		{
			((xPCTargetPC)o).Reboot();
		}
		/// <summary>
		/// Performs the same lookup as ResolveType, turning a runtime handle into its Type, but is
		/// kept out of inlining.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Type GetTypeByHandle(RuntimeTypeHandle runtimeTypeHandle)
		{
			return Type.GetTypeFromHandle(runtimeTypeHandle);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ValidateLicense(Type type)
		{
			LicenseManager.Validate(type);
		}
	}
}
