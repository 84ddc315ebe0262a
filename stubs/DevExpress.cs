// Stand-in for the DevExpress WinForms control suite: thin subclasses of Windows Forms controls, with
// only the types and members that the plug-in's forms use, mapped onto the Windows Forms member of the
// same meaning where there is one.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    /// <summary>Font of the control it belongs to.</summary>
    public class AppearanceObject
    {
        private readonly Control control;

        public AppearanceObject(Control control)
        {
            this.control = control;
        }

        public Font Font
        {
            get { return control.Font; }
            set { control.Font = value; }
        }
    }
}

namespace DevExpress.XtraEditors
{
    using DevExpress.Utils;
    using DevExpress.XtraEditors.Repository;

    public class XtraForm : Form
    {
    }

    public static class XtraMessageBox
    {
        /// <summary>
        /// Shows a plain Windows Forms message box, whereas DevExpress draws a skinned dialog of
        /// its own.
        /// </summary>
        public static DialogResult Show(string text)
        {
            return MessageBox.Show(text);
        }
    }

    public class BaseButton : Button
    {
    }

    public class SimpleButton : BaseButton
    {
    }

    public class LabelControl : Label
    {
        public AppearanceObject Appearance
        {
            get { return new AppearanceObject(this); }
        }
    }

    public class ListBoxControl : ListBox, ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    /// <summary>An editor box; its value is shown as its text.</summary>
    public class BaseEdit : TextBox
    {
        public object EditValue
        {
            get { return Text; }
            set { Text = Convert.ToString(value); }
        }
    }

    public class TextEdit : BaseEdit
    {
        public TextEdit() : this(new RepositoryItemTextEdit())
        {
        }

        protected TextEdit(RepositoryItemTextEdit properties)
        {
            Properties = properties;
        }

        public RepositoryItemTextEdit Properties { get; }

        /// <summary>A text that does not match the mask keeps the focus in the box.</summary>
        protected override void OnValidating(CancelEventArgs e)
        {
            base.OnValidating(e);
            // Checked only when focus leaves; a DevExpress RegEx mask refuses non-matching input
            // as it is typed.
            e.Cancel = !Properties.Mask.Accepts(Text);
        }
    }

    /// <summary>A number box: the Up and Down keys step its value by Increment.</summary>
    public class SpinEdit : TextEdit
    {
        /// <summary>
        /// Unlike the DevExpress SpinEdit, this stub draws no spin buttons and has no minimum or
        /// maximum; only the Up and Down keys step the value.
        /// </summary>
        public SpinEdit() : base(new RepositoryItemSpinEdit())
        {
        }

        public new RepositoryItemSpinEdit Properties
        {
            get { return (RepositoryItemSpinEdit)base.Properties; }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if ((e.KeyCode == Keys.Up || e.KeyCode == Keys.Down) && decimal.TryParse(Text, out decimal value))
            {
                value += e.KeyCode == Keys.Up ? Properties.Increment : -Properties.Increment;
                EditValue = Properties.IsFloatValue ? value : decimal.Truncate(value);
                e.Handled = true;
            }
        }
    }
}

namespace DevExpress.XtraEditors.Mask
{
    public enum MaskType
    {
        None,
        RegEx
    }

    public class MaskProperties
    {
        public string EditMask { get; set; }

        public MaskType MaskType { get; set; }

        internal bool Accepts(string text)
        {
            return MaskType != MaskType.RegEx || Regex.IsMatch(text, "^(?:" + EditMask + ")$");
        }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum EditValueChangedFiringMode
    {
        Default
    }

    public class EditorButton
    {
    }

    public class EditorButtonCollection : List<EditorButton>
    {
    }
}

namespace DevExpress.XtraEditors.Repository
{
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Mask;

    /// <summary>The settings of an editor (its Properties).</summary>
    public class RepositoryItem : ISupportInitialize
    {
        /// <summary>
        /// Stored but never read in this stub; in DevExpress it decides when EditValueChanged is
        /// raised.
        /// </summary>
        public EditValueChangedFiringMode EditValueChangedFiringMode { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        public MaskProperties Mask { get; } = new MaskProperties();
    }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
    }

    public class RepositoryItemSpinEdit : RepositoryItemButtonEdit
    {
        public decimal Increment { get; set; } = 1;

        public bool IsFloatValue { get; set; } = true;
    }
}

namespace DevExpress.XtraTab
{
    public class XtraTabPage : TabPage
    {
    }

    public class XtraTabPageCollection : TabControl.TabPageCollection
    {
        public XtraTabPageCollection(XtraTabControl owner) : base(owner)
        {
        }
    }

    public class XtraTabControl : TabControl, ISupportInitialize
    {
        public XtraTabPage SelectedTabPage
        {
            get { return SelectedTab as XtraTabPage; }
            set { SelectedTab = value; }
        }

        public new XtraTabPageCollection TabPages
        {
            get { return new XtraTabPageCollection(this); }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}

namespace DevExpress.XtraGrid
{
    using DevExpress.XtraGrid.Repository;
    using DevExpress.XtraGrid.Views.Base;

    /// <summary>
    /// A grid showing the rows of its DataSource in the visible columns of its MainView. Rows are
    /// selected whole and are changed only through the data source.
    /// </summary>
    public class GridControl : DataGridView
    {
        private BaseView mainView;

        public GridControl()
        {
            AutoGenerateColumns = false;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        }

        public BaseView MainView
        {
            get { return mainView; }
            set
            {
                mainView = value;
                value.GridControl = this;
            }
        }

        public ViewRepositoryCollection ViewCollection
        {
            get { return new ViewRepositoryCollection(this); }
        }

        /// <summary>
        /// Shows the rows of the data source again; the selected rows stay selected. A changed row
        /// count binds anew, since the columns' properties are read from the first row's type.
        /// </summary>
        public void RefreshDataSource()
        {
            if (DataSource == null || BindingContext == null)
                return;
            if (((CurrencyManager)BindingContext[DataSource, DataMember]).Count == RowCount)
            {
                Invalidate();
                return;
            }
            int[] selected = SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index).ToArray();
            object source = DataSource;
            DataSource = null;
            DataSource = source;
            ClearSelection();
            foreach (int i in selected.Where(i => i < RowCount))
                Rows[i].Selected = true;
        }
    }
}

namespace DevExpress.XtraGrid.Repository
{
    using DevExpress.XtraGrid.Views.Base;

    public class ViewRepositoryCollection
    {
        private readonly GridControl grid;

        public ViewRepositoryCollection(GridControl grid)
        {
            this.grid = grid;
        }

        public void AddRange(BaseView[] views)
        {
            foreach (BaseView view in views)
                view.GridControl = grid;
        }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    using DevExpress.XtraGrid.Columns;

    public class BaseView : Component, ISupportInitialize
    {
        private GridControl grid;

        public string Name { get; set; }

        public GridControl GridControl
        {
            get { return grid; }
            set
            {
                grid = value;
                ShowColumns();
            }
        }

        internal virtual void ShowColumns()
        {
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class ColumnView : BaseView
    {
        public ColumnView()
        {
            Columns = new GridColumnCollection(this);
        }

        public GridColumnCollection Columns { get; }

        /// <summary>The indexes of the selected rows, in row order.</summary>
        public int[] GetSelectedRows()
        {
            return GridControl.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index).OrderBy(i => i).ToArray();
        }

        /// <summary>Puts the columns not yet in the grid into it, when this is the grid's main view.</summary>
        internal override void ShowColumns()
        {
            if (GridControl == null || GridControl.MainView != this)
                return;
            foreach (GridColumn column in Columns.Items)
            {
                if (column.DataGridView == null)
                    GridControl.Columns.Add(column);
            }
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    using DevExpress.XtraGrid.Views.Base;

    public class GridView : ColumnView
    {
    }
}

namespace DevExpress.XtraGrid.Columns
{
    using DevExpress.XtraGrid.Views.Base;

    /// <summary>A column showing the FieldName property of each row under its Caption.</summary>
    public class GridColumn : DataGridViewTextBoxColumn
    {
        public string Caption
        {
            get { return HeaderText; }
            set { HeaderText = value; }
        }

        public string FieldName
        {
            get { return DataPropertyName; }
            set { DataPropertyName = value; }
        }

        /// <summary>The place among the grid's columns; -1 hides the column.</summary>
        public int VisibleIndex
        {
            get { return Visible && DataGridView != null ? DataGridView.Columns.IndexOf(this) : -1; }
            set
            {
                Visible = value >= 0;
                DataGridView grid = DataGridView;
                if (value >= 0 && grid != null)
                {
                    grid.Columns.Remove(this);
                    grid.Columns.Insert(Math.Min(value, grid.Columns.Count), this);
                }
            }
        }

        public OptionsColumn OptionsColumn
        {
            get { return new OptionsColumn(this); }
        }
    }

    public class OptionsColumn
    {
        private readonly GridColumn column;

        public OptionsColumn(GridColumn column)
        {
            this.column = column;
        }

        public bool AllowEdit
        {
            get { return !column.ReadOnly; }
            set { column.ReadOnly = !value; }
        }
    }

    public class GridColumnCollection
    {
        private readonly ColumnView view;

        internal readonly List<GridColumn> Items = new List<GridColumn>();

        public GridColumnCollection(ColumnView view)
        {
            this.view = view;
        }

        public void AddRange(GridColumn[] columns)
        {
            Items.AddRange(columns);
            view.ShowColumns();
        }
    }
}

namespace DevExpress.XtraBars
{
    public enum BarDockStyle
    {
        Top = (int)DockStyle.Top
    }

    public enum BarItemPaintStyle
    {
        /// <summary>Image only on the bar; the caption shows in menus.</summary>
        CaptionInMenu = (int)ToolStripItemDisplayStyle.Image
    }

    public class ItemClickEventArgs : EventArgs
    {
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    /// <summary>A button or menu of a bar. Clicking it raises ItemClick.</summary>
    public class BarItem : ToolStripMenuItem
    {
        public event ItemClickEventHandler ItemClick;

        public string Caption
        {
            get { return Text; }
            set { Text = value; }
        }

        public int Id { get; set; }

        public BarItemPaintStyle PaintStyle
        {
            get { return (BarItemPaintStyle)DisplayStyle; }
            set { DisplayStyle = (ToolStripItemDisplayStyle)value; }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            ItemClick?.Invoke(this, new ItemClickEventArgs());
        }
    }

    public class BarButtonItem : BarItem
    {
    }

    /// <summary>A bar item that opens a menu of its links.</summary>
    public class BarSubItem : BarItem
    {
        public LinkPersistInfoCollection LinksPersistInfo
        {
            get { return new LinkPersistInfoCollection(DropDownItems); }
        }
    }

    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item)
        {
            Item = item;
        }

        public BarItem Item { get; }
    }

    public class LinkPersistInfoCollection
    {
        private readonly ToolStripItemCollection items;

        public LinkPersistInfoCollection(ToolStripItemCollection items)
        {
            this.items = items;
        }

        public void AddRange(LinkPersistInfo[] links)
        {
            foreach (LinkPersistInfo link in links)
                items.Add(link.Item);
        }
    }

    /// <summary>A tool bar showing its links as items.</summary>
    public class Bar : ToolStrip
    {
        public string BarName
        {
            get { return Name; }
            set { Name = value; }
        }

        public int DockCol { get; set; }

        public int DockRow { get; set; }

        public BarDockStyle DockStyle
        {
            get { return (BarDockStyle)Dock; }
            set { Dock = (System.Windows.Forms.DockStyle)value; }
        }

        public LinkPersistInfoCollection LinksPersistInfo
        {
            get { return new LinkPersistInfoCollection(Items); }
        }
    }

    /// <summary>The strip of a form's edge that holds the bars docked there.</summary>
    public class BarDockControl : Panel
    {
    }

    /// <summary>Puts each of its bars, with its images, into the dock control of the bar's edge.</summary>
    public class BarManager : Component, ISupportInitialize
    {
        public BarManager(IContainer container)
        {
            container.Add(this);
        }

        public List<Bar> Bars { get; } = new List<Bar>();

        public List<BarDockControl> DockControls { get; } = new List<BarDockControl>();

        public List<BarItem> Items { get; } = new List<BarItem>();

        public Control Form { get; set; }

        public ImageList Images { get; set; }

        public int MaxItemId { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            foreach (Bar bar in Bars)
            {
                bar.ImageList = Images;
                DockControls.Find(d => d.Dock == bar.Dock)?.Controls.Add(bar);
            }
        }
    }
}
