/*
 * Wraps a framework xPCSignal so it can be held and shown as a plain object, with ToString giving
 * the wrapped signal's block path. A static constructor validates the type's license once, before
 * the class is first used.
 */
using System;
using MathWorks.xPCTarget.FrameWork;
using Licensing;
using System.Runtime.CompilerServices;
using System.ComponentModel;

namespace xPCTargetLib
{
    [LicenseProvider(typeof(ProductLicenseProvider))]
	public class Signal
	{
		/// <summary>
		/// Backing field for XPCSignal; it holds whatever reference the constructor or setter
		/// received, null included.
		/// </summary>
		private MathWorks.xPCTarget.FrameWork.xPCSignal _xPCSignal;

        public MathWorks.xPCTarget.FrameWork.xPCSignal XPCSignal
		{
            [MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _xPCSignal;
			}
            [MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_xPCSignal = value;
			}
		}	

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Signal(MathWorks.xPCTarget.FrameWork.xPCSignal xPCSignal)
        {
            XPCSignal = xPCSignal;
        }
	

		#region Overrides
		/// <summary>
		/// Returns a <see cref="T:System.String"></see> that represents the current <see cref="T:System.Object"></see>.
		/// </summary>
		/// <returns>
		/// A <see cref="T:System.String"></see> that represents the current <see cref="T:System.Object"></see>.
		/// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            // Reads through the property, so a null wrapped signal makes this throw
            // NullReferenceException.
            return XPCSignal.BlockPath;
        }
		#endregion


        [MethodImpl(MethodImplOptions.NoInlining)]
        static Signal()
        {
            // Runs once before the first instance or static member use; if LicenseManager.Validate
            // throws, the type cannot be initialized.
            LicenseManager.Validate(typeof(Signal));
        }
    }
}
