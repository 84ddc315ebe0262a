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
		private static bool flagThree;
		private static object cachedStorageSerial = "";
		private static bool flagFour;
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

		private static void NFFOdgjidJA7CQn4cOw(object o)
		{
		}

		private static void ERCbPdjVvsKiBVd4V66()
		{
		}

		private static void gvq3BIj28T2krsH2TBc(object o)
		{
		}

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

			internal static object ComputeHash3(object bytes)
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
			private object i1aW7WAjle = new char[] { '=', ':' };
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
					while (!this.IsNewlineChar(this.PeekChar()) && !this.IsEndOfLine(this.PeekChar()))
					{
						HardwareProbe.CsvRecordReader.AppendChar(this.fieldBuilder, (char)this.ReadChar());
					}
					KmU9uGj7Cj((StringBuilder)this.fieldBuilder);
					if (this.IsNewlineChar(this.PeekChar()))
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

			private static void KmU9uGj7Cj(StringBuilder builder) => builder.Length = ((string)TrimEndChars(builder.ToString(), null)).Length;

			// Reads the rest of the line, after a comment character, as the comment.
			private void EUJ9aukmyR()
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
			public void AddComment(string comment) => TBXaIqbGHB5iM0Bs6AN(this.columns, new object(), new HardwareProbe.ColumnEntry(null, null, HardwareProbe.FieldState.Empty, comment));

			private static int cRZhQMbqvUSbFowwtTm(object o) => ((CollectionOperations)o).Count;

			private static object QcomSmboM8FaN5AvRVe(object o, object name) => ((CollectionOperations)o)[name];

			private static object ffGwaObsre4isrSWY6l(object o, int index) => ((CollectionOperations)o)[index];

			private static void TBXaIqbGHB5iM0Bs6AN(object o, object name, object entry) => ((CollectionOperations)o).Add(name, entry);

			private static object Psdq3QbQdxSQ72iv2PK(object entry) => ((ColumnEntry)entry).Value;

			private static FieldState ERhUeNbFT5KLIafo3Y0(object entry) => ((ColumnEntry)entry).State;

			private static object ouH1ambSYt162MFLFi6(object entry) => ((ColumnEntry)entry).Name;

			private static void Vev5eIbTe5U8JcBx2F5(object entry, object value) => ((ColumnEntry)entry).Value = (string)value;

			private static void fRuvKabZEoUAKF3rETb(object entry, object comment) => ((ColumnEntry)entry).Comment = (string)comment;
		}

		internal sealed partial class DataProvider
		{
			private static CsvRecordReader MX29Y08uRM(TextReader reader, ReaderOptions options) => new CsvRecordReader(reader, options);

			private static object ffMjJ4jycQa48HtQwsr(object o) => ((ArrayList)o).GetEnumerator();

			private static bool CGXb7yjCT5p1WHuuAmp(object o) => ((IEnumerator)o).MoveNext();

			private static object PkTrT7j8VCLPEBYFf3u(object o) => ((IEnumerator)o).Current;

			private static void IiBdJ3j34R0Hd24HTum(object o) => ((IDisposable)o).Dispose();

			private static void mLkmr1jtWQrNcM4oeFI(object writer, object comment) => ((Writer)writer).WriteComment((string)comment);

			private static int tSWfUtjPkAJwARh92cH(object o) => ((EntryVisitor)o).Count;

			private static object A1W7Maj0wyPjqA4pr7O(object o, int index) => ((EntryVisitor)o)[index];

			private static object iHm50SjSGRHsV63eq49(object o, object name) => ((EntryVisitor)o)[name];

			private static void yZRHk1j9qbE06SXHUtr(object o, object name) => ((EntryVisitor)o).Remove(name);

			private static void aMQk1UjRvxqT5t9ahRH(object o, object section) => ((EntryVisitor)o).Add(((CsvSchema)section).Name, section);

			private static void eNuXxhjm2AK6aR99Dpn(object writer, object name, object comment) => ((Writer)writer).WriteSection((string)name, (string)comment);

			private static object CxKjTIjETO9G5vILU7s(object section) => ((CsvSchema)section).Name;

			private static object JA0ylZjkkmxDGMsR9hO(object section) => ((CsvSchema)section).GetDefaultValue();

			private static int lqGgNmjcMAIls3yjbkA(object section) => ((CsvSchema)section).ColumnCount();

			private static object OkXfmWjBcc9cOa2vOlS(object section, int index) => ((CsvSchema)section).GetColumnAt(index);

			private static void Fx78RyjTHeuVft22qTS(object section, object name, object value, object comment) => ((CsvSchema)section).SetColumn((string)name, (string)value, (string)comment);

			private static void nWCk5FjsqLYF4nj7aNg(object section, object comment) => ((CsvSchema)section).AddComment((string)comment);

			private static FieldState paa3QHjjUMTpF1fYPZP(object entry) => ((ColumnEntry)entry).State;

			private static object UhoSqbjb5AhAkOSJp4W(object entry) => ((ColumnEntry)entry).Name;

			private static object KIaeDxj5mMyZIvCTE4i(object entry) => ((ColumnEntry)entry).Value;

			private static object KH8KW1jXrYgIS0pOqcu(object entry) => ((ColumnEntry)entry).Comment;

			private static void dwMmOyj72rQrM4g6MYQ(object writer, object name, object value, object comment) => ((Writer)writer).WriteKey((string)name, (string)value, (string)comment);

			private static void EfjAy9jUKPAUjfQxHY9(object writer) => ((Writer)writer).Flush();

			private static void kG02I9jpqyO4KkKcxkF(object writer) => ((TextWriter)writer).Close();

			private static void HbYnLwjvA02BRKBmJV1(object reader, bool value) => ((CsvRecordReader)reader).skipWhitespace = value;

			private static bool hgtP1HjZQvwbyQtME8r(object reader) => ((CsvRecordReader)reader).Read();

			private static FieldState kJmcXAjqC25g8XPKrEP(object reader) => ((CsvRecordReader)reader).State;

			private static object GbtpgajFxJx4wUGJ5A8(object reader) => ((CsvRecordReader)reader).Name;

			private static object keERUyjD9QA7RSoyUVV(object reader) => ((CsvRecordReader)reader).Value;

			private static object pfkipljoQtsG2J8ndy2(object reader) => ((CsvRecordReader)reader).Comment;

			private static void n18bk5jQLaqDLjP0vXq(object items, object comment) => ((ArrayList)items).Add(comment);

			private static void PJFRXOjGbNsqK50ETIq(object reader) => ((CsvRecordReader)reader).Close();
		}
	}
}
