/*
 * Turns an FSX flight plan file into a DataTable of waypoints. The XML is read without DTDs, and
 * each ATCWaypoint's WorldPosition is split and parsed through CNav.getFSPosition. Any failure
 * gives null instead of an exception.
 */
using System;
using System.Data;
using System.Globalization;
using System.Xml;

using CNav = GALTEZA.Nav.CNav;

namespace PelraFen
{
    public static class FSUtils
    {
        /// <summary>
        /// Reads an FSX flight plan (.pln) into a table of its waypoints in route order, with the
        /// columns that MergeLog fills. Null for a file that isn't a readable plan.
        /// </summary>
        public static DataTable LoadFSPlan(string path)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                XmlReaderSettings xrs = new XmlReaderSettings();
                // DTDs are refused and no resolver is set, so nothing outside the file is fetched,
                // and a plan with a DOCTYPE returns null.
                xrs.DtdProcessing = DtdProcessing.Prohibit;
                xrs.XmlResolver = null;
                using (XmlReader xr = XmlReader.Create(path, xrs))
                {
                    doc.Load(xr);
                }
                XmlNodeList wpts = doc.SelectNodes("/SimBase.Document/FlightPlan.FlightPlan/ATCWaypoint");
                if (wpts.Count == 0)
                {
                    return null;
                }

                DataTable dt = new DataTable("plan");
                dt.Columns.Add("wpt", typeof(string));
                foreach (string col in new string[] { "lat", "lon", "alt" })
                {
                    dt.Columns.Add(col, typeof(double));
                }
                dt.Columns.Add("fstime", typeof(string));
                // These columns and distwpt start empty in every row; only wpt, lat, lon and alt
                // are set here.
                foreach (string col in new string[] { "heading", "ias", "vspeed", "fuel", "temp", "qnh", "wind_dir", "wind_speed", "dist" })
                {
                    dt.Columns.Add(col, typeof(decimal));
                }
                dt.Columns.Add("distwpt", typeof(double));

                foreach (XmlElement wpt in wpts)
                {
                    // WorldPosition: N47° 25' 54.04",W122° 18' 29.00",+000433.00
                    string[] pos = wpt["WorldPosition"].InnerText.Split(',');
                    DataRow dr = dt.NewRow();
                    dr["wpt"] = wpt.GetAttribute("id");
                    dr["lat"] = CNav.getFSPosition(pos[0], true);
                    dr["lon"] = CNav.getFSPosition(pos[1], false);
                    // The third part, such as +000433.00, parses to 433; a position with fewer
                    // than three parts throws and gives null.
                    dr["alt"] = double.Parse(pos[2], CultureInfo.InvariantCulture);
                    dt.Rows.Add(dr);
                }
                return dt;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
