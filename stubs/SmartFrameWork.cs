// Stand-in for the test-automation host framework that loads the plug-in (namespaces SmartFrameWork,
// SmartFrameWork.Utils, SmartFrameWork.SmartLicence): main window and workspace, project elements
// (folders, files), actions and their context, connector/opener/runner contracts, a console that
// prints to standard output, a background task on its own timer thread, an XML file parser, the
// services pool and the module licence, which always refuses (no licence key exists and none is
// made). DialogUtils writes each message (and the exception's message) to standard error or
// standard output instead of showing a modal box, so nothing stalls an unattended run; only the
// open-file prompt is a real dialog, as it needs a user to pick a file.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using SmartFrameWork.Utils;

namespace SmartFrameWork
{
    public enum MessageType
    {
        INF,
        Debug,
        Information,
        Warning,
        Error
    }

    /// <summary>
    /// The host console: every line goes to standard output, prefixed with the console's name.
    /// </summary>
    public static class Console
    {
        public static void WriteLine(string text, MessageType type, string console)
        {
            System.Console.WriteLine("[{0}] {1}: {2}", console, type, text);
        }

        public static void WriteLine(string text, string console)
        {
            System.Console.WriteLine("[{0}] {1}", console, text);
        }
    }

    /// <summary>
    /// Display name of a property in the host's property views.
    /// </summary>
    public class TextAttribute : DisplayNameAttribute
    {
        public TextAttribute(string text) : base(text)
        {
        }
    }

    /// <summary>
    /// Group of a property in the host's property views.
    /// </summary>
    public class GroupAttribute : CategoryAttribute
    {
        public GroupAttribute(string group) : base(group)
        {
        }
    }

    public abstract class Observable
    {
        public abstract void Remove();
    }

    /// <summary>
    /// An item of the project tree.
    /// </summary>
    public abstract class Element : Observable
    {
        private string path;

        public string Text { get; set; }

        public string Name { get; set; }

        public string Image { get; set; }

        [Browsable(false)]
        [XmlIgnore]
        public ElementContainer Parent { get; set; }

        /// <summary>
        /// The top of the tree this element hangs in (the project), or the element itself.
        /// </summary>
        [Browsable(false)]
        public Element Root
        {
            get { return Parent == null ? this : Parent.Root; }
        }

        /// <summary>
        /// Directory of the element: the one set on it, else its parent's directory joined with
        /// its name; null when neither is known.
        /// </summary>
        [Browsable(false)]
        public virtual string Path
        {
            get
            {
                if (path != null || Parent == null || Parent.Path == null)
                    return path;
                return System.IO.Path.Combine(Parent.Path, Name ?? "");
            }
            set { path = value; }
        }

        [Browsable(false)]
        [XmlIgnore]
        public virtual bool Removable
        {
            get { return true; }
        }

        /// <summary>
        /// An element has no rule of its own to check.
        /// </summary>
        public virtual void Validate()
        {
        }

        /// <summary>
        /// Takes the element out of its parent's items; it keeps its Parent link, so Root and Path
        /// still answer for it.
        /// </summary>
        public override void Remove()
        {
            if (Parent != null)
                Parent.Items.Remove(this);
        }
    }

    public abstract class ElementContainer : Element
    {
        private readonly List<Element> items = new List<Element>();

        [Browsable(false)]
        [XmlIgnore]
        public List<Element> Items
        {
            get { return items; }
        }

        /// <summary>
        /// Adds the element as a child; false when it is null or already a child here. A file is
        /// copied into this container's directory, where the project keeps its files.
        /// </summary>
        public bool Add(Element element)
        {
            if (element == null || items.Contains(element))
                return false;
            FileInfo file = element as FileInfo;
            if (file != null && file.FullName != null && Path != null)
            {
                string copy = System.IO.Path.Combine(Path, file.Name);
                Directory.CreateDirectory(Path);
                if (copy != file.FullName)
                    File.Copy(file.FullName, copy, true);
                file.FullName = copy;
            }
            items.Add(element);
            element.Parent = this;
            return true;
        }

        public void Clear()
        {
            items.Clear();
        }

        /// <summary>
        /// First folder of the given type in this container's tree, searched depth first.
        /// </summary>
        public FolderInfo GetFolder(Type type)
        {
            foreach (Element item in items)
            {
                if (item is FolderInfo && type.IsInstanceOfType(item))
                    return (FolderInfo)item;
                ElementContainer container = item as ElementContainer;
                FolderInfo found = container == null ? null : container.GetFolder(type);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>
        /// First element of the given type whose Text is the given name, searched depth first.
        /// </summary>
        public Element GetElement(Type type, string name)
        {
            foreach (Element item in items)
            {
                if (type.IsInstanceOfType(item) && item.Text == name)
                    return item;
                ElementContainer container = item as ElementContainer;
                Element found = container == null ? null : container.GetElement(type, name);
                if (found != null)
                    return found;
            }
            return null;
        }
    }

    public interface IFolderInfo
    {
        int ExecuteConnect();
        int ExecuteDisconnect();
        int ExecuteClear();
        void Config();
    }

    public class FolderInfo : ElementContainer
    {
        public FolderInfo()
        {
        }

        public FolderInfo(FolderInfo parent)
        {
            if (parent != null)
                parent.Add(this);
        }

        /// <summary>
        /// A plain folder has no connection: -1.
        /// </summary>
        public virtual int ExecuteConnect()
        {
            return -1;
        }

        public virtual int ExecuteDisconnect()
        {
            return -1;
        }

        public virtual int ExecuteClear()
        {
            Clear();
            return 1;
        }

        /// <summary>
        /// Shows the folder's properties for editing.
        /// </summary>
        public virtual void Config()
        {
            new PropertyDialog().ShowProperty(this);
        }
    }

    public class ModuleFolderInfo : FolderInfo
    {
    }

    /// <summary>
    /// A file of the project; Name is the file name of FullName and Path its directory.
    /// </summary>
    public class FileInfo : Element
    {
        private string fullName;

        public string FullName
        {
            get { return fullName; }
            set
            {
                fullName = value;
                Name = System.IO.Path.GetFileName(value);
            }
        }

        [Browsable(false)]
        [XmlIgnore]
        public override string Path
        {
            get { return fullName == null ? null : System.IO.Path.GetDirectoryName(fullName); }
        }
    }

    public interface IProject
    {
    }

    public class Workspace
    {
        /// <summary>
        /// The active item, such as the open project.
        /// </summary>
        public object Active { get; set; }
    }

    /// <summary>
    /// The host's main window: an MDI container holding the workspace; views are controls in it
    /// found by name.
    /// </summary>
    public class FrameWorkWindow : Form
    {
        public FrameWorkWindow()
        {
            IsMdiContainer = true;
            Workspace = new Workspace();
            Controls.Add(new SmartCore.DataElementView());
        }

        public Workspace Workspace { get; set; }

        public object GetView(string name)
        {
            Control[] found = Controls.Find(name, true);
            return found.Length > 0 ? found[0] : null;
        }
    }

    /// <summary>
    /// Base of the host's dialogs: a middle panel for the content and a bottom panel for the
    /// buttons.
    /// </summary>
    public class FrameWorkDialog : Form
    {
        protected Panel panelMiddle;
        protected Panel panelBottom;

        public FrameWorkDialog()
        {
            panelMiddle = new Panel();
            panelMiddle.Dock = DockStyle.Fill;
            panelBottom = new Panel();
            panelBottom.Dock = DockStyle.Bottom;
            Controls.Add(panelMiddle);
            Controls.Add(panelBottom);
        }
    }

    /// <summary>
    /// Base of the host's editor windows, shown as MDI children of the main window.
    /// </summary>
    public class FrameWorkEditor : Form
    {
        private readonly Log logger;

        public FrameWorkEditor()
        {
            logger = new Log(GetType().FullName);
        }

        [Browsable(false)]
        public Log Logger
        {
            get { return logger; }
        }

        [Browsable(false)]
        public FrameWorkWindow MdiParentWindow
        {
            get { return MdiParent as FrameWorkWindow; }
        }
    }

    public static class SelectionManager
    {
        public static object Selection { get; set; }
    }

    public class ActionContext
    {
        public IProject Project { get; set; }

        public object Selection { get; set; }

        public FrameWorkWindow Window { get; set; }
    }

    public abstract class Action
    {
        private readonly Log logger;

        protected Action()
        {
            logger = new Log(GetType().FullName);
        }

        public Log Logger
        {
            get { return logger; }
        }

        public abstract bool IsEnable(ActionContext context);

        public abstract void perform(ActionContext context);
    }

    public abstract class FileInfoConnector
    {
        private readonly Log logger;

        protected FileInfoConnector()
        {
            logger = new Log(GetType().FullName);
        }

        public Log Logger
        {
            get { return logger; }
        }

        public abstract Type InfoType { get; }

        public abstract bool CanConnect(ActionContext context);

        public abstract void Connect(ActionContext context);

        public abstract bool CanDisconnect(ActionContext context);

        public abstract void Disconnect(ActionContext context);
    }

    public interface IFileInfoOpener
    {
        Type InfoType { get; }
        string Extension { get; }
        void Add2AppRecord(ActionContext context, string record_name);
        void GeneratePyLib(ActionContext context);
        void Open(ActionContext context);
    }

    public interface IFileInfoRunner
    {
        Type InfoType { get; }
        string Extension { get; }
        bool CanRun(ActionContext context);
        bool CanStop(ActionContext context);
        void Run(ActionContext context);
        void Stop(ActionContext context);
    }

    public interface ISelectable
    {
        string Extension { get; }
        string Name { get; }
        string Template { get; }
        object Context { get; }
    }

    public class ProjectNature
    {
        public ProjectNature(Type type)
        {
            Type = type;
        }

        /// <summary>
        /// Type of the project items this nature adds.
        /// </summary>
        public Type Type { get; }
    }

    public abstract class ProjectNaturePlugin
    {
        private readonly List<ProjectNature> natures = new List<ProjectNature>();

        public List<ProjectNature> Natures
        {
            get { return natures; }
        }
    }

    /// <summary>
    /// A task on its own background thread: Start calls prepare once and, if it returns true,
    /// run every Interval milliseconds until Stop.
    /// </summary>
    public abstract class BackgroundTask
    {
        private static readonly List<BackgroundTask> tasks = new List<BackgroundTask>();
        private readonly object sync = new object();
        private readonly Log logger;
        private Thread thread;
        private ManualResetEvent stopped;

        protected BackgroundTask()
        {
            logger = new Log(GetType().FullName);
        }

        /// <summary>
        /// The registered tasks.
        /// </summary>
        public static IList<BackgroundTask> Tasks
        {
            get { lock (tasks) return tasks.ToArray(); }
        }

        [Browsable(false)]
        public Log Logger
        {
            get { return logger; }
        }

        /// <summary>
        /// Milliseconds between two calls of run.
        /// </summary>
        public int Interval { get; set; }

        public void Register()
        {
            lock (tasks)
            {
                if (!tasks.Contains(this))
                    tasks.Add(this);
            }
        }

        /// <summary>
        /// Starts the thread; does nothing while it is already running.
        /// </summary>
        public virtual void Start()
        {
            lock (sync)
            {
                if (thread != null)
                    return;
                stopped = new ManualResetEvent(false);
                thread = new Thread(Loop);
                thread.IsBackground = true;
                thread.Name = GetType().Name;
                thread.Start(stopped);
            }
        }

        /// <summary>
        /// Stops the thread and waits for the running call of run to end.
        /// </summary>
        public void Stop()
        {
            Thread t;
            ManualResetEvent e;
            lock (sync)
            {
                t = thread;
                e = stopped;
                thread = null;
                stopped = null;
            }
            if (t == null)
                return;
            e.Set();
            if (t != Thread.CurrentThread)
            {
                t.Join();
                e.Close();
            }
        }

        private void Loop(object state)
        {
            ManualResetEvent stop = (ManualResetEvent)state;
            if (!prepare())
                return;
            do
            {
                run();
            }
            while (!stop.WaitOne(Interval));
        }

        public abstract bool prepare();

        public abstract void run();
    }

    /// <summary>
    /// Reads and writes an object of type T as an XML file.
    /// </summary>
    public class XMLParser<T>
    {
        public T Open(string fileName)
        {
            using (FileStream stream = File.OpenRead(fileName))
                return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
        }

        public void Save(string fileName, T value)
        {
            using (FileStream stream = File.Create(fileName))
                new XmlSerializer(typeof(T)).Serialize(stream, value);
        }
    }

    public interface IService
    {
    }

    public static class ServicesPool
    {
        private static readonly List<IService> services = new List<IService>();

        public static void AddService(IService service)
        {
            lock (services)
                services.Add(service);
        }
    }

    /// <summary>
    /// What the scripting services run against.
    /// </summary>
    public static class ScriptContext
    {
        public static FrameWorkWindow Window { get; set; }
    }
}

namespace SmartFrameWork.Utils
{
    /// <summary>
    /// The host's log: each entry goes to standard error with the source name.
    /// </summary>
    public class Log
    {
        private readonly string name;

        public Log(string name)
        {
            this.name = name;
        }

        public void Error(object message)
        {
            System.Console.Error.WriteLine("ERROR {0}: {1}", name, message);
        }

        public void Error(object message, Exception exception)
        {
            System.Console.Error.WriteLine("ERROR {0}: {1}{2}{3}", name, message, Environment.NewLine, exception);
        }
    }

    /// <summary>
    /// Messages go to standard error (errors) and standard output (information), never to a modal
    /// box.
    /// </summary>
    public static class DialogUtils
    {
        public static void ShowError(string message)
        {
            System.Console.Error.WriteLine("Error: " + message);
        }

        public static void ShowError(string message, Exception exception)
        {
            if (exception != null)
                message += " - " + exception.Message + (exception.InnerException == null ? "" : " (" + exception.GetBaseException().Message + ")");
            System.Console.Error.WriteLine("Error: " + message);
        }

        public static void ShowInformation(string message)
        {
            System.Console.WriteLine("Information: " + message);
        }

        /// <summary>
        /// Asks for a file of the given extension pattern (".xml*"); the chosen path, or null.
        /// </summary>
        public static string OpenFileDialog(string extension, string description)
        {
            return OpenFileDialog(new List<string> { extension }, new List<string> { description });
        }

        /// <summary>
        /// Extensions and descriptions pair up by position, one filter each.
        /// </summary>
        public static string OpenFileDialog(List<string> extensions, List<string> descriptions)
        {
            List<string> filters = new List<string>();
            for (int i = 0; i < extensions.Count; i++)
                filters.Add(descriptions[i] + "|*" + extensions[i]);
            using (System.Windows.Forms.OpenFileDialog dialog = new System.Windows.Forms.OpenFileDialog())
            {
                dialog.Filter = string.Join("|", filters);
                return dialog.ShowDialog() == DialogResult.OK ? dialog.FileName : null;
            }
        }
    }

    /// <summary>
    /// A window showing an object's properties in a property grid.
    /// </summary>
    public class PropertyDialog : Form
    {
        private readonly PropertyGrid grid = new PropertyGrid();

        public PropertyDialog()
        {
            grid.Dock = DockStyle.Fill;
            Controls.Add(grid);
        }

        public void ShowProperty(object value)
        {
            grid.SelectedObject = value;
            ShowDialog();
        }
    }

    /// <summary>
    /// A window for the target given to it; it shows the target's properties.
    /// </summary>
    public class FileBrowser : Form
    {
        private readonly PropertyGrid grid = new PropertyGrid();

        public FileBrowser()
        {
            grid.Dock = DockStyle.Fill;
            Controls.Add(grid);
        }

        public object Target
        {
            get { return grid.SelectedObject; }
            set { grid.SelectedObject = value; }
        }
    }
}

namespace SmartFrameWork.SmartLicence
{
    public static class SoftwareInfo
    {
        public const string SoftName = "SmartFrameWork";
    }

    public enum LicenseModule
    {
        AUTOTEST,
        Devices,
        ProjecTarget,
        xPCTarget
    }

    /// <summary>
    /// No licence key exists: no module is ever granted.
    /// </summary>
    public sealed class ProductLicense
    {
        internal ProductLicense()
        {
        }

        public bool GetModuleKeyValue(LicenseModule module)
        {
            return false;
        }
    }

    public static class ProductLicenseManager
    {
        public static ProductLicense LoadLicense(string softName)
        {
            return new ProductLicense();
        }
    }
}
