using System;
using SmartCore;
using SmartFrameWork;
using ScriptLib;
using xPCTargetLib;

namespace HostExample
{
	/// <summary>
	/// Does the host's part for the plug-in: a window with a project, each entry class of the plug-in
	/// and the script service created and called as the host would, then the RTPC info form.
	/// </summary>
	internal static class Program
	{
		/// <summary>
		/// Windows Forms needs a single-threaded apartment, and the form's grid sets AllowDrop,
		/// which throws on any other thread.
		/// </summary>
		[STAThread]
		private static void Main()
		{
			FrameWorkWindow window = new FrameWorkWindow();
			ProjectInfo project = new ProjectInfo();
			project.Text = project.Name = "Bench";
			project.Path = Environment.CurrentDirectory;
			window.Workspace.Active = project;
			ScriptContext.Window = window;
			ActionContext context = new ActionContext();
			context.Window = window;
			context.Project = project;

			// This call must come first: it sets context.Selection, which the later actions and
			// TargetController read. If it throws, Selection stays null for all of them.
			Call("xPCTargetInfo", () =>
			{
				xPCTargetInfo target = new xPCTargetInfo();
				target.IpAddress = "127.0.0.1";
				project.Add(target);
				context.Selection = target;
				return target.Text;
			});
			Call("xPCProjectNaturePlugin", () => new xPCProjectNaturePlugin().Natures.Count);
			Call("xPCImportAction", () =>
			{
				xPCImportAction import = new xPCImportAction();
				xPCTargetFolderInfo folder = new xPCTargetFolderInfo();
				project.Add(folder);
				// The import sees the folder as the selection. The target is put back so the calls
				// after it act on the target again.
				object target = context.Selection;
				context.Selection = folder;
				object result = Perform(import, context);
				context.Selection = target;
				return result;
			});
			Call("xPCLoadAppAction", () => Perform(new xPCLoadAppAction(), context));
			Call("xPCUnloadAppAction", () => Perform(new xPCUnloadAppAction(), context));
			Call("xPCPingAction", () => Perform(new xPCPingAction(), context));
			Call("xPCRebootAction", () => Perform(new xPCRebootAction(), context));
			Call("xPCScopeAction", () => Perform(new xPCScopeAction(), context));
			Call("xPCAppPropertyAction", () => Perform(new xPCAppPropertyAction(), context));
			Call("xPCFileSystemAction", () => Perform(new xPCFileSystemAction(), context));
			Call("xPCTargetOpener", () =>
			{
				new xPCTargetOpener().Open(context);
				return "opened";
			});
			Call("xPCTargetRunner", () =>
			{
				xPCTargetRunner runner = new xPCTargetRunner();
				if (!runner.CanRun(context))
					return "cannot run";
				runner.Run(context);
				return "run";
			});
			Call("xPCTargetConnector", () =>
			{
				xPCTargetConnector connector = new xPCTargetConnector();
				if (!connector.CanConnect(context))
					return "cannot connect";
				connector.Connect(context);
				return "connected";
			});
			// The ?. gives null when the selection is not an xPCTargetInfo, and Connect then
			// receives null.
			Call("TargetController", () => new TargetController().Connect((context.Selection as xPCTargetInfo)?.Text));

			RTPCInfoForm form = new RTPCInfoForm();
			form.Window = window;
			// Blocks until the form is closed, so every result above is printed before the form
			// appears.
			System.Windows.Forms.Application.Run(form);
		}

		private static object Perform(SmartFrameWork.Action action, ActionContext context)
		{
			if (!action.IsEnable(context))
				return "not enabled";
			action.perform(context);
			return "performed";
		}

		/// <summary>
		/// Prints what the call gave back, or the exception it threw with its innermost cause.
		/// </summary>
		private static void Call(string name, Func<object> call)
		{
			try
			{
				// call() runs while the arguments are built, so an exception skips the whole line
				// and only the catch prints.
				System.Console.WriteLine("{0}: {1}", name, call());
			}
			catch (Exception ex)
			{
				// Walks to the innermost exception, so a wrapping exception is shown with the one
				// that caused it.
				Exception cause = ex;
				while (cause.InnerException != null)
					cause = cause.InnerException;
				System.Console.WriteLine("{0}: {1} ({2}: {3})", name, ex.GetType().Name, cause.GetType().Name, cause.Message);
			}
		}
	}
}
