using System;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using AdapterInfo;
using Xunit;
using BigNumber = AdapterInfo.HardwareProbe.BigNumber;
using Ops = AdapterInfo.HardwareProbe.BigNumberOps;

namespace Tests
{
	public class AdapterInfoTests
	{
		/// <summary>
		/// Only the first Length limbs are copied, so limbs of Data past Length never take part in
		/// a comparison.
		/// </summary>
		private static uint[] Limbs(BigNumber value)
		{
			uint[] limbs = new uint[value.Length];
			Array.Copy(value.Data, limbs, value.Length);
			return limbs;
		}

		[Fact]
		public void FingerprintBuildersGiveHostNameAloneAndStableByteTableText()
		{
			Assert.Equal(Dns.GetHostName(), HardwareProbe.BuildTextFromFlags(true, false, false, false));
			string text = HardwareProbe.BuildTextFromByteTables(true, true, true, true);
			Assert.NotEqual("", text);
			Assert.Equal(text, HardwareProbe.BuildTextFromByteTables(true, true, true, true));
		}

		// This machine has neither WMI nor iphlpapi: each lookup gives empty text, and again from its cache.
		[Theory]
		[InlineData(typeof(HardwareProbe), "GetStorageSerial")]
		[InlineData(typeof(HardwareProbe), "GetSystemUuid")]
		[InlineData(typeof(HardwareProbe), "GetAdapterMacAddress")]
		[InlineData(typeof(HardwareProbe), "GetBiosSerial")]
		[InlineData(typeof(HardwareProbe), "GetBaseboardSerial")]
		[InlineData(typeof(HardwareProbe.AdapterMac), "GetMacAddress")]
		public void LookupsGiveEmptyTextWithoutWmiOrIphlpapi(Type type, string name)
		{
			MethodInfo lookup = type.GetMethod(name, BindingFlags.NonPublic | BindingFlags.Static);
			Assert.Equal("", lookup.Invoke(null, null));
			Assert.Equal("", lookup.Invoke(null, null));
		}

		[Fact]
		public void BigNumberMultiplyGcdAndInverse()
		{
			// (2^32 - 1)^2: the carry of the low limb goes into a second limb.
			BigNumber m = Ops.MultiplyLimbs((BigNumber)0xFFFFFFFFu, 0xFFFFFFFFu);
			// (2^32 - 1)^2 = 2^64 - 2^33 + 1, which is low limb 1 and high limb 0xFFFFFFFE.
			Assert.Equal(new uint[] { 1u, 0xFFFFFFFEu }, Limbs(m));
			Assert.Equal(new uint[] { 6u }, Limbs(Ops.BinaryGcd((BigNumber)12, (BigNumber)18)));
			// m is the square of 0xFFFFFFFF, so their gcd is 0xFFFFFFFF itself.
			Assert.Equal(new uint[] { 0xFFFFFFFFu }, Limbs(Ops.BinaryGcd(m, (BigNumber)0xFFFFFFFFu)));
			// 3 * 5 = 15, which is 1 mod 7.
			Assert.Equal(5u, Ops.ModularInverseUInt((BigNumber)3, 7u));
			// 4 and 8 share the factor 2, so there is no inverse and 0 comes back.
			Assert.Equal(0u, Ops.ModularInverseUInt((BigNumber)4, 8u));
			// 2 * (m + 1) / 2 = m + 1; 3 divides m, so 3 has no inverse.
			Assert.Equal(new uint[] { 1u, 0x7FFFFFFFu }, Limbs(Ops.ModularInverse((BigNumber)2, m)));
			Assert.Throws<ArithmeticException>(() => Ops.ModularInverse((BigNumber)3, m));
		}

		[Fact]
		public void ByteCodecGivesTheCrc32OfTheText()
		{
			// 0xCBF43926 is the CRC-32 check value of "123456789"; BitConverter lays it out in
			// machine byte order.
			Assert.Equal(BitConverter.GetBytes(0xCBF43926u), HardwareProbe.ByteCodec.EncodeText("123456789", Encoding.ASCII));
		}

		[Fact]
		public void IniDocumentIsReadAndSavedBack()
		{
			string text = "; top\n\n[a]\nk1 = v1\n# note\nk2=\"  q ; r  \" ; c\n[b]\nx = 1\n[b]\ny = 2\n";
			string path = Path.GetTempFileName();
			new HardwareProbe.DataProvider(new StringReader(text)).SaveToFile(path);
			string saved = File.ReadAllText(path).Replace("\r\n", "\n");
			File.Delete(path);
			// "#" comments come back as ";", "=" gets one space on each side, and the second [b]
			// replaces the first, so x = 1 is lost.
			Assert.Equal("; top\n\n[a]\nk1 = v1\n; note\nk2 = \"  q ; r  \" ; c\n[b]\ny = 2\n", saved);
		}

		// A key before any header; a backslash at the end of the stream or before a comment
		// character; a comment character inside quotes.
		[Theory]
		[InlineData(0, "k = 1\n[a]\nx = 2\n", "", "1")]
		[InlineData(1, "[a]\nk = b\\", "a", "b\\")]
		[InlineData(3, "[a]\nk = b\\; c\n", "a", "b\\")]
		[InlineData(2, "[a]\nk = \"b;c\" ; d\n", "a", "b;c")]
		public void ValuesAreReadWhole(int options, string text, string section, string value)
		{
			HardwareProbe.DataProvider provider = new HardwareProbe.DataProvider(new StringReader(text), (HardwareProbe.ReaderOptions)options);
			Assert.Equal(value, ((HardwareProbe.CsvSchema)provider.Root[section]).GetValue("k"));
		}

		[Theory]
		[InlineData("[a\nk = v\n")]
		[InlineData("[a]\nk = \"open\n")]
		public void UnclosedBracketOrQuoteThrows(string text)
		{
			Assert.Throws<HardwareProbe.CsvParseException>(() => new HardwareProbe.DataProvider(new StringReader(text)));
		}
	}
}
