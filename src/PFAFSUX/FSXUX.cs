/*
 * Keeps CurState in step with FSX through SimConnect. Connect builds one data definition from
 * Variables and starts a background thread. Refresh then pumps messages and requests that data
 * once per interval. The handlers copy each reply into CurState and, while a log is open, append a
 * tab-separated line to it. Refresh, SetPause, Disconnect and the log methods take sync, and the
 * handlers run inside Refresh's lock; Disconnect, or a new Connect, changes sc and so ends the old
 * thread.
 */
using System;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.FlightSimulator.SimConnect;

namespace PFAFSUX
{
    /// <summary>
    /// The link to Microsoft Flight Simulator X through SimConnect: CurState is refreshed every
    /// interval on a thread of its own, the simulator is paused on request and each refresh can
    /// be written to a flight log.
    /// </summary>
    public class FSXUX
    {
        /// <summary>
        /// These values are the ids given to SimConnect; State names both the data definition and
        /// the request for it.
        /// </summary>
        private enum Definitions { State }
        private enum Requests { State }
        /// <summary>
        /// Pause is the subscribed system event; PauseOn and PauseOff are mapped to the simulator
        /// events that SetPause sends.
        /// </summary>
        private enum Events { Pause, PauseOn, PauseOff }

        /// <summary>Simulation variables and their units, in the order of StateData's fields.</summary>
        private static readonly string[,] Variables =
        {
            { "PLANE LATITUDE", "degrees" },
            { "PLANE LONGITUDE", "degrees" },
            { "PLANE ALTITUDE", "feet" },
            { "AIRSPEED INDICATED", "knots" },
            { "GROUND VELOCITY", "knots" },
            { "VERTICAL SPEED", "feet per minute" },
            { "STALL WARNING", "bool" },
            { "OVERSPEED WARNING", "bool" },
            { "PLANE HEADING DEGREES TRUE", "degrees" },
            { "FUEL TOTAL QUANTITY", "gallons" },
            { "AMBIENT TEMPERATURE", "celsius" },
            { "AMBIENT WIND VELOCITY", "knots" },
            { "AMBIENT WIND DIRECTION", "degrees" },
            { "SEA LEVEL PRESSURE", "millibars" },
            { "LOCAL TIME", "seconds" },
        };

        /// <summary>
        /// SimConnect fills this struct byte for byte. With Pack = 1 and every variable added as
        /// FLOAT64, each field is one double in the row order of Variables, so a new variable needs
        /// a field at the same position; bool variables arrive as 0 or 1.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        private struct StateData
        {
            public double Lat;
            public double Lon;
            public double Altitude;
            public double IAS;
            public double GS;
            public double Vspeed;
            public double Stall;
            public double Overspeed;
            public double Heading;
            public double Fuel;
            public double Temperature;
            public double WindSpeed;
            public double WindDirection;
            public double QNH;
            public double LocalTime;
        }

        public FSXState CurState = new FSXState();

        private readonly int interval;
        private readonly object sync = new object();
        private SimConnect sc;
        private StreamWriter log;

        public FSXUX() : this(1000)
        {
        }

        /// <param name="interval">Refresh period of CurState in ms.</param>
        public FSXUX(int interval)
        {
            this.interval = interval;
        }

        /// <summary>Opens SimConnect; it throws where FSX isn't running.</summary>
        public void Connect()
        {
            // No window or event handle is given, so messages arrive only when Refresh calls
            // ReceiveMessage.
            SimConnect link = new SimConnect("XPause", IntPtr.Zero, 0, null, 0);
            for (int i = 0; i < Variables.GetLength(0); i++)
            {
                link.AddToDataDefinition(Definitions.State, Variables[i, 0], Variables[i, 1], SIMCONNECT_DATATYPE.FLOAT64, 0, SimConnect.SIMCONNECT_UNUSED);
            }
            link.RegisterDataDefineStruct<StateData>(Definitions.State);
            link.SubscribeToSystemEvent(Events.Pause, "Pause");
            link.MapClientEventToSimEvent(Events.PauseOn, "PAUSE_ON");
            link.MapClientEventToSimEvent(Events.PauseOff, "PAUSE_OFF");
            link.OnRecvSimobjectData += OnRecvSimobjectData;
            link.OnRecvEvent += OnRecvEvent;
            link.OnRecvQuit += OnRecvQuit;
            // sc is set only after registration is done; the thread is handed this same link and
            // stops once sc no longer refers to it.
            sc = link;
            Thread refresh = new Thread(Refresh);
            refresh.IsBackground = true;
            refresh.Start(link);
        }

        public void Disconnect()
        {
            lock (sync)
            {
                if (sc != null)
                {
                    sc.Dispose();
                    sc = null;
                }
                // Cleared after sc is null, so the refresh thread returns before any late reply
                // can set it back to true.
                CurState.IsRunning = false;
            }
        }

        public void SetPause(bool pause)
        {
            lock (sync)
            {
                // The 0 is the event's data; with GROUPID_IS_PRIORITY, the group argument is read
                // as the priority HIGHEST.
                sc.TransmitClientEvent(SimConnect.SIMCONNECT_OBJECT_ID_USER, pause ? Events.PauseOn : Events.PauseOff, 0,
                    SIMCONNECT_GROUP_PRIORITY.HIGHEST, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
            }
        }

        /// <summary>Appends a line to CurState.LogFile at each refresh, after a header line.</summary>
        public void StartLog()
        {
            lock (sync)
            {
                // CurState.LogFile must be set first; the log's folder is created if missing.
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(CurState.LogFile)));
                // Opened for append with AutoFlush, so each refresh line reaches the file at once,
                // and every StartLog writes a new header.
                log = new StreamWriter(CurState.LogFile, true);
                log.AutoFlush = true;
                // Twenty-one tab-separated names whose positions match cols in
                // OnRecvSimobjectData, such as IAS at 5, Vspeed at 8 and Fuel at 13.
                log.WriteLine("Time\tLat\tLon\tAlt\tHeading\tIAS\t\t\tVspeed\t\t\t\t\tFuel\t\t\t\tTemp\tWindSpeed\tWindDir\tQNH");
            }
        }

        public void StopLog()
        {
            lock (sync)
            {
                if (log != null)
                {
                    log.Close();
                    log = null;
                }
            }
        }

        private void Refresh(object link)
        {
            try
            {
                while (true)
                {
                    // Hands on what the last request brought, then asks again for the next tick.
                    lock (sync)
                    {
                        // Disconnect nulls sc and a later Connect replaces it; either way, this
                        // thread ends rather than use a link it wasn't started for.
                        if (sc != link)
                        {
                            return;
                        }
                        // Runs the handlers on this thread, inside the lock. Each ONCE request is
                        // answered by the next pass, so with 1000 ms, data asked for at t reaches
                        // CurState at about t + 1000.
                        sc.ReceiveMessage();
                        sc.RequestDataOnSimObject(Requests.State, Definitions.State, SimConnect.SIMCONNECT_OBJECT_ID_USER,
                            SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0);
                    }
                    Thread.Sleep(interval);
                }
            }
            catch (COMException)
            {
                // FSX went away without a Quit.
                CurState.IsRunning = false;
            }
        }

        private void OnRecvSimobjectData(SimConnect sender, SIMCONNECT_RECV_SIMOBJECT_DATA data)
        {
            StateData d = (StateData)data.dwData[0];
            FSXState s = CurState;
            s.Lat = d.Lat;
            s.Lon = d.Lon;
            s.Altitude = d.Altitude;
            s.IAS = d.IAS;
            s.GS = d.GS;
            s.Vspeed = d.Vspeed;
            s.Stall = d.Stall != 0;
            s.Overspeed = d.Overspeed != 0;
            s.Heading = d.Heading;
            s.Fuel = d.Fuel;
            s.Temperature = d.Temperature;
            s.WindSpeed = d.WindSpeed;
            s.WindDirection = d.WindDirection;
            s.QNH = d.QNH;
            // Seconds since midnight, cut to whole seconds: 45296.7 gives 12:34:56.
            s.LocalTime = TimeSpan.FromSeconds(Math.Floor(d.LocalTime));
            s.IsRunning = true;
            if (log != null)
            {
                // The columns that LoadLog reads: 0 time, 1 lat, 2 lon, 3 alt, 4 heading, 5 IAS,
                // 8 vertical speed, 13 fuel, 17 temperature, 18 wind speed, 19 wind direction,
                // 20 sea-level pressure. The others stay empty.
                string[] cols = new string[21];
                cols[0] = s.LocalTime.ToString(@"hh\:mm\:ss");
                cols[1] = s.Lat.ToString(CultureInfo.InvariantCulture);
                cols[2] = s.Lon.ToString(CultureInfo.InvariantCulture);
                int[] at = { 3, 4, 5, 8, 13, 17, 18, 19, 20 };
                double[] values = { s.Altitude, s.Heading, s.IAS, s.Vspeed, s.Fuel, s.Temperature, s.WindSpeed, s.WindDirection, s.QNH };
                for (int i = 0; i < at.Length; i++)
                {
                    // At most one decimal, with a dot in any culture: 1234.56 is written 1234.6
                    // and 3.0 as 3.
                    cols[at[i]] = values[i].ToString("0.#", CultureInfo.InvariantCulture);
                }
                log.WriteLine(string.Join("\t", cols));
            }
        }

        private void OnRecvEvent(SimConnect sender, SIMCONNECT_RECV_EVENT data)
        {
            if (data.uEventID == (uint)Events.Pause)
            {
                // A nonzero dwData means the simulator is now paused.
                CurState.Paused = data.dwData != 0;
            }
        }

        private void OnRecvQuit(SimConnect sender, SIMCONNECT_RECV data)
        {
            CurState.IsRunning = false;
        }
    }
}
