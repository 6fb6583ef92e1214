using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace GALTEZA.Nav
{
    /// <summary>
    /// Positions in Flight Simulator's own notation and great-circle navigation.
    /// </summary>
    public static class CNav
    {
        /// <summary>Nautical miles in one radian of a great circle (60 NM a degree).</summary>
        private const double NMPerRadian = 180 * 60 / Math.PI;

        /// <summary>
        /// Writes decimal degrees as FS does: N47° 26' 19.20" (N/S when isLat, else E/W).
        /// </summary>
        public static string FormatFSPosition(double degrees, bool isLat)
        {
            string hemi = isLat ? (degrees < 0 ? "S" : "N") : (degrees < 0 ? "W" : "E");
            // Counted in hundredths of a second, so that rounding carries into the minutes.
            long hs = (long)Math.Round(Math.Abs(degrees) * 360000);
            return string.Format(CultureInfo.InvariantCulture, "{0}{1}° {2}' {3:0.00}\"",
                hemi, hs / 360000, hs / 6000 % 60, hs % 6000 / 100d);
        }

        /// <summary>
        /// Reads a position: an optional hemisphere letter of the axis (S and W negative), then
        /// degrees, minutes and seconds parted by anything else. Throws on text it can't read.
        /// </summary>
        public static double getFSPosition(string text, bool isLat)
        {
            string s = text.Trim().ToUpperInvariant();
            double sign = 1;
            if (s.Length > 0 && char.IsLetter(s[0]))
            {
                int hemi = (isLat ? "NS" : "EW").IndexOf(s[0]);
                if (hemi < 0)
                {
                    throw new FormatException("Not a hemisphere: " + s[0]);
                }
                sign = hemi == 0 ? 1 : -1;
                s = s.Substring(1);
            }
            MatchCollection parts = Regex.Matches(s, @"\d+(\.\d+)?");
            if (parts.Count == 0 || parts.Count > 3)
            {
                throw new FormatException("Not a position: " + text);
            }
            double value = 0;
            for (int i = 0; i < parts.Count; i++)
            {
                value += double.Parse(parts[i].Value, CultureInfo.InvariantCulture) / Math.Pow(60, i);
            }
            return sign * value;
        }

        /// <summary>
        /// Initial great-circle true course from point 1 to point 2 in degrees (0 to 360); dist is
        /// set to the great-circle distance in nautical miles.
        /// </summary>
        public static double TrueCourse(double lat1, double lon1, double lat2, double lon2, ref double dist)
        {
            double p1 = lat1 * Math.PI / 180, p2 = lat2 * Math.PI / 180;
            double dl = (lon2 - lon1) * Math.PI / 180;
            double h = Math.Pow(Math.Sin((p2 - p1) / 2), 2) + Math.Cos(p1) * Math.Cos(p2) * Math.Pow(Math.Sin(dl / 2), 2);
            dist = 2 * Math.Asin(Math.Min(1, Math.Sqrt(h))) * NMPerRadian;
            double tc = Math.Atan2(Math.Sin(dl) * Math.Cos(p2),
                Math.Cos(p1) * Math.Sin(p2) - Math.Sin(p1) * Math.Cos(p2) * Math.Cos(dl)) * 180 / Math.PI;
            return (tc + 360) % 360;
        }
    }
}
