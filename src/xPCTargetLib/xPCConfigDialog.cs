/*
 * Edits one target's settings in a modal dialog. The caller either leaves Configuration null or
 * fills it through CopyData, which makes a copy of the target and swaps its stored file names for
 * the full names of the matching file items. On Load the text boxes are filled from Configuration,
 * and the browse buttons fill the model and description paths. OK checks that both files exist,
 * writes the boxes into Configuration and closes the dialog. The caller then calls PasteData,
 * which clears the real target and rebuilds it from Configuration with new file items.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SmartFrameWork;
using SmartFrameWork.Utils;
using FileInfo = System.IO.FileInfo;

namespace xPCTargetLib
{
    /// <summary>
    /// Main configuration dialog of xPCTarget.
    /// </summary>
    [LicenseProvider(typeof(Licensing.LicenseKeyProvider))]
    public class xPCConfigDialog : SmartFrameWork.FrameWorkDialog
    {
        /// <summary>
        /// Validates the license of the dialog type.
        /// </summary>
        static xPCConfigDialog()
        {
            // Runs once, before the type is first used; LicenseManager.Validate throws when no
            // valid license is granted, so the type fails to initialize and no dialog can be
            // created.
            LicenseManager.Validate(typeof(xPCConfigDialog));
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public xPCConfigDialog()
            : base()
        {
            // This code is required by the DevExpress Windows Forms Designer
            InitializeComponent();
            // End of DevExpress Code
        }
        /// <summary>
        /// Event handler for OK buuton. 
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event arguments.</param>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // The model path must name an existing file. Returning here keeps the dialog open and
            // leaves Configuration untouched, so the user can browse again.
            if (txtMDL.Text == null || txtMDL.Text == "" || File.Exists(txtMDL.Text) == false)
            {
                DialogUtils.ShowError("Please Set a valid value for the model dlm file. File does not exist.");
                return;
            }
            // Checked only after the model file passes, so each click shows at most one error.
            if (txtDescription.Text == null || txtDescription.Text == "" || File.Exists(txtDescription.Text) == false)
            {
                DialogUtils.ShowError("Please Set a valid value for the model description file. File does not exist.");
                return;
            }

            // A dialog shown without a Configuration gives a new target as its output.
            if (Configuration == null)
                Configuration = new xPCTargetInfo();
            // Text and Name both come from the read-only name box, which picking a model file
            // fills. Interval is not part of the dialog and keeps its value.
            Configuration.Text = txtName.Text;
            Configuration.Name = txtName.Text;
            Configuration.IpAddress = txtIP.Text;
            Configuration.Port = txtPort.Text;
            Configuration.DlmFile = txtMDL.Text;
            Configuration.DescriptionFile = txtDescription.Text;
            // Setting DialogResult closes the modal dialog, and the caller sees OK.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Null until the caller assigns it, calls CopyData, or OK creates one.
        /// </summary>
        private xPCTargetInfo configuration;
        /// <summary>
        /// Configuration property. User accesses this property as output from configuration of xPCTarget dialog.
        /// </summary>
        public xPCTargetInfo Configuration
        {
            get
            {
                return configuration;
            }
            set
            {
                configuration = value;
            }
        }

        /// <summary>
        /// The dialog edits a copy of the target, with the full names of its files, so Cancel
        /// leaves the target as it was.
        /// </summary>
        public void CopyData(xPCTargetInfo info)
        {
            // A new object, so edits made in the dialog never reach info; only PasteData writes
            // them back.
            Configuration = new xPCTargetInfo();
            CopyValues(info, Configuration);
            // The target stores bare names in DlmFile and DescriptionFile, as PasteData leaves
            // them, so its file items are matched by Name to recover the full paths. If no item
            // matches, the bare name stays, and File.Exists in OK resolves it against the current
            // directory.
            foreach (SmartFrameWork.FileInfo file in info.Items.OfType<SmartFrameWork.FileInfo>())
            {
                // Two separate ifs: a single item may set both paths, and a later item with the
                // same Name overrides an earlier one.
                if (file.Name == info.DlmFile)
                    Configuration.DlmFile = file.FullName;
                if (file.Name == info.DescriptionFile)
                    Configuration.DescriptionFile = file.FullName;
            }
        }

        /// <summary>
        /// Writes the values accepted with OK back to the target; its files are replaced and it
        /// keeps their bare names, as the import does.
        /// </summary>
        public void PasteData(xPCTargetInfo info)
        {
            // Runs before the copy and the two AddFile calls below, so the file items those calls
            // add are the ones left after clearing.
            info.ExecuteClear();
            // After this, DlmFile and DescriptionFile hold the full paths from Configuration; the
            // next two lines turn them back into item names.
            CopyValues(Configuration, info);
            // AddFile reads the full path before the property is overwritten with the returned
            // name, so this order matters.
            info.DlmFile = AddFile(info, info.DlmFile);
            info.DescriptionFile = AddFile(info, info.DescriptionFile);
        }

        /// <summary>
        /// Wraps a full path in a new file item, shows the item's Name as its Text, adds it as a
        /// child of the target and returns that Name, which CopyData later matches against.
        /// </summary>
        private static string AddFile(xPCTargetInfo info, string fullName)
        {
            SmartFrameWork.FileInfo file = new SmartFrameWork.FileInfo();
            file.FullName = fullName;
            file.Text = file.Name;
            info.Add(file);
            return file.Name;
        }

        /// <summary>
        /// Shared by CopyData and PasteData. Copies six settings; Interval, Engine, Model and child
        /// items are not copied.
        /// </summary>
        private static void CopyValues(xPCTargetInfo from, xPCTargetInfo to)
        {
            to.Text = from.Text;
            to.Name = from.Name;
            to.IpAddress = from.IpAddress;
            to.Port = from.Port;
            to.DlmFile = from.DlmFile;
            to.DescriptionFile = from.DescriptionFile;
        }
        /// <summary>
        /// Event handler for cancel button clicking.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event arguments.</param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // The designer also makes this the form's CancelButton, so Esc ends here too.
            // Configuration keeps whatever it held, because only OK writes into it.
            this.DialogResult = DialogResult.Cancel;
        }
        /// <summary>
        /// Event handler for loading the configuration dialog. 
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event arguments.</param>
        private void CANProtocolConfig_Load(object sender, EventArgs e)
        {
            // Without a Configuration every box stays empty, and OK makes a new one.
            if (Configuration != null)
            {
                // The name box shows Text rather than Name; OK writes both from it.
                txtName.Text = Configuration.Text;
                txtIP.Text = Configuration.IpAddress;
                txtPort.Text = Configuration.Port;
                // After CopyData this is the full path of the matching file item.
                txtMDL.Text = Configuration.DlmFile;
                txtDescription.Text = Configuration.DescriptionFile;
            }
        }

        private void btnBrowseMDL_Click(object sender, EventArgs e)
        {
            // A null result means the user cancelled, so the box keeps its old value.
            string file = DialogUtils.OpenFileDialog(new List<string>() { ".dlm*", ".mdl*" }, new List<string>() { "xPCTarget Model Files", "Xilinx Edk Microblaze Object File" });
            if (file != null)
            {
                txtMDL.Text = file;
                // The name is derived only for a file that exists.
                if (new FileInfo(file).Exists == true)
                {
                    // Keeps the part before the first dot of the file name, for example
                    // "pump.v2.dlm" gives "pump".
                    txtName.Text = new FileInfo(file).Name.Split('.')[0];
                    // Opens the description browser straight away, so both files are picked in one
                    // pass; cancelling it keeps the old description.
                    btnBrowseDes.PerformClick();
                }
            }
        }

        private void btnBrowseDes_Click(object sender, EventArgs e)
        {
            // A cancelled dialog returns null and leaves the box unchanged.
            string file = DialogUtils.OpenFileDialog(".xml*", "xPCTarget Description Files");
            if (file != null)
                txtDescription.Text = file;
        }
        /// <summary>
        /// Disposes the managed resources kept by this object.
        /// </summary>
        /// <param name="disposing">
        /// True if hereby said resources need to be disposed.
        /// </param>
        /// <remarks>
        /// This is part of the normal Dispose pattern.
        /// </remarks>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so here it stays null unless other
            // code sets it.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// System generated method for intialiosing dialog.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(xPCConfigDialog));
            this.lblName = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lblPort = new System.Windows.Forms.Label();
            this.btnBrowseDes = new DevExpress.XtraEditors.BaseButton();
            this.txtDescription = new System.Windows.Forms.TextBox();
            this.lblDescription = new System.Windows.Forms.Label();
            this.txtIP = new System.Windows.Forms.TextBox();
            this.lblIP = new System.Windows.Forms.Label();
            this.txtPort = new System.Windows.Forms.TextBox();
            this.btnBrowseMDL = new DevExpress.XtraEditors.BaseButton();
            this.txtMDL = new System.Windows.Forms.TextBox();
            this.lblMDL = new System.Windows.Forms.Label();
            this.btnOK = new DevExpress.XtraEditors.BaseButton();
            this.btnCancel = new DevExpress.XtraEditors.BaseButton();
            this.panelBottom.SuspendLayout();
            this.panelMiddle.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelBottom
            // 
            this.panelBottom.Controls.Add(this.btnOK);
            this.panelBottom.Controls.Add(this.btnCancel);
            this.panelBottom.Location = new System.Drawing.Point(0, 479);
            this.panelBottom.Margin = new System.Windows.Forms.Padding(7, 10, 7, 10);
            this.panelBottom.Size = new System.Drawing.Size(688, 108);
            this.panelBottom.Controls.SetChildIndex(this.btnCancel, 0);
            this.panelBottom.Controls.SetChildIndex(this.btnOK, 0);
            // 
            // panelMiddle
            // 
            this.panelMiddle.Controls.Add(this.lblName);      
            this.panelMiddle.Controls.Add(this.txtName);
            this.panelMiddle.Controls.Add(this.txtPort);
            this.panelMiddle.Controls.Add(this.btnBrowseMDL);
            this.panelMiddle.Controls.Add(this.txtMDL);
            this.panelMiddle.Controls.Add(this.txtIP);
            this.panelMiddle.Controls.Add(this.lblIP);
            this.panelMiddle.Controls.Add(this.lblDescription);
            this.panelMiddle.Controls.Add(this.btnBrowseDes);
            this.panelMiddle.Controls.Add(this.txtDescription);
            this.panelMiddle.Controls.Add(this.lblMDL);
            this.panelMiddle.Controls.Add(this.lblPort);
            this.panelMiddle.Margin = new System.Windows.Forms.Padding(7, 10, 7, 10);
            this.panelMiddle.Size = new System.Drawing.Size(688, 365);
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(50, 38);
            this.lblName.Name = "lblName";
            this.lblName.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.lblName.Size = new System.Drawing.Size(66, 25);
            this.lblName.TabIndex = 17;
            this.lblName.Text = "Name";
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(218, 33);
            this.txtName.Name = "txtName";
            this.txtName.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.txtName.ReadOnly = true;
            this.txtName.Size = new System.Drawing.Size(389, 32);
            this.txtName.TabIndex = 16;
            // 
            // lblPort
            // 
            this.lblPort.AutoSize = true;
            this.lblPort.Location = new System.Drawing.Point(50, 169);
            this.lblPort.Name = "lblPort";
            this.lblPort.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.lblPort.Size = new System.Drawing.Size(50, 25);
            this.lblPort.TabIndex = 0;
            this.lblPort.Text = "Port";
            // 
            // btnBrowseDes
            // 
            this.btnBrowseDes.Location = new System.Drawing.Point(552, 283);
            this.btnBrowseDes.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.btnBrowseDes.Name = "btnBrowseDes";
            this.btnBrowseDes.Size = new System.Drawing.Size(58, 40);
            this.btnBrowseDes.TabIndex = 9;
            this.btnBrowseDes.Text = "...";
            this.btnBrowseDes.Click += new System.EventHandler(this.btnBrowseDes_Click);
            // 
            // txtDescription
            // 
            this.txtDescription.ReadOnly = true;
            this.txtDescription.BackColor = Color.White;
            this.txtDescription.Location = new System.Drawing.Point(218, 287);
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.txtDescription.Size = new System.Drawing.Size(322, 32);
            this.txtDescription.TabIndex = 8;
            // 
            // lblDescription
            // 
            this.lblDescription.AutoSize = true;
            this.lblDescription.Location = new System.Drawing.Point(50, 294);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.lblDescription.Size = new System.Drawing.Size(143, 25);
            this.lblDescription.TabIndex = 10;
            this.lblDescription.Text = "Description File";
            // 
            // txtIP
            // 
            this.txtIP.Location = new System.Drawing.Point(218, 100);
            this.txtIP.Name = "txtIP";
            this.txtIP.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.txtIP.Size = new System.Drawing.Size(389, 32);
            this.txtIP.TabIndex = 12;
            // 
            // lblIP
            // 
            this.lblIP.AutoSize = true;
            this.lblIP.Location = new System.Drawing.Point(50, 108);
            this.lblIP.Name = "lblIP";
            this.lblIP.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.lblIP.Size = new System.Drawing.Size(104, 25);
            this.lblIP.TabIndex = 11;
            this.lblIP.Text = "IP Address";
            // 
            // txtPort
            // 
            this.txtPort.Location = new System.Drawing.Point(218, 162);
            this.txtPort.Name = "txtPort";
            this.txtPort.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.txtPort.Size = new System.Drawing.Size(389, 32);
            this.txtPort.TabIndex = 15;
            // 
            // btnBrowseMDL
            // 
            this.btnBrowseMDL.Location = new System.Drawing.Point(552, 219);
            this.btnBrowseMDL.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.btnBrowseMDL.Name = "btnBrowseMDL";
            this.btnBrowseMDL.Size = new System.Drawing.Size(58, 40);
            this.btnBrowseMDL.TabIndex = 14;
            this.btnBrowseMDL.Text = "...";
            this.btnBrowseMDL.Click += new System.EventHandler(this.btnBrowseMDL_Click);
            // 
            // txtMDL
            // 
            this.txtMDL.ReadOnly = true;
            this.txtMDL.BackColor = Color.White;
            this.txtMDL.Location = new System.Drawing.Point(218, 223);
            this.txtMDL.Name = "txtMDL";
            this.txtMDL.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.txtMDL.Size = new System.Drawing.Size(322, 32);
            this.txtMDL.TabIndex = 13;
            // 
            // lblMDL
            // 
            this.lblMDL.AutoSize = true;
            this.lblMDL.Location = new System.Drawing.Point(50, 231);
            this.lblMDL.Name = "lblMDL";
            this.lblMDL.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.lblMDL.Size = new System.Drawing.Size(86, 25);
            this.lblMDL.TabIndex = 2;
            this.lblMDL.Text = "Model File";
                         
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(363, 31);
            this.btnOK.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(115, 44);
            this.btnOK.TabIndex = 6;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(495, 33);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(115, 44);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // xPCConfigDialog
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(688, 587);
            this.Icon = (System.Drawing.Icon)(resources.GetObject("$this.Icon"));
            this.Margin = new System.Windows.Forms.Padding(7, 10, 7, 10);
            this.Name = "xPCConfigDialog";
            this.Text = "xPCTarget Configuration";
            this.Load += new System.EventHandler(this.CANProtocolConfig_Load);
            this.panelBottom.ResumeLayout(false);
            this.panelMiddle.ResumeLayout(false);
            this.panelMiddle.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Required designer container.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The name label.
        /// </summary>
        private System.Windows.Forms.Label lblName;
        /// <summary>
        /// The name text box.
        /// </summary>
        private System.Windows.Forms.TextBox txtName;
        /// <summary>
        /// The Port label.
        /// </summary>
        private System.Windows.Forms.Label lblPort;
        /// <summary>
        /// The OK button.
        /// </summary>
        private DevExpress.XtraEditors.BaseButton btnOK;
        /// <summary>
        /// The Cancel button.
        /// </summary>
        private DevExpress.XtraEditors.BaseButton btnCancel;
        /// <summary>
        /// The description file browse button
        /// </summary>
        private DevExpress.XtraEditors.BaseButton btnBrowseDes;
        /// <summary>
        /// The description file text box.
        /// </summary>
        public System.Windows.Forms.TextBox txtDescription;
        /// <summary>
        /// The description file label.
        /// </summary>
        private System.Windows.Forms.Label lblDescription;
        /// <summary>
        /// The IP Address text box.
        /// </summary>
        private System.Windows.Forms.TextBox txtIP;
        /// <summary>
        /// The IP Address label.
        /// </summary>
        private System.Windows.Forms.Label lblIP;
        /// <summary>
        /// The Port text box.
        /// </summary>
        private System.Windows.Forms.TextBox txtPort;
        /// <summary>
        /// The model file browse button.
        /// </summary>
        private DevExpress.XtraEditors.BaseButton btnBrowseMDL;
        /// <summary>
        /// The model file text box.
        /// </summary>
        public System.Windows.Forms.TextBox txtMDL;

        /// <summary>
        /// The model file label.
        /// </summary>
        private System.Windows.Forms.Label lblMDL;
    }
}
