/*
 * Shows a fixed-size, always-on-top message window with a bold caption, a body text and a Close
 * button, all drawn over a gradient background. The form's public properties pass straight
 * through: the caption and text properties read and write the two labels, and the gradient color
 * properties call the nested panel's getter and setter methods. Each panel setter stores its value
 * and invalidates the panel, so the next paint builds a new brush from the current fields. Values
 * set after construction replace the placeholders that InitializeComponent assigns.
 */
using System;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ProgressApp
{
	internal class MessageBoxForm : System.Windows.Forms.Form
	{
		private IContainer components;
		private MessageBoxForm.GradientPanel panel1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;

		/// <summary>
		/// Snag_Caption and MessageBoxCaption both use label1, so a write through either one is
		/// seen by the other.
		/// </summary>
		public string Snag_Caption
		{
			
			get
			{
				return this.label1.Text;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.label1.Text = value;
			}
		}

		
		public string MessageBoxCaption
		{
			
			get
			{
				return this.label1.Text;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.label1.Text = value;
			}
		}

		
		public string Snag_Text
		{
			
			get
			{
				return this.label2.Text;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.label2.Text = value;
			}
		}

		
		/// <summary>
		/// Shares label2 with Snag_Text; the label is anchored on all four sides, so long text
		/// wraps inside the area that grows with the form.
		/// </summary>
		public string MessageBoxText
		{
			
			get
			{
				return this.label2.Text;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.label2.Text = value;
			}
		}

		
		/// <summary>
		/// Gradient_Begin and MessageBoxGradientBegin share the panel's begin color, and setting
		/// either one repaints the panel.
		/// </summary>
		public Color Gradient_Begin
		{
			
			get
			{
				return this.panel1.GetBeginColor();
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.panel1.SetBeginColor(value);
			}
		}

		
		public Color MessageBoxGradientBegin
		{
			
			get
			{
				return this.panel1.GetBeginColor();
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.panel1.SetBeginColor(value);
			}
		}

		
		public Color MessageBoxGradientEnd
		{
			
			get
			{
				return this.panel1.GetEndColor();
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.panel1.SetEndColor(value);
			}
		}

		
		public Color Gradient_End
		{
			
			get
			{
				return this.panel1.GetEndColor();
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.panel1.SetEndColor(value);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public MessageBoxForm()
		{
			this.InitializeComponent();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.components != null)
				{
					this.components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Layout is suspended on the panel and the form while the children are created and placed,
		/// and resumed without a forced layout pass at the end. The panel fills the 282x154 client
		/// area and holds the labels and the button, so they draw over the gradient; the labels'
		/// transparent backgrounds let it show through.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			this.panel1 = new MessageBoxForm.GradientPanel();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.button1 = new System.Windows.Forms.Button();
			this.panel1.SuspendLayout();
			base.SuspendLayout();
			this.panel1.SetBeginColor(Color.White);
			this.panel1.Controls.Add(this.label2);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.button1);
			this.panel1.SetReversed(false);
			this.panel1.SetDiagonal(true);
			this.panel1.Dock = DockStyle.Fill;
			this.panel1.SetEndColor(Color.FromArgb(157, 211, 252));
			this.panel1.SetHorizontal(true);
			this.panel1.SetInverted(true);
			this.panel1.Location = new Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.SetTranslucent(false);
			this.panel1.Size = new Size(282, 154);
			this.panel1.TabIndex = 0;
			this.label2.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			this.label2.BackColor = Color.Transparent;
			this.label2.Location = new Point(8, 32);
			this.label2.Name = ResourceStrings.StringTable.GetString(23498);
			this.label2.Size = new Size(268, 88);
			this.label2.TabIndex = 2;
			this.label2.Text = "Label";
			this.label1.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.label1.BackColor = Color.Transparent;
			this.label1.Font = new Font("Times New Roman", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.label1.Location = new Point(0, 8);
			this.label1.Name = "LbMsg";
			this.label1.Size = new Size(280, 16);
			this.label1.TabIndex = 1;
			this.label1.Text = "Label";
			this.label1.TextAlign = ContentAlignment.TopCenter;
			this.button1.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right);
			this.button1.BackColor = SystemColors.Control;
			this.button1.Location = new Point(200, 127);
			this.button1.Name = ResourceStrings.StringTable.GetString(23786);
			this.button1.Size = new Size(75, 20);
			this.button1.TabIndex = 0;
			this.button1.Text = "Close";
			this.button1.UseVisualStyleBackColor = false;
			this.button1.Click += this.button1_Click;
			base.AutoScaleBaseSize = new Size(5, 13);
			base.ClientSize = new Size(282, 154);
			this.Controls.Add(this.panel1);
			base.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			this.Name = "SnagMsg";
			this.ShowIcon = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.TopMost = true;
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void button1_Click(object sender, EventArgs e)
		{
			this.Close();
		}
		/// <summary>
		/// Panel that fills its whole client area with a two-color linear gradient, built from its
		/// flags each time it paints.
		/// </summary>
		internal class GradientPanel : Panel
		{
			private Color gradientBegin;
			private Color gradientEnd;
			private bool horizontal;
			private bool inverted;
			private bool reversed;
			private bool diagonal;
			private bool translucent;

			public Color GetBeginColor()
			{
				return this.gradientBegin;
			}

			public void SetBeginColor(Color value)
			{
				this.gradientBegin = value;
				base.Invalidate();
			}

			public bool GetTranslucent()
			{
				return this.translucent;
			}

			public void SetTranslucent(bool value)
			{
				this.translucent = value;
				base.Invalidate();
			}

			public bool GetHorizontal()
			{
				return this.horizontal;
			}

			public void SetHorizontal(bool value)
			{
				this.horizontal = value;
				base.Invalidate();
			}

			public bool GetReversed()
			{
				return this.reversed;
			}

			public void SetReversed(bool value)
			{
				this.reversed = value;
				base.Invalidate();
			}

			public bool GetDiagonal()
			{
				return this.diagonal;
			}

			public void SetDiagonal(bool value)
			{
				this.diagonal = value;
				base.Invalidate();
			}

			public bool GetInverted()
			{
				return this.inverted;
			}

			public void SetInverted(bool value)
			{
				this.inverted = value;
				base.Invalidate();
			}

			public Color GetEndColor()
			{
				return this.gradientEnd;
			}

			public void SetEndColor(Color value)
			{
				this.gradientEnd = value;
				base.Invalidate();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public GradientPanel()
			{
				
				base.SetStyle(ControlStyles.ContainerControl, true);
				this.gradientBegin = SystemColors.ActiveCaption;
				this.gradientEnd = SystemColors.Control;
				this.reversed = false;
				this.horizontal = true;
				this.translucent = false;
				this.inverted = true;
				this.diagonal = true;
				
				// ResizeRedraw repaints the whole area on resize, because the gradient stretches
				// across the full rectangle. UserPaint, AllPaintingInWmPaint and DoubleBuffer make
				// it paint off-screen in a single pass.
				base.SetStyle(ControlStyles.ResizeRedraw, true);
				
				base.SetStyle(ControlStyles.UserPaint, true);
				
				base.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
				
				base.SetStyle(ControlStyles.DoubleBuffer, true);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			protected override void OnPaint(PaintEventArgs e)
			{
				// With the form's settings (horizontal, inverted, not reversed), the mode is
				// Horizontal and the colors run from the begin color to the end color: white on
				// the left to light blue on the right. When inverted is false, the two colors
				// swap. When reversed is true, it overrides the direction: diagonal picks
				// ForwardDiagonal and otherwise BackwardDiagonal, so horizontal then has no
				// effect.
				LinearGradientMode linearGradientMode = LinearGradientMode.Vertical;
				Color startColor = Color.Empty;
				Color endColor = Color.Empty;
				Rectangle rect = default(Rectangle);
				startColor = this.gradientBegin;
				endColor = this.gradientEnd;
				if (this.horizontal)
				{
					linearGradientMode = LinearGradientMode.Horizontal;
				}
				else
				{
					linearGradientMode = LinearGradientMode.Vertical;
				}
				if (!this.inverted)
				{
					startColor = this.gradientEnd;
					endColor = this.gradientBegin;
				}
				if (this.reversed)
				{
					if (this.diagonal)
					{
						linearGradientMode = LinearGradientMode.ForwardDiagonal;
					}
					else
					{
						linearGradientMode = LinearGradientMode.BackwardDiagonal;
					}
				}
				// A zero-sized rectangle makes the LinearGradientBrush constructor throw, so
				// painting is skipped while the panel has no area.
				if (base.Width <= 0 || base.Height <= 0)
				{
					return;
				}
				rect = new Rectangle(0, 0, base.Width, base.Height);
				using (LinearGradientBrush linearGradientBrush = new LinearGradientBrush(rect, startColor, endColor, linearGradientMode))
				{
					if (this.translucent)
					{
						// Puts the end color's peak 70% of the way across, and the color falls off
						// in a bell shape on both sides.
						linearGradientBrush.SetSigmaBellShape(0.7f);
					}
					e.Graphics.FillRectangle(linearGradientBrush, rect);
				}
			}
		}
	}
}
