// Stand-in for the host's core library (SmartCore): projects with their repository of data-element
// managers, the data elements (signals, parameters) the host shows and monitors, the identifier a
// dragged data element carries, the data-element tree view and the tree-builder contract.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using SmartFrameWork;

namespace SmartCore
{
    public enum Direction
    {
        Input,
        Output
    }

    public interface IDataElement
    {
        string Name { get; set; }
        string Type { get; }
        Direction Direction { get; }
        string Identifier { get; set; }
        string Description { get; set; }
        object Value { get; set; }
        int Reference { get; set; }
        bool RefreshFromMemory { get; set; }
    }

    /// <summary>
    /// A value of the test bench. Setting Value marks it Dirty, so whoever sends changed values
    /// knows to send it.
    /// </summary>
    [Serializable]
    public abstract class DataElement : IDataElement
    {
        private object value;

        public string Name { get; set; }

        public abstract string Type { get; }

        public abstract Direction Direction { get; }

        [Browsable(false)]
        public string Identifier { get; set; }

        public string Description { get; set; }

        public object Value
        {
            get { return value; }
            set
            {
                this.value = value;
                Dirty = true;
            }
        }

        /// <summary>
        /// Number of watchers of this element.
        /// </summary>
        [Browsable(false)]
        public int Reference { get; set; }

        [Browsable(false)]
        public bool RefreshFromMemory { get; set; }

        [Browsable(false)]
        public bool Dirty { get; set; }
    }

    /// <summary>
    /// Data elements of one kind, grouped by model name, each model's elements by id.
    /// </summary>
    public class DataElementManager
    {
        private readonly Dictionary<string, Dictionary<string, IDataElement>> elements =
            new Dictionary<string, Dictionary<string, IDataElement>>();

        public Dictionary<string, Dictionary<string, IDataElement>> Elements
        {
            get { return elements; }
        }
    }

    public class Repository
    {
        private readonly Dictionary<string, DataElementManager> managers = new Dictionary<string, DataElementManager>();

        /// <summary>
        /// Managers by kind.
        /// </summary>
        public Dictionary<string, DataElementManager> Managers
        {
            get { return managers; }
        }

        /// <summary>
        /// The element stored under this id, or given it as Identifier, in any manager's model, or
        /// null.
        /// </summary>
        public object GetElementByID(string id)
        {
            foreach (DataElementManager manager in managers.Values)
            {
                foreach (Dictionary<string, IDataElement> model in manager.Elements.Values)
                {
                    IDataElement element;
                    if (id != null && model.TryGetValue(id, out element))
                        return element;
                    foreach (IDataElement item in model.Values)
                        if (id != null && item.Identifier == id)
                            return item;
                }
            }
            return null;
        }
    }

    public class ProjectInfo : ElementContainer, IProject
    {
        private readonly Repository repository = new Repository();

        [Browsable(false)]
        public Repository Repository
        {
            get { return repository; }
        }
    }

    /// <summary>
    /// What a dragged data element carries.
    /// </summary>
    public class DataElementIdentifier
    {
        public string Identifier { get; set; }
    }

    /// <summary>
    /// The view of the host window that shows the data-element trees.
    /// </summary>
    public class DataElementView : UserControl
    {
        public const string NAME = "DataElementView";

        private readonly TreeView tree = new TreeView();

        public DataElementView()
        {
            Name = NAME;
            tree.Dock = DockStyle.Fill;
            tree.ItemDrag += (sender, e) =>
            {
                IDataElement element = ((TreeNode)e.Item).Tag as IDataElement;
                if (element != null)
                    tree.DoDragDrop(new DataElementIdentifier { Identifier = element.Identifier }, DragDropEffects.Copy);
            };
            Controls.Add(tree);
        }

        /// <summary>
        /// Shows the tree; when its root carries the tree builder, each data element below gets the
        /// builder's id, which a drag from here carries. When the root carries a project element
        /// instead (as the opener's target), each data element gets the key it is stored under in
        /// that project's repository, which GetElementByID resolves.
        /// </summary>
        public void AddTree(TreeNode node)
        {
            ITreeBuilder builder = node.Tag as ITreeBuilder;
            Element owner = node.Tag as Element;
            ProjectInfo project = owner == null ? null : owner.Root as ProjectInfo;
            if (builder != null)
                SetIds(node, builder.GetID);
            else if (project != null)
                SetIds(node, (child, element) => KeyOf(project.Repository, element));
            tree.Nodes.Add(node);
        }

        private static void SetIds(TreeNode node, Func<TreeNode, IDataElement, string> getId)
        {
            foreach (TreeNode child in node.Nodes)
            {
                IDataElement element = child.Tag as IDataElement;
                if (element != null)
                    element.Identifier = getId(child, element);
                SetIds(child, getId);
            }
        }

        private static string KeyOf(Repository repository, IDataElement element)
        {
            foreach (DataElementManager manager in repository.Managers.Values)
                foreach (Dictionary<string, IDataElement> model in manager.Elements.Values)
                    foreach (KeyValuePair<string, IDataElement> entry in model)
                        if (entry.Value == element)
                            return entry.Key;
            return null;
        }
    }

    /// <summary>
    /// Builds the tree of a model file and gives each node's data element its id.
    /// </summary>
    public interface ITreeBuilder
    {
        string GetID(TreeNode node, IDataElement data);
        TreeNode BuildTree(string fileName);
    }
}
