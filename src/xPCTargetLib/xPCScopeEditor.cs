/*
 * Implements a scope editor window for an xPC Target application, with a tree of target and file
 * scopes on the left and the selected scope's signals on the right. RefreshScope rebuilds the tree
 * from the engine held in info, and selecting a node makes that scope current, lists its signals
 * and sets Start and Stop from its status. Dropping a project signal onto the list adds it to the
 * current scope, and the Delete key removes either a signal or a whole scope. The add handlers
 * create scopes with preset settings, and a load-time refresh fills the tree, so info must be set
 * before the form loads.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;

using log4net;

using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using DevExpress.XtraEditors;

using SmartCore;
using SmartFrameWork;
using MathWorks.xPCTarget.FrameWork;

namespace xPCTargetLib
{
  [global::System.ComponentModel.LicenseProvider(typeof(LicenseTypes.LicenseKeyProvider))]
  public class xPCScopeEditor : SmartFrameWork.FrameWorkEditor
  {
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.SplitContainer splitContainer1;
    private System.Windows.Forms.TreeView treeScopes;
    private DevExpress.XtraEditors.ListBoxControl listSignals;
    private DevExpress.XtraBars.BarManager barManager;
    private DevExpress.XtraBars.Bar bar;
    private DevExpress.XtraBars.BarDockControl barDockControlTop;
    private DevExpress.XtraBars.BarDockControl barDockControlBottom;
    private DevExpress.XtraBars.BarDockControl barDockControlLeft;
    private DevExpress.XtraBars.BarDockControl barDockControlRight;
    private System.Windows.Forms.ImageList imageList;
    private DevExpress.XtraBars.BarButtonItem barStart;
    private DevExpress.XtraBars.BarSubItem barAdd;
    private DevExpress.XtraBars.BarButtonItem barAddHostScope;
    private DevExpress.XtraBars.BarButtonItem barAddTargetScope;
    private DevExpress.XtraBars.BarButtonItem barAddFileScope;
    private DevExpress.XtraBars.BarButtonItem barStop;
    private DevExpress.XtraBars.BarButtonItem barRefresh;

    /// <summary>
    /// Every handler that reads or changes scopes goes through
    /// info.Engine.Target.Application.Scopes; if it is unset, those calls throw and the exception
    /// is logged.
    /// </summary>
    private xPCTargetInfo                 info;
    /// <summary>
    /// The scope selected in the tree, either a target or a file scope; it is null when a folder
    /// node is selected or after a refresh, and drag-drop, Delete and Start/Stop act only through
    /// it.
    /// </summary>
    private MathWorks.xPCTarget.FrameWork.xPCScope current;

    /// <summary>
    /// Validates the license once per type, before any instance is created, against the provider
    /// named in the class attribute.
    /// </summary>
    static xPCScopeEditor()
    {
      System.ComponentModel.LicenseManager.Validate(typeof(xPCScopeEditor));
    }

    public xPCTargetInfo Info
    {
      get { return info; }
      set
      {
        info = value;
        Refresh();
      }
    }

    public MathWorks.xPCTarget.FrameWork.xPCScope Current
    {
      get { return current; }
      set { current = value; }
    }

    public xPCScopeEditor() 
    {
      InitializeComponent();
    }

    private void barAddTargetScopes_ItemClick(object sender, ItemClickEventArgs e)
    {
      try 
      {
        MathWorks.xPCTarget.FrameWork.xPCTargetScopeCollection scopes = 
          info.Engine.Target.Application.Scopes.TargetScopes;

        // Caps target scopes at ten: with ten existing, Count is 10, the test fails and only the
        // message is shown.
        if (scopes.Count < 10)
        {
          MathWorks.xPCTarget.FrameWork.xPCTargetScope target = 
            (MathWorks.xPCTarget.FrameWork.xPCTargetScope)scopes.Add();

          // The tree is rebuilt before the settings are applied, so the new scope shows up as
          // "Target n" and any selection is dropped; the settings then go to the object returned
          // by Add.
          RefreshScope();

          target.DisplayMode = MathWorks.xPCTarget.FrameWork.SCDISPLAYMODE.ROLLING;
          target.TriggerMode = MathWorks.xPCTarget.FrameWork.SCTRIGGERMODE.FREERUN;
          target.TriggerLevel = 0;
          target.Grid = true;
          target.NumSamples = 50;
        }
        else
        {
          SmartFrameWork.Utils.DialogUtils.ShowInformation("No more target scopes can be added.");
        }
      }
      catch (Exception ex) 
      { 
        Logger.Error(ex);
      }
    }

    private void barAddFileScope_ItemClick(object sender, ItemClickEventArgs e)
    {
      try 
      {
        MathWorks.xPCTarget.FrameWork.xPCFileScopeCollection scopes = 
          info.Engine.Target.Application.Scopes.FileScopes;

        // Caps file scopes at eight, checked the same way as target scopes.
        if (scopes.Count < 8)
        {
          MathWorks.xPCTarget.FrameWork.xPCFileScope file = 
            (MathWorks.xPCTarget.FrameWork.xPCFileScope)scopes.Add();

          RefreshScope();

          // Names the file after the scope id, so scope 3 writes to "file-3.mat".
          file.FileName = String.Format(@"file-{0}.mat", file.ScopeId);
          file.TriggerMode = MathWorks.xPCTarget.FrameWork.SCTRIGGERMODE.SOFTWARE;     
          file.TriggerLevel = 0;
          file.NumSamples = 50000;
          file.AutoRestart = true;
        }
        else
        {
          SmartFrameWork.Utils.DialogUtils.ShowInformation("No more file scopes can be added.");
        }
      }
      catch (Exception ex) 
      { 
        Logger.Error(ex);
      }
    }

    private void listSignals_DragEnter(object sender, DragEventArgs e)
    {
      try 
      {
        // A drag is accepted only when it carries a DataElementIdentifier; otherwise Effect keeps
        // its default and the drop is refused.
        SmartCore.DataElementIdentifier id = 
          (SmartCore.DataElementIdentifier)e.Data.GetData(typeof(SmartCore.DataElementIdentifier));

        if (id != null)
          e.Effect = e.AllowedEffect;
      }
      catch (Exception ex) 
      { 
        Logger.Error(ex);
      }
    }

    private void listSignals_DragDrop(object sender, DragEventArgs e)
    {
      SmartCore.DataElementIdentifier id = 
        (SmartCore.DataElementIdentifier)e.Data.GetData(typeof(SmartCore.DataElementIdentifier));

      try 
      {
        if (id == null)
          return;

        // The dropped identifier is looked up in the active project's repository, and the engine
        // then maps the project-side xPCSignal to the framework signal.
        SmartCore.ProjectInfo project = MdiParentWindow.Workspace.Active as SmartCore.ProjectInfo;
        SmartCore.IDataElement element = (SmartCore.IDataElement)project.Repository.GetElementByID(id.Identifier);

        if (element != null)
        {
          MathWorks.xPCTarget.FrameWork.xPCSignal signal = 
            info.Engine.GetXPCSignal(element as xPCSignal);

          // Without a selected scope the signal has nowhere to go, so it is not listed either.
          if (signal != null && Current != null)
          {
            // The list item wraps the framework signal so that Delete can later find its SignalId;
            // the id is then added to whichever scope type is current.
            listSignals.Items.Add(new Signal(signal));

            if (Current is xPCTargetScope)
              ((xPCTargetScope)Current).Signals.Add(signal.SignalId);
            else if (Current is xPCFileScope)
              ((xPCFileScope)Current).Signals.Add(signal.SignalId);
          }      
        }
      }
      catch (Exception ex) 
      { 
        Logger.Error(ex);
      }
    }

    private void treeView_AfterSelect(object sender, TreeViewEventArgs e)
    {
      // Folder nodes carry no Tag, so selecting one publishes a null selection.
      SmartFrameWork.SelectionManager.Selection = e.Node.Tag;

      // Both buttons are turned off and the scope and its list let go first, so selecting a
      // folder node leaves Start and Stop disabled and no scope selected.
      barStart.Enabled = false;
      barStop.Enabled = false;
      Current = null;
      listSignals.Items.Clear();

      if (e.Node.Tag is xPCTargetScope)
      {
        try 
        {
          xPCTargetScope target = e.Node.Tag as xPCTargetScope;

          // Signals are reloaded from the target before listing; Current is assigned only after
          // the list is filled, so an exception leaves no scope selected.
          target.Signals.Refresh();
          listSignals.Items.Clear();

          foreach (System.Collections.Generic.KeyValuePair<int, xPCTgtScopeSignal> pair in target.Signals)
            listSignals.Items.Add(new Signal(pair.Value));

          Current = target;

          // Start and Stop mirror the scope's state: only Stop is enabled while acquiring, and
          // only Start otherwise.
          if (target.Status == SCSTATUS.ACQUIRING)
          {
            barStart.Enabled = false;
            barStop.Enabled = true;
          }
          else
          {
            barStart.Enabled = true;
            barStop.Enabled = false;
          }      
        }
        catch (Exception ex) 
        { 
          Logger.Error(ex);
        }
      }

      // Handles file scopes the same way; a node's Tag is at most one of the two scope types, so
      // only one branch runs.
      if (e.Node.Tag is xPCFileScope)
      {
        try 
        {
          xPCFileScope file = e.Node.Tag as xPCFileScope;

          file.Signals.Refresh();
          listSignals.Items.Clear();

          foreach (System.Collections.Generic.KeyValuePair<int, xPCFileScopeSignal> pair in file.Signals)
            listSignals.Items.Add(new Signal(pair.Value));

          Current = file;

          if (file.Status == SCSTATUS.ACQUIRING)
          {
            barStart.Enabled = false;
            barStop.Enabled = true;
          }
          else
          {
            barStart.Enabled = true;
            barStop.Enabled = false;
          }      
        }
        catch (Exception ex) 
        { 
          Logger.Error(ex);
        }
      }
    }

    private void listSignals_KeyUp(object sender, KeyEventArgs e)
    {
      if (e.KeyCode != Keys.Delete)
         return;

      try 
      {
        if (Current != null)
        {
          // Signals cannot be removed from a scope that is acquiring; the user is told to stop it
          // first.
          if (Current.Status == SCSTATUS.ACQUIRING)
          {
            SmartFrameWork.Utils.DialogUtils.ShowInformation("Stop the scope before removing signals.");
            return;
          }

          // Removal goes ahead only when the selected list item is a Signal wrapper, since its
          // SignalId is the key used to remove it from the scope.
          bool bParameter = false;

          if (listSignals.SelectedItem != null &&
            listSignals.SelectedItem is Signal)
            bParameter = true;

          if (bParameter)
          {
            xPCTargetScope target = Current as xPCTargetScope;
            xPCFileScope   file   = Current as xPCFileScope;
            Signal signal = listSignals.SelectedItem as Signal;

            if (Current is xPCTargetScope)
            {
              target.Signals.Remove(signal.XPCSignal.SignalId);
            }
            else if (Current is xPCFileScope)
            {
              file.Signals.Remove(signal.XPCSignal.SignalId);
            }

            listSignals.Items.Remove(listSignals.SelectedItem);
          }
        }
      }
      catch (Exception ex) 
      { 
        Logger.Error(ex);
      }
    }

    private void treeScopes_KeyUp(object sender, KeyEventArgs e)
    {
      if (e.KeyCode != Keys.Delete)
         return;

      try 
      {
        // Only scope nodes are deleted; the folder nodes have no scope Tag. The scope is removed
        // from its collection by ScopeId and then its node is removed from its folder.
        if (treeScopes.SelectedNode != null &&
            treeScopes.SelectedNode.Tag is MathWorks.xPCTarget.FrameWork.xPCScope)
        {
          MathWorks.xPCTarget.FrameWork.xPCScope scope = treeScopes.SelectedNode.Tag as MathWorks.xPCTarget.FrameWork.xPCScope;

          if (scope is MathWorks.xPCTarget.FrameWork.xPCTargetScope)
          {
            info.Engine.Target.Application.Scopes.TargetScopes.Remove(scope.ScopeId);
            treeScopes.SelectedNode.Parent.Nodes.Remove(treeScopes.SelectedNode);
          }

          if (scope is MathWorks.xPCTarget.FrameWork.xPCFileScope)
          {
            info.Engine.Target.Application.Scopes.FileScopes.Remove(scope.ScopeId);
            treeScopes.SelectedNode.Parent.Nodes.Remove(treeScopes.SelectedNode);
          }     
        }
      }
      catch (Exception ex) 
      { 
        Logger.Error(ex);
      }
    }

    private void barStart_ItemClick(object sender, ItemClickEventArgs e)
    {
      try 
      {
        if (Current != null)
          Current.Start();

        // The buttons are flipped only if Start returns; if it throws, the catch skips the toggle
        // and the buttons stay as they were.
        barStart.Enabled = false;
        barStop.Enabled = true;
      }
      catch (Exception ex) 
      { 
        Logger.Error(ex);
      }
    }

    private void barStop_ItemClick(object sender, ItemClickEventArgs e)
    {
      try 
      {
        if (Current != null)
          Current.Stop();

        barStart.Enabled = true;
        barStop.Enabled = false;
      }
      catch (Exception ex) 
      { 
        Logger.Error(ex);
      }
    }

    private void barRefresh_ItemClick(object sender, ItemClickEventArgs e)
    {
      RefreshScope();
    }

    /// <summary>
    /// Rebuilds the tree from the engine. The two folder nodes stay and only their children are
    /// cleared; target scopes go under Nodes[0] and file scopes under Nodes[1], which relies on the
    /// Target-then-File order set in InitializeComponent. Scope id 2 becomes "Target 2" or "File
    /// 2".
    /// </summary>
    public void RefreshScope()
    {
      try 
      {
        foreach (TreeNode node in treeScopes.Nodes) 
          node.Nodes.Clear();

        // The list, the selected scope and its buttons are cleared because the tree nodes and
        // their scope objects are replaced below.
        listSignals.Items.Clear();
        Current = null;
        barStart.Enabled = false;
        barStop.Enabled = false;

        // Reloads every scope from the target before the collections are listed, so the tree shows
        // the target's current set.
        info.Engine.Target.Application.Scopes.RefreshAll();

        foreach (KeyValuePair<int, xPCTargetScope> target in info.Engine.Target.Application.Scopes.TargetScopes)
        {
          TreeNode node = new TreeNode();

          node.Text = "Target " + target.Value.ScopeId.ToString();
          node.SelectedImageKey = "TreeShow.png";
          node.ImageKey = "TreeShow.png";
          node.Tag = target.Value;

          treeScopes.Nodes[0].Nodes.Add(node);
        }

        foreach (KeyValuePair<int, xPCFileScope> file in info.Engine.Target.Application.Scopes.FileScopes)
        {
          TreeNode node = new TreeNode();

          node.Text = "File " + file.Value.ScopeId.ToString();
          node.SelectedImageKey = "TreeShow.png";
          node.ImageKey = "TreeShow.png";
          node.Tag = file.Value;

          treeScopes.Nodes[1].Nodes.Add(node);
        }
      }
      catch (Exception ex) 
      { 
        Logger.Error(ex);
      }
    }

    /// <summary>
    /// The first fill of the tree happens here, so info must already be set.
    /// </summary>
    private void xPCScopeEditor_Load(object sender, EventArgs e)
    {
      RefreshScope();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the Target and File folder nodes, the image keys that RefreshScope uses by name, and
    /// the toolbar; Start and Stop begin disabled until a scope is selected.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("Target");
      System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("File");
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(xPCScopeEditor));
      this.splitContainer1 = new System.Windows.Forms.SplitContainer();
      this.treeScopes = new System.Windows.Forms.TreeView();
      this.imageList = new System.Windows.Forms.ImageList(this.components);
      this.listSignals = new DevExpress.XtraEditors.ListBoxControl();
      this.barManager = new DevExpress.XtraBars.BarManager(this.components);
      this.bar = new DevExpress.XtraBars.Bar();
      this.barAdd = new DevExpress.XtraBars.BarSubItem();
      this.barAddTargetScope = new DevExpress.XtraBars.BarButtonItem();
      this.barAddFileScope = new DevExpress.XtraBars.BarButtonItem();
      this.barStart = new DevExpress.XtraBars.BarButtonItem();
      this.barStop = new DevExpress.XtraBars.BarButtonItem();
      this.barRefresh = new DevExpress.XtraBars.BarButtonItem();
      this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
      this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
      this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
      this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
      this.barAddHostScope = new DevExpress.XtraBars.BarButtonItem();
      ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
      this.splitContainer1.Panel1.SuspendLayout();
      this.splitContainer1.Panel2.SuspendLayout();
      this.splitContainer1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.listSignals)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
      this.SuspendLayout();
      // 
      // splitContainer1
      // 
      this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.splitContainer1.Location = new System.Drawing.Point(0, 31);
      this.splitContainer1.Name = "splitContainer1";
      // 
      // splitContainer1.Panel1
      // 
      this.splitContainer1.Panel1.Controls.Add(this.treeScopes);
      // 
      // splitContainer1.Panel2
      // 
      this.splitContainer1.Panel2.Controls.Add(this.listSignals);
      this.splitContainer1.Size = new System.Drawing.Size(537, 326);
      this.splitContainer1.SplitterDistance = 257;
      this.splitContainer1.SplitterWidth = 5;
      this.splitContainer1.TabIndex = 0;
      // 
      // treeScopes
      // 
      this.treeScopes.Dock = System.Windows.Forms.DockStyle.Fill;
      this.treeScopes.ImageIndex = 0;
      this.treeScopes.ImageList = this.imageList;
      this.treeScopes.Location = new System.Drawing.Point(0, 0);
      this.treeScopes.Name = "treeScopes";
      treeNode1.ImageKey = "TreeFolder.png";
      treeNode1.Name = "Node0";
      treeNode1.SelectedImageKey = "TreeFolder.png";
      treeNode1.Text = "Target";
      treeNode2.ImageKey = "TreeFolder.png";
      treeNode2.Name = "Node1";
      treeNode2.SelectedImageKey = "TreeFolder.png";
      treeNode2.Text = "File";
      this.treeScopes.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode2});
      this.treeScopes.SelectedImageIndex = 0;
      this.treeScopes.Size = new System.Drawing.Size(257, 326);
      this.treeScopes.TabIndex = 0;
      this.treeScopes.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterSelect);
      this.treeScopes.KeyUp += new System.Windows.Forms.KeyEventHandler(this.treeScopes_KeyUp);
      // 
      // imageList
      // 
      this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
      this.imageList.TransparentColor = System.Drawing.Color.Transparent;
      this.imageList.Images.SetKeyName(0, "TreeShow.png");
      this.imageList.Images.SetKeyName(1, "Add.png");
      this.imageList.Images.SetKeyName(2, "TreeFolder.png");
      this.imageList.Images.SetKeyName(3, "Start.png");
      this.imageList.Images.SetKeyName(4, "Stop.png");
      this.imageList.Images.SetKeyName(5, "Refresh.png");
      // 
      // listSignals
      // 
      this.listSignals.AllowDrop = true;
      this.listSignals.Dock = System.Windows.Forms.DockStyle.Fill;
      this.listSignals.Location = new System.Drawing.Point(0, 0);
      this.listSignals.Name = "listSignals";
      this.listSignals.Size = new System.Drawing.Size(275, 326);
      this.listSignals.TabIndex = 0;
      this.listSignals.DragDrop += new System.Windows.Forms.DragEventHandler(this.listSignals_DragDrop);
      this.listSignals.DragEnter += new System.Windows.Forms.DragEventHandler(this.listSignals_DragEnter);
      this.listSignals.KeyUp += new System.Windows.Forms.KeyEventHandler(this.listSignals_KeyUp);
      // 
      // barManager
      // 
      this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar});
      this.barManager.DockControls.Add(this.barDockControlTop);
      this.barManager.DockControls.Add(this.barDockControlBottom);
      this.barManager.DockControls.Add(this.barDockControlLeft);
      this.barManager.DockControls.Add(this.barDockControlRight);
      this.barManager.Form = this;
      this.barManager.Images = this.imageList;
      this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barStart,
            this.barAdd,
            this.barAddHostScope,
            this.barAddTargetScope,
            this.barAddFileScope,
            this.barStop,
            this.barRefresh});
      this.barManager.MaxItemId = 10;
      // 
      // bar
      // 
      this.bar.BarName = "Tools";
      this.bar.DockCol = 0;
      this.bar.DockRow = 0;
      this.bar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
      this.bar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barAdd),
            new DevExpress.XtraBars.LinkPersistInfo(this.barStart),
            new DevExpress.XtraBars.LinkPersistInfo(this.barStop),
            new DevExpress.XtraBars.LinkPersistInfo(this.barRefresh)});
      this.bar.Text = "Tools";
      // 
      // barAdd
      // 
      this.barAdd.Caption = "Add";
      this.barAdd.Id = 4;
      this.barAdd.ImageIndex = 1;
      this.barAdd.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barAddTargetScope),
            new DevExpress.XtraBars.LinkPersistInfo(this.barAddFileScope)});
      this.barAdd.Name = "barAdd";
      this.barAdd.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu;
      // 
      // barAddTargetScope
      // 
      this.barAddTargetScope.Caption = "Target Scope";
      this.barAddTargetScope.Id = 6;
      this.barAddTargetScope.Name = "barAddTargetScope";
      this.barAddTargetScope.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barAddTargetScopes_ItemClick);
      // 
      // barAddFileScope
      // 
      this.barAddFileScope.Caption = "File Scope";
      this.barAddFileScope.Id = 7;
      this.barAddFileScope.Name = "barAddFileScope";
      this.barAddFileScope.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barAddFileScope_ItemClick);
      // 
      // barStart
      // 
      this.barStart.Caption = "Start";
      this.barStart.Enabled = false;
      this.barStart.Id = 3;
      this.barStart.ImageIndex = 3;
      this.barStart.Name = "barStart";
      this.barStart.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barStart_ItemClick);
      // 
      // barStop
      // 
      this.barStop.Caption = "Stop";
      this.barStop.Enabled = false;
      this.barStop.Id = 8;
      this.barStop.ImageIndex = 4;
      this.barStop.Name = "barStop";
      this.barStop.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barStop_ItemClick);
      // 
      // barRefresh
      // 
      this.barRefresh.Caption = "Refresh";
      this.barRefresh.Id = 9;
      this.barRefresh.ImageIndex = 5;
      this.barRefresh.Name = "barRefresh";
      this.barRefresh.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barRefresh_ItemClick);
      // 
      // barDockControlTop
      // 
      this.barDockControlTop.CausesValidation = false;
      this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
      this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
      this.barDockControlTop.Size = new System.Drawing.Size(537, 31);
      // 
      // barDockControlBottom
      // 
      this.barDockControlBottom.CausesValidation = false;
      this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.barDockControlBottom.Location = new System.Drawing.Point(0, 357);
      this.barDockControlBottom.Size = new System.Drawing.Size(537, 0);
      // 
      // barDockControlLeft
      // 
      this.barDockControlLeft.CausesValidation = false;
      this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
      this.barDockControlLeft.Location = new System.Drawing.Point(0, 31);
      this.barDockControlLeft.Size = new System.Drawing.Size(0, 326);
      // 
      // barDockControlRight
      // 
      this.barDockControlRight.CausesValidation = false;
      this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
      this.barDockControlRight.Location = new System.Drawing.Point(537, 31);
      this.barDockControlRight.Size = new System.Drawing.Size(0, 326);
      // 
      // barAddHostScope
      // 
      this.barAddHostScope.Caption = "Host Scope";
      this.barAddHostScope.Id = 5;
      this.barAddHostScope.Name = "barAddHostScope";
      // 
      // xPCScopeEditor
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(537, 357);
      this.Controls.Add(this.splitContainer1);
      this.Controls.Add(this.barDockControlLeft);
      this.Controls.Add(this.barDockControlRight);
      this.Controls.Add(this.barDockControlBottom);
      this.Controls.Add(this.barDockControlTop);
      this.Name = "xPCScopeEditor";
      this.Text = "Scopes";
      this.Load += new System.EventHandler(this.xPCScopeEditor_Load);
      this.splitContainer1.Panel1.ResumeLayout(false);
      this.splitContainer1.Panel2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
      this.splitContainer1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.listSignals)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
      this.ResumeLayout(false);
    }
  }
}
