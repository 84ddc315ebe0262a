/*
 * Keeps one static registry, shared process-wide, that maps a target name to its xPCTargetInfo so
 * callers can register a device and later look it up without an instance.
 */
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;


namespace xPCTargetLib
{
    [LicenseProvider(typeof(LicenseTypes.LicenseKeyProvider))]
    public class rtpcApplication
    {
        public static string NAME;
        // File name of the saved target settings in the form's DatabaseFile folder.
        public const string RTPCDBPATH = "RTPCInfo.xml";
        private static Dictionary<string, xPCTargetInfo> RTPCDevices;

        static rtpcApplication()
        {
            // If license validation fails, the static constructor throws and the whole type
            // becomes unusable.
            LicenseManager.Validate(typeof(rtpcApplication));
            RTPCDevices = new Dictionary<string, xPCTargetInfo>();
            NAME = "JQOL.DAE";
        }

        public rtpcApplication()
        {
        }

        public static void RegisterincaDevice(string rtpcName,
           xPCTargetInfo rtpcDevice)
        {
            // An existing name is overwritten rather than rejected.
            if (!RTPCDevices.ContainsKey(rtpcName))
            {
                RTPCDevices.Add(rtpcName, rtpcDevice);
            }
            else
            {
                RTPCDevices[rtpcName] = rtpcDevice;
            }

        }

        public static void RegisterincaDevice(string rtpcName)
        {
            var rtpcDevice = new xPCTargetInfo();
            // Unlike the other overload, Add throws if the name is already registered.
            RTPCDevices.Add(rtpcName, rtpcDevice);
        }

        public static xPCTargetInfo GetRTPCDevice(string rtpcDeviceName)
        {
            xPCTargetInfo RTPCApplication;
            // An unknown name yields null, so callers must check the result.
            if (RTPCDevices.ContainsKey(rtpcDeviceName))
            {
                RTPCApplication = RTPCDevices[rtpcDeviceName];
            }
            else
            {
                RTPCApplication = null;
            }
            return RTPCApplication;
        }
    }
}
