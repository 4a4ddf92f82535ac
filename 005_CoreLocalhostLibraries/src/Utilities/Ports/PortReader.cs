/*
 * Wraps one serial port: Create builds a SerialPort from the plain properties and the parity,
 * stop-bit and handshake names, and hooks its data event so each chunk of received bytes is raised
 * through Result. MaintainOpen opens the built port when it is closed, Stop closes and disposes
 * it, and failures while opening or closing are raised through ErrorOpen and ErrorClose instead of
 * thrown. Callers set the properties, call Create, then call MaintainOpen, repeating it to reopen
 * the port.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Threading;

namespace Core.Localhost.Libraries.Utilities.Ports
{
    public class PortReader
    {
        public string PortName { get; set; }
        public int BaudRate { get; set; }
        public int DataBits { get; set; }
        public int ReadTimeout { get; set; }
        public int WriteTimeout { get; set; }

        /// <summary>
        /// Null until Create runs with a port name; MaintainOpen does nothing while it is null.
        /// </summary>
        public SerialPort SerialPort { get; set; }

        public event Action<Exception> ErrorOpen;
        public event Action<Exception> ErrorClose;

        public event Action<byte[]> Result;

        /// <summary>
        /// Polling timer used only under Mono; Stop disposes it.
        /// </summary>
        private Timer monoReceived;

        public void MaintainOpen()
        {
            if (string.IsNullOrEmpty(PortName)) { return; }
            if (SerialPort == null) { return; }
            if (SerialPort.IsOpen) { return; }

            // At most three opens are tried; continue jumps to the loop condition, so three
            // failures raise ErrorOpen three times and return with the port closed, while the
            // first success breaks out.
            int countTry = 0;
            do
            {
                try
                {
                    countTry++;
                    SerialPort.Open();
                }
                catch (Exception ex)
                {
                    ErrorOpen?.Invoke(ex);
                    continue;
                }

                break;

            } while (countTry < 3);
        }

        public void Stop()
        {
            // Failures while closing are reported, not thrown, so Create can call this before
            // every rebuild.
            monoReceived?.Dispose();
            if (SerialPort == null) { return; }

            try
            {
                SerialPort.Close();
                SerialPort.Dispose();
            }
            catch (Exception ex)
            {
                ErrorClose?.Invoke(ex);
            }
        }

        public string CHandshake { get; set; } = Handshake.RequestToSend.ToString();
        public string CParity { get; set; } = Parity.Even.ToString();
        public string CStopBits { get; set; } = StopBits.Two.ToString();

        public void Create()
        {
            // Releases the earlier port and timer before a new port is built; opening is left to
            // MaintainOpen.
            Stop();

            if (string.IsNullOrEmpty(PortName)) { return; }

            SerialPort = new SerialPort
            {
                PortName = PortName,
                BaudRate = BaudRate,
                DataBits = DataBits,
                ReadTimeout = ReadTimeout,
                WriteTimeout = WriteTimeout,

                RtsEnable = true,
                DtrEnable = true
            };

            try
            {
                // Names are parsed ignoring case; a name that does not parse falls back to Even,
                // and likewise to Two and RequestToSend below.
                SerialPort.Parity = (Parity)Enum.Parse(typeof(Parity), CParity, true);
            }
            catch
            {
                SerialPort.Parity = Parity.Even;
            }

            try
            {
                SerialPort.StopBits = (StopBits)Enum.Parse(typeof(StopBits), CStopBits, true);
            }
            catch
            {
                SerialPort.StopBits = StopBits.Two;
            }

            try
            {
                SerialPort.Handshake = (Handshake)Enum.Parse(typeof(Handshake), CHandshake, true);
            }
            catch
            {
                SerialPort.Handshake = Handshake.RequestToSend;
            }

            SerialDataReceivedEventHandler received = (object sender, SerialDataReceivedEventArgs args) =>
            {
                byte[] buffer;
                try
                {
                    // Reads whatever is waiting; when nothing is, the buffer is empty and Result
                    // still receives it.
                    buffer = new byte[SerialPort.BytesToRead];

                    SerialPort.Read(buffer, 0, buffer.Length);
                }
                catch (Exception ex) when (ex is IOException || ex is InvalidOperationException)
                {
                    // A port closed or removed during the read drops this chunk without raising
                    // Result.
                    return;
                }

                Result?.Invoke(buffer);
            };
            SerialPort.DataReceived += received;

            if (Type.GetType("Mono.Runtime") != null)
            {
                // Mono never raises DataReceived: there, bytes waiting on the open port go to the same
                // handler, one call at a time, as Windows delivers them; a port that is gone or closed
                // meanwhile is left to MaintainOpen.
                var port = SerialPort;
                monoReceived = new Timer(_ =>
                {
                    if (!Monitor.TryEnter(port)) { return; }
                    try
                    {
                        if (port.IsOpen && port.BytesToRead > 0) { received(port, null); }
                    }
                    catch (Exception ex) when (ex is IOException || ex is InvalidOperationException) { }
                    finally { Monitor.Exit(port); }
                }, null, 20, 20);
            }

            SerialPort.ErrorReceived += (object sender, SerialErrorReceivedEventArgs args) =>
            {
                // Any serial error reported by the port closes and disposes it through Stop.
                Stop();
            };

        }
    }
}
