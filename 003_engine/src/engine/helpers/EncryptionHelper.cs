/*
 * XORs values with constant keys: int and float share the 32-bit key, and long and double share
 * the 64-bit one. Floating values are masked through their raw bit patterns, so every overload is
 * its own inverse.
 */
using System;

namespace engine.helpers
{
    /// <summary>
    /// Masks values kept in memory with a fixed XOR key; applying it twice gives the value back.
    /// </summary>
    public static class EncryptionHelper
    {
        private const int IntKey = 0x5A3C96E1;
        private const long LongKey = 0x3C96E15A7B2D48F6L;

        public static int ProcessXor(int value)
        {
            return value ^ IntKey;
        }

        public static long ProcessXor(long value)
        {
            return value ^ LongKey;
        }

        public static float ProcessXor(float value)
        {
            // The masked float is only a bit pattern with no useful numeric value; only unmasking
            // it gives the number back.
            return BitConverter.Int32BitsToSingle(BitConverter.SingleToInt32Bits(value) ^ IntKey);
        }

        public static double ProcessXor(double value)
        {
            return BitConverter.Int64BitsToDouble(BitConverter.DoubleToInt64Bits(value) ^ LongKey);
        }

        public static string ProcessXor(string value)
        {
            if (value == null)
                return null;
            var chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (char)(IntKey >> (8 * (i % 2))));
            return new string(chars);
        }
    }
}
