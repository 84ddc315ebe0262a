namespace AdapterInfo
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Text;

    internal sealed partial class HardwareProbe
    {
        internal sealed partial class ByteCodec
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            public static string BytesToString(object text)
            {
                // An empty input still goes through the hash step, so the result depends on what
                // that step returns for zero bytes rather than being empty itself.
                string result = "";
                // The text is converted with ASCII, so any character outside that range becomes a
                // replacement byte before hashing; two inputs differing only in non-ASCII
                // characters can give the same digest.
                byte[] hash = (byte[])ConvertWithEncoding(text, GetAsciiEncoding());
                for (int i = 0; i < hash.Length; i++)
                {
                    // Appends each byte formatted with the table-supplied format string; with no
                    // separator, every byte must produce a fixed width for the result to be read
                    // back unambiguously.
                    result = (string)ConcatStrings(result, hash[i].ToString(ResourceStrings.StringTable.GetString(10762)));
                }
                return result;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public static byte[] EncodeText(object text, object encoding)
            {
                byte[] bytes = (byte[])GetBytesFromText(encoding, text);
                // The encoded bytes are handed to the hash routine, so the returned array is the
                // digest of the text and not the raw encoded bytes.
                return (byte[])ComputeChecksum(bytes);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void Halt()
            {
                Startup.Bootstrap.Warmup();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object IntToBytes(int value) => BitConverter.GetBytes(value);

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static uint BytesToUInt(object bytes, int startIndex) => BitConverter.ToUInt32((byte[])bytes, startIndex);

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void InitializeTable(uint polynomial)
            {
                InitializeWithPolynomial(polynomial);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object UIntToBytes(uint value) => BitConverter.GetBytes(value);

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object GetAsciiEncoding() => Encoding.ASCII;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object ConvertWithEncoding(object text, object encoding) => EncodeText(text, encoding);

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object ConcatStrings(object first, object second) => (string)first + (string)second;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object GetBytesFromText(object encoding, object text) => ((Encoding)encoding).GetBytes((string)text);

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object ComputeChecksum(object bytes) => ComputeCrc32(bytes);

            // CRC-32 over the bytes (reflected table, default polynomial 0xEDB88320).
            private static uint[] table;

            internal static void InitializeWithPolynomial(uint polynomial)
            {
                table = new uint[256];
                for (uint i = 0u; i < 256u; i++)
                {
                    uint crc = i;
                    for (int bit = 0; bit < 8; bit++)
                    {
                        crc = (crc & 1u) != 0u ? polynomial ^ (crc >> 1) : crc >> 1;
                    }
                    table[i] = crc;
                }
            }

            internal static object ComputeCrc32(object bytes)
            {
                if (table == null)
                {
                    InitializeWithPolynomial(0xEDB88320u);
                }
                uint crc = 0xFFFFFFFFu;
                foreach (byte b in (byte[])bytes)
                {
                    crc = table[(crc ^ b) & 0xFFu] ^ (crc >> 8);
                }
                return UIntToBytes(~crc);
            }
        }
    }
}
