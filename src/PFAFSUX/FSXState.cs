using System;

namespace PFAFSUX
{
    /// <summary>
    /// The simulator's state as FSXUX last read it.
    /// </summary>
    public class FSXState
    {
        /// <summary>True while FSX answers: false before Connect, after Disconnect and once FSX quits.</summary>
        public bool IsRunning;
        public bool Paused;
        /// <summary>Decimal degrees.</summary>
        public double Lat;
        public double Lon;
        /// <summary>Feet.</summary>
        public double Altitude;
        /// <summary>Knots.</summary>
        public double IAS;
        public double GS;
        /// <summary>Feet per minute.</summary>
        public double Vspeed;
        public bool Stall;
        public bool Overspeed;
        /// <summary>True heading in degrees.</summary>
        public double Heading;
        /// <summary>Gallons.</summary>
        public double Fuel;
        /// <summary>Outside air temperature in °C.</summary>
        public double Temperature;
        public double WindSpeed;
        public double WindDirection;
        /// <summary>Sea-level pressure in hPa.</summary>
        public double QNH;
        public TimeSpan LocalTime;
        public string LogFile;
        public string FSPlan;
    }
}
