namespace xPCTargetLib
{
    public partial class RTPCInfoForm
    {
        protected override void Dispose(bool disposing)
        {
            if ((disposing && (components != null)))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            this.xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
            this.lblName = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lblIP = new System.Windows.Forms.Label();
            this.txtIP = new DevExpress.XtraEditors.TextEdit();
            this.lblPort = new System.Windows.Forms.Label();
            this.txtPort = new System.Windows.Forms.TextBox();
            this.lblMDL = new System.Windows.Forms.Label();
            this.txtDlm = new System.Windows.Forms.TextBox();
            this.btnBrowseDlm = new DevExpress.XtraEditors.BaseButton();
            this.lblDescription = new System.Windows.Forms.Label();
            this.txtDescription = new System.Windows.Forms.TextBox();
            this.btnBrowseDes = new DevExpress.XtraEditors.BaseButton();
            this.btnValidate = new DevExpress.XtraEditors.SimpleButton();
            this.btnConnect = new DevExpress.XtraEditors.SimpleButton();
            this.btnDisconnect = new DevExpress.XtraEditors.SimpleButton();
            this.btnLoad = new DevExpress.XtraEditors.SimpleButton();
            this.btnUnload = new DevExpress.XtraEditors.SimpleButton();
            this.btnStart = new DevExpress.XtraEditors.SimpleButton();
            this.btnStop = new DevExpress.XtraEditors.SimpleButton();
            this.btnPing = new DevExpress.XtraEditors.SimpleButton();
            this.btnReboot = new DevExpress.XtraEditors.SimpleButton();
            this.btnScopes = new DevExpress.XtraEditors.SimpleButton();
            this.gridControlDataElements = new DevExpress.XtraGrid.GridControl();
            this.bindingSourceDataElements = new System.Windows.Forms.BindingSource(this.components);
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.btnClear = new System.Windows.Forms.ToolStripMenuItem();
            this.btnDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.btnRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.gridViewDataElements = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDirection = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colValue = new DevExpress.XtraGrid.Columns.GridColumn();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.xtraTabPage1.SuspendLayout();
            this.xtraTabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlDataElements)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceDataElements)).BeginInit();
            this.contextMenuStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewDataElements)).BeginInit();
            this.SuspendLayout();
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraTabControl1.Location = new System.Drawing.Point(0, 0);
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.Size = new System.Drawing.Size(564, 281);
            this.xtraTabControl1.TabIndex = 0;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage1,
            this.xtraTabPage2});
            this.xtraTabControl1.SelectedTabPage = this.xtraTabPage1;
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.Controls.Add(this.lblName);
            this.xtraTabPage1.Controls.Add(this.txtName);
            this.xtraTabPage1.Controls.Add(this.lblIP);
            this.xtraTabPage1.Controls.Add(this.txtIP);
            this.xtraTabPage1.Controls.Add(this.lblPort);
            this.xtraTabPage1.Controls.Add(this.txtPort);
            this.xtraTabPage1.Controls.Add(this.lblMDL);
            this.xtraTabPage1.Controls.Add(this.txtDlm);
            this.xtraTabPage1.Controls.Add(this.btnBrowseDlm);
            this.xtraTabPage1.Controls.Add(this.lblDescription);
            this.xtraTabPage1.Controls.Add(this.txtDescription);
            this.xtraTabPage1.Controls.Add(this.btnBrowseDes);
            this.xtraTabPage1.Controls.Add(this.btnValidate);
            this.xtraTabPage1.Controls.Add(this.btnConnect);
            this.xtraTabPage1.Controls.Add(this.btnDisconnect);
            this.xtraTabPage1.Controls.Add(this.btnLoad);
            this.xtraTabPage1.Controls.Add(this.btnUnload);
            this.xtraTabPage1.Controls.Add(this.btnStart);
            this.xtraTabPage1.Controls.Add(this.btnStop);
            this.xtraTabPage1.Controls.Add(this.btnPing);
            this.xtraTabPage1.Controls.Add(this.btnReboot);
            this.xtraTabPage1.Controls.Add(this.btnScopes);
            this.xtraTabPage1.Name = "xtraTabPage1";
            this.xtraTabPage1.Size = new System.Drawing.Size(556, 255);
            this.xtraTabPage1.Text = "Target";
            // 
            // xtraTabPage2
            // 
            this.xtraTabPage2.Controls.Add(this.gridControlDataElements);
            this.xtraTabPage2.Name = "xtraTabPage2";
            this.xtraTabPage2.Size = new System.Drawing.Size(556, 255);
            this.xtraTabPage2.Text = "Monitor";
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(12, 15);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(35, 13);
            this.lblName.TabIndex = 0;
            this.lblName.Text = "Name";
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(110, 12);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(390, 20);
            this.txtName.TabIndex = 1;
            // 
            // lblIP
            // 
            this.lblIP.AutoSize = true;
            this.lblIP.Location = new System.Drawing.Point(12, 41);
            this.lblIP.Name = "lblIP";
            this.lblIP.Size = new System.Drawing.Size(58, 13);
            this.lblIP.TabIndex = 2;
            this.lblIP.Text = "IP Address";
            // 
            // txtIP
            // 
            this.txtIP.Location = new System.Drawing.Point(110, 38);
            this.txtIP.Name = "txtIP";
            this.txtIP.Size = new System.Drawing.Size(390, 20);
            this.txtIP.TabIndex = 3;
            // 
            // lblPort
            // 
            this.lblPort.AutoSize = true;
            this.lblPort.Location = new System.Drawing.Point(12, 67);
            this.lblPort.Name = "lblPort";
            this.lblPort.Size = new System.Drawing.Size(26, 13);
            this.lblPort.TabIndex = 4;
            this.lblPort.Text = "Port";
            // 
            // txtPort
            // 
            this.txtPort.Location = new System.Drawing.Point(110, 64);
            this.txtPort.Name = "txtPort";
            this.txtPort.Size = new System.Drawing.Size(390, 20);
            this.txtPort.TabIndex = 5;
            // 
            // lblMDL
            // 
            this.lblMDL.AutoSize = true;
            this.lblMDL.Location = new System.Drawing.Point(12, 93);
            this.lblMDL.Name = "lblMDL";
            this.lblMDL.Size = new System.Drawing.Size(55, 13);
            this.lblMDL.TabIndex = 6;
            this.lblMDL.Text = "Model File";
            // 
            // txtDlm
            // 
            this.txtDlm.BackColor = System.Drawing.Color.White;
            this.txtDlm.Location = new System.Drawing.Point(110, 90);
            this.txtDlm.Name = "txtDlm";
            this.txtDlm.ReadOnly = true;
            this.txtDlm.Size = new System.Drawing.Size(390, 20);
            this.txtDlm.TabIndex = 7;
            // 
            // btnBrowseDlm
            // 
            this.btnBrowseDlm.Location = new System.Drawing.Point(506, 88);
            this.btnBrowseDlm.Name = "btnBrowseDlm";
            this.btnBrowseDlm.Size = new System.Drawing.Size(36, 23);
            this.btnBrowseDlm.TabIndex = 8;
            this.btnBrowseDlm.Text = "...";
            this.btnBrowseDlm.Click += new System.EventHandler(this.btnBrowseMDL_Click);
            // 
            // lblDescription
            // 
            this.lblDescription.AutoSize = true;
            this.lblDescription.Location = new System.Drawing.Point(12, 119);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(82, 13);
            this.lblDescription.TabIndex = 9;
            this.lblDescription.Text = "Description File";
            // 
            // txtDescription
            // 
            this.txtDescription.BackColor = System.Drawing.Color.White;
            this.txtDescription.Location = new System.Drawing.Point(110, 116);
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.ReadOnly = true;
            this.txtDescription.Size = new System.Drawing.Size(390, 20);
            this.txtDescription.TabIndex = 10;
            // 
            // btnBrowseDes
            // 
            this.btnBrowseDes.Location = new System.Drawing.Point(506, 114);
            this.btnBrowseDes.Name = "btnBrowseDes";
            this.btnBrowseDes.Size = new System.Drawing.Size(36, 23);
            this.btnBrowseDes.TabIndex = 11;
            this.btnBrowseDes.Text = "...";
            this.btnBrowseDes.Click += new System.EventHandler(this.btnBrowseDes_Click);
            // 
            // btnValidate
            // 
            this.btnValidate.Location = new System.Drawing.Point(12, 160);
            this.btnValidate.Name = "btnValidate";
            this.btnValidate.Size = new System.Drawing.Size(100, 25);
            this.btnValidate.TabIndex = 12;
            this.btnValidate.Text = "Validate";
            this.btnValidate.Click += new System.EventHandler(this.btnValidate_Click);
            // 
            // btnConnect
            // 
            this.btnConnect.Location = new System.Drawing.Point(118, 160);
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.Size = new System.Drawing.Size(100, 25);
            this.btnConnect.TabIndex = 13;
            this.btnConnect.Text = "Connect";
            this.btnConnect.Click += new System.EventHandler(this.btnConnect_Click);
            // 
            // btnDisconnect
            // 
            this.btnDisconnect.Location = new System.Drawing.Point(224, 160);
            this.btnDisconnect.Name = "btnDisconnect";
            this.btnDisconnect.Size = new System.Drawing.Size(100, 25);
            this.btnDisconnect.TabIndex = 14;
            this.btnDisconnect.Text = "Disconnect";
            this.btnDisconnect.Click += new System.EventHandler(this.btnDisconnect_Click);
            // 
            // btnLoad
            // 
            this.btnLoad.Location = new System.Drawing.Point(330, 160);
            this.btnLoad.Name = "btnLoad";
            this.btnLoad.Size = new System.Drawing.Size(100, 25);
            this.btnLoad.TabIndex = 15;
            this.btnLoad.Text = "Load";
            this.btnLoad.Click += new System.EventHandler(this.btnLoad_Click);
            // 
            // btnUnload
            // 
            this.btnUnload.Location = new System.Drawing.Point(436, 160);
            this.btnUnload.Name = "btnUnload";
            this.btnUnload.Size = new System.Drawing.Size(100, 25);
            this.btnUnload.TabIndex = 16;
            this.btnUnload.Text = "Unload";
            this.btnUnload.Click += new System.EventHandler(this.btnUnload_Click);
            // 
            // btnStart
            // 
            this.btnStart.Location = new System.Drawing.Point(12, 191);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(100, 25);
            this.btnStart.TabIndex = 17;
            this.btnStart.Text = "Start";
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // btnStop
            // 
            this.btnStop.Location = new System.Drawing.Point(118, 191);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(100, 25);
            this.btnStop.TabIndex = 18;
            this.btnStop.Text = "Stop";
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // btnPing
            // 
            this.btnPing.Location = new System.Drawing.Point(224, 191);
            this.btnPing.Name = "btnPing";
            this.btnPing.Size = new System.Drawing.Size(100, 25);
            this.btnPing.TabIndex = 19;
            this.btnPing.Text = "Ping";
            this.btnPing.Click += new System.EventHandler(this.btnPing_Click);
            // 
            // btnReboot
            // 
            this.btnReboot.Location = new System.Drawing.Point(330, 191);
            this.btnReboot.Name = "btnReboot";
            this.btnReboot.Size = new System.Drawing.Size(100, 25);
            this.btnReboot.TabIndex = 20;
            this.btnReboot.Text = "Reboot";
            this.btnReboot.Click += new System.EventHandler(this.btnReboot_Click);
            // 
            // btnScopes
            // 
            this.btnScopes.Location = new System.Drawing.Point(436, 191);
            this.btnScopes.Name = "btnScopes";
            this.btnScopes.Size = new System.Drawing.Size(100, 25);
            this.btnScopes.TabIndex = 21;
            this.btnScopes.Text = "Scopes";
            this.btnScopes.Click += new System.EventHandler(this.btnScopes_Click);
            // 
            // gridControlDataElements
            // 
            this.gridControlDataElements.AllowDrop = true;
            this.gridControlDataElements.ContextMenuStrip = this.contextMenuStrip;
            this.gridControlDataElements.DataSource = this.bindingSourceDataElements;
            this.gridControlDataElements.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControlDataElements.Location = new System.Drawing.Point(0, 0);
            this.gridControlDataElements.MainView = this.gridViewDataElements;
            this.gridControlDataElements.Name = "gridControlDataElements";
            this.gridControlDataElements.Size = new System.Drawing.Size(556, 255);
            this.gridControlDataElements.TabIndex = 0;
            this.gridControlDataElements.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewDataElements});
            this.gridControlDataElements.DragDrop += new System.Windows.Forms.DragEventHandler(this.gridControlDataElements_DragDrop);
            this.gridControlDataElements.DragEnter += new System.Windows.Forms.DragEventHandler(this.gridControlDataElements_DragEnter);
            this.gridControlDataElements.KeyUp += new System.Windows.Forms.KeyEventHandler(this.gridControlDataElements_KeyUp);
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnClear,
            this.btnDelete,
            this.btnRefresh});
            this.contextMenuStrip.Name = "contextMenuStrip";
            this.contextMenuStrip.Size = new System.Drawing.Size(114, 70);
            // 
            // btnClear
            // 
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(113, 22);
            this.btnClear.Text = "Clear";
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(113, 22);
            this.btnDelete.Text = "Delete";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnRefresh
            // 
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(113, 22);
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // gridViewDataElements
            // 
            this.gridViewDataElements.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colName,
            this.colDirection,
            this.colDescription,
            this.colValue});
            this.gridViewDataElements.GridControl = this.gridControlDataElements;
            this.gridViewDataElements.Name = "gridViewDataElements";
            // 
            // colName
            // 
            this.colName.Caption = "Name";
            this.colName.FieldName = "Name";
            this.colName.Name = "colName";
            this.colName.OptionsColumn.AllowEdit = false;
            this.colName.Visible = true;
            this.colName.VisibleIndex = 0;
            // 
            // colDirection
            // 
            this.colDirection.Caption = "Direction";
            this.colDirection.FieldName = "Direction";
            this.colDirection.Name = "colDirection";
            this.colDirection.OptionsColumn.AllowEdit = false;
            this.colDirection.Visible = true;
            this.colDirection.VisibleIndex = 1;
            // 
            // colDescription
            // 
            this.colDescription.Caption = "Description";
            this.colDescription.FieldName = "Description";
            this.colDescription.Name = "colDescription";
            this.colDescription.Visible = true;
            this.colDescription.VisibleIndex = 2;
            // 
            // colValue
            // 
            this.colValue.Caption = "Value";
            this.colValue.FieldName = "Value";
            this.colValue.Name = "colValue";
            this.colValue.Visible = true;
            this.colValue.VisibleIndex = 3;
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 500;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // RTPCInfoForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(564, 281);
            this.Controls.Add(this.xtraTabControl1);
            this.MaximizeBox = false;
            this.Name = "RTPCInfoForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "RTPC Info";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.RTPCInfoForm_FormClosing);
            this.Load += new System.EventHandler(this.RTPCInfoForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.xtraTabPage1.ResumeLayout(false);
            this.xtraTabPage1.PerformLayout();
            this.xtraTabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlDataElements)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceDataElements)).EndInit();
            this.contextMenuStrip.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridViewDataElements)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
