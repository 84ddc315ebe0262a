/*
 * Finds xPC target entries in a project: the target folder among the project's items, then a
 * target by its display text inside that folder. Both scan linearly and return the first match or
 * null.
 */
using System.ComponentModel;
using Licensing;
using System.Runtime.CompilerServices;

namespace xPCTargetLib
{
    [LicenseProvider(typeof(ProductLicenseProvider))]
    public class xPCTargetProjectUitls
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static xPCTargetFolderInfo GetxPCTargetFolderInfo(SmartFrameWork.IProject prj)
        {
            // Projects that are not SmartCore.ProjectInfo have no Items to scan, so they fall
            // through to null.
            var projectInfo = prj as SmartCore.ProjectInfo;
            if (projectInfo != null)
            {
                foreach (var info in projectInfo.Items)
                {
                    var temp = info as xPCTargetFolderInfo;
                    if (temp != null)
                        return temp;
                }
            }

            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static xPCTargetInfo GetxPCTargetInfo(xPCTargetFolderInfo folderInfo, string name)
        {
            foreach (var item in folderInfo.Items)
            {
                // String == is ordinal and case-sensitive, so "Target1" does not match "target1";
                // with duplicate names the earlier item wins.
                if (item is xPCTargetInfo && (item as xPCTargetInfo).Text == name)
                {
                    return item as xPCTargetInfo;
                }
            }

            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static xPCTargetProjectUitls()
        {
            LicenseManager.Validate(typeof(xPCTargetProjectUitls));
        }
    }
}
