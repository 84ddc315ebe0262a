using System;
using System.IO;
using AdapterInfo;

namespace AdapterInfoExample
{
	/// <summary>
	/// Prints this machine's fingerprint text from the four builders, then reads the INI file given
	/// as argument with DataProvider and writes it back to standard output.
	/// </summary>
	internal static class Program
	{
		private static void Main(string[] args)
		{
			Console.WriteLine("host, disk, BIOS, processor: " + HardwareProbe.BuildTextFromFlags(true, true, true, true));
			Console.WriteLine("host, disk, BIOS, MAC:       " + HardwareProbe.BuildTextAlternate(true, true, true, true));
			Console.WriteLine("byte tables, temp path:      " + HardwareProbe.BuildTextFromByteTables(true, true, true, true));
			Console.WriteLine("byte tables, domain:         " + HardwareProbe.BuildTextFromByteTablesAlternate(true, true, true, true));
			new HardwareProbe.DataProvider(File.OpenText(args[0])).WriteTo(Console.Out);
		}
	}
}
