/*
 * Registers two project natures, target folder and single target, through the inherited Natures
 * collection, and validates the type's license once.
 */
using SmartFrameWork;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using Licensing;

namespace xPCTargetLib
{
    [LicenseProvider(typeof(ProductLicenseProvider))]
    public class xPCProjectNaturePlugin:ProjectNaturePlugin
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public xPCProjectNaturePlugin()
        {
            // Each ProjectNature is built from a type; the folder nature is added before the
            // target nature.
            Natures.Add(new ProjectNature(typeof(xPCTargetFolderInfo)));
            Natures.Add(new ProjectNature(typeof(xPCTargetInfo)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static xPCProjectNaturePlugin()
        {
            LicenseManager.Validate(typeof(xPCProjectNaturePlugin));
        }
    }
}
