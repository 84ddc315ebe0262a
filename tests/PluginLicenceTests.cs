using System;
using System.ComponentModel;
using ScriptLib;
using xPCTargetLib;
using Xunit;

namespace Tests
{
	public class PluginLicenceTests
	{
		[Fact]
		public void EntryClassAndScriptServiceAreRefusedWithoutALicenceKey()
		{
			// The runtime wraps an exception from a type initializer in
			// TypeInitializationException, so the licence refusal is the inner exception.
			TypeInitializationException action = Assert.Throws<TypeInitializationException>(() => new xPCImportAction());
			Assert.IsType<LicenseException>(action.InnerException);
			TypeInitializationException service = Assert.Throws<TypeInitializationException>(() => new TargetController());
			Assert.IsType<LicenseException>(service.InnerException);
			Assert.Equal(typeof(xPCTargetConnector), ((LicenseException)service.InnerException).LicensedType);
		}
	}
}
