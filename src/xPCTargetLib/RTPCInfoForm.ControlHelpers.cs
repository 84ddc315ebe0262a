/*
 * Static helpers used while building this form: each one casts its untyped argument to a concrete
 * WinForms or DevExpress type and then sets one property, attaches one event handler, or returns
 * one sub-object. The getters return collections or option objects that are passed back into the
 * matching setters. For example, GetTabControlPages feeds AddTabPages, GetViewColumns feeds
 * AddGridColumns, and GetTextEditMask feeds SetMaskEditMask and SetMaskType. If an argument has
 * the wrong runtime type, the cast throws InvalidCastException, and a null target fails on member
 * access. NoInlining keeps each helper a separate call frame. EndInitialize, RestoreLayout,
 * RefreshLayout and RestoreFormLayout close the sequence once all properties are set.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using xPCFramework;

namespace xPCTargetLib
{
    public partial class RTPCInfoForm : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Changing AutoSize on a control that already has a parent can make the layout engine
        /// resize it at once, unless layout is suspended.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlAutoSize(object o, bool b)
        {
            ((Control)o).AutoSize = b;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlLocation(object o, Point point)
        {
            ((Control)o).Location = point;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlName(object o, object o2)
        {
            ((Control)o).Name = (string)o2;
        }
        /// <summary>
        /// Size is a value type passed by value, so the control gets its own copy. Any later change
        /// to the caller's Size has no effect on the control.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlSize(object o, Size size)
        {
            ((Control)o).Size = size;
        }
        /// <summary>
        /// TabIndex decides keyboard focus order among controls with the same parent, from low to
        /// high. WinForms throws ArgumentOutOfRangeException for negative values.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlTabIndex(object o, int i)
        {
            ((Control)o).TabIndex = i;
        }
        /// <summary>
        /// The cast to TextBoxBase means this works for both TextBox and RichTextBox. Any other
        /// control type throws InvalidCastException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTextBoxReadOnly(object o, bool b)
        {
            ((TextBoxBase)o).ReadOnly = b;
        }
        /// <summary>
        /// Adds to the existing handlers rather than replacing them, so calling this twice with the
        /// same delegate runs it twice per click. If o2 is null, the cast yields null and the +=
        /// does nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddControlClickHandler(object o, object o2)
        {
            ((Control)o).Click += (EventHandler)o2;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color GetWhiteColor()
        {
            return Color.White;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlBackColor(object o, Color color)
        {
            ((Control)o).BackColor = color;
        }
        /// <summary>
        /// A Forms timer raises Tick on the UI thread through the message loop. Enabling it before
        /// the form is shown only queues ticks until the loop runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTimerEnabled(object o, bool b)
        {
            ((System.Windows.Forms.Timer)o).Enabled = b;
        }
        /// <summary>
        /// The interval is in milliseconds. The Forms timer rejects values below 1 with
        /// ArgumentOutOfRangeException, so 0 is not a way to stop it; SetTimerEnabled(false) does
        /// that.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTimerInterval(object o, int i)
        {
            ((System.Windows.Forms.Timer)o).Interval = i;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddTimerTickHandler(object o, object o2)
        {
            ((System.Windows.Forms.Timer)o).Tick += (EventHandler)o2;
        }
        /// <summary>
        /// ResourceManager.GetObject returns null when no resource has that name. Callers such as
        /// SetButtonImage then receive null, which casts to Image without error and clears the
        /// image.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetResourceObject(object o, object o2)
        {
            return ((ResourceManager)o).GetObject((string)o2);
        }
        /// <summary>
        /// Requires a DevExpress SimpleButton. The image object is assigned by reference and is not
        /// copied.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetButtonImage(object o, object o2)
        {
            ((DevExpress.XtraEditors.SimpleButton)o).Image = (Image)o2;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlDock(object o, DockStyle ds)
        {
            ((Control)o).Dock = ds;
        }
        /// <summary>
        /// o2 should be a page already in this control's TabPages, so it is normally called after
        /// AddTabPages.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTabControlSelectedPage(object o, object o2)
        {
            ((DevExpress.XtraTab.XtraTabControl)o).SelectedTabPage = (DevExpress.XtraTab.XtraTabPage)o2;
        }
        /// <summary>
        /// Returns the live page collection, not a snapshot. Adding to it through AddTabPages
        /// changes the tab control directly.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetTabControlPages(object o)
        {
            return ((DevExpress.XtraTab.XtraTabControl)o).TabPages;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddTabPages(object o, object o2)
        {
            ((DevExpress.XtraTab.XtraTabPageCollection)o).AddRange((DevExpress.XtraTab.XtraTabPage[])o2);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetScrollableAutoScroll(object o, bool b)
        {
            ((ScrollableControl)o).AutoScroll = b;
        }
        /// <summary>
        /// Like GetControlChildren, this returns the control's live child collection.
        /// AddControlToCollection then parents controls into it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetControlControls(object o)
        {
            return ((Control)o).Controls;
        }
        /// <summary>
        /// Adding a control here sets its Parent to the collection's owner, which removes it from
        /// any earlier parent's collection.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddControlToCollection(object o, object o2)
        {
            ((Control.ControlCollection)o).Add((Control)o2);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTabPageSize(object o, Size size)
        {
            ((DevExpress.XtraTab.XtraTabPage)o).Size = size;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetEditValue(object o, object o2)
        {
            ((DevExpress.XtraEditors.BaseEdit)o).EditValue = o2;
        }
        /// <summary>
        /// The returned MaskProperties object belongs to the repository item. Setting EditMask or
        /// MaskType on it changes the editor's input mask.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetTextEditMask(object o)
        {
            return ((DevExpress.XtraEditors.Repository.RepositoryItemTextEdit)o).Mask;
        }
        /// <summary>
        /// The meaning of the string depends on MaskType, so SetMaskType and this setter should be
        /// used together for one editor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMaskEditMask(object o, object o2)
        {
            ((DevExpress.XtraEditors.Mask.MaskProperties)o).EditMask = (string)o2;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMaskType(object o, DevExpress.XtraEditors.Mask.MaskType mt)
        {
            ((DevExpress.XtraEditors.Mask.MaskProperties)o).MaskType = mt;
        }
        /// <summary>
        /// WinForms raises DragEnter and DragDrop only when AllowDrop is true. The handlers added
        /// by AddControlDragEnterHandler and AddControlDragDropHandler depend on this.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlAllowDrop(object o, bool b)
        {
            ((Control)o).AllowDrop = b;
        }
        /// <summary>
        /// Assigns a ContextMenuStrip, not the older ContextMenu type. Null removes the menu.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlContextMenu(object o, object o2)
        {
            ((Control)o).ContextMenuStrip = (ContextMenuStrip)o2;
        }
        /// <summary>
        /// Returns the shared system default cursor as object, so it can be passed straight to
        /// SetControlCursor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDefaultCursor()
        {
            return Cursors.Default;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlCursor(object o, object o2)
        {
            ((Control)o).Cursor = (Cursor)o2;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetGridDataSource(object o, object o2)
        {
            ((DevExpress.XtraGrid.GridControl)o).DataSource = o2;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetGridMainView(object o, object o2)
        {
            ((DevExpress.XtraGrid.GridControl)o).MainView = (DevExpress.XtraGrid.Views.Base.BaseView)o2;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetGridViewCollection(object o)
        {
            return ((DevExpress.XtraGrid.GridControl)o).ViewCollection;
        }
        /// <summary>
        /// The views are added to the grid's view repository. SetGridMainView chooses which one the
        /// grid shows, and SetViewGridControl links each view back to the grid.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddGridViews(object o, object o2)
        {
            ((DevExpress.XtraGrid.Repository.ViewRepositoryCollection)o).AddRange((DevExpress.XtraGrid.Views.Base.BaseView[])o2);
        }
        /// <summary>
        /// The DragEventHandler receives the dropped data and can read it from DragEventArgs.Data.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddControlDragDropHandler(object o, object o2)
        {
            ((Control)o).DragDrop += (DragEventHandler)o2;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddControlDragEnterHandler(object o, object o2)
        {
            ((Control)o).DragEnter += (DragEventHandler)o2;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddControlKeyUpHandler(object o, object o2)
        {
            ((Control)o).KeyUp += (KeyEventHandler)o2;
        }
        /// <summary>
        /// Returns the ToolStrip's live item collection, which is used with AddToolStripItems.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetToolStripItems(object o)
        {
            return ((ToolStrip)o).Items;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddToolStripItems(object o, object o2)
        {
            ((ToolStripItemCollection)o).AddRange((ToolStripItem[])o2);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetToolStripItemName(object o, object o2)
        {
            ((ToolStripItem)o).Name = (string)o2;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetToolStripItemSize(object o, Size size)
        {
            ((ToolStripItem)o).Size = size;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetToolStripItemText(object o, object o2)
        {
            ((ToolStripItem)o).Text = (string)o2;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddToolStripItemClickHandler(object o, object o2)
        {
            ((ToolStripItem)o).Click += (EventHandler)o2;
        }
        /// <summary>
        /// The cast needs a ColumnView or a subclass such as a grid view. The returned collection
        /// is what AddGridColumns fills.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetViewColumns(object o)
        {
            return ((DevExpress.XtraGrid.Views.Base.ColumnView)o).Columns;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddGridColumns(object o, object o2)
        {
            ((DevExpress.XtraGrid.Columns.GridColumnCollection)o).AddRange((DevExpress.XtraGrid.Columns.GridColumn[])o2);
        }
        /// <summary>
        /// Links a view to the grid it renders in, the reverse of registering it through
        /// AddGridViews.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetViewGridControl(object o, object o2)
        {
            ((DevExpress.XtraGrid.Views.Base.BaseView)o).GridControl = (DevExpress.XtraGrid.GridControl)o2;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetViewName(object o, object o2)
        {
            ((DevExpress.XtraGrid.Views.Base.BaseView)o).Name = (string)o2;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetColumnCaption(object o, object o2)
        {
            ((DevExpress.XtraGrid.Columns.GridColumn)o).Caption = (string)o2;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetColumnFieldName(object o, object o2)
        {
            ((DevExpress.XtraGrid.Columns.GridColumn)o).FieldName = (string)o2;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetColumnName(object o, object o2)
        {
            ((DevExpress.XtraGrid.Columns.GridColumn)o).Name = (string)o2;
        }
        /// <summary>
        /// Returns the column's OptionsColumn object. SetColumnOptionsAllowEdit sets AllowEdit on
        /// it; false makes the cells read-only in the grid.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetColumnOptions(object o)
        {
            return ((DevExpress.XtraGrid.Columns.GridColumn)o).OptionsColumn;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetColumnOptionsAllowEdit(object o, bool b)
        {
            ((DevExpress.XtraGrid.Columns.OptionsColumn)o).AllowEdit = b;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetColumnVisible(object o, bool b)
        {
            ((DevExpress.XtraGrid.Columns.GridColumn)o).Visible = b;
        }
        /// <summary>
        /// In DevExpress grids, VisibleIndex sets a column's display order among visible columns.
        /// -1 hides it, so this works with SetColumnVisible.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetColumnVisibleIndex(object o, int i)
        {
            ((DevExpress.XtraGrid.Columns.GridColumn)o).VisibleIndex = i;
        }
        /// <summary>
        /// Returns the repository item's button collection, which AddEditorButtons fills with
        /// EditorButton instances.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetButtonEditButtons(object o)
        {
            return ((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)o).Buttons;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddEditorButtons(object o, object o2)
        {
            ((DevExpress.XtraEditors.Controls.EditorButtonCollection)o).AddRange((DevExpress.XtraEditors.Controls.EditorButton[])o2);
        }
        /// <summary>
        /// The firing mode decides when EditValueChanged fires. It can fire on every change or be
        /// buffered until a delay passes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetRepositoryEditValueFiringMode(object o, DevExpress.XtraEditors.Controls.EditValueChangedFiringMode ev)
        {
            ((DevExpress.XtraEditors.Repository.RepositoryItem)o).EditValueChangedFiringMode = ev;
        }
        /// <summary>
        /// Anchoring keeps each anchored edge at a fixed distance from the parent's matching edge
        /// when the parent resizes. Dock on the same control takes precedence.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlAnchor(object o, AnchorStyles anchorStyles)
        {
            ((Control)o).Anchor = anchorStyles;
        }
        /// <summary>
        /// When a button with a DialogResult other than None is clicked on a form shown modally,
        /// the form closes and returns that result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetButtonDialogResult(object o, DialogResult br)
        {
            ((DevExpress.XtraEditors.BaseButton)o).DialogResult = br;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetGroupBoxTabStop(object o, bool b)
        {
            ((GroupBox)o).TabStop = b;
        }
        /// <summary>
        /// When false, the spin editor works with integer values. Increment then sets the step for
        /// each spin.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSpinEditIsFloatValue(object o, bool b)
        {
            ((DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit)o).IsFloatValue = b;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLabelAppearance(object o)
        {
            return ((DevExpress.XtraEditors.LabelControl)o).Appearance;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAppearanceFont(object o, object o2)
        {
            ((DevExpress.Utils.AppearanceObject)o).Font = (Font)o2;
        }
        /// <summary>
        /// The decimal step is added or subtracted on each spin click. For example, an Increment of
        /// 0.5 moves a value of 2 to 2.5.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSpinEditIncrement(object o, decimal d)
        {
            ((DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit)o).Increment = d;
        }
        /// <summary>
        /// Records the font or DPI metrics the layout was designed for. WinForms scales child sizes
        /// by the ratio of current to designed metrics, so the mode set by
        /// SetContainerAutoScaleMode decides which metric is compared.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetContainerAutoScaleDimensions(object o, SizeF sizeF)
        {
            ((ContainerControl)o).AutoScaleDimensions = sizeF;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetContainerAutoScaleMode(object o, AutoScaleMode asm)
        {
            ((ContainerControl)o).AutoScaleMode = asm;
        }
        /// <summary>
        /// ClientSize excludes the border and title bar, so the outer form size is larger by the
        /// non-client area.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFormClientSize(object o, Size size)
        {
            ((Form)o).ClientSize = size;
        }
        /// <summary>
        /// Returns the same live Controls collection as GetControlControls.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetControlChildren(object o)
        {
            return ((Control)o).Controls;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFormMaximizeBox(object o, bool b)
        {
            ((Form)o).MaximizeBox = b;
        }
        /// <summary>
        /// Sets Control.Name, the same property SetControlName sets. It does not change the caption
        /// the user sees.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlDisplayName(object o, object o2)
        {
            ((Control)o).Name = (string)o2;
        }
        /// <summary>
        /// StartPosition is read when the form is first shown, so setting it afterwards does not
        /// move the form.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFormStartPosition(object o, FormStartPosition fsp)
        {
            ((Form)o).StartPosition = fsp;
        }
        /// <summary>
        /// A FormClosing handler can set e.Cancel to true to keep the form open.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddFormClosingHandler(object o, object o2)
        {
            ((Form)o).FormClosing += (FormClosingEventHandler)o2;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddFormLoadHandler(object o, object o2)
        {
            ((Form)o).Load += (EventHandler)o2;
        }
        /// <summary>
        /// Ends a BeginInit batch on a component such as a grid or editor, which then applies the
        /// deferred property values. It should run only after all of that component's properties
        /// are set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void EndInitialize(object o)
        {
            ((ISupportInitialize)o).EndInit();
        }
        /// <summary>
        /// Resumes layout that a SuspendLayout call deferred. With true, pending layout runs at
        /// once; with false, it waits for RefreshLayout or the next layout event.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RestoreLayout(object o, bool b)
        {
            ((Control)o).ResumeLayout(b);
        }
        /// <summary>
        /// PerformLayout forces layout right away. It is usually paired with RestoreLayout(false)
        /// so the deferred layout still happens.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RefreshLayout(object o)
        {
            ((Control)o).PerformLayout();
        }
        /// <summary>
        /// This does the same as RestoreLayout, but the cast requires an XtraForm, so it is meant
        /// for the form itself.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RestoreFormLayout(object o, bool b)
        {
            ((DevExpress.XtraEditors.XtraForm)o).ResumeLayout(b);
        }
    }
}
