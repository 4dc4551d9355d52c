using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace CommonLibrary
{
    public static class Extensions
    {
        /// <summary>
        /// Plain decimal notation, never an exponent: the decimal point floats to where the value
        /// needs it, for example -1.25e-12 gives "-0.00000000000125".
        /// </summary>
        public static string FormatWithFloatingDP(this double value)
        {
            return value.ToString("0.##############################", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The time as the unit's database compares it: "yyyy-MM-dd HH:mm:ss".
        /// </summary>
        public static string SqlTime(this DateTime time)
        {
            return time.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        public static void WriteString(this Stream stream, string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// Rounds to the nearest multiple of step, for example 2.37.Round(0.2) gives 2.4.
        /// </summary>
        public static double Round(this double value, double step)
        {
            return Math.Round(value / step) * step;
        }

        /// <summary>
        /// The smallest power of ten at or above the magnitude, for example 73 gives 100 and
        /// 0.004 gives 0.01; zero stays zero.
        /// </summary>
        public static double RoundToDecade(this double value)
        {
            if (value == 0.0)
            {
                return 0.0;
            }
            return Math.Pow(10, Math.Ceiling(Math.Log10(Math.Abs(value))));
        }
    }
}
