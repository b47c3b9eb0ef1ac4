/*
 * Long comparison helpers and two-digit time formatting built on StringBuilder.
 */
using System.Text;
using UnityEngine;

namespace Acme.Utils
{
    public static class LongUtils
    {
        public static long Max(long a, long b)
        {
            return a > b ? a : b;
        }

        public static long Min(long a, long b)
        {
            return a < b ? a : b;
        }

        /// <summary>
        /// Pads values below 10 with a leading zero, so 7 becomes "07" and 12 stays "12".
        /// </summary>
        public static StringBuilder Zero(this StringBuilder builder, long value)
        {
            if (value < 10)
            {
                builder.Append("0");
            }
            builder.Append(value);
            return builder;
        }

        public static StringBuilder Zero(this StringBuilder builder, int value)
        {
            if (value < 10)
            {
                builder.Append("0");
            }
            builder.Append(value);
            return builder;
        }

        /// <summary>
        /// Formats a count of seconds. 3725 gives hours 1, minutes 2 and seconds 5, so "01:02:05".
        /// 125 gives "02:05", and 45 gives "45s" with no padding. Zero or negative input returns
        /// null.
        /// </summary>
        public static string FormatTime(long time)
        {
            if (time <= 0)
            {
                return null;
            }

            var builder = new StringBuilder();

            int hours = (int) (time / (60 * 60));
            int minutes = (int) ((time % (60 * 60)) / 60);
            int seconds = (int) (time % 60);

            if (hours > 0)
            {
                return builder.Zero(hours).Append(":").Zero(minutes).Append(":").Zero(seconds).ToString();

            }
            
            if (minutes > 0)
            {
                return builder.Zero(minutes).Append(":").Zero(seconds).ToString();

            }

            return builder.Append(seconds).Append("s").ToString();
        }
    }
}
