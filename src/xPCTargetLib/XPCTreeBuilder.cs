using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using log4net;
using SmartCore;
using SmartFrameWork;

namespace xPCTargetLib
{
    /// <summary>
    /// 實作ITreBuilder以建立xPC Model TreeView
    /// </summary>
    [LicenseProvider(typeof(Licensing.LicenseKeyProvider))]
    public class xPCTreeBuilder : ITreeBuilder, ISelectable
    {
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// XML格式的 xPC Target Model 解析器
        /// </summary>
        private xPCModelParser parser;

        //用來描述目前 xPC Model 的物件
        private xPCModel model;

        #region ISelectable members
        /// <summary>
        /// The licence is checked once, before the first use of this type. If
        /// LicenseManager.Validate throws, type initialisation fails, and every later use of the
        /// type throws TypeInitializationException.
        /// </summary>
        static xPCTreeBuilder()
        {
            LicenseManager.Validate(typeof(xPCTreeBuilder));
        }

        /// <summary>
        /// 建構子
        /// </summary>
        public xPCTreeBuilder()
        {
            parser = new xPCModelParser();
        }

        /// <summary>
        /// 檔案延伸名
        /// </summary>
        [Text("Extension")]
        [Group("Basic")]
        public string Extension
        {get { return ".PCF"; }}

        /// <summary>
        /// 檔案類型
        /// </summary>
        [Group("Basic")]
        [Text("File Type")]
        public string Name
        {get { return "xPC Target模型檔"; }}

        /// <summary>
        /// 樣板類
        /// </summary>
        [Browsable(false)]
        public string Template
        {get { return null; }}

        /// <summary>
        /// 文件專屬
        /// </summary>
        [Browsable(false)]
        public object Context
        {get { return model; }}
        #endregion

        #region ITreeBuilder members
        /// <summary>
        /// 取得Node ID
        /// </summary>
        /// <param name="node"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public string GetID(TreeNode node, IDataElement data)
        {
            string id;
            // Signals must be tested first, because any other non-null element is cast to
            // xPCParameter and anything else throws InvalidCastException.
            if (data is xPCSignal)
                id = string.Format("xPCSignal:{0}:{1}:{2}", data.Type, model.Name, ((xPCSignal) data).SigName);
            else if (data != null)
                id = string.Format("xPCParameter:{0}:{1}", data.Type, ((xPCParameter) data).FullName);
            else
                id = null;
            return id;
        }

        /// <summary>
        /// 用來建立 xPC Model TreeView
        /// </summary>
        /// <param name="fileName">xPCModel檔名</param>
        /// <returns></returns>
        public TreeNode BuildTree(string fileName)
        {
            try
            {
                // Context returns the model only after Parse succeeds. If Parse throws, the
                // previous model is kept.
                model = parser.Parse(fileName); //取得 xPC Model
                return BuildTree(model);
            }
            catch (Exception ex)
            {
                // Any failure to parse or build is logged rather than rethrown, so callers must
                // handle a null tree.
                logger.Error(ex);
            }
            return null;
        }
        #endregion

        #region 建立 xPCTragetModel 的 Tree
        /// <summary>
        /// 建立 xPCTragetModel Tree
        /// </summary>
        /// <param name="model">xPC Model</param>
        /// <returns>Tree 物件</returns>
        public TreeNode BuildTree(xPCModel model)
        {
            // The model is stored here as well so that Context and GetID also work when a caller
            // passes in an already parsed model.
            this.model = model;
            var signalTree = buildSignalTree(model); //建立信號樹
            var paramTree = buildParameterTree(model); //建立參數樹
            var modelNode = new TreeNode(); //建立 xPCModel 結點
            modelNode.Text = model.Name;
            // The builders always return a node, so these checks never skip. An empty model still
            // gives both group nodes, each with no children.
            if (signalTree != null)
                modelNode.Nodes.Add(signalTree);
            if(paramTree != null)
                modelNode.Nodes.Add(paramTree);
            return modelNode;
        }

        /// <summary>
        /// 依照Signal分類
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        private TreeNode buildSignalTree(xPCModel model)
        {
            var sigSubsys = new TreeNode(); //建立 SigSubsys 結點
            sigSubsys.Text = Resource.StrBySignal;
            sigSubsys.SelectedImageKey = "Signals";
            sigSubsys.ImageKey = "Signals";
            // Subsystems are added before loose signals, so folders appear above leaf signals in
            // the tree.
            foreach (var subsystem in model.SubSystem)
                sigSubsys.Nodes.Add(buildSingalSubSystem(subsystem));
            foreach (var signal in model.Signals) //將signals加入 SigSubsys 結點中
                sigSubsys.Nodes.Add(buildSignal(signal));
            return sigSubsys;
        }

        /// <summary>
        /// 依照參數分類
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        private TreeNode buildParameterTree(xPCModel model)
        {
            TreeNode paramSubSys=new TreeNode(); //建立 ParamSubsys 結點
            // The parameter tree has the same shape as the signal tree: subsystems first, then
            // blocks at this level.
            foreach (var subsystem in model.SubSystem) 
                paramSubSys.Nodes.Add(buildParameterSubSystem(subsystem));
            foreach (var block in model.Blocks) //將 blocks 加入 ParamSubsys 結點中
                paramSubSys.Nodes.Add(buildBlock(block));
            paramSubSys.Text = Resource.StrByParam;
            paramSubSys.SelectedImageKey = "Parameters";
            paramSubSys.ImageKey = "Parameters";
            return paramSubSys;
        }

        /// <summary>
        /// 建立Signal子系統Node
        /// </summary>
        /// <param name="subsystem"></param>
        /// <returns></returns>
        private TreeNode buildSingalSubSystem(xPCSubSystem subsystem)
        {
            // This recurses once for each subsystem nesting level, so the tree depth follows the
            // model.
            var sigSubsys = new TreeNode(); //建立 SigSubsys 結點
            sigSubsys.Text = subsystem.Name;
            // The image keys "SubSystem", "Block", "Parameter", "Signal", "Signals" and
            // "Parameters" must exist in the host TreeView's ImageList, or the nodes are drawn
            // without an icon.
            sigSubsys.SelectedImageKey = "SubSystem";
            sigSubsys.ImageKey = "SubSystem";
            foreach (var subSys in subsystem.SubSystem) //將 subsystems 加入 SigSubsys 結點中
                sigSubsys.Nodes.Add(buildSingalSubSystem(subSys));
            foreach (var signal in subsystem.Signals) //將 signals 加入 SigSubsys 結點中
                sigSubsys.Nodes.Add(buildSignal(signal));
            return sigSubsys;
        }

        /// <summary>
        /// 建立Parameter子系統Node
        /// </summary>
        /// <param name="subsystem">子系統</param>
        /// <returns></returns>
        private TreeNode buildParameterSubSystem(xPCSubSystem subsystem)
        {
            var paramSubSys = new TreeNode(); //建立 ParamSubsys 結點
            foreach (var subSys in subsystem.SubSystem) //將 subsystems 加入 ParamSubsys 結點中
                paramSubSys.Nodes.Add(buildParameterSubSystem(subSys));
            foreach (var block in subsystem.Blocks) //將 blocks 加入 ParamSubsys 結點中
                paramSubSys.Nodes.Add(buildBlock(block));
            paramSubSys.Text = subsystem.Name;
            paramSubSys.SelectedImageKey = "SubSystem";
            paramSubSys.ImageKey = "SubSystem";
            return paramSubSys;
        }

        /// <summary>
        /// 建立 Block 結點
        /// </summary>
        /// <param name="block">Block</param>
        /// <returns>Block Node</returns>
        private TreeNode buildBlock(xPCBlock block)
        {
            // Block nodes have no Tag, so selecting one passes no parameter data.
            var blockNode=new TreeNode(); //建立 Block 結點
            foreach (var parameter in block.Parameters) //將 parameters 加入 Block 結點中
                blockNode.Nodes.Add(buildParameter(parameter));

            blockNode.Text = block.Name; //設定結點文字內容
            blockNode.SelectedImageKey = "Block";
            blockNode.ImageKey = "Block";
            return blockNode;
        }
        /// <summary>
        /// 建立參數樹 Node
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        private TreeNode buildParameter(xPCParameter parameter)
        {
            var paramNode = new TreeNode(); //建立參數結點
            // Only parameter and signal leaf nodes carry a Tag. This Tag is the data element from
            // which GetID derives the node's id.
            paramNode.Tag = parameter;
            paramNode.Text = parameter.Name; //設定結點文字內容
            paramNode.SelectedImageKey = "Parameter";
            paramNode.ImageKey = "Parameter";
            return paramNode;
        }

        /// <summary>
        /// 建立訊號樹 Node
        /// </summary>
        /// <param name="signal"></param>
        /// <returns></returns>
        private TreeNode buildSignal(xPCSignal signal)
        {
            TreeNode signalNode=new TreeNode(); //建立訊號名稱結點
            // The Tag holds the xPCSignal itself, so GetID can produce a signal id for this node.
            signalNode.Tag = signal;
            signalNode.Text = signal.Name; //設定結點文字內容
            signalNode.SelectedImageKey = "Signal";
            signalNode.ImageKey = "Signal";
            return signalNode;
        }
        #endregion
    }
}
