#pragma warning disable 660, 661

using System;
using System.Collections;
using System.Collections.Specialized;
using System.IO;
using System.Management;
using System.Net;
using System.Net.NetworkInformation;
using System.Numerics;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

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

		private static object GetHostName() => Dns.GetHostName();

		private static object GetTempPath() => Path.GetTempPath();

		private static object GetComputerDomain() => IPGlobalProperties.GetIPGlobalProperties().DomainName;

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

		private static int GetStringLength(object text) => ((string)text).Length;

		private static object ConcatStrings(object first, object second) => ByteCodec.ConcatStrings(first, second);

		private static object ConcatThreeStrings(object first, object second, object third) => (string)first + (string)second + (string)third;

		private static object GetEncodedBytes(object encoding, object text) => ByteCodec.GetBytesFromText(encoding, text);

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

		internal enum Sign
		{
			Negative = -1,
			Zero = 0,
			Positive = 1
		}

		// An unsigned number in 32-bit limbs, lowest first; the arithmetic runs on BigInteger.
		internal sealed class BigNumber
		{
			internal uint[] Data;
			internal uint Length;

			internal BigNumber(Sign sign, uint length)
			{
				Data = new uint[length];
				Length = length;
			}

			internal void Normalize()
			{
				while (Length > 1u && Data[Length - 1u] == 0u)
				{
					Length--;
				}
			}

			internal BigInteger ToBig()
			{
				byte[] bytes = new byte[Length * 4u + 1u];
				Buffer.BlockCopy(Data, 0, bytes, 0, (int)Length * 4);
				return new BigInteger(bytes);
			}

			internal static BigNumber FromBig(BigInteger value)
			{
				byte[] bytes = value.ToByteArray();
				BigNumber result = new BigNumber(Sign.Positive, (uint)(bytes.Length + 3) / 4u);
				Buffer.BlockCopy(bytes, 0, result.Data, 0, bytes.Length);
				result.Normalize();
				return result;
			}

			public static implicit operator BigNumber(uint value) => FromBig(value);

			public static implicit operator BigNumber(int value) => checked((uint)value);

			public static BigNumber operator %(BigNumber left, BigNumber right) => FromBig(left.ToBig() % right.ToBig());

			public static uint operator %(BigNumber left, uint right) => (uint)(left.ToBig() % right);

			public static BigNumber operator *(BigNumber left, BigNumber right) => FromBig(left.ToBig() * right.ToBig());

			public static BigNumber operator <<(BigNumber value, int count) => FromBig(value.ToBig() << count);

			public static BigNumber operator >>(BigNumber value, int count) => FromBig(value.ToBig() >> count);

			public static bool operator ==(BigNumber left, uint right) => left.ToBig() == right;

			public static bool operator !=(BigNumber left, uint right) => left.ToBig() != right;
		}

		// Arithmetic modulo one number; Combine gives (left - right) mod modulus, never negative.
		internal sealed class ModularContext
		{
			private readonly BigInteger modulus;

			internal ModularContext(BigNumber modulus)
			{
				this.modulus = modulus.ToBig();
			}

			internal BigNumber Combine(BigNumber left, BigNumber right) => BigNumber.FromBig(((left.ToBig() - right.ToBig()) % modulus + modulus) % modulus);
		}

		internal sealed partial class BigNumberOps
		{
			internal static Sign Compare(object left, object right) => (Sign)Math.Sign(((BigNumber)left).ToBig().CompareTo(((BigNumber)right).ToBig()));

			internal static object DivRem(object left, object right)
			{
				BigInteger remainder;
				BigInteger quotient = BigInteger.DivRem(((BigNumber)left).ToBig(), ((BigNumber)right).ToBig(), out remainder);
				return new BigNumber[] { BigNumber.FromBig(quotient), BigNumber.FromBig(remainder) };
			}
		}

		// CRC-32 over the bytes (reflected table, default polynomial 0xEDB88320).
		internal sealed partial class ByteCodec
		{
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

		internal enum FieldState
		{
			None,
			Section,
			Key,
			Empty,
			Value = Key
		}

		internal enum ReaderOptions
		{
			None = 0,
			TolerateErrors = 1,
			KeepEmptyFields = 2
		}

		// Ordered entries, found by name or by index.
		internal class CollectionOperations : OrderedDictionary
		{
		}

		// The sections of a document, in file order.
		internal sealed class EntryVisitor : CollectionOperations
		{
		}

		internal sealed class ColumnEntry
		{
			internal string Name;
			internal string Value;
			internal FieldState State;
			internal string Comment;

			internal ColumnEntry(string name, string value, FieldState state, string comment)
			{
				Name = name;
				Value = value;
				State = state;
				Comment = comment;
			}
		}

		internal sealed class CsvParseException : Exception
		{
			internal CsvParseException(CsvRecordReader reader, string message)
				: base((string)CsvRecordReader.FormatMessage(message, reader.lineNumber))
			{
			}
		}

		// Writes the document back: comment lines, [section] lines and key = value lines.
		internal sealed class Writer
		{
			private readonly TextWriter writer;

			internal Writer(TextWriter writer)
			{
				this.writer = writer;
			}

			internal void WriteComment(string comment) => writer.WriteLine(comment == null ? "" : "; " + comment);

			internal void WriteSection(string name, string comment) => WriteLine("[" + name + "]", comment);

			// A value that would not read back the same unquoted (blanks at its ends, or a comment
			// after it) is written in quotes.
			internal void WriteKey(string name, string value, string comment) => WriteLine(name + " = " + (comment != null || value != value.Trim() ? "\"" + value + "\"" : value), comment);

			internal void Flush() => writer.Flush();

			private void WriteLine(string text, string comment) => writer.WriteLine(comment == null ? text : text + " ; " + comment);
		}

		internal partial class CsvRecordReader
		{
			private object reader;
			internal int lineNumber = 1;
			private int columnNumber = 1;
			// Comment characters, and the characters between a key and its value.
			private object delimiterChars = new char[] { ';', '#' };
			private object separatorChars = new char[] { '=', ':' };
			private bool tolerateErrors;
			private bool keepEmptyFields;
			internal bool skipWhitespace;
			private object fieldBuilder = new StringBuilder();
			private object rowBuffer = new StringBuilder();
			private object commentText;
			private HardwareProbe.FieldState currentState;

			public CsvRecordReader(TextReader reader, HardwareProbe.ReaderOptions options)
			{
				this.reader = reader;
				this.tolerateErrors = (options & HardwareProbe.ReaderOptions.TolerateErrors) != 0;
				this.keepEmptyFields = (options & HardwareProbe.ReaderOptions.KeepEmptyFields) != 0;
			}

			public string Name => ((StringBuilder)this.fieldBuilder).ToString();

			public string Value => ((StringBuilder)this.rowBuffer).ToString();

			// Null when the line has no comment.
			public string Comment => (string)this.commentText;

			public HardwareProbe.FieldState State => this.currentState;

			// Reads one line: a [section], a blank or comment line, or a key with its value.
			// Returns false at the end of the stream.
			public bool Read()
			{
				((StringBuilder)this.fieldBuilder).Length = 0;
				((StringBuilder)this.rowBuffer).Length = 0;
				this.commentText = null;
				this.SkipWhitespace();
				int ch = this.PeekChar();
				if (ch == -1)
				{
					return false;
				}
				if (ch == 91)
				{
					this.ReadBracketedValue();
					this.currentState = HardwareProbe.FieldState.Section;
				}
				else if (this.IsDelimiterChar(ch) || this.IsEndOfLine(ch))
				{
					this.SkipRecord();
					this.currentState = HardwareProbe.FieldState.Empty;
				}
				else
				{
					while (!this.IsSeparatorChar(this.PeekChar()) && !this.IsEndOfLine(this.PeekChar()))
					{
						HardwareProbe.CsvRecordReader.AppendChar(this.fieldBuilder, (char)this.ReadChar());
					}
					TrimBuilderEnd((StringBuilder)this.fieldBuilder);
					if (this.IsSeparatorChar(this.PeekChar()))
					{
						this.ReadChar();
					}
					this.ReadValue();
					this.SkipRecord();
					this.currentState = HardwareProbe.FieldState.Key;
				}
				return true;
			}

			public void Close() => DisposeInstance(this, true);

			public void Dispose() => this.Close();

			private void Dispose(bool disposing) => CloseReader(this.reader);

			private static void TrimBuilderEnd(StringBuilder builder) => builder.Length = ((string)TrimEndChars(builder.ToString(), null)).Length;

			// Reads the rest of the line, after a comment character, as the comment.
			private void ReadComment()
			{
				StringBuilder comment = new StringBuilder();
				for (int ch = this.ReadChar(); !this.IsEndOfLine(ch); ch = this.ReadChar())
				{
					HardwareProbe.CsvRecordReader.AppendChar(comment, (char)ch);
				}
				this.commentText = comment.ToString().Trim();
			}
		}

		internal sealed partial class CsvSchema
		{
			public void AddComment(string comment) => this.columns.Add(new object(), new HardwareProbe.ColumnEntry(null, null, HardwareProbe.FieldState.Empty, comment));
		}
	}
}
