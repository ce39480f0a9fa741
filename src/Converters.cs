using System;
using System.Collections.Generic;

namespace QUARENEX
{
    public static class Converters
    {
        static readonly (int Size, string Suffix)[] Scales = { (1000000000, "B"), (1000000, "M"), (1000, "K") };
        static readonly string[] UnitLabels = { "d", "h", "m", "s" };

        /// <summary>
        /// Below 1000 the number as it is; above, one decimal (truncated, dropped when 0) and
        /// K, M or B: 999 -> "999", 1500 -> "1.5K", 1999 -> "1.9K", 2000000 -> "2M".
        /// </summary>
        public static string ShortenNumberText(int number)
        {
            foreach (var (size, suffix) in Scales)
            {
                if (number < size) continue;
                int tenths = number / (size / 10);
                return (tenths % 10 == 0 ? (tenths / 10).ToString() : tenths / 10 + "." + tenths % 10) + suffix;
            }
            return number.ToString();
        }

        /// <summary>
        /// Seconds as labelled units (d, h, m, s): <paramref name="units"/> units from the largest
        /// non-zero one, and with <paramref name="hideZeroUnits"/> the zero ones among them left out.
        /// 3630 -> "1h 0m 30s"; (3630, true, 2) -> "1h"; (7200, false, 1) -> "2h"; 0 -> "0s".
        /// </summary>
        public static string UnitTimerText(int seconds, bool hideZeroUnits = false, int units = 3)
        {
            int[] values = { seconds / 86400, seconds / 3600 % 24, seconds / 60 % 60, seconds % 60 };
            int first = Array.FindIndex(values, v => v > 0);
            if (first < 0) return "0s";
            var parts = new List<string>();
            for (int i = first; i < Math.Min(first + units, values.Length); i++)
            {
                if (!hideZeroUnits || values[i] > 0) parts.Add(values[i] + UnitLabels[i]);
            }
            return string.Join(" ", parts);
        }
    }
}
