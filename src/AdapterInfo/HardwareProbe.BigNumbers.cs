/*
 * Unsigned arbitrary-precision integers are stored as little-endian 32-bit limbs, and most
 * arithmetic is done by converting them to BigInteger and back. BigNumberOps builds GCD and
 * modular-inverse routines on top of this, plus object-typed entry points that cast their
 * arguments to BigNumber, so a wrong type throws InvalidCastException. ModularInverse runs an
 * extended Euclid loop using DivRem for each step and ModularContext.Combine to subtract modulo
 * the modulus. It hands single-limb moduli to the uint version. Each BigNumber-valued operator
 * builds a new normalized result through FromBig.
 */
#pragma warning disable 660, 661

using System;
using System.Numerics;
using System.Runtime.CompilerServices;
namespace AdapterInfo
{
   internal sealed partial class HardwareProbe
    {
        internal sealed partial class BigNumberOps
        {
            /// <summary>
            /// Schoolbook multiplication by one limb: each product plus the incoming carry fits in
            /// 64 bits, the low half is stored, and the high half carries on. For example, limb
            /// 0xFFFFFFFF times 2 gives 0x1FFFFFFFE, which stores 0xFFFFFFFE and carries 1, so the
            /// result limbs are [0xFFFFFFFE, 1].
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public static BigNumber MultiplyLimbs(object value, uint multiplier)
            {
                BigNumber source = (BigNumber)value;
                // One extra limb holds the final carry, and Normalize trims it when that carry is
                // zero.
                BigNumber result = new BigNumber(Sign.Positive, source.Length + 1u);
                uint index = 0u;
                ulong carry = 0ul;
                do
                {
                    carry += (ulong)source.Data[index] * (ulong)multiplier;
                    result.Data[index] = (uint)carry;
                    carry >>= 32;
                }
                while (++index < source.Length);
                result.Data[index] = (uint)carry;
                result.Normalize();
                return result;
            }

            /// <summary>
            /// Euclid's algorithm on full numbers runs until x fits in one limb, then a binary GCD
            /// on plain uints finishes the job. g starts as y, so an x that is already zero returns
            /// y.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public static BigNumber BinaryGcd(object first, object second)
            {
                BigNumber x = (BigNumber)first;
                BigNumber y = (BigNumber)second;
                BigNumber g = y;
                while (x.Length > 1u)
                {
                    g = x;
                    x = y % x;
                    y = g;
                }
                if (x == 0u)
                {
                    return g;
                }
                // y % a brings y down to one limb. Both values then share the same GCD as the
                // original pair.
                uint a = x.Data[0];
                uint b = y % a;
                int shift = 0;
                // Common factors of two are removed here and restored by the final shift. For
                // example, 12 and 18 become a=12 and b=6, then 6 and 3 with shift 1.
                while (((b | a) & 1u) == 0u)
                {
                    b >>= 1;
                    a >>= 1;
                    shift++;
                }
                while (b != 0u)
                {
                    while ((b & 1u) == 0u)
                    {
                        b >>= 1;
                    }
                    while ((a & 1u) == 0u)
                    {
                        a >>= 1;
                    }
                    // Both values are odd at this point, so their difference is even and halving
                    // it loses nothing. Subtraction binds tighter than >>, so this computes (a -
                    // b) >> 1. Continuing the example, a=3 and b=3 gives b=0, and the result is 3
                    // << 1 = 6.
                    if (b < a)
                    {
                        a = a - b >> 1;
                    }
                    else
                    {
                        b = b - a >> 1;
                    }
                }
                return (BigNumber)(a << shift);
            }

            /// <summary>
            /// This is an extended Euclid in which p and q grow as unsigned coefficients, taken
            /// alternately for a and b. It returns q when b reaches 1 and modulus - p when a
            /// reaches 1. For example, value 3 and modulus 7 give p=2 and a=1, so the result is 5,
            /// and 3*5=15≡1 (mod 7). It returns 0 when a remainder hits 0 first (no inverse) or
            /// when value is a multiple of modulus.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public static uint ModularInverseUInt(object value, uint modulus)
            {
                uint a = modulus;
                uint b = (BigNumber)value % modulus;
                uint p = 0u;
                uint q = 1u;
                while (b != 0u)
                {
                    if (b == 1u)
                    {
                        return q;
                    }
                    p += a / b * q;
                    a %= b;
                    if (a == 0u)
                    {
                        break;
                    }
                    if (a == 1u)
                    {
                        return modulus - p;
                    }
                    q += b / a * p;
                    b %= a;
                }
                return 0u;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public static BigNumber ModularInverse(object value, object modulus)
            {
                BigNumber mod = (BigNumber)modulus;
                if (mod.Length == 1u)
                {
                    return (BigNumber)ModularInverseUInt(value, mod.Data[0]);
                }
                // p holds the last two Bézout coefficients, seeded 0 and 1. q and r hold the last
                // two quotients and remainders.
                BigNumber[] p = new BigNumber[2];
                p[0] = (BigNumber)0;
                p[1] = (BigNumber)1;
                BigNumber[] q = new BigNumber[2];
                BigNumber[] r = new BigNumber[2];
                r[0] = (BigNumber)0;
                r[1] = (BigNumber)0;
                int step = 0;
                BigNumber a = mod;
                BigNumber b = (BigNumber)value;
                ModularContext ring = new ModularContext(mod);
                while (b != 0u)
                {
                    // The coefficient update uses the quotient from two divisions back. That is
                    // why it is skipped on the first two steps, while q[0] is still null.
                    if (step > 1)
                    {
                        BigNumber next = ring.Combine(p[0], p[1] * q[0]);
                        p[0] = p[1];
                        p[1] = next;
                    }
                    // DivideAndRemainder returns quotient then remainder. The remainder becomes
                    // the next divisor.
                    BigNumber[] division = (BigNumber[])DivideAndRemainder(a, b);
                    q[0] = q[1];
                    q[1] = division[0];
                    r[0] = r[1];
                    r[1] = division[1];
                    a = b;
                    b = division[1];
                    step++;
                }
                // When the loop ends, r[0] is the last nonzero remainder, which is the GCD. An
                // inverse exists only when it is 1.
                if (r[0] != 1u)
                {
                    throw new ArithmeticException(ResourceStrings.StringTable.GetString(12110));
                }
                // This applies the one update still pending after the loop. For 3 mod 7 the
                // quotients are 2 and 3, giving 0 - 1*2 ≡ 5.
                return ring.Combine(p[0], p[1] * q[0]);
            }

            /// <summary>
            /// The members down to IsNotEqualToUInt are thin object-typed wrappers that cast to
            /// BigNumber and delegate to the operators or routines in this file.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void NormalizeValue(object value) => ((BigNumber)value).Normalize();

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object BoxUInt(uint value)
            {
                return (BigNumber)value;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static Sign ConvertToSign(object left, object right)
            {
                return Compare(left, right);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object BoxInt(int value)
            {
                return (BigNumber)value;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object ForwardUIntOp(object value, uint operand)
            {
                return MultiplyLimbs(value, operand);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object ShiftLeftObjects(object value, int count)
            {
                return (BigNumber)value << count;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object ShiftRightObjects(object value, int count)
            {
                return (BigNumber)value >> count;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object ModulusObjects(object left, object right)
            {
                return (BigNumber)left % (BigNumber)right;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool IsEqualToUInt(object value, uint operand)
            {
                return (BigNumber)value == operand;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static uint ModulusUInt(object value, uint operand)
            {
                return (BigNumber)value % operand;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static uint ModularInverseCall(object value, uint modulus)
            {
                return ModularInverseUInt(value, modulus);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object MultiplyObjects(object left, object right)
            {
                return (BigNumber)left * (BigNumber)right;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object ReduceModular(object context, object left, object right) => ((ModularContext)context).Combine((BigNumber)left, (BigNumber)right);

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object DivideAndRemainder(object left, object right)
            {
                return DivRem(left, right);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool IsNotEqualToUInt(object value, uint operand)
            {
                return (BigNumber)value != operand;
            }

            /// <summary>
            /// Math.Sign maps the CompareTo result onto -1, 0 or 1, which match the Sign values
            /// exactly, so the cast is direct.
            /// </summary>
            internal static Sign Compare(object left, object right) => (Sign)Math.Sign(((BigNumber)left).ToBig().CompareTo(((BigNumber)right).ToBig()));

            /// <summary>
            /// Returns a two-element array holding the quotient then the remainder. A zero divisor
            /// throws DivideByZeroException.
            /// </summary>
            internal static object DivRem(object left, object right)
            {
                BigInteger remainder;
                BigInteger quotient = BigInteger.DivRem(((BigNumber)left).ToBig(), ((BigNumber)right).ToBig(), out remainder);
                return new BigNumber[] { BigNumber.FromBig(quotient), BigNumber.FromBig(remainder) };
            }
        }

        /// <summary>
        /// The numeric values match Math.Sign results, so Compare can cast to this enum directly.
        /// </summary>
        internal enum Sign
        {
            Negative = -1,
            Zero = 0,
            Positive = 1
        }

        // An unsigned number in 32-bit limbs, lowest first; the arithmetic runs on BigInteger.
        internal sealed class BigNumber
        {
            /// <summary>
            /// Only the first Length limbs are meaningful. After Normalize, Data may be longer than
            /// Length.
            /// </summary>
            internal uint[] Data;
            internal uint Length;

            /// <summary>
            /// The sign argument is not stored. Every BigNumber is treated as unsigned.
            /// </summary>
            internal BigNumber(Sign sign, uint length)
            {
                Data = new uint[length];
                Length = length;
            }

            /// <summary>
            /// High zero limbs are dropped, but at least one limb is kept, so zero has Length 1.
            /// </summary>
            internal void Normalize()
            {
                while (Length > 1u && Data[Length - 1u] == 0u)
                {
                    Length--;
                }
            }

            internal BigInteger ToBig()
            {
                // The extra zero byte keeps BigInteger from reading a set top bit as negative. For
                // example, limb 0xFFFFFFFF becomes bytes FF FF FF FF 00, which reads as 4294967295
                // rather than -1.
                byte[] bytes = new byte[Length * 4u + 1u];
                Buffer.BlockCopy(Data, 0, bytes, 0, (int)Length * 4);
                return new BigInteger(bytes);
            }

            /// <summary>
            /// ToByteArray is little-endian two's complement. Rounding the byte count up to whole
            /// limbs lets BlockCopy fit the bytes. For example, 4294967295 gives 5 bytes, so 2
            /// limbs, and Normalize then trims back to one. Values are expected to be non-negative.
            /// </summary>
            internal static BigNumber FromBig(BigInteger value)
            {
                byte[] bytes = value.ToByteArray();
                BigNumber result = new BigNumber(Sign.Positive, (uint)(bytes.Length + 3) / 4u);
                Buffer.BlockCopy(bytes, 0, result.Data, 0, bytes.Length);
                result.Normalize();
                return result;
            }

            public static implicit operator BigNumber(uint value) => FromBig(value);

            /// <summary>
            /// The checked conversion throws OverflowException for negative ints instead of
            /// wrapping them.
            /// </summary>
            public static implicit operator BigNumber(int value) => checked((uint)value);

            public static BigNumber operator %(BigNumber left, BigNumber right) => FromBig(left.ToBig() % right.ToBig());

            /// <summary>
            /// The remainder is always below right, so the narrowing cast cannot lose bits.
            /// </summary>
            public static uint operator %(BigNumber left, uint right) => (uint)(left.ToBig() % right);

            public static BigNumber operator *(BigNumber left, BigNumber right) => FromBig(left.ToBig() * right.ToBig());

            public static BigNumber operator <<(BigNumber value, int count) => FromBig(value.ToBig() << count);

            public static BigNumber operator >>(BigNumber value, int count) => FromBig(value.ToBig() >> count);

            /// <summary>
            /// Equality is defined only against uint, by comparing numeric values rather than limb
            /// arrays.
            /// </summary>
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

            /// <summary>
            /// C# % keeps the sign of the dividend, so adding modulus and reducing again moves
            /// negative results into [0, modulus). For example, 0 - 2 with modulus 7 gives -2, then
            /// 5, then 5.
            /// </summary>
            internal BigNumber Combine(BigNumber left, BigNumber right) => BigNumber.FromBig(((left.ToBig() - right.ToBig()) % modulus + modulus) % modulus);
        }
    }

}
