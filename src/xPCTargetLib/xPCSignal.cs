/*
 * Describes one output signal, with an identifier, a name and a length. The identifier and name
 * are left out of XML and hidden from property browsing, while the length stays visible.
 */
using DevExpress.XtraEditors;
using Licensing;
using SmartCore;
using SmartFrameWork;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
namespace xPCTargetLib
{
    [LicenseProvider(typeof(ProductLicenseProvider))]
    public class xPCSignal : DataElement
    {
        int signalId = -1;
        string sigName;
        int length = 1;

        static xPCSignal()
        {
            LicenseManager.Validate(typeof(xPCSignal));
        }

        public override string Type
        {
            // Returns the same text as xPCManager.TYPE.
            get => "xPCManager";
        }

        public override Direction Direction
        {
            get => Direction.Output;
        }

        /// <summary>
        /// XmlIgnore keeps the id and name out of saved XML, so after loading they hold their
        /// defaults (-1 and null) until they are set again.
        /// </summary>
        [XmlIgnore, Browsable(false)]
        public int SignalId
        {
            get { return signalId; }
            set { signalId = value; }
        }

        [XmlIgnore, Browsable(false)]
        public string SigName
        {
            get { return sigName; }
            set { sigName = value; }
        }

        [Text("Length"), Group("Basic")]
        public int Length
        {
            get { return length; }
            set { length = value; }
        }
    }
}
