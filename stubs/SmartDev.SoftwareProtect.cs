// Stand-in for the host's software-protection check (SmartDev.SoftwareProtect). No licence key
// exists and none is made: CheckLicense always refuses with a LicenseException.
using System.ComponentModel;

namespace SmartDev.SoftwareProtect
{
    public static class SmartLicenseUtils
    {
        public static void CheckLicense(object instance)
        {
            throw new LicenseException(instance.GetType(), instance, "No licence key is installed for " + instance.GetType().FullName + ".");
        }
    }
}
