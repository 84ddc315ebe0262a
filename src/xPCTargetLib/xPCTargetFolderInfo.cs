/*
 * Defines a folder item whose constructor sets its display text, icon and name, after a one-time
 * license check on the type.
 */
using System.ComponentModel;
using SmartFrameWork;

namespace xPCTargetLib
{
    [LicenseProvider(typeof(Licensing.LicenseKeyProvider))]
    public class xPCTargetFolderInfo : FolderInfo
    {
        static xPCTargetFolderInfo()
        {
            // Runs once before first use; if validation throws, every later use of the type fails.
            LicenseManager.Validate(typeof(xPCTargetFolderInfo));
        }

        public xPCTargetFolderInfo() 
        {
            Text = "xPC Target's folder";
            // Points to an icon resource inside the xPCTargetLib assembly.
            Image = "xPCTargetLib;component/Resources/Images/FolderInfo_16X.png";
            Name = "xPCTargetFolder";
        }
    }
}
