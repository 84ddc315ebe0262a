/*
 * Decides whether a selected xPCTargetInfo node may be connected or disconnected, and does it
 * through that node's Engine. Connecting also requires the Devices licence module, and it starts
 * the engine when the target reports a running application. Disconnecting stops the engine before
 * dropping the target. Errors in either action are shown to the user and logged, not rethrown.
 */
using System;
using System.ComponentModel;
using SmartFrameWork;
using SmartFrameWork.Utils;
using SmartFrameWork.SmartLicence;
using MathWorks.xPCTarget.FrameWork;
using log4net;
using Console = SmartFrameWork.Console;

namespace xPCTargetLib
{
	[LicenseProvider(typeof(Licensing.LicenseKeyProvider))]
	public class xPCTargetConnector: FileInfoConnector
	{
		/// <summary>
		/// Loaded once per connector instance; every CanConnect call checks it again.
		/// </summary>
		private ProductLicense license = ProductLicenseManager.LoadLicense(SoftwareInfo.SoftName);

		static xPCTargetConnector()
		{
			// Runs once per type before first use. If validation fails, the exception comes out as
			// a type initialization failure.
			LicenseManager.Validate(typeof(xPCTargetConnector));
		}

		public override Type InfoType
		{
			get
			{
				return typeof(xPCTargetInfo);
			}
		}

		public override bool CanConnect(ActionContext context)
		{
			// Without the Devices module, connecting is never offered, whatever is selected.
			if (!license.GetModuleKeyValue(LicenseModule.Devices))
				return false;
			var connectionInfo = context.Selection as xPCTargetInfo;
			return connectionInfo != null && connectionInfo.Engine != null && 
				!connectionInfo.Engine.IsConnected;
		}
		
		public override void Connect(ActionContext context)
		{
			try
			{
				var connectionInfo = (context.Selection as xPCTargetInfo);
				if (connectionInfo != null && connectionInfo.Engine != null)
				{
					if (connectionInfo.Engine.ConnectTarget())
					{
						// The engine is started only when an application is already running on the
						// target. Otherwise only the connection is made.
						if (connectionInfo.Engine.AppRunning)
							connectionInfo.Engine.Start();
						Console.WriteLine("Target " + connectionInfo.IpAddress + ":" + connectionInfo.Port + " - Connected", MessageType.Debug, this.GetType().FullName);
					}
					else
					{
						Console.WriteLine("Couldn't connect to " + connectionInfo.IpAddress + ":" + connectionInfo.Port,
										MessageType.Debug, GetType().FullName);
					}
				}
			}
			catch (Exception ex)
			{
				// The caller gets no exception; a failed connect only shows a dialog and writes a
				// log entry.
				DialogUtils.ShowError("Error while connecting to the object", ex);
				Logger.Error("Error while connecting to the object", ex);
			}
		}

		public override bool CanDisconnect(ActionContext context)
		{
			var selection = context.Selection as xPCTargetInfo;
			return selection != null && 
				selection.Engine != null && selection.Engine.Target.IsConnected;
		}
		
		public override void Disconnect(ActionContext context)
		{
			try
			{
				var connectionInfo = context.Selection as xPCTargetInfo;
				if (connectionInfo != null)
				{
					if (connectionInfo.Engine != null)
					{
						// The engine is stopped before the target is disconnected.
						connectionInfo.Engine.Stop();
						connectionInfo.Engine.DisconnectTarget();
						Console.WriteLine(connectionInfo.Text + " - Disonnected", MessageType.Debug, GetType().FullName);
					}
				}
			}
			catch (Exception ex)
			{
				DialogUtils.ShowError("Error while disconnecting to the object", ex);
				Logger.Error("Error while disconnecting to the object", ex);
			}
		}
	}
}
