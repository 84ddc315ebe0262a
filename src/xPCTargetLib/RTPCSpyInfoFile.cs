/*
 * Groups RTPCSpy mappings behind a public parameterless constructor and a public list property,
 * which is the shape XmlSerializer needs.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace xPCTargetLib
{
    public class RTPCSpyInfoFile
    {
        public static string Extension = ".rtpcspy";
        List<RTPCSpy> mappings;

        public List<RTPCSpy> Mappings
        {
            get { return this.mappings; }
            set { this.mappings = value; }
        }

        public RTPCSpyInfoFile()
        {
            // A new instance holds an empty list rather than null.
            this.mappings = new List<RTPCSpy>();

        }
    }
}
