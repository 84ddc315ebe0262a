using System.Drawing;
using System.Windows.Forms;
using ProgressApp;
using Xunit;

namespace Tests
{
	public class MessageBoxFormTests
	{
		private class ZeroSizePanel : MessageBoxForm.GradientPanel
		{
			public void PaintOn(Graphics graphics)
			{
				// OnPaint is protected, so the subclass calls it directly with an empty clip
				// rectangle.
				this.OnPaint(new PaintEventArgs(graphics, Rectangle.Empty));
			}
		}

		private static T Find<T>(Control parent, string text) where T : Control
		{
			foreach (Control c in parent.Controls)
			{
				if (c is T && c.Text == text) return (T)c;
				T inner = Find<T>(c, text);
				if (inner != null) return inner;
			}
			return null;
		}

		[Fact]
		public void ShowsCaptionAndTextAndCloseClosesTheForm()
		{
			using (MessageBoxForm form = new MessageBoxForm())
			{
				form.MessageBoxCaption = "Bench";
				form.MessageBoxText = "Target ready";
				form.Show();
				Assert.NotNull(Find<Label>(form, "Bench"));
				Assert.NotNull(Find<Label>(form, "Target ready"));
				Find<Button>(form, "Close").PerformClick();
				Assert.True(form.IsDisposed);
			}
		}

		[Fact]
		public void ZeroSizePanelPaintsWithoutThrowing()
		{
			using (ZeroSizePanel panel = new ZeroSizePanel())
			using (Bitmap bitmap = new Bitmap(1, 1))
			using (Graphics graphics = Graphics.FromImage(bitmap))
			{
				// A zero size leaves the gradient no area to fill; painting must still not throw.
				panel.Size = Size.Empty;
				panel.PaintOn(graphics);
			}
		}
	}
}
