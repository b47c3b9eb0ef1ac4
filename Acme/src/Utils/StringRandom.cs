/*
 * Random strings drawn from a fixed alphabet, plus a reversible-style character mix. Get and
 * Filename pick characters uniformly with UnityEngine.Random. Secure combines each character with
 * a password character and an offset character through a caller-supplied function such as Q or P,
 * then moves each result into the alphabet.
 */
using System.Text;
using System;
using UnityEngine;

namespace Acme.Utils
{

    public static class StringRandom
    {
        private const string Alphabet = "ABCDEFGHIJKLMOPQRSTUVWXYZabcdefjiklmnopqrstuvwxyz1234567890";
        private static readonly int Length = Alphabet.Length;
        public static string Get(int length)
        {
            var result = new StringBuilder();
            for ( var i = 0; i < length; i++)
            {
                // The int overload of Random.Range excludes the upper bound, so the index stays
                // inside the alphabet.
                result.Append(Alphabet[UnityEngine.Random.Range(0, Length)]);
            }

            return result.ToString();
        }

        /// <summary>
        /// Produces length random characters, a dot, then extension random characters.
        /// </summary>
        public static string Filename(int length, int extension)
        {
            var result = new StringBuilder();
            for (var i = 0; i < length; i++)
            {
                result.Append(Alphabet[UnityEngine.Random.Range(0, Length)]);
            }

            result.Append(".");

            for (var i = 0; i < extension; i++)
            {
                result.Append(Alphabet[UnityEngine.Random.Range(0, Length)]);
            }
            return result.ToString();
        }

        public static string Secure( string value, string password, string offset, Func<char,char,char,char> q)
        {
            var builder = new StringBuilder();
            for ( var i = 0; i < value.Length; i++)
            {
                // Password and offset repeat by index modulo their lengths, so an empty password
                // or offset throws DivideByZeroException.
                builder.Append(NearestAscii(q(value[i], password[i % password.Length], offset[i % offset.Length])));
            }

            return builder.ToString();
        }

        /// <summary>
        /// Shifts the value by (count - 17) mod 256 each pass until it is an alphabet character.
        /// count falls from 512 on each pass, and after the pass with count 0 the last value is
        /// returned as it is.
        /// </summary>
        private static char NearestAscii( char value)
        {
            var count = 512;
            while (true)
            {
                if (Alphabet.Contains(value.ToString()))
                {
                    return value;
                }

                value = (char)(((value) - 17 + count) % 256);

                if (count-- <= 0)
                {
                    return value;
                }
            }
        }

        public static char Q(char a, char b, char c)
        {
            // XORs a with b, adds c and wraps at 255. For 'A', 'B' and 'C': 65 ^ 66 = 3, and 3 +
            // 67 = 70, which gives 'F'.
            return (char)(((a ^ b) + c)  % 255);
        }

        public static char P(char a, char b, char c)
        {
            // Subtracts c from a modulo 255, then XORs the result with b.
            return (char)(((a - c) % 255) ^ b);
        }


    }
}
