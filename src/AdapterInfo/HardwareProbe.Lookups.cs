using System;
using System.Collections;
using System.Management;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace AdapterInfo
{
    internal sealed partial class HardwareProbe
    {
        private static bool storageSerialLoaded;
        private static object cachedStorageSerial = "";
        private static bool systemUuidLoaded;
        private static object cachedSystemUuid = "";
        private static bool adapterMacLoaded;
        private static object cachedAdapterMac = "";
        private static bool biosSerialLoaded;
        private static object cachedBiosSerial = "";
        private static bool baseboardSerialLoaded;
        private static object cachedBaseboardSerial = "";

        private static string GetStorageSerial()
        {
            if (storageSerialLoaded)
            {
                return (string)cachedStorageSerial;
            }
            // The flag is set before the query runs, so a failed or empty lookup is never retried.
            // Later calls return whatever the cache holds at that point.
            storageSerialLoaded = true;

            try
            {
                ArrayList deviceIds = new ArrayList();
                ManagementObjectSearcher searcher = new ManagementObjectSearcher(ResourceStrings.StringTable.GetString(10958));
                // The first pass skips devices that lack either of the two checked properties,
                // that match either excluded value, or that carry the extra excluded value. The
                // first device with a usable serial wins outright.
                foreach (ManagementObject device in searcher.Get())
                {
                    if (device[ResourceStrings.StringTable.GetString(11020)] == null)
                    {
                        continue;
                    }
                    if (device[ResourceStrings.StringTable.GetString(10906)] == null)
                    {
                        continue;
                    }
                    if (device[ResourceStrings.StringTable.GetString(10906)].ToString() == ResourceStrings.StringTable.GetString(10936))
                    {
                        continue;
                    }
                    if (device[ResourceStrings.StringTable.GetString(10906)].ToString() == ResourceStrings.StringTable.GetString(10946))
                    {
                        continue;
                    }
                    if (device[ResourceStrings.StringTable.GetString(10862)] != null
                        && device[ResourceStrings.StringTable.GetString(10862)].ToString() == ResourceStrings.StringTable.GetString(11040))
                    {
                        continue;
                    }

                    object serial = device[ResourceStrings.StringTable.GetString(11074)];
                    // A serial counts as usable only if it is non-null, not blank after trimming,
                    // and its untrimmed first character is not the control character 31. The
                    // trimmed form is what gets cached.
                    if (serial != null && serial.ToString().Trim() != string.Empty && serial.ToString()[0] != (char)31)
                    {
                        cachedStorageSerial = serial.ToString().Trim();
                        return (string)cachedStorageSerial;
                    }

                    // Devices without a usable serial of their own keep their identifier, in
                    // enumeration order, for the second pass.
                    deviceIds.Add(device[ResourceStrings.StringTable.GetString(11020)].ToString());
                }

                searcher = new ManagementObjectSearcher(ResourceStrings.StringTable.GetString(11102));
                // This one collection is enumerated again for every remembered identifier rather
                // than queried once per identifier.
                ManagementObjectCollection configurations = searcher.Get();
                foreach (string deviceId in deviceIds)
                {
                    foreach (ManagementObject configuration in configurations)
                    {
                        if (configuration[ResourceStrings.StringTable.GetString(11172)] == null)
                        {
                            continue;
                        }
                        if (configuration[ResourceStrings.StringTable.GetString(11172)].ToString() != deviceId)
                        {
                            continue;
                        }

                        object serial = configuration[ResourceStrings.StringTable.GetString(11074)];
                        // A missing serial on a matching entry only skips that entry, so another
                        // entry with the same identifier can still supply one.
                        if (serial == null)
                        {
                            continue;
                        }
                        // An empty serial, or one starting with character 31, gives up on this
                        // identifier entirely and moves on to the next one.
                        if (serial.ToString() == string.Empty || serial.ToString()[0] == (char)31)
                        {
                            break;
                        }

                        // Unlike the first pass, this value also has one substring removed after
                        // trimming.
                        cachedStorageSerial = serial.ToString().Trim().Replace(ResourceStrings.StringTable.GetString(10188), "");
                        return (string)cachedStorageSerial;
                    }
                }
            }
            catch
            {
                // Any WMI failure caches an empty string, but the method still returns an empty
                // string either way.
                cachedStorageSerial = "";
            }
            return "";
        }

        private static string GetSystemUuid()
        {
            if (!systemUuidLoaded)
            {
                systemUuidLoaded = true;
                try
                {
                    cachedSystemUuid = GetSystemInfo();
                }
                catch
                {
                    cachedSystemUuid = ResourceStrings.StringTable.GetString(11182);
                }
            }
            return (string)cachedSystemUuid;
        }

        private static string GetAdapterMacAddress()
        {
            if (adapterMacLoaded)
            {
                return (string)cachedAdapterMac;
            }
            // This follows the same once-only scheme as GetStorageSerial. A failure or no match is
            // not retried.
            adapterMacLoaded = true;

            try
            {
                ArrayList deviceIds = new ArrayList();
                // The filters match GetStorageSerial's first pass without its extra exclusion.
                // Here every surviving device goes to the second pass, whatever serial it has.
                foreach (ManagementObject adapter in new ManagementObjectSearcher(ResourceStrings.StringTable.GetString(10958)).Get())
                {
                    if (adapter[ResourceStrings.StringTable.GetString(11020)] == null)
                    {
                        continue;
                    }
                    if (adapter[ResourceStrings.StringTable.GetString(10906)] == null)
                    {
                        continue;
                    }
                    if (adapter[ResourceStrings.StringTable.GetString(10906)].ToString() == ResourceStrings.StringTable.GetString(10936))
                    {
                        continue;
                    }
                    if (adapter[ResourceStrings.StringTable.GetString(10906)].ToString() == ResourceStrings.StringTable.GetString(10946))
                    {
                        continue;
                    }
                    deviceIds.Add(adapter[ResourceStrings.StringTable.GetString(11020)].ToString());
                }

                ManagementObjectCollection configurations = new ManagementObjectSearcher(ResourceStrings.StringTable.GetString(11102)).Get();
                foreach (string deviceId in deviceIds)
                {
                    foreach (ManagementObject configuration in configurations)
                    {
                        if (configuration[ResourceStrings.StringTable.GetString(11172)] == null)
                        {
                            continue;
                        }
                        if (configuration[ResourceStrings.StringTable.GetString(11172)].ToString() != deviceId)
                        {
                            continue;
                        }

                        object address = configuration[ResourceStrings.StringTable.GetString(11074)];
                        if (address == null)
                        {
                            continue;
                        }
                        // An empty value, or one starting with character 31, abandons this
                        // identifier. A null value only skips the entry.
                        if (address.ToString() == string.Empty || address.ToString()[0] == (char)31)
                        {
                            break;
                        }

                        // Only the trimmed value is cached. No characters are removed, unlike
                        // GetStorageSerial.
                        cachedAdapterMac = address.ToString().Trim();
                        return (string)cachedAdapterMac;
                    }
                }
            }
            catch
            {
                cachedAdapterMac = "";
            }
            return "";
        }

        private static string GetBiosSerial()
        {
            if (!biosSerialLoaded)
            {
                try
                {
                    string serial = string.Empty;
                    ManagementClass managementClass = new ManagementClass(ResourceStrings.StringTable.GetString(10674));
                    // Instances are read in order until one yields a non-empty value. Later
                    // instances are ignored once one is found.
                    foreach (ManagementObject instance in managementClass.GetInstances())
                    {
                        if (serial == string.Empty)
                        {
                            try
                            {
                                // A missing property or null value throws here. The inner catch
                                // swallows it so the next instance is still tried.
                                serial = instance.Properties[ResourceStrings.StringTable.GetString(10730)].Value.ToString();
                                if (serial.Length != 0)
                                {
                                    break;
                                }
                                // This resets the value to empty, so the outer check keeps looking
                                // at the following instances.
                                serial = string.Empty;
                            }
                            catch
                            {
                            }
                        }
                    }
                    cachedBiosSerial = serial;
                }
                catch
                {
                }
                // This is set outside the try, so a failed enumeration also caches permanently,
                // with the cache left unchanged.
                biosSerialLoaded = true;
            }
            return (string)cachedBiosSerial;
        }

        private static string GetBaseboardSerial()
        {
            if (!baseboardSerialLoaded)
            {
                string serial = string.Empty;
                try
                {
                    if (serial == string.Empty)
                    {
                        // This uses the same first-non-empty-instance scheme as GetBiosSerial.
                        // Per-instance errors are swallowed.
                        ManagementClass managementClass = new ManagementClass(ResourceStrings.StringTable.GetString(11216));
                        foreach (ManagementObject instance in managementClass.GetInstances())
                        {
                            if (serial == string.Empty)
                            {
                                try
                                {
                                    string value = instance.Properties[ResourceStrings.StringTable.GetString(11074)].Value.ToString();
                                    serial = value;
                                    if (serial.Length != 0)
                                    {
                                        break;
                                    }
                                    serial = string.Empty;
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                }
                catch
                {
                }
                // The cache always receives a string here, and it is empty when nothing usable was
                // found or the query failed.
                cachedBaseboardSerial = serial;
                baseboardSerialLoaded = true;
            }
            return (string)cachedBaseboardSerial;
        }

        private static string GetProcessorName()
        {
            try
            {
                foreach (ManagementObject processor in new ManagementObjectSearcher("SELECT Name FROM Win32_Processor").Get())
                {
                    return processor["Name"].ToString().Trim();
                }
            }
            catch
            {
            }
            return "";
        }

        private static string GetSystemInfo()
        {
            foreach (ManagementObject product in new ManagementObjectSearcher("SELECT UUID FROM Win32_ComputerSystemProduct").Get())
            {
                return product["UUID"].ToString();
            }
            return "";
        }

        internal partial class AdapterMac
        {
            [DllImport("iphlpapi.dll", EntryPoint = "GetAdaptersInfo", CharSet = CharSet.Ansi)]
            public static extern int GetAdaptersInfo(IntPtr adapterInfo, ref long bufferLength);

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static string GetMacAddress()
            {
                // Any failure, and the case of no adapter at all, leaves an empty string.
                string text = string.Empty;
                try
                {
                    long size = Marshal.SizeOf(typeof(AdapterInfoNode));
                    IntPtr buffer = Marshal.AllocHGlobal(new IntPtr(size));
                    // A return of 111 (ERROR_BUFFER_OVERFLOW) means the buffer was too small and
                    // size now holds the length needed, so the buffer is grown once and the call
                    // repeated.
                    int result = GetAdaptersInfo(buffer, ref size);
                    if (result == 111)
                    {
                        buffer = Marshal.ReAllocHGlobal(buffer, new IntPtr(size));
                        result = GetAdaptersInfo(buffer, ref size);
                    }
                    if (result == 0)
                    {
                        // Only the first node of the adapter list is read; the later nodes in the
                        // buffer are ignored.
                        AdapterInfoNode node = (AdapterInfoNode)Marshal.PtrToStructure(buffer, typeof(AdapterInfoNode));
                        // Only AddressLength bytes are used, so unused bytes of the fixed-size
                        // address field never reach the string.
                        for (int n = 0; n < (long)(ulong)node.AddressLength; n++)
                        {
                            text = text + node.Address[n].ToString(ResourceStrings.StringTable.GetString(10762));
                        }
                    }
                    // Freed only on the normal path; an exception thrown before this line skips
                    // it.
                    Marshal.FreeHGlobal(buffer);
                }
                catch
                {
                }
                return text;
            }
        }

        // The first fields of IP_ADAPTER_INFO, up to the hardware address.
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        internal struct AdapterInfoNode
        {
            public IntPtr Next;
            public uint ComboIndex;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string AdapterName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 132)]
            public string Description;
            public uint AddressLength;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] Address;
        }
    }
}
