/*
 * Reads an XML file into an xPCModel tree of subsystems, signals, blocks and parameters. Parse
 * loads the document, takes the first element whose tag matches the model resource name and passes
 * it to parseModel. parseModel sorts each child by element name into parseSubSystem, parseSignal
 * or parseBlock; parseSubSystem recurses into nested subsystems, and parseBlock calls
 * parseParameter. All element names and the path separator come from EUtilities.GetResource
 * lookups. Bracketed "(rows, cols)" text supplies lengths, and any exception thrown during Parse
 * is logged and turned into a null result.
 */
using System;
using System.ComponentModel;
using System.IO;
using xPCFramework;
using System.Xml;
using log4net;
using SmartCore;

namespace xPCTargetLib
{
    [LicenseProvider(typeof(Licensing.LicenseKeyProvider))]
    public class xPCModelParser
    {
        /// <summary>
        /// The logger is named after the declaring type, found by reflection on the static
        /// initializer.
        /// </summary>
        private static readonly ILog logger =
          LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Runs once, before the type is first used; LicenseManager.Validate throws when no valid
        /// license is granted, so a failed check stops the parser from being used at all.
        /// </summary>
        static xPCModelParser()
        {
            LicenseManager.Validate(typeof(xPCModelParser));
        }

        /// <summary>
        /// Returns the parsed model, or null when anything in loading or parsing throws; the caller
        /// sees only the null, and the exception message goes to the log.
        /// </summary>
        public xPCModel Parse(string fileName)
        {
            XmlDocument doc = null;
            XmlNode node;
            xPCModel model;
            try
            {
                doc = new XmlDocument();
                doc.Load(fileName);
                FileInfo fi = new FileInfo(fileName);
                // Only the first matching element is used. If there is none, the node is null and
                // parseModel fails, which ends in a null result.
                node = doc.GetElementsByTagName(EUtilities.GetResource(xPCResourceDictionary.STR_ID_XPC_MODEL))[0];
                model = parseModel(node);
            }
            catch (Exception e)
            {
                logger.Error(e.Message);
                model = null;
            }
            return model;
        }

        /// <summary>
        /// Builds one subsystem from its child elements and ignores children with any other name.
        /// Nested subsystems and blocks are kept only if not empty, while signals are always added.
        /// A repeated name or block-name element overwrites the earlier value.
        /// </summary>
        private xPCSubSystem parseSubSystem(XmlNode node)
        {
            xPCSubSystem subSystem = new xPCSubSystem();
            foreach (XmlNode cNode in node.ChildNodes)
            {
                if (cNode.Name.Equals(EUtilities.GetResource(xPCResourceDictionary.STR_ID_XPC_SUB_SYSTEM)))
                {
                    xPCSubSystem child = parseSubSystem(cNode);
                    if (!child.isEmpty())
                    {
                        subSystem.SubSystem.Add(child);
                    }
                }
                else if (cNode.Name.Equals(EUtilities.GetResource(xPCResourceDictionary.STR_ID_XPC_SIGNAL)))
                {
                    xPCSignal signal = parseSignal(cNode);
                    subSystem.Signals.Add(signal);
                }
                else if (cNode.Name.Equals(EUtilities.GetResource(xPCResourceDictionary.STR_ID_XPC_BLOCK)))
                {
                    xPCBlock block = parseBlock(cNode);
                    if (!block.isEmpty())
                    {
                        subSystem.Blocks.Add(block);
                        // Parameters are patched here, after the whole block is parsed, because
                        // the block path and block name may come after the parameter elements in
                        // the XML.
                        foreach (xPCParameter param in block.Parameters)
                        {
                            param.BlkName = block.XpcblkName;
                            // For a block path "a/b" and a parameter "Gain", the full name is
                            // "a/b", then the separator resource, then "Gain".
                            param.FullName = block.BlockPath + EUtilities.GetResource(xPCResourceDictionary.STR_ID_XPC_SEPERATER) + param.Name;
                        }
                    }
                }
                else if (cNode.Name.Equals(EUtilities.GetResource(xPCResourceDictionary.STR_ID_XPC_NAME)))
                {
                    subSystem.Name = cNode.InnerText;
                }
                else if (cNode.Name.Equals(EUtilities.GetResource(xPCResourceDictionary.STR_ID_XPC_BLOCK_NAME)))
                {
                    subSystem.XPCName = cNode.InnerText;
                }
            }
            return subSystem;
        }

        /// <summary>
        /// Reads a signal's name, signal name and length from its children. Children with any other
        /// name are skipped, and a repeated child overwrites the earlier value.
        /// </summary>
        private xPCSignal parseSignal(XmlNode node)
        {
            xPCSignal signal = new xPCSignal();
            foreach (XmlElement cNode in node.ChildNodes)
            {
                bool isName = cNode.Name.Equals(EUtilities.GetResource(xPCResourceDictionary.STR_ID_XPC_NAME));
                if (isName)
                {
                    signal.Name = cNode.InnerText;
                    continue;
                }
                bool isSigName = cNode.Name.Equals(EUtilities.GetResource(xPCResourceDictionary.STR_ID_XPC_SIGNAL_NAME));
                if (isSigName)
                {
                    signal.SigName = cNode.InnerText;
                    continue;
                }
                bool isLength = cNode.Name.Equals(EUtilities.GetResource(xPCResourceDictionary.STR_ID_LENGTH));
                if (isLength)
                {
                    // Keeps only the second number of the "(rows, cols)" text as the length.
                    signal.Length = parseLength(cNode.InnerText);
                    continue;
                }
            }
            return signal;
        }

        /// <summary>
        /// The block's path is read from a child element with the same tag as the block element
        /// itself. Each parameter child becomes a new entry, in document order.
        /// </summary>
        private xPCBlock parseBlock(XmlNode node)
        {
            xPCBlock block = new xPCBlock();
            foreach (XmlElement cNode in node.ChildNodes)
            {
                bool isName = cNode.Name.Equals(EUtilities.GetResource(xPCResourceDictionary.STR_ID_XPC_NAME));
                if (isName)
                {
                    block.Name = cNode.InnerText;
                    continue;
                }
                bool isBlock = cNode.Name.Equals(EUtilities.GetResource(xPCResourceDictionary.STR_ID_XPC_BLOCK));
                if (isBlock)
                {
                    block.BlockPath = cNode.InnerText;
                    continue;
                }
                bool isBlockName = cNode.Name.Equals(EUtilities.GetResource(xPCResourceDictionary.STR_ID_XPC_BLOCK_NAME));
                if (isBlockName)
                {
                    block.XpcblkName = cNode.InnerText;
                    continue;
                }
                bool isParameter = cNode.Name.Equals(EUtilities.GetResource(xPCResourceDictionary.STR_ID_XPC_PARAMETER));
                if (isParameter)
                {
                    xPCParameter parameter = parseParameter(cNode);
                    block.Parameters.Add(parameter);
                    continue;
                }
            }
            return block;
        }

        /// <summary>
        /// Works like parseSubSystem but has no name or block-name branch, so the model gets only
        /// subsystems, signals and blocks.
        /// </summary>
        private xPCModel parseModel(XmlNode node)
        {
            xPCModel model = new xPCModel();
            foreach (XmlNode cNode in node.ChildNodes)
            {
                if (cNode.Name.Equals(EUtilities.GetResource(xPCResourceDictionary.STR_ID_XPC_SUB_SYSTEM)))
                {
                    xPCSubSystem child = parseSubSystem(cNode);
                    if (!child.isEmpty())
                    {
                        model.SubSystem.Add(child);
                    }
                }
                else if (cNode.Name.Equals(EUtilities.GetResource(xPCResourceDictionary.STR_ID_XPC_SIGNAL)))
                {
                    xPCSignal signal = parseSignal(cNode);
                    model.Signals.Add(signal);
                }
                else if (cNode.Name.Equals(EUtilities.GetResource(xPCResourceDictionary.STR_ID_XPC_BLOCK)))
                {
                    xPCBlock block = parseBlock(cNode);
                    if (!block.isEmpty())
                    {
                        model.Blocks.Add(block);
                        foreach (xPCParameter param in block.Parameters)
                        {
                            param.BlkName = block.XpcblkName;
                            param.FullName = block.BlockPath + EUtilities.GetResource(xPCResourceDictionary.STR_ID_XPC_SEPERATER) + param.Name;
                        }
                    }
                }
            }
            return model;
        }

        /// <summary>
        /// Reads a parameter's name and length. The block name and full name are filled in later by
        /// the caller once the block is complete.
        /// </summary>
        private xPCParameter parseParameter(XmlNode node)
        {
            xPCParameter parameter = new xPCParameter();
            foreach (XmlElement cNode in node.ChildNodes)
            {
                bool isName = cNode.Name.Equals(EUtilities.GetResource(xPCResourceDictionary.STR_ID_XPC_NAME));
                if (isName)
                {
                    parameter.Name = cNode.InnerText;
                    continue;
                }
                bool isLength = cNode.Name.Equals(EUtilities.GetResource(xPCResourceDictionary.STR_ID_LENGTH));
                if (isLength)
                {
                    parameter.Length = parseLength(cNode.InnerText);
                    continue;
                }
            }
            return parameter;
        }

        /// <summary>
        /// Returns the first number of a "(rows, cols)" text. For "(3, 12)" the first piece "(3"
        /// loses its leading character and gives 3. Leading spaces inside the bracket would make
        /// int.Parse throw.
        /// </summary>
        private int parseWidth(string dim)
        {
            string temp = dim.Trim();
            string[] splitStr = temp.Split(new char[] { ',' });
            int retWidth = int.Parse(splitStr[0].Substring(1));

            return retWidth;
        }
        /// <summary>
        /// Text without a comma leaves only one piece, so the index below throws. When called from
        /// Parse, that ends in a null model.
        /// </summary>
        private int parseLength(string dim)
        {
            string temp = dim.Trim();
            string[] splitStr = temp.Split(new char[] { ',' });
            // For "(3, 12)", the second piece " 12)" is trimmed to "12)", and without its closing
            // bracket gives 12.
            int retLength = int.Parse(splitStr[1].Trim().TrimEnd(')'));

            return retLength;
        }

        /// <summary>
        /// Reads both numbers as pareDimValue's two sizes. For "(2, 3)" it returns a 2 by 3 array
        /// whose values are all zero; no element values are read from the text.
        /// </summary>
        private double[,] pareDimValue(string dim)
        {
            string temp = dim.Trim();
            string[] splitStr = temp.Split(new char[] { ',' });
            int r = int.Parse(splitStr[0].Substring(1));
            int c = int.Parse(splitStr[1].Trim().TrimEnd(')'));
            double[,] dimVal = new double[r, c];

            return dimVal;
        }
    }
}
