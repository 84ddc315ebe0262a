using System;
using System.Linq;
using System.Windows.Forms;
using SmartCore;
using xPCTargetLib;
using Xunit;

namespace Tests
{
	// The monitor grid through the form's own handlers. The form is not shown, so its Load (which
	// reads the licensed target registry and writes next to the program) does not run.
	public class RTPCInfoFormTests : IDisposable
	{
		private class Element : DataElement
		{
			public override string Type { get { return "double"; } }
			public override Direction Direction { get { return Direction.Output; } }
		}

		private readonly Element x = new Element { Name = "x" };
		private readonly Element y = new Element { Name = "y" };
		private readonly RTPCInfoForm form;
		private readonly DataGridView grid;

		public RTPCInfoFormTests()
		{
			DataElementMonitorManager.Elements.Clear();
			form = new RTPCInfoForm();
			grid = (DataGridView)form.Controls.Find("gridControlDataElements", true)[0];
		}

		public void Dispose()
		{
			form.Dispose();
			DataElementMonitorManager.Elements.Clear();
		}

		// Pumps messages, so the form's timer refreshes the grid.
		private void Pump(Func<bool> done, double seconds)
		{
			DateTime end = DateTime.Now.AddSeconds(seconds);
			while (!done() && DateTime.Now < end)
				System.Windows.Forms.Application.DoEvents();
		}

		private void AssertRows(params string[] names)
		{
			Pump(() => grid.Rows.Count == names.Length, 5);
			Assert.Equal(names, grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["colName"].Value));
		}

		[Fact]
		public void AddedElementsShowAsRows()
		{
			DataElementMonitorManager.AddElement(x);
			DataElementMonitorManager.AddElement(y);
			AssertRows("x", "y");
		}

		[Fact]
		public void DeleteKeyRemovesTheSelectedRowsElementAndLowersItsCount()
		{
			DataElementMonitorManager.AddElement(x);
			DataElementMonitorManager.AddElement(y);
			AssertRows("x", "y");
			grid.ClearSelection();
			grid.Rows[1].Selected = true;
			// The key comes a while after the click, with timer refreshes of the grid in between.
			Pump(() => false, 1.2);
			// A key-up message as the keyboard delivers it.
			Message keyUp = Message.Create(IntPtr.Zero, 0x0101, (IntPtr)Keys.Delete, IntPtr.Zero);
			grid.WindowTarget.OnMessage(ref keyUp);
			Assert.Equal(new IDataElement[] { x }, DataElementMonitorManager.Elements);
			Assert.Equal(0, y.Reference);
			Assert.Equal(1, x.Reference);
			AssertRows("x");
		}

		[Fact]
		public void ClearLowersEveryCountOncePerRow()
		{
			DataElementMonitorManager.AddElement(x);
			DataElementMonitorManager.AddElement(y);
			DataElementMonitorManager.AddElement(x);
			AssertRows("x", "y", "x");
			grid.ContextMenuStrip.Items["btnClear"].PerformClick();
			Assert.Empty(DataElementMonitorManager.Elements);
			Assert.Equal(0, x.Reference);
			Assert.Equal(0, y.Reference);
			AssertRows();
		}
	}
}
