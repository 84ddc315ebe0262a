// Stand-in for the licence providers named in [LicenseProvider(...)] on the plug-in's classes
// (namespaces Licensing and LicenseTypes). No licence key exists and none is made: every provider
// refuses by throwing a LicenseException, whatever it is asked and whether or not exceptions are
// allowed, so LicenseManager.Validate never passes.
using System;
using System.ComponentModel;

namespace Licensing
{
    public class LicenseKeyProvider : LicenseProvider
    {
        public sealed override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
        {
            throw new LicenseException(type, instance, "No licence key is installed for " + type.FullName + ".");
        }
    }

    public sealed class ProductLicenseProvider : LicenseProvider
    {
        public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
        {
            throw new LicenseException(type, instance, "No product licence is installed for " + type.FullName + ".");
        }
    }
}

namespace LicenseTypes
{
    /// <summary>
    /// The same provider under another name.
    /// </summary>
    public class LicenseKeyProvider : Licensing.LicenseKeyProvider
    {
    }
}
