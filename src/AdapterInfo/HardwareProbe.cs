/*
 * Builds an identifying string for the local machine from sources selected by boolean flags: the
 * host name, the values returned by GetStorageSerial, GetBiosSerial and GetProcessorName, the MAC
 * address, the temp path or the domain name. Two builders join the raw values with the separator
 * from string-table entry 10756. The other two replace each value with two bytes of its MD5
 * digest, formatted with entry 10762, so the output has a fixed layout. In those digest builders a
 * disabled source is replaced by a digest of the text built so far, so each section depends on
 * every earlier one and the steps must keep their order.
 */
#pragma warning disable 1591

using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;

namespace AdapterInfo
{
    
    internal sealed partial class HardwareProbe
    {
        /// <summary>
        /// Sources are appended in the fixed order host, storage, BIOS, processor. The separator
        /// goes in only when text is already non-empty, so there is never a leading separator.
        /// Example: with only useBiosSerial and useProcessor set, text goes from empty to the BIOS
        /// value, then to BIOS value + separator + processor name.
        /// </summary>
        internal static string BuildTextFromFlags(bool useHostName, bool useDiskSerial, bool useBiosSerial, bool useProcessor)
        {
            // Starting from empty means all four flags false return an empty string.
            string text = "";
            if (useHostName)
            {
                text = (string)GetHostName();
            }
            if (useDiskSerial)
            {
                if (GetStringLength(text) > 0)
                {
                    text = (string)ConcatStrings(text, ResourceStrings.StringTable.GetString(10756));
                }
                text = (string)ConcatStrings(text, GetStorageSerial());
            }
            if (useBiosSerial)
            {
                if (GetStringLength(text) > 0)
                {
                    text = (string)ConcatStrings(text, ResourceStrings.StringTable.GetString(10756));
                }
                text = (string)ConcatStrings(text, GetBiosSerial());
            }
            if (useProcessor)
            {
                if (GetStringLength(text) > 0)
                {
                    text = (string)ConcatStrings(text, ResourceStrings.StringTable.GetString(10756));
                }
                text = (string)ConcatStrings(text, GetProcessorName());
            }
            return text;
        }

        /// <summary>
        /// Assembled exactly like BuildTextFromFlags, except the last optional part comes from
        /// AdapterMac.GetMacAddress instead of the processor name.
        /// </summary>
        internal static string BuildTextAlternate(bool useHostName, bool useDiskSerial, bool useBiosSerial, bool useMacAddress)
        {
            string text = "";
            if (useHostName)
            {
                text = (string)GetHostName();
            }
            if (useDiskSerial)
            {
                if (GetStringLength(text) > 0)
                {
                    text = (string)ConcatStrings(text, ResourceStrings.StringTable.GetString(10756));
                }
                text = (string)ConcatStrings(text, GetStorageSerial());
            }
            if (useBiosSerial)
            {
                if (GetStringLength(text) > 0)
                {
                    text = (string)ConcatStrings(text, ResourceStrings.StringTable.GetString(10756));
                }
                text = (string)ConcatStrings(text, GetBiosSerial());
            }
            if (useMacAddress)
            {
                if (GetStringLength(text) > 0)
                {
                    text = (string)ConcatStrings(text, ResourceStrings.StringTable.GetString(10756));
                }
                text = (string)ConcatStrings(text, AdapterMac.GetMacAddress());
            }
            return text;
        }

        /// <summary>
        /// Produces four sections, each made of two formatted digest bytes and then the separator,
        /// followed by a final pair of bytes with no separator. An enabled source hashes its own
        /// value and takes bytes 3 and 11. A disabled source hashes the accumulated text and takes
        /// a different pair (15 and 7, 2 and 14, or 1 and 9), so a disabled slot still varies with
        /// the earlier sections rather than being constant.
        /// </summary>
        internal static string BuildTextFromByteTables(bool useHostName, bool useDiskSerial, bool useBiosSerial, bool useTempPath)
        {
            string text = "";
            byte[] bytes;
            // UseMachineKeyStore is a process-wide static of RSACryptoServiceProvider, so this
            // setting stays in effect after return and applies to later RSA key containers in the
            // process.
            SetMachineKeyStore(true);
            string format = ResourceStrings.StringTable.GetString(10762);
            string separator = ResourceStrings.StringTable.GetString(10756);

            if (useHostName)
            {
                // Encoding.Unicode gives UTF-16 little-endian, two bytes per char. The MD5 digest
                // is 16 bytes, so every index used here (0 to 15) is in range.
                bytes = (byte[])ProtectData(GetEncodedBytes(GetUnicodeEncoding(), GetHostName()));
                text = (string)ConcatStrings(text, bytes[3].ToString(format));
                text = (string)ConcatThreeStrings(text, bytes[11].ToString(format), separator);
            }
            else
            {
                // Unlike the other slots, this replaces text with a string-table entry instead of
                // appending digest bytes. The later disabled-slot digests therefore hash that
                // entry.
                text = ResourceStrings.StringTable.GetString(10770);
            }

            if (useDiskSerial)
            {
                bytes = (byte[])ProtectData(GetEncodedBytes(GetUnicodeEncoding(), GetStorageSerial()));
                text = (string)ConcatStrings(text, bytes[3].ToString(format));
                text = (string)ConcatThreeStrings(text, bytes[11].ToString(format), separator);
            }
            else
            {
                // Hashes the text built so far. For example, with the host slot off, this is the
                // digest of entry 10770 alone, and its bytes 15 and then 7 are appended.
                bytes = (byte[])ProtectData(GetEncodedBytes(GetUnicodeEncoding(), text));
                text = (string)ConcatStrings(text, bytes[15].ToString(format));
                text = (string)ConcatThreeStrings(text, bytes[7].ToString(format), separator);
            }

            if (useBiosSerial)
            {
                bytes = (byte[])ProtectData(GetEncodedBytes(GetUnicodeEncoding(), GetBiosSerial()));
                text = (string)ConcatStrings(text, bytes[3].ToString(format));
                text = (string)ConcatThreeStrings(text, bytes[11].ToString(format), separator);
            }
            else
            {
                bytes = (byte[])ProtectData(GetEncodedBytes(GetUnicodeEncoding(), text));
                text = (string)ConcatStrings(text, bytes[2].ToString(format));
                text = (string)ConcatThreeStrings(text, bytes[14].ToString(format), separator);
            }

            if (useTempPath)
            {
                // Path.GetTempPath follows the TMP/TEMP environment, so this slot can differ
                // between users of the same machine.
                bytes = (byte[])ProtectData(GetEncodedBytes(GetUnicodeEncoding(), GetTempPath()));
                text = (string)ConcatStrings(text, bytes[3].ToString(format));
                text = (string)ConcatThreeStrings(text, bytes[11].ToString(format), separator);
            }
            else
            {
                bytes = (byte[])ProtectData(GetEncodedBytes(GetUnicodeEncoding(), text));
                text = (string)ConcatStrings(text, bytes[1].ToString(format));
                text = (string)ConcatThreeStrings(text, bytes[9].ToString(format), separator);
            }

            // The closing pair is bytes 1 and 9 of the digest of the whole accumulated text, with
            // no trailing separator, so it changes whenever any earlier section changes.
            bytes = (byte[])ProtectData(GetEncodedBytes(GetUnicodeEncoding(), text));
            text = (string)ConcatStrings(text, bytes[1].ToString(format));
            text = (string)ConcatStrings(text, bytes[9].ToString(format));
            return text;
        }

        /// <summary>
        /// Identical to BuildTextFromByteTables except that the fourth slot hashes
        /// IPGlobalProperties.DomainName instead of the temp path. Any change to slot order, byte
        /// indices, format entry or encoding alters every output of both methods.
        /// </summary>
        internal static string BuildTextFromByteTablesAlternate(bool useHostName, bool useDiskSerial, bool useBiosSerial, bool useDomain)
        {
            string text = "";
            byte[] bytes;
            SetMachineKeyStore(true);
            string format = ResourceStrings.StringTable.GetString(10762);
            string separator = ResourceStrings.StringTable.GetString(10756);

            if (useHostName)
            {
                bytes = (byte[])ProtectData(GetEncodedBytes(GetUnicodeEncoding(), GetHostName()));
                text = (string)ConcatStrings(text, bytes[3].ToString(format));
                text = (string)ConcatThreeStrings(text, bytes[11].ToString(format), separator);
            }
            else
            {
                text = ResourceStrings.StringTable.GetString(10770);
            }

            if (useDiskSerial)
            {
                bytes = (byte[])ProtectData(GetEncodedBytes(GetUnicodeEncoding(), GetStorageSerial()));
                text = (string)ConcatStrings(text, bytes[3].ToString(format));
                text = (string)ConcatThreeStrings(text, bytes[11].ToString(format), separator);
            }
            else
            {
                bytes = (byte[])ProtectData(GetEncodedBytes(GetUnicodeEncoding(), text));
                text = (string)ConcatStrings(text, bytes[15].ToString(format));
                text = (string)ConcatThreeStrings(text, bytes[7].ToString(format), separator);
            }

            if (useBiosSerial)
            {
                bytes = (byte[])ProtectData(GetEncodedBytes(GetUnicodeEncoding(), GetBiosSerial()));
                text = (string)ConcatStrings(text, bytes[3].ToString(format));
                text = (string)ConcatThreeStrings(text, bytes[11].ToString(format), separator);
            }
            else
            {
                bytes = (byte[])ProtectData(GetEncodedBytes(GetUnicodeEncoding(), text));
                text = (string)ConcatStrings(text, bytes[2].ToString(format));
                text = (string)ConcatThreeStrings(text, bytes[14].ToString(format), separator);
            }

            if (useDomain)
            {
                bytes = (byte[])ProtectData(GetEncodedBytes(GetUnicodeEncoding(), GetComputerDomain()));
                text = (string)ConcatStrings(text, bytes[3].ToString(format));
                text = (string)ConcatThreeStrings(text, bytes[11].ToString(format), separator);
            }
            else
            {
                bytes = (byte[])ProtectData(GetEncodedBytes(GetUnicodeEncoding(), text));
                text = (string)ConcatStrings(text, bytes[1].ToString(format));
                text = (string)ConcatThreeStrings(text, bytes[9].ToString(format), separator);
            }

            bytes = (byte[])ProtectData(GetEncodedBytes(GetUnicodeEncoding(), text));
            text = (string)ConcatStrings(text, bytes[1].ToString(format));
            text = (string)ConcatStrings(text, bytes[9].ToString(format));
            return text;
        }

        private static object GetHostName() => Dns.GetHostName();

        private static object GetTempPath() => Path.GetTempPath();

        private static object GetComputerDomain() => IPGlobalProperties.GetIPGlobalProperties().DomainName;

        /// <summary>
        /// Casts and then reads Length, so a null text throws NullReferenceException.
        /// </summary>
        private static int GetStringLength(object text) => ((string)text).Length;

        private static object ConcatStrings(object first, object second) => ByteCodec.ConcatStrings(first, second);

        /// <summary>
        /// Uses plain string concatenation, so a null argument contributes nothing, as with the +
        /// operator on strings.
        /// </summary>
        private static object ConcatThreeStrings(object first, object second, object third) => (string)first + (string)second + (string)third;

        private static object GetEncodedBytes(object encoding, object text) => ByteCodec.GetBytesFromText(encoding, text);

        /// <summary>
        /// Every digest input is encoded with this, so switching to another encoding changes every
        /// digest-based result.
        /// </summary>
        private static object GetUnicodeEncoding() => Encoding.Unicode;

        private static void SetMachineKeyStore(bool value) => RSACryptoServiceProvider.UseMachineKeyStore = value;

        // MD5: a 16-byte digest, the same for the same bytes on every run and machine.
        private static object ProtectData(object data) => MD5.Create().ComputeHash((byte[])data);

        internal static class Startup
        {
            internal static class Bootstrap
            {
                internal static void Warmup()
                {
                }
            }
        }
    }
}
