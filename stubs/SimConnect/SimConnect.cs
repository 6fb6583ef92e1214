// STAND-IN for Microsoft Flight Simulator X behind SimConnect's managed API
// (Microsoft.FlightSimulator.SimConnect.dll), which no registry serves. It holds only the
// members that PFAFSUX.FSXUX calls, under the API's own names, so that the real DLL takes its
// place on Windows. Its simulator is plain: the user aircraft starts from a flight file of
// "SIMVAR NAME=value" lines named by the environment variable FSX_FLIGHT (values in the units
// FSXUX asks for, LOCAL TIME as HH:mm:ss, plus STALL SPEED, MAX SPEED and FUEL FLOW GPH);
// unpaused, it flies straight along its heading at its ground speed, climbs at its vertical
// speed, burns fuel, and its clock runs. Deleting the flight file closes FSX.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;

namespace Microsoft.FlightSimulator.SimConnect
{
    /// <summary>
    /// Imitates the SimConnect managed API for one user aircraft read from the file that FSX_FLIGHT
    /// names: requests and pause changes are queued, and ReceiveMessage moves the aircraft on by
    /// wall-clock time before running them.
    /// </summary>
    public enum SIMCONNECT_DATATYPE { INT32 = 1, FLOAT64 = 4 }

    public enum SIMCONNECT_PERIOD { ONCE = 1 }

    public enum SIMCONNECT_DATA_REQUEST_FLAG { DEFAULT = 0 }

    public enum SIMCONNECT_EVENT_FLAG { GROUPID_IS_PRIORITY = 0x10 }

    public enum SIMCONNECT_GROUP_PRIORITY : uint { HIGHEST = 1 }

    public class SIMCONNECT_RECV
    {
    }

    public class SIMCONNECT_RECV_EVENT : SIMCONNECT_RECV
    {
        public uint uEventID;
        public uint dwData;
    }

    public class SIMCONNECT_RECV_SIMOBJECT_DATA : SIMCONNECT_RECV
    {
        public uint dwRequestID;
        public object[] dwData;
    }

    public delegate void RecvSimobjectDataEventHandler(SimConnect sender, SIMCONNECT_RECV_SIMOBJECT_DATA data);
    public delegate void RecvEventEventHandler(SimConnect sender, SIMCONNECT_RECV_EVENT data);
    public delegate void RecvQuitEventHandler(SimConnect sender, SIMCONNECT_RECV data);

    public class SimConnect : IDisposable
    {
        public const uint SIMCONNECT_OBJECT_ID_USER = 0;
        public const uint SIMCONNECT_UNUSED = 0xFFFFFFFF;

        public event RecvSimobjectDataEventHandler OnRecvSimobjectData;
        public event RecvEventEventHandler OnRecvEvent;
        public event RecvQuitEventHandler OnRecvQuit;

        private readonly string flightFile;
        private readonly Dictionary<string, double> aircraft = new Dictionary<string, double>();
        private readonly Dictionary<uint, List<string>> definitions = new Dictionary<uint, List<string>>();
        private readonly Dictionary<uint, Type> structs = new Dictionary<uint, Type>();
        private readonly Dictionary<uint, string> clientEvents = new Dictionary<uint, string>();
        private readonly Dictionary<string, uint> systemEvents = new Dictionary<string, uint>();
        private readonly Queue<Action> messages = new Queue<Action>();
        private DateTime clock = DateTime.UtcNow;
        private bool paused;
        private bool quit;

        /// <summary>
        /// The name, window, user event and wait handle are ignored: unlike SimConnect, which
        /// signals hEventHandle when a message waits, this stub never signals it.
        /// </summary>
        public SimConnect(string szName, IntPtr hWnd, uint UserEventWin32, WaitHandle hEventHandle, uint ConfigIndex)
        {
            flightFile = Environment.GetEnvironmentVariable("FSX_FLIGHT");
            if (string.IsNullOrEmpty(flightFile) || !File.Exists(flightFile))
            {
                throw new COMException("Error HRESULT E_FAIL has been returned from a call to a COM component.", unchecked((int)0x80004005));
            }
            foreach (string line in File.ReadAllLines(flightFile))
            {
                int eq = line.IndexOf('=');
                if (eq > 0)
                {
                    string value = line.Substring(eq + 1).Trim();
                    aircraft[line.Substring(0, eq).Trim()] = value.Contains(":")
                        ? TimeSpan.Parse(value, CultureInfo.InvariantCulture).TotalSeconds
                        : double.Parse(value, CultureInfo.InvariantCulture);
                }
            }
        }

        /// <summary>
        /// Units, data type, epsilon and datum ID are ignored, unlike SimConnect, which converts
        /// each value into the units asked for; here values come as the flight file holds them.
        /// </summary>
        public void AddToDataDefinition(Enum DefineID, string DatumName, string UnitsName, SIMCONNECT_DATATYPE DatumType, float fEpsilon, uint DatumID)
        {
            uint id = Convert.ToUInt32(DefineID);
            if (!definitions.ContainsKey(id))
            {
                definitions[id] = new List<string>();
            }
            definitions[id].Add(DatumName);
        }

        public void RegisterDataDefineStruct<T>(Enum dwID)
        {
            structs[Convert.ToUInt32(dwID)] = typeof(T);
        }

        public void SubscribeToSystemEvent(Enum EventID, string SystemEventName)
        {
            systemEvents[SystemEventName] = Convert.ToUInt32(EventID);
        }

        public void MapClientEventToSimEvent(Enum EventID, string EventName)
        {
            clientEvents[Convert.ToUInt32(EventID)] = EventName;
        }

        /// <summary>Answers once, at the next ReceiveMessage, with the state of that moment.</summary>
        public void RequestDataOnSimObject(Enum RequestID, Enum DefineID, uint ObjectID, SIMCONNECT_PERIOD Period, SIMCONNECT_DATA_REQUEST_FLAG Flags, uint origin, uint interval, uint limit)
        {
            // ObjectID, Period, Flags, origin, interval and limit are ignored: each request is
            // answered once, unlike SimConnect, which keeps answering for periods other than ONCE.
            uint request = Convert.ToUInt32(RequestID);
            uint define = Convert.ToUInt32(DefineID);
            messages.Enqueue(delegate
            {
                Type type = structs[define];
                object data = Activator.CreateInstance(type);
                FieldInfo[] fields = type.GetFields(BindingFlags.Public | BindingFlags.Instance);
                Array.Sort(fields, (a, b) => a.MetadataToken.CompareTo(b.MetadataToken));
                for (int i = 0; i < fields.Length; i++)
                {
                    fields[i].SetValue(data, Convert.ChangeType(Read(definitions[define][i]), fields[i].FieldType));
                }
                if (OnRecvSimobjectData != null)
                {
                    OnRecvSimobjectData(this, new SIMCONNECT_RECV_SIMOBJECT_DATA { dwRequestID = request, dwData = new object[] { data } });
                }
            });
        }

        public void TransmitClientEvent(uint ObjectID, Enum EventID, uint dwData, Enum GroupID, SIMCONNECT_EVENT_FLAG Flags)
        {
            string name;
            // Only PAUSE_ON and PAUSE_OFF do anything here; any other event, dwData, GroupID and
            // Flags are dropped.
            clientEvents.TryGetValue(Convert.ToUInt32(EventID), out name);
            bool pause = name == "PAUSE_ON";
            if ((pause || name == "PAUSE_OFF") && pause != paused)
            {
                Fly();
                paused = pause;
                uint pauseEvent;
                if (systemEvents.TryGetValue("Pause", out pauseEvent))
                {
                    messages.Enqueue(delegate
                    {
                        if (OnRecvEvent != null)
                        {
                            OnRecvEvent(this, new SIMCONNECT_RECV_EVENT { uEventID = pauseEvent, dwData = pause ? 1u : 0u });
                        }
                    });
                }
            }
        }

        /// <summary>Hands every waiting message to its event; Quit once the flight file is gone.</summary>
        public void ReceiveMessage()
        {
            if (quit)
            {
                return;
            }
            if (!File.Exists(flightFile))
            {
                quit = true;
                if (OnRecvQuit != null)
                {
                    OnRecvQuit(this, new SIMCONNECT_RECV());
                }
                return;
            }
            Fly();
            while (messages.Count > 0)
            {
                messages.Dequeue()();
            }
        }

        /// <summary>
        /// Only drops queued messages; there is no connection to close.
        /// </summary>
        public void Dispose()
        {
            messages.Clear();
        }

        /// <summary>Moves the aircraft on by the time passed since the last move, unless paused.</summary>
        private void Fly()
        {
            double seconds = (DateTime.UtcNow - clock).TotalSeconds;
            clock = DateTime.UtcNow;
            if (paused)
            {
                return;
            }
            double nm = Value("GROUND VELOCITY") * seconds / 3600;
            double heading = Value("PLANE HEADING DEGREES TRUE") * Math.PI / 180;
            double lat = Value("PLANE LATITUDE");
            aircraft["PLANE LATITUDE"] = lat + nm * Math.Cos(heading) / 60;
            aircraft["PLANE LONGITUDE"] = Value("PLANE LONGITUDE") + nm * Math.Sin(heading) / (60 * Math.Cos(lat * Math.PI / 180));
            aircraft["PLANE ALTITUDE"] = Value("PLANE ALTITUDE") + Value("VERTICAL SPEED") * seconds / 60;
            aircraft["FUEL TOTAL QUANTITY"] = Math.Max(0, Value("FUEL TOTAL QUANTITY") - Value("FUEL FLOW GPH") * seconds / 3600);
            aircraft["LOCAL TIME"] = (Value("LOCAL TIME") + seconds) % 86400;
        }

        private double Read(string simvar)
        {
            double ias = Value("AIRSPEED INDICATED");
            if (simvar == "STALL WARNING")
            {
                return ias < Value("STALL SPEED") ? 1 : 0;
            }
            if (simvar == "OVERSPEED WARNING")
            {
                return Value("MAX SPEED") > 0 && ias > Value("MAX SPEED") ? 1 : 0;
            }
            return Value(simvar);
        }

        private double Value(string key)
        {
            double value;
            aircraft.TryGetValue(key, out value);
            return value;
        }
    }
}
