using System;
using System.Windows.Forms;
using ProgressApp;

namespace MessageBoxExample
{
	/// <summary>
	/// Shows the gradient message box with the caption and text given as arguments; Close ends it.
	/// </summary>
	internal static class Program
	{
		[STAThread]
		private static void Main(string[] args)
		{
			MessageBoxForm form = new MessageBoxForm();
			form.MessageBoxCaption = args.Length > 0 ? args[0] : "Caption";
			form.MessageBoxText = args.Length > 1 ? args[1] : "Text";
			Application.Run(form);
		}
	}
}
