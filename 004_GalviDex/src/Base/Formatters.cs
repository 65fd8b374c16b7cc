using System;
using System.Globalization;

namespace GalviDex.Base
{
    /// <summary>
    /// Durations as text in a unit ("s" seconds, "min" minutes, "h" hours): shown as a number of
    /// that unit, read from such a number (a trailing unit name is allowed) or from "h:mm:ss"/"m:ss".
    /// </summary>
    public static class WTTimeSpanFormatter
    {
        public static bool TryParse(string text, string unit, out TimeSpan value)
        {
            value = TimeSpan.Zero;
            if (string.IsNullOrWhiteSpace(text))
                return false;
            string t = text.Trim();
            if (t.Contains(":"))
            {
                string[] parts = t.Split(':');
                if (parts.Length > 3)
                    return false;
                double seconds = 0;
                foreach (string part in parts)
                {
                    if (!double.TryParse(part, NumberStyles.Float, CultureInfo.CurrentCulture, out double n) || n < 0)
                        return false;
                    seconds = seconds * 60 + n;
                }
                value = TimeSpan.FromSeconds(seconds);
                return true;
            }
            if (t.EndsWith(unit, StringComparison.OrdinalIgnoreCase))
                t = t.Substring(0, t.Length - unit.Length).Trim();
            if (!double.TryParse(t, NumberStyles.Float, CultureInfo.CurrentCulture, out double amount) || amount < 0)
                return false;
            value = TimeSpan.FromSeconds(amount * UnitSeconds(unit));
            return true;
        }

        public static string ToDisplayString(this TimeSpan timeSpan, string unit)
        {
            return (timeSpan.TotalSeconds / UnitSeconds(unit)).ToString("0.##", CultureInfo.CurrentCulture);
        }

        private static double UnitSeconds(string unit)
        {
            switch (unit)
            {
                case "h": return 3600;
                case "min": return 60;
                default: return 1;
            }
        }
    }

    /// <summary>
    /// Percentages shown with the "P0" format and read back from the same text.
    /// </summary>
    public static class WTPercentValueFormatter
    {
        public static bool TryParse(string text, out float value)
        {
            value = 0f;
            if (text == null)
                return false;
            string number = text.Replace(CultureInfo.CurrentCulture.NumberFormat.PercentSymbol, "").Trim();
            if (!float.TryParse(number, NumberStyles.Float, CultureInfo.CurrentCulture, out float percent))
                return false;
            value = percent / 100f;
            return true;
        }
    }
}
