/*
 * Holds one target's connection settings and the names of its model and description files as a
 * folder node in the project tree. The engine and parsed model are runtime-only and are kept out
 * of XML serialization. Validate creates that runtime side: it registers the manager on the
 * project's repository if missing, parses the description file under the node's Path, builds an
 * engine linked to this entry, and registers the model under the entry's Text. Remove drops the
 * node and, when an engine exists, unregisters the model by the same Text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Xml.Serialization;
using SmartCore;
using SmartFrameWork;

namespace xPCTargetLib
{
    [LicenseProvider(typeof(Licensing.LicenseKeyProvider))]
    public partial class xPCTargetInfo : FolderInfo
    {
        #region Private Fields

        /// <summary>
        /// Validate joins descriptionFile to the node's Path, so it is expected to be a name
        /// relative to that folder.
        /// </summary>
        private string ipAddress;
        private string port;
        private string dlmFile;
        private string descriptionFile;
        /// <summary>
        /// Starts at zero, since neither constructor sets it.
        /// </summary>
        private int interval;
        private xPCTargetEngine engine;
        private xPCModel model;

        #endregion

        #region Constructor

        /// <summary>
        /// Same one-time license check as the dialog; a failed check stops the type from
        /// initializing.
        /// </summary>
        static xPCTargetInfo()
        {
            LicenseManager.Validate(typeof(xPCTargetInfo));
        }

        /// <summary>
        /// Gives a new target a default Text, address and port; Name is left unset.
        /// </summary>
        public xPCTargetInfo() 
        {
            Text = "xPC Target's model";
            ipAddress = "192.168.1.101";
            port = "22222";
            Image = "xPCTargetLib;component/Resources/Images/ModelInfo_16X.png";
        }

        #endregion

        #region Public Fields

        [Group("Settings")]
        [Text("IP")]
        public string IpAddress
        {
            get
            {
                return ipAddress;
            }
            set
            {
                ipAddress = value;
            }
        }

        [Group("Settings")]
        [Text("Port")]
        public string Port 
        { 
            get
            {
                return port;
            }
            set
            {
                port = value;
            }
        }

        /// <summary>
        /// Read-only in the property grid, so the dialog's browse buttons are the way to change it.
        /// </summary>
        [Group("Settings")]
        [Text("DLM file")]
        [ReadOnly(true)]
        public string DlmFile
        {
            get
            {
                return dlmFile;
            }
            set
            {
                dlmFile = value;
            }
        }

        [Group("Settings")]
        [Text("Description file")]
        [ReadOnly(true)]
        public string DescriptionFile
        {
            get
            {
                return descriptionFile;
            }
            set
            {
                descriptionFile = value;
            }
        }

        [Group("Settings")]
        [Text("Interval")]
        public int Interval
        {
            get
            {
                return interval;
            }
            set
            {
                interval = value;
            }
        }
      
        /// <summary>
        /// XmlIgnore means Engine and Model exist only after Validate has run in the current
        /// session.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public xPCTargetEngine Engine
        {
            get
            {
                return engine;
            }
            set
            {
                this.engine = value;
                // TargetInfo is assigned only when it points elsewhere, so the two-way link is not
                // set over and over if the engine also links back.
                if (this.engine != null)
                {
                    if (this.engine.TargetInfo != this)
                        this.engine.TargetInfo = this;
                }
            }
        }

        [Browsable(false)]
        [XmlIgnore]
        public xPCModel Model
        {
            get
            {
                return model;
            }

            set
            {
                this.model = value;
            }
        }

        [Browsable(false)]
        [XmlIgnore]
        public override bool Removable
        {
            get
            {
                // False while there is no engine, as in a node never validated, and false while
                // the engine is connected.
                return this.Engine != null && !this.Engine.IsConnected;
            }
        }

        #endregion

        #region Public Methods
        public override void Remove()
        {
            // Assumes Root is a ProjectInfo whose repository holds the manager that Validate
            // registers. The model is removed by Text, so a Text changed after Validate will not
            // match.
            base.Remove();
            if (this.Engine != null)
                ((((this.Root as ProjectInfo).Repository).Managers[xPCManager.TYPE]) as xPCManager).RemoveModel(this.Text);
        }

        public override void Validate()
        {
            base.Validate();

            ProjectInfo project = this.Root as ProjectInfo;

            if(project != null)
            {
                // The manager is created on the first Validate in a project and reused after that.
                if (!(project.Repository).Managers.ContainsKey(xPCManager.TYPE))
                    (project.Repository).Managers.Add(xPCManager.TYPE, new xPCManager());

                xPCManager manager = ((project.Repository).Managers[xPCManager.TYPE]) as xPCManager;

                // Validating an entry that already has an engine throws instead of replacing it.
                if (Engine == null)
                {
                    // For example, Path "C:\proj\m" and "pump.xml" give "C:\proj\m\pump.xml".
                    string fileName = Path + "\\" + DescriptionFile;

                    if (File.Exists(fileName))
                    {
                        xPCModelParser parser = new xPCModelParser();
                        // Stored in the field, so Model returns it from here on.
                        model = parser.Parse(fileName);
                        if (model == null)
                            throw new Exception("Cannot parse the model description.");
                        // The engine constructor receives this entry and links itself to it as
                        // Engine.
                        new xPCTargetEngine(this, model);
                        // Registered under Text, the same key Remove uses.
                        manager.AddModel(this.Text, model);
                    }
                    else
                    {
                        throw new Exception("Cannot load description file "+ fileName+ " .\nTry to re-compile the model.");
                    }
                }
                else
                {
                    throw new Exception("Target Engine is already running.");
                }
            }
            else
            {
                // Thrown before anything is registered when Root is not a ProjectInfo.
                throw new Exception("Wrong project.");
            }
        }

        #endregion
    }
}
