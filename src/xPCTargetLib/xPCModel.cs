/*
 * Describes a model as a tree in which each model holds blocks carrying parameters, signals, and
 * subsystems that are themselves models, so every query recurses through the subsystem list.
 * GetAllSignals and GetParameters flatten that tree depth-first, putting subsystem results before
 * the model's own items, and isEmpty walks it to see whether anything is present. Parameters are
 * data elements that always report an input direction. Each class validates its license in a
 * static constructor, so first use of a type throws when validation fails.
 */
using System;
using System.Collections.Generic;
using System.Management;
using SmartCore;
using System.Xml.Serialization;


using System.ComponentModel;
using System.Windows.Forms;
using CookComputing.XmlRpc;

namespace xPCTargetLib
{
    [Serializable]
    [LicenseProvider(typeof(Licensing.LicenseKeyProvider))]
    public class xPCModel
    {
        List<xPCSubSystem> subSystem;
        public List<xPCSubSystem> SubSystem
        {
            get { return subSystem; }
            set { subSystem = value; }
        }

        List<xPCBlock> blocks;
        public List<xPCBlock> Blocks
        {
            get { return blocks; }
            set { blocks = value; }
        }

        List<xPCSignal> signals;
        public List<xPCSignal> Signals
        {
            get { return signals; }
            set { signals = value; }
        }

        string name;
        /// <summary>
        /// Derived lazily from the root of a slash-separated path: an XPCName of "m/sub" gives "m".
        /// When the first block's path also has a slash, it overwrites the subsystem's value. The
        /// result is cached only once found; with no slash in either path it stays null and is
        /// recomputed on every read. Having no setter, it is skipped by XmlSerializer.
        /// </summary>
        public string Name
        {
            get
            {

                if (name == null)
                {
                    if (SubSystem.Count > 0)
                    {
                        string[] sp = SubSystem[0].XPCName.Split('/');
                        if (sp.Length > 1)
                            name = sp[0];
                    }
                    if (blocks.Count > 0)
                    {
                        string[] sp = blocks[0].BlockPath.Split('/');
                        if (sp.Length > 1)
                            name = sp[0];
                    }
                }
                return name;
            }
        }

        /// <summary>
        /// A model is non-empty when it has any signal, any block with parameters, or any subsystem
        /// that is itself non-empty. Blocks without parameters and empty subsystems add nothing,
        /// and subsystems are only checked when the model's own content left it empty.
        /// </summary>
        public bool isEmpty()
        {
            bool empty=true;
            if (signals.Count > 0) empty = false;

            foreach (xPCBlock blk in blocks)
            {
                if (! blk.isEmpty())
                {
                    empty = false;
                    break;
                }
            }
            if (!empty) return empty;
            // Subsystems can be walked as models because xPCSubSystem derives from xPCModel, so
            // this recurses to any depth.
            foreach (xPCModel model in subSystem)
            {
         
                if (!model.isEmpty())
                {
                    empty = false;
                    break;
                }

            }
            return empty;
        }

        /// <summary>
        /// Subsystem signals come first, gathered recursively, then this model's own; nothing is
        /// deduplicated.
        /// </summary>
        public List<xPCSignal>  GetAllSignals()
        {
            List<xPCSignal> arr = new List<xPCSignal>();
            foreach (xPCSubSystem s in subSystem)
            {
                arr.AddRange(s.GetAllSignals());
            }
            arr.AddRange(signals);
            return arr;
        }
        /// <summary>
        /// Uses the same order as GetAllSignals: nested parameters first, then those of this
        /// model's own blocks in list order.
        /// </summary>
        public List<xPCParameter> GetParameters()
        {
            List<xPCParameter> arr = new List<xPCParameter>();
            foreach (xPCSubSystem s in subSystem)
            {
                arr.AddRange(s.GetParameters());
            }
            foreach (xPCBlock blk in blocks)
            {
                arr.AddRange(blk.Parameters);
            }
            return arr;
        }


        /// <summary>
        /// Starting all three lists empty lets the queries iterate without null checks.
        /// </summary>
        public xPCModel()
        {
            subSystem = new List<xPCSubSystem>();
            blocks = new List<xPCBlock>();
            signals = new List<xPCSignal>();
        }

        /// <summary>
        /// Runs once before the type is first used; if Validate throws, the type cannot be
        /// initialized.
        /// </summary>
        static xPCModel()
        {
           LicenseManager.Validate(typeof(xPCModel));
        }

    }

    /// <summary>
    /// A nested model with its own display name and path name. Its Name hides the base property, so
    /// reading Name through an xPCModel reference still returns the lazily derived value.
    /// </summary>
    [Serializable]
    [LicenseProvider(typeof(Licensing.LicenseKeyProvider))]
    public class xPCSubSystem : xPCModel
    {
        string name;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        string xPCName;

        public string XPCName
        {
            get { return xPCName; }
            set { xPCName = value; }
        }

        public xPCSubSystem()
        {

        }

        static xPCSubSystem()
        {
           LicenseManager.Validate(typeof(xPCSubSystem));
        }



    }

    [Serializable]
    [LicenseProvider(typeof(Licensing.LicenseKeyProvider))]
    public class xPCBlock
    {
        string name;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        string xpcblkName;

        public string XpcblkName
        {
            get { return xpcblkName; }
            set { xpcblkName = value; }
        }

        string blockPath;

        public string BlockPath
        {
            get { return blockPath; }
            set { blockPath = value; }
        }

        List<xPCParameter> parameters;

        public List<xPCParameter> Parameters
        {
            get { return parameters; }
            set { parameters = value; }
        }
        /// <summary>
        /// True only when the block has no parameters; name and path play no part.
        /// </summary>
        public bool isEmpty()
        {
            bool empty = true;
            if (parameters.Count > 0) empty = false;
            return empty;
        }
        public xPCBlock()
        {
            parameters = new List<xPCParameter>();
        }

        static xPCBlock()
        {
           LicenseManager.Validate(typeof(xPCBlock));
        }
    }

    [Serializable]
    [LicenseProvider(typeof(Licensing.LicenseKeyProvider))]
    public class xPCParameter : DataElement
    {

        int parameterId;

        /// <summary>
        /// Kept out of XML serialization and hidden from property grids, so the id exists only at
        /// runtime.
        /// </summary>
        [XmlIgnore]
        [System.ComponentModel.Browsable(false)]
        public int ParameterId
        {
            get { return parameterId; }
            set { parameterId = value; }
        }

        string blkName;

        [SmartFrameWork.Text("Block Name")]
        [SmartFrameWork.Group("Basic")]
        public string BlkName
        {
            get { return blkName; }
            set { blkName = value; }
        }

        string fullName;

        [SmartFrameWork.Text("Full Name")]
        [SmartFrameWork.Group("Basic")]
        public string FullName
        {
            get { return fullName; }
            set { fullName = value; }
        }

        int length;

        [SmartFrameWork.Text("Length")]
        [SmartFrameWork.Group("Basic")]
        public int Length
        {
            get { return length; }
            set { length = value; }
        }

        /// <summary>
        /// Fixed values: every parameter reports this type name and an input direction.
        /// </summary>
        public override string Type
        {
            get { return "xPCParameter"; }
        }

        public override Direction Direction
        {
            get { return Direction.Input; }
        }

        public xPCParameter()
        {
        }

        static xPCParameter()
        {
           LicenseManager.Validate(typeof(xPCParameter));
        }

    }
}
