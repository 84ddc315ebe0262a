/*
 * Lets the user edit, check and save the connection settings of one target PC: its name, IP
 * address, port and two model files. On load it reuses the device already registered under
 * rtpcApplication.NAME, or else reads it from an XML file under the startup folder, or else
 * creates a new one, and registers it. It then fills the text boxes and, if the target is
 * connected, calls LoadSpy. Validate pings the address, checks that both files exist, copies the
 * box values into TargetPC, adds the files as elements and, if their paths match, opens the model
 * tree and loads the spy data. Closing the form writes TargetPC back to the path that Load built,
 * so Load must run first.
 */
using CookComputing.XmlRpc;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using log4net;
using SmartCore;
using SmartFrameWork;
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing.Printing;
using System.IO;
using System.IO.Ports;
using System.Net;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using xPCFramework;
using Action = System.Action;

namespace xPCTargetLib
{
    [LicenseProvider(typeof(LicenseTypes.LicenseKeyProvider))]
    public partial class RTPCInfoForm : XtraForm
    {
        /// <summary>
        /// Full path of the target's XML file. It is built in RTPCInfoForm_Load and used as the
        /// save location in RTPCInfoForm_FormClosing.
        /// </summary>
        private string infoPath;

        /// <summary>
        /// Reads and writes the xPCTargetInfo stored at infoPath.
        /// </summary>
        private XMLParser<xPCTargetInfo> Parser;

        private string spyPath;

        /// <summary>
        /// Parser typed for RTPCSpyInfoFile, kept beside spyPath.
        /// </summary>
        private XMLParser<RTPCSpyInfoFile> SpyParser;

        private FrameWorkWindow window;
        private ILog logger;

        /// <summary>
        /// Backing field of TargetPC. Some methods read xpc directly and others use the property,
        /// but both give the same object.
        /// </summary>
        private xPCTargetInfo xpc;

        private IContainer components = null;
        private Label lblName;
        private TextBox txtName;
        private TextBox txtPort;
        private BaseButton btnBrowseDlm;
        public TextBox txtDlm;
        private Label lblIP;
        private Label lblDescription;
        private BaseButton btnBrowseDes;
        public TextBox txtDescription;
        private Label lblMDL;
        private Label lblPort;
        private SimpleButton btnConnect;
        private SimpleButton btnDisconnect;
        private SimpleButton btnUnload;
        private SimpleButton btnLoad;
        private SimpleButton btnStop;
        private SimpleButton btnStart;
        private System.Windows.Forms.Timer timer1;
        private SimpleButton btnValidate;
        private XtraTabControl xtraTabControl1;
        private XtraTabPage xtraTabPage1;
        private XtraTabPage xtraTabPage2;
        private BindingSource bindingSourceDataElements;
        private GridControl gridControlDataElements;
        private GridView gridViewDataElements;
        private ContextMenuStrip contextMenuStrip;
        private ToolStripMenuItem btnClear;
        private ToolStripMenuItem btnDelete;
        private ToolStripMenuItem btnRefresh;
        private GridColumn colName;
        private GridColumn colDirection;
        private GridColumn colDescription;
        private GridColumn colValue;
        private TextEdit txtIP;
        private XtraTabPage xtraTabPage3;
        private LabelControl labelControl12;
        private SpinEdit spinEdit8;
        private LabelControl labelControl11;
        private SpinEdit spinEdit7;
        private LabelControl labelControl10;
        private SpinEdit spinEdit6;
        private LabelControl labelControl9;
        private SpinEdit spinEdit5;
        private LabelControl labelControl8;
        private SpinEdit spinEdit4;
        private SimpleButton btnOK;
        private SimpleButton btnCancel;
        private GroupBox groupBox1;
        private LabelControl labelControl15;
        private LabelControl labelControl14;
        private LabelControl labelControl13;
        private LabelControl labelControl7;
        private SpinEdit spinEdit3;
        private LabelControl labelControl5;
        private LabelControl labelControl6;
        private SpinEdit spinEdit1;
        private SpinEdit spinEdit2;
        private LabelControl labelControl4;
        private LabelControl labelControl3;
        private LabelControl labelControl2;
        private SpinEdit textEdit1;
        private SpinEdit textEdit2;
        private LabelControl labelControl1;
        private XtraTabPage xtraTabPage4;
        private SimpleButton btnPing;
        private SimpleButton btnReboot;
        private SimpleButton btnScopes;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public RTPCInfoForm()
        {
            // Both parsers are created before InitializeComponent, so they exist before any
            // designer-wired handler can run.
            Parser = new XMLParser<xPCTargetInfo>();
            SpyParser = new XMLParser<RTPCSpyInfoFile>();
            InitializeComponent();
            // GetCurrentMethod().DeclaringType is RTPCInfoForm, so the logger is named after this
            // form.
            logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            // The binding source shares DataElementMonitorManager.Elements and does not use a
            // copy, so changes elsewhere show up here.
            bindingSourceDataElements.DataSource = DataElementMonitorManager.Elements;
        }

        public FrameWorkWindow Window { get => window; set => window = value; }

        [Browsable(false)]
        public ILog Logger { get => logger; set => logger = value; }
        public xPCTargetInfo TargetPC { get => xpc; set => xpc = value; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RTPCInfoForm_Load(object sender, EventArgs e)
        {
            try
            {
                // With a startup path of C:\App this gives "C:\App\DatabaseFile\". The trailing
                // backslash lets RTPCDBPATH be appended directly on the next line.
                var path = string.Format("{0}\\DatabaseFile\\", System.Windows.Forms.Application.StartupPath);
                if (!Directory.Exists(path))
                    Directory.CreateDirectory(path);
                infoPath = path + rtpcApplication.RTPCDBPATH;
                // Lookup order is registered device first, then the XML file, then a new empty
                // object. Only the last two are registered, so an existing registration is never
                // replaced.
                TargetPC = (xPCTargetInfo)GetDevice(rtpcApplication.NAME);
                if (TargetPC == null)
                {
                    if (File.Exists(infoPath))
                        TargetPC = Parser.Open(infoPath);
                    if (TargetPC == null)
                        TargetPC = new xPCTargetInfo();
                    RegisterDevice(rtpcApplication.NAME, TargetPC);
                }

                var folder = (string)GetFolderPath(TargetPC);
                // The text boxes are filled only when the target has a folder. If it has none they
                // keep their designer values.
                if (folder != null)
                {
                    if (!Directory.Exists(folder))
                        Directory.CreateDirectory(folder);

                    txtName.Text = TargetPC.Name;
                    txtIP.Text = TargetPC.IpAddress;
                    txtPort.Text = TargetPC.Port;
                    // The file names are stored bare and joined to the folder here. For example,
                    // folder "D:\Rig" and DlmFile "m.dlm" give "D:\Rig\m.dlm".
                    txtDlm.Text = folder + "\\" + TargetPC.DlmFile;
                    txtDescription.Text = folder + "\\" + TargetPC.DescriptionFile;
                }

                // The xpc null check comes before GetEngine, and spy data is loaded only when an
                // engine exists and its target reports connected.
                if (xpc != null && GetEngine(xpc) != null && IsPcConnected(GetTarget(GetEngine(xpc))))
                {
                    LoadSpy();
                }
            }
            catch (Exception ex) { ShowErrorDialog("Load failed", ex); }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RTPCInfoForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The target is saved even if it was never validated. Any error is only logged, and
            // e.Cancel is left alone, so the form still closes.
            try
            {
                Parser.Save(infoPath, TargetPC);
                SaveSpy();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnReboot_Click(object sender, EventArgs e)
        {
            try
            {
                // ShowTarget runs on a long-running task, away from the UI thread. This try only
                // catches failures to start the task, not exceptions thrown inside ShowTarget.
                Task.Factory.StartNew(new Action(ShowTarget), TaskCreationOptions.LongRunning);
            }
            catch (Exception x) { Logger.Error("btnRebooted_Click", x); }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnPing_Click(object sender, EventArgs e)
        {
            try
            {
                // This uses the stored TargetPC address and not txtIP, so it tests the last
                // validated values.
                if (PingTarget(GetTarget(GetEngine(TargetPC))))
                    ShowInfoDialog("Connection Success : " + TargetPC.IpAddress);
                else
                    ShowErrorMessage("Connection Failure : " + TargetPC.IpAddress);
            }
            catch (Exception x) { ShowErrorDialog("btnPing_Click", x); }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnValidate_Click(object sender, EventArgs e)
        {
            // The checks run in order: reachability, then the DLM file, then the description file.
            // Each failure returns before TargetPC is changed, and File.Exists is false for a null
            // path.
            var st = Ping(txtIP.Text);
            if (st != IPStatus.Success)
            {
                ShowErrorMessage("Target PC is not available\nConnection Failure : " + txtIP.Text + "\t" + st.ToString());
                return;
            }

            if (txtDlm.Text == null || !File.Exists(txtDlm.Text))
            {
                ShowErrorMessage("DLM File is not valid");
                return;
            }

            if (txtDescription.Text == null || !File.Exists(txtDescription.Text))
            {
                ShowErrorMessage("Model Description File is not valid");
                return;
            }

            // Elements from an earlier validation are cleared first, so that running validate
            // again does not stack duplicate file elements.
            ClearElements(TargetPC);
            TargetPC.Name = txtName.Text;
            SetFolderName(TargetPC, txtName.Text);
            TargetPC.IpAddress = txtIP.Text;
            TargetPC.Port = txtPort.Text;
            // These briefly hold the full paths from the text boxes, because SetFileFullName below
            // needs them. They are then replaced with bare file names.
            TargetPC.DlmFile = txtDlm.Text;
            TargetPC.DescriptionFile = txtDescription.Text;

            try
            {
                var s = new SmartFrameWork.FileInfo();
                SetFileFullName(s, TargetPC.DlmFile);
                SetElementText(s, s.Name);
                AddElement(TargetPC, s);
                TargetPC.DlmFile = s.Name;

                var des = new SmartFrameWork.FileInfo();
                SetFileFullName(des, TargetPC.DescriptionFile);
                SetElementText(des, des.Name);
                AddElement(TargetPC, des);
                TargetPC.DescriptionFile = des.Name;

                // Both files must resolve to the same path before the model is validated, opened
                // and spied. Otherwise the edited TargetPC values stay in place and only a message
                // is shown.
                if (AreStringsEqual(GetFilePath(s), GetFilePath(des)))
                {
                    ValidateElement(TargetPC);
                    this.xPCTargetOpener();
                    LoadSpy();
                }
                else
                    ShowErrorMessage("Not a valid dlm file");
            }
            catch (Exception ex)
            {
                // On any exception the target is removed with RemoveObservable before the error is
                // shown.
                RemoveObservable(TargetPC);
                ShowErrorDialog("btnValidate_Click", ex);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private IPStatus Ping(string ipstr)
        {
            try
            {
                // A string that does not parse as an address, such as "abc", gives Unknown without
                // sending a ping.
                bool isvalidIP = IPAddress.TryParse(ipstr, out IPAddress s);
                if (!isvalidIP)
                    return IPStatus.Unknown;
                using (Ping pingSender = new Ping())
                {
                    // Send is synchronous, so the caller waits until a reply arrives or the
                    // default timeout ends.
                    PingReply reply = pingSender.Send(ipstr);
                    return reply.Status;
                }
            }
            catch (Exception)
            {
                // Any exception from the ping also maps to Unknown, so btnValidate_Click reports
                // "Unknown" and does not throw.
                return IPStatus.Unknown;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void xPCTargetOpener()
        {
            try
            {
                // If the data element view is not found, or no target is set, nothing happens and
                // no message is shown.
                var d = this.Window.GetView(SmartCore.DataElementView.NAME) as SmartCore.DataElementView;
                if (d != null && xpc != null)
                {
                    var treeBuilder = new xPCTreeBuilder();
                    // The tree is built from the target's model by a new xPCTreeBuilder. A null
                    // result means no tree could be created, and the user is told.
                    var model = (TreeNode)CreateTree(treeBuilder, GetModel(xpc));
                    if (model != null)
                    {
                        // The builder travels with the root node in Tag, so it is available to
                        // whatever handles the node after AddTree.
                        model.Tag = treeBuilder;
                        d.AddTree(model);
                    }
                    else
                        ShowErrorMessage("Model View is not created. Open the model view first.");
                }
            }
            catch (Exception x)
            {
                // The failure is both shown to the user and logged.
                ShowErrorDialog("Target Failure", x);
                Logger.Error("xPCTargetOpener", x);
            }
        }
    }
}
