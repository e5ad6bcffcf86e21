using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;

namespace Lannotor.Core
{
    /// <summary>
    /// Custom implementation of an newly defined SerialPort class specially built to handle
    /// error or exception cases in the serial port implementation of the .NET Framework.
    /// For more details please have a look at the following URL's:
    /// http://msdn.microsoft.com/en-us/library/system.io.ports.serialport.aspx
    /// http://stackoverflow.com/questions/6334718/serialport-close-hangs-if-the-arduino-i-am-talking-to-is-not-working-properly-o/7303016#7303016
    /// http://msdn.microsoft.com/en-us/magazine/jj731525.aspx
    /// http://www.developerfusion.com/forum/thread/75689/
    /// http://forums.msdn.microsoft.com/en-US/netfxbcl/thread/ad399259-06cf-49be-b059-83cf3df66f3d/
    /// http://forums.msdn.microsoft.com/en-US/netfxbcl/thread/5b6a06d5-a6d9-4b9c-be69-c8e25eacd53d/
    /// </summary>
    public class SerialPortEx : SerialPort
    {
        /// <summary>The log object</summary>
        private static Logger Log = new Logger("LannotorCore");

        public SerialPortEx() : base()
        {
            
        }

        public SerialPortEx(string name) : base(name)
        {
            
        }
        

        ~SerialPortEx()
        {
           
        }


        #region Get available port names

        /// <summary>
        /// Hides SerialPort.GetPortNames, so the cleanup below only applies when called through
        /// SerialPortEx.
        /// </summary>
        public static new string[] GetPortNames()
        {
            Log.Debug("Get Port Names");
            Version ver = Environment.OSVersion.Version;

            Log.InfoFormat("Operation System has version {0}.{1}", ver.Major, ver.Minor);

            // Major version 6 and above covers Vista and later. Older systems are queried through
            // WMI instead.
            if (ver.Major >= 6)
            {
                Log.Debug("Running on Vista or higher...");

                var list = SerialPort.GetPortNames();
                for (int i = 0; i < list.Length; i++)
                {
                    // Each name is cleaned in place by GetFixedName, which drops one trailing
                    // non-digit character.
                    list[i] = GetFixedName(list[i]);
                }

                return list;
            }
            else
            {
                Log.Debug("Running on XP...");
                System.Collections.Generic.List<string> comPortList = new System.Collections.Generic.List<string>();
                try
                {
                    System.Management.ManagementScope connectionScope = new System.Management.ManagementScope();
                    // Only the local machine's CIMV2 namespace is queried.
                    connectionScope.Path = new System.Management.ManagementPath(@"\\localhost\root\CIMV2");
                    connectionScope.Options = new System.Management.ConnectionOptions();
                    connectionScope.Options.Impersonation = System.Management.ImpersonationLevel.Impersonate;
                    connectionScope.Options.Authentication = System.Management.AuthenticationLevel.Default;
                    connectionScope.Options.EnablePrivileges = true;

                    // Connect throws ManagementException on failure, which the catch below logs
                    // and rethrows.
                    connectionScope.Connect();

                    Log.DebugFormat("Connected successfull to WMI provider at {0}", connectionScope.Path);

                    System.Management.SelectQuery selectQuery = new System.Management.SelectQuery("SELECT * FROM Win32_SerialPort");

                    using (System.Management.ManagementObjectSearcher searcher = new System.Management.ManagementObjectSearcher(connectionScope, selectQuery))
                    using (System.Management.ManagementObjectCollection items = searcher.Get())
                    {
                        Log.Debug("Created WMI searcher object");
                        foreach (System.Management.ManagementObject item in items)
                        {
                            // DeviceID holds the port name, e.g. "COM1". These names are returned
                            // without the GetFixedName cleanup.
                            string portName = item["DeviceID"].ToString();
                            Log.InfoFormat("Found com port with name {0}", portName);
                            comPortList.Add(portName);
                        }
                    }
                    // Returns an empty array when WMI reports no serial ports.
                    return comPortList.ToArray();
                }
                catch (System.Management.ManagementException ex)
                {
                    Log.Fatal("Failed to get the com ports!");
                        
                    Log.FatalFormat(ex.Message);
                    throw ex;
                }
            }
        }
        /// <summary>
        /// Returns the fixed name for the specific port. A trailing character
        /// that is not a number is cut off.
        /// </summary>
        /// <param name="portName">The port for the fixup</param>
        /// <returns>The fixed port name</returns>
        private static string GetFixedName(string portName)
        {
            // Only the last character is tested, so at most one character is removed: "COM10a"
            // becomes "COM10", while "COM3" is kept. An empty name throws.
            Regex numbericRegex = new Regex("[0-9]");
            if (numbericRegex.IsMatch(portName[portName.Length-1].ToString()))
            {
                return portName;
            }
            else
            {
                return portName.Substring(0, portName.Length - 1);
            }
        }

        #endregion

        /// <summary>
        /// Disposes the private internalSerialStream first, because closing a port can hang. If the
        /// field does not exist, this step is skipped.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // http://forums.msdn.microsoft.com/en-US/netfxbcl/thread/ad399259-06cf-49be-b059-83cf3df66f3d/
            // try dispose internal port stream
            FieldInfo fieldInfoSerialStream = typeof(SerialPort).GetField("internalSerialStream",
                                                                BindingFlags.NonPublic | BindingFlags.Instance);

            if (fieldInfoSerialStream != null)
            {
                Object portStream = fieldInfoSerialStream.GetValue(this);

                if (portStream != null)
                {
                    // Errors from disposing the inner stream are swallowed so that base.Dispose
                    // always runs.
                    try
                    {
                        (portStream as IDisposable).Dispose();
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            base.Dispose(disposing);
        }


        #region data received event

        /// <summary>True when running on Mono, whose SerialPort never raises DataReceived.</summary>
        private static readonly bool _isMono = Type.GetType("Mono.Runtime") != null;

        /// <summary>The handlers of DataReceived when it is raised by the polling thread (Mono).</summary>
        private SerialDataReceivedEventHandler _dataReceived;

        /// <summary>Counts the calls of Open; a polling thread ends when the port is reopened.</summary>
        private int _openCount;

        /// <summary>
        /// Hides SerialPort.DataReceived. On Mono the base event is never raised, so the handlers are
        /// raised by a polling thread while the port is open (see Open); elsewhere they are attached
        /// to the base event. Only code holding a SerialPortEx reference subscribes here.
        /// </summary>
        public new event SerialDataReceivedEventHandler DataReceived
        {
            add
            {
                if (_isMono)
                {
                    _dataReceived += value;
                }
                else
                {
                    base.DataReceived += value;
                }
            }
            remove
            {
                if (_isMono)
                {
                    _dataReceived -= value;
                }
                else
                {
                    base.DataReceived -= value;
                }
            }
        }

        /// <summary>
        /// Opens the port; on Mono it also starts the thread that raises DataReceived.
        /// </summary>
        public new void Open()
        {
            base.Open();

            if (_isMono)
            {
                int openCount = Interlocked.Increment(ref _openCount);
                Thread pollThread = new Thread(() => PollReceivedData(openCount));
                pollThread.IsBackground = true;
                pollThread.Name = "DataReceived " + base.PortName;
                pollThread.Start();
            }
        }

        /// <summary>
        /// Raises DataReceived every 10 ms while bytes are waiting, until the port is closed, opened
        /// again or fails (e.g. the device is gone). The handlers are expected to read the waiting
        /// bytes.
        /// </summary>
        private void PollReceivedData(int openCount)
        {
            try
            {
                // The constructor of the event arguments is not public.
                SerialDataReceivedEventArgs args = (SerialDataReceivedEventArgs)Activator.CreateInstance(typeof(SerialDataReceivedEventArgs),
                    BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { SerialData.Chars }, null);

                while (openCount == _openCount && base.IsOpen)
                {
                    SerialDataReceivedEventHandler handler = _dataReceived;
                    if (handler != null && base.BytesToRead > 0)
                    {
                        handler(this, args);
                    }

                    Thread.Sleep(10);
                }
            }
            catch (Exception ex)
            {
                Log.DebugFormat("Stopped raising DataReceived for port {0}: {1}", base.PortName, ex.Message);
            }
        }

        #endregion

        #region methods to be overwritten


        /// <summary>
        /// These members are declared with new, not override. Code holding a plain SerialPort
        /// reference calls the base members and bypasses any subclass override.
        /// </summary>
        public new virtual int Read(byte[] buffer, int offset, int count)
        {
            return base.Read(buffer, offset, count);
        }

        public new virtual string PortName { get { return base.PortName; } set { base.PortName = value; } }

        public new virtual int BytesToRead { get { return base.BytesToRead; } }

        public new virtual bool IsOpen { get { return base.IsOpen; } }

        public new virtual void Write(byte[] buffer, int offset, int count)
        {
            base.Write(buffer, offset, count);
        }

        public new virtual void DiscardInBuffer()
        {
            base.DiscardInBuffer();
        }

        public new virtual void DiscardOutBuffer()
        {
            base.DiscardOutBuffer();
        }

        #endregion
    }
}
