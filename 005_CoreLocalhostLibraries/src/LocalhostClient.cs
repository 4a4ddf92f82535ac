/*
 * Runs a local client that links a serial-port reader to a web server. Four plays set it up: one
 * adds three workers, one builds the web API driver and fills its reusable requests, one opens a
 * SignalR connection whose print commands go to PrintRoll, and one builds the roll printer from
 * the settings. The workers keep the serial port open and, once creating the port reader has
 * produced a ModbusCenter, poll it and send counter values. Settings live in an XML-serialized
 * Setting object, and ReConfig compares an older copy with the current one so that only the parts
 * whose values changed are reloaded.
 */
using static Core.Api.Drivers.WebHub.Entities.FIM.Client;
using Core.Business.Entities.ERP.IPO;
using Core.Forms;
using Core.Localhost.Libraries.FabricInspectionMachine;
using Core.Localhost.Libraries.Utilities;
using Core.Localhost.Libraries.Utilities.Modbus;
using Core.Localhost.Libraries.Utilities.Ports;
using Core.Utility.Xml;
using Microsoft.AspNet.SignalR.Client;
using System;
using System.IO.Ports;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Core.Localhost.Libraries
{
    [PlayInfo(TypePlay = typeof(WorkerPlay), Stt = 0)]

    [PlayInfo(TypePlay = typeof(WebServerApiPlay), Stt = 1)]
    [PlayInfo(TypePlay = typeof(SignalRClientPlay), Stt = 2)]
    [PlayInfo(TypePlay = typeof(PrinterRollPlay), Stt = 3)]
    public partial class LocalhostClient : Center<LocalhostClient.Worker, LocalhostClient>
    {
        /// <summary>
        /// These three overrides keep no state of their own: they read and write Config, so values
        /// loaded from the settings file take effect and any change made through them is held in
        /// the settings.
        /// </summary>
        public override bool IsDebug
        {
            get => Config.IsDebug;
            set => Config.IsDebug = value;
        }

        public override bool IsNeedShowMessage
        {
            get => Config.IsNeedShowMessage;
            set => Config.IsNeedShowMessage = value;
        }

        public override bool NeedWriteLogError
        {
            get => Config.NeedWriteLogError;
            set => Config.NeedWriteLogError = value;
        }

    }

    public partial class LocalhostClient
    {
        /// <summary>
        /// Starts with Setting's defaults; ReConfig expects this to already hold the new values
        /// when it is called with the old ones.
        /// </summary>
        public Setting Config { get; set; } = new Setting();

        /// <summary>
        /// Wraps one SignalR hub connection: Start builds it from Server, Query and HubName, lets
        /// OnHubCreated attach handlers, connects synchronously and reconnects after drops until
        /// Stop is called.
        /// </summary>
        public class SConnection
        {
            private HubConnection connection;
            private IHubProxy hub;
            /// <summary>
            /// Set only by Stop and never cleared, so a stopped instance no longer reconnects;
            /// SignalRClientPlay.Reload builds a new instance rather than restarting this one.
            /// </summary>
            private bool stopped;

            public event Action<string> ShowMessage;
            public event Action<IHubProxy> OnHubCreated;

            public string Query { get; set; }
            public string Server { get; set; }
            public string HubName { get; set; }
            public LocalhostClient Client { get; set; }

            public void Start()
            {
                // The hub path is appended to Server, and Query becomes the connection's query
                // string, which the server receives with every request.
                connection = new HubConnection(Server + "/signalr", Query);
                hub = connection.CreateHubProxy(HubName);

                // In the SignalR client, handlers have to be attached to the proxy before the
                // connection starts, which is why the proxy is handed out here, ahead of the first
                // Start.
                OnHubCreated?.Invoke(hub);

                // On every close but the one Stop asks for this waits five seconds and restarts; a
                // failed restart is shown and not retried here, though the failed Start closes the
                // connection and so raises Closed again.
                connection.Closed += async () =>
                {
                    if (stopped) { return; }
                    ShowMessage?.Invoke("Kết nối bị mất. Đang thực hiện kết nối lại...");

                    await Task.Delay(5000);
                    try
                    {
                        await connection.Start();
                    }
                    catch (Exception ex)
                    {
                        ShowMessage?.Invoke("Lỗi kết nối: " + ex.GetBaseException().Message);
                        return;
                    }

                    ShowMessage?.Invoke("Kết nối đã được khởi tạo lại");
                };

                // Blocks the caller until the first connect attempt finishes, so the state check
                // below sees the result; a failed attempt leaves the connection disconnected.
                try
                {
                    connection.Start().Wait();
                }
                catch (AggregateException)
                {
                }

                if (connection.State == ConnectionState.Connected)
                {
                    ShowMessage?.Invoke("Kết nối " + HubName + " - " + Server + " thành công");
                }
                else
                {
                    ShowMessage?.Invoke("Lỗi kết nối: " + connection.State.ToString());
                }
            }

            /// <summary>
            /// Stopping also raises Closed; the reconnect handler above then leaves the connection closed.
            /// </summary>
            public void Stop()
            {
                stopped = true;
                connection?.Stop();
            }
        }
    }

    public partial class LocalhostClient
    {
        /// <summary>
        /// Serialized to XML under a root element named root, one element per property; when an
        /// element is missing on load, the property keeps the initializer value shown here.
        /// </summary>
        [Serializable, XmlRoot("root")]
        public class Setting : ConfigBase
        {
            //HostConfig
            [XmlElement]
            public string ServerName { get; set; }

            [XmlElement]
            public bool StartWithWindow { get; set; }

            /// <summary>
            /// Puts the base class path under the application's startup folder, so the settings
            /// file is found next to the executable whatever the working directory is.
            /// </summary>
            public override string GetPath()
            {
                return Application.StartupPath + "\\" + base.GetPath();
            }

            //Config
            [XmlElement]
            public bool IsDebug { get; set; } = true;

            [XmlElement]
            public bool IsNeedShowMessage { get; set; } = true;

            [XmlElement]
            public bool NeedWriteLogError { get; set; } = true;

            //Config Api
            [XmlElement]
            public string ServerDataApi { get; set; }

            [XmlElement]
            public string UserSession { get; set; }

            [XmlElement]
            public string MachineCode { get; set; }

            // Cổng com
            [XmlElement]
            public string SerialPort_PortName { get; set; } = "COM4";
            [XmlElement]
            public int SerialPort_BaudRate { get; set; } = 9600;
            [XmlElement]
            public int SerialPort_DataBits { get; set; } = 8;
            [XmlElement]
            public int SerialPort_ReadTimeout { get; set; } = 1000;
            [XmlElement]
            public int SerialPort_WriteTimeout { get; set; } = 1000;
            /// <summary>
            /// Handshake, parity and stop bits are stored as enum names; PortReader.Create parses
            /// them ignoring case and falls back to RequestToSend, Even and Two when a name does
            /// not parse.
            /// </summary>
            [XmlElement]
            public string SerialPort_Handshake { get; set; } = System.IO.Ports.Handshake.RequestToSend.ToString();
            [XmlElement]
            public string SerialPort_Parity { get; set; } = System.IO.Ports.Parity.Even.ToString();
            [XmlElement]
            public string SerialPort_StopBits { get; set; } = System.IO.Ports.StopBits.Two.ToString();

            /// <summary>
            /// Period of KeepSerialPortOpen_FIM, whose Work reopens the port when it has closed.
            /// </summary>
            [XmlElement]
            public int TimeKeepSerialPortOpen { get; set; } = 5;


            //Modbus Giao dien
            [XmlElement]
            public byte SlaveAddress_02 { get; set; } = 0x02;
            /// <summary>
            /// Each of the three groups suffixed 02, 04 and 06 holds a slave address, a start
            /// address and a point count for ModbusCenter; a change to any of these nine values
            /// makes ReConfig call ModbusCenter.ResetConfig.
            /// </summary>
            [XmlElement]
            public short StartAddress_02 { get; set; }
            [XmlElement]
            public short NumberOfPoint_02 { get; set; } = 4;


            [XmlElement]
            public byte SlaveAddress_04 { get; set; } = 0x02;
            [XmlElement]
            public short StartAddress_04 { get; set; } = 1000;
            [XmlElement]
            public short NumberOfPoint_04 { get; set; } = 10;


            [XmlElement]
            public byte SlaveAddress_06 { get; set; } = 0x02;
            [XmlElement]
            public short StartAddress_06 { get; set; } = 0x3E;
            [XmlElement]
            public short NumberOfPoint_06 { get; set; }

            /// <summary>
            /// Periods of worker Two's Modbus polling and worker Three's counter sending.
            /// </summary>
            [XmlElement]
            public int TimeSendModbusRequest04 { get; set; } = 1000;

            [XmlElement]
            public int TimeSendCounterValue { get; set; } = 1000;

            /// <summary>
            /// Template and PrinterDevice for PrinterRoll; PrinterDevice goes through IsNull in
            /// Printer, and when that holds Excel's active printer is used instead.
            /// </summary>
            [XmlElement]
            public string TemplateRoll { get; set; }

            [XmlElement]
            public string PrinterDevice { get; set; }
        }

        /// <summary>
        /// Call after Config has been replaced, passing the previous settings; each part is
        /// reloaded only when one of its own values differs. First throws when there is no
        /// Worker.One or no port control, so this has to run after WorkerPlay has added the
        /// workers.
        /// </summary>
        public void ReConfig(Setting oldConfig)
        {
            var FIM = Workers.OfType<LocalhostClient.Worker.One>().First().ControlsRun.OfType<Worker.One.KeepSerialPortOpen_FIM>().First();
            //PortName changed
            if (oldConfig.SerialPort_PortName != Config.SerialPort_PortName)
            {
                // Renew stops the reader, re-reads PortName and reapplies every serial setting, so
                // the else branch is only needed when the name stayed the same.
                FIM.Renew();
            }
            else if (oldConfig.SerialPort_BaudRate != Config.SerialPort_BaudRate
                || oldConfig.SerialPort_DataBits != Config.SerialPort_DataBits
                || oldConfig.SerialPort_WriteTimeout != Config.SerialPort_WriteTimeout
                || oldConfig.SerialPort_ReadTimeout != Config.SerialPort_ReadTimeout
                || oldConfig.SerialPort_Handshake != Config.SerialPort_Handshake
                || oldConfig.SerialPort_Parity != Config.SerialPort_Parity
                || oldConfig.SerialPort_StopBits != Config.SerialPort_StopBits)
            {
                // Reset rebuilds the port with the new settings under the same port name.
                FIM.Reset();
            }

            if (oldConfig.ServerDataApi != Config.ServerDataApi)
            {
                // The API driver's base address and the SignalR server both come from
                // ServerDataApi, so both are reloaded.
                ServerDataApi.Reload();
                SignalRClient.Reload();
            }

            if (oldConfig.UserSession != Config.UserSession || oldConfig.MachineCode != Config.MachineCode)
            {
                // User session and machine code go into the reusable API requests and into the
                // SignalR query string, so both are refreshed.
                ServerDataApi.ReloadRequest();
                SignalRClient.Reload();
            }

            //Modbus
            if (oldConfig.SlaveAddress_02 != Config.SlaveAddress_02
                || oldConfig.StartAddress_02 != Config.StartAddress_02
                || oldConfig.NumberOfPoint_02 != Config.NumberOfPoint_02

                || oldConfig.SlaveAddress_04 != Config.SlaveAddress_04
                || oldConfig.StartAddress_04 != Config.StartAddress_04
                || oldConfig.NumberOfPoint_04 != Config.NumberOfPoint_04

                || oldConfig.SlaveAddress_06 != Config.SlaveAddress_06
                || oldConfig.StartAddress_06 != Config.StartAddress_06
                || oldConfig.NumberOfPoint_06 != Config.NumberOfPoint_06)
            {
                ModbusCenter.ResetConfig();
            }

            if (oldConfig.TemplateRoll != Config.TemplateRoll || oldConfig.PrinterDevice != Config.PrinterDevice)
            {
                // Only the driver's Template and PrintDevice are reassigned; the same PrinterRoll
                // instance is kept.
                PrinterRoll.Reload();
            }
        }

    }

    public partial class LocalhostClient
    {
        #region Api

        private readonly object lockerPrintRoll = new object();

        /// <summary>
        /// Handles a print command from the SignalR hub: prints the rolls in list order and reports
        /// each result to the web API. The lock keeps a second command from overwriting the shared
        /// driver's Roll and Request while another is still printing.
        /// </summary>
        public void PrintRoll(Business.Entities.ERP.IPO.IpoFabricMasterGroupInspectionRequestAppearanceTesting.ForPrintRoll.Data data)
        {
            lock (lockerPrintRoll)
            {
                data.Rolls.ForEach(roll =>
                {
                    ShowMessage("Đang thực hiện in roll " + roll.RollNo);
                    var requestApi = new Api.Drivers.WebHub.Entities.FIM.Client.PrintRollResult.Request()
                    {
                        Roll = roll,
                        UserKey = Config.UserSession,
                        MachineCode = Config.MachineCode,
                        Ok = true
                    };

                    // Ok starts true and turns false only when Print throws, which it does on
                    // failure because PrinterRollPlay sets ThrowEx; the exception's message
                    // becomes ErrorMessage.
                    try
                    {
                        PrinterRoll.Driver.Roll = roll;
                        PrinterRoll.Driver.Request = data.Request;
                        PrinterRoll.Driver.Print();
                    }
                    catch (Exception ex)
                    {
                        requestApi.ErrorMessage = ex.Message;
                        requestApi.Ok = false;
                    }

                    ShowMessage($"In roll {roll.RollNo}: {requestApi.Ok} - {requestApi.ErrorMessage}");
                    // Sends the result whether the print succeeded or failed; a failed report is
                    // shown and the next roll still prints.
                    try
                    {
                        ServerDataApi.Driver.FIM_Client_PrintRollResult(requestApi);
                    }
                    catch (Exception ex)
                    {
                        WriteLogError(nameof(PrintRoll), ex);
                    }
                });
            }
        }
        #endregion

        #region Play Api

        /// <summary>
        /// Set by WebServerApiPlay.Start; the Send methods and PrintRoll's reporting call through
        /// its Driver.
        /// </summary>
        public WebServerApiPlay ServerDataApi { get; set; }

        /// <summary>
        /// One request object is reused for every call; ReloadRequest fills its MachineCode and
        /// UserKey, and only Value changes from call to call.
        /// </summary>
        public Set.Request FIM_Client_Set_Request = new Set.Request();
        public void Send_FIM_Client_SetRequest(decimal? value)
        {
            FIM_Client_Set_Request.Value = value;
            // When the server's answer sets RequireReset, ModbusCenter.SendC06 is called.
            if (ServerDataApi.Driver.FIM_Client_Set(FIM_Client_Set_Request).RequireReset)
            {
                ModbusCenter.SendC06();
            }
        }

        /// <summary>
        /// Reused like FIM_Client_Set_Request, with no per-call fields.
        /// </summary>
        public ResetOk.Request FIM_Client_ResetOk_Request = new ResetOk.Request();
        public void Send_FIM_Client_ResetOk()
        {
            ServerDataApi.Driver.FIM_Client_ResetOK(FIM_Client_ResetOk_Request);
        }

        /// <summary>
        /// Set by SignalRClientPlay.Start.
        /// </summary>
        public SignalRClientPlay SignalRClient { get; set; }

        #endregion

        #region Play Printer

        /// <summary>
        /// Set by PrinterRollPlay.Start.
        /// </summary>
        public PrinterRollPlay PrinterRoll { get; set; }

        #endregion

        #region State

        public ClientState State { get; set; } = new ClientState();
        public class ClientState
        {
        }

        #endregion

        #region Play Modbus

        /// <summary>
        /// Assigned when KeepSerialPortOpen_FIM first creates its port reader, so it is null before
        /// the first serial run; workers Two and Three check for that.
        /// </summary>
        public ModbusCenter ModbusCenter { get; set; }

        #endregion

        #region Worker Plays

        /// <summary>
        /// Adds the three workers: One keeps the serial port open, Two and Three work through
        /// ModbusCenter.
        /// </summary>
        public class WorkerPlay : Play
        {
            public override void Start()
            {
                Center.AddWorker<Worker.One>();
                Center.AddWorker<Worker.Two>();
                Center.AddWorker<Worker.Three>();
            }
        }

        public class WebServerApiPlay : Play
        {
            public Api.Drivers.WebHub.WebHubDriver Driver { get; private set; }

            /// <summary>
            /// ReloadRequest only touches the Center's request objects and can run before Driver
            /// exists; Reload sets Driver.BaseUrl and so has to come after Driver is created.
            /// </summary>
            public override void Start()
            {
                ReloadRequest();
                Center.ServerDataApi = this;

                Driver = new Api.Drivers.WebHub.WebHubDriver(); ;
                Reload();
            }

            public void Reload()
            {
                Driver.BaseUrl = Center.Config.ServerDataApi;
            }

            public void ReloadRequest()
            {
                Center.FIM_Client_Set_Request.MachineCode = Center.Config.MachineCode;
                Center.FIM_Client_Set_Request.UserKey = Center.Config.UserSession;

                Center.FIM_Client_ResetOk_Request.MachineCode = Center.Config.MachineCode;
                Center.FIM_Client_ResetOk_Request.UserKey = Center.Config.UserSession;
            }
        }

        public class SignalRClientPlay : Play
        {
            SConnection connection;

            /// <summary>
            /// Publishes itself on the Center, then connects; Reload blocks until the first connect
            /// attempt ends.
            /// </summary>
            public override void Start()
            {
                Center.SignalRClient = this;
                Reload();
            }

            public override void Stop()
            {
                connection?.Stop();
            }

            /// <summary>
            /// Stops the current connection first, so its Closed handler does not reconnect it,
            /// then builds one from the current settings. The query carries the session as c and
            /// the machine code as m: session S1 and machine M1 give c=S1&amp;m=M1.
            /// </summary>
            public void Reload()
            {
                connection?.Stop();
                connection = new SConnection()
                {
                    Server = Center.Config.ServerDataApi,
                    HubName = "MachineHub",
                    Query = "c=" + Center.Config.UserSession + "&m=" + Center.Config.MachineCode
                };

                connection.ShowMessage += (string msg) => { Center.ShowMessage(msg); };
                connection.OnHubCreated += (IHubProxy hub) =>
                 {
                     // Each receiveCommandPrintToMachine message is deserialized to
                     // ForPrintRoll.Data and passed to PrintRoll.
                     HubProxyExtensions.On<Core.Business.Entities.ERP.IPO.IpoFabricMasterGroupInspectionRequestAppearanceTesting.ForPrintRoll.Data>(hub,
                       "receiveCommandPrintToMachine", Center.PrintRoll);
                 };

                connection.Start();
            }
        }

        public class PrinterRollPlay : Play
        {
            public PrinterRoll Driver { get; private set; }

            public override void Start()
            {
                Center.PrinterRoll = this;

                // ThrowEx makes Print rethrow its failures, which PrintRoll relies on to report a
                // failed print.
                Driver = new PrinterRoll() { ThrowEx = true };
                Reload();
            }

            public void Reload()
            {
                Driver.Template = Center.Config.TemplateRoll;
                Driver.PrintDevice = Center.Config.PrinterDevice;
            }
        }


        #endregion

        #region Workers

        /// <summary>
        /// Each worker adds one control, and the Time each control overrides comes from Setting.
        /// </summary>
        public abstract class Worker : CenterThread<LocalhostClient>
        {
            public class One : WorkerOneSecond
            {
                public One()
                {
                    Add<KeepSerialPortOpen_FIM>();
                }

                /// <summary>
                /// Binds the generic port keeper to FIMReader and the serial settings; creating the
                /// reader also builds the Center's ModbusCenter around it.
                /// </summary>
                public class KeepSerialPortOpen_FIM : KeepSerialPortOpen<FIMReader>
                {
                    protected override int Time => Worker.Center.Config.TimeKeepSerialPortOpen;

                    protected override string NamePort => Worker.Center.Config.SerialPort_PortName;

                    protected override void OnCreatePortReader(FIMReader portReader) => Worker.Center.ModbusCenter = new ModbusCenter(Worker.Center, portReader);
                }

                /// <summary>
                /// Owns one port reader: RunInFirst creates it and opens the port, Work reopens the
                /// port when it has closed, StopRun closes it, and Renew and Reset let ReConfig
                /// apply new settings.
                /// </summary>
                public abstract class KeepSerialPortOpen<TPortReader> : WorkerOneSecond.Control
                    where TPortReader : PortReader, new()
                {
                    /// <summary>
                    /// With this default empty name, Create builds no port and MaintainOpen returns
                    /// at once.
                    /// </summary>
                    protected virtual string NamePort => string.Empty;
                    TPortReader PortReader { get; set; }

                    protected sealed override void Work()
                    {
                        PortReader.MaintainOpen();
                    }

                    public sealed override void RunInFirst()
                    {
                        // The reader and its handlers are created only on the first run, so Renew
                        // can call this again without building a second ModbusCenter or
                        // subscribing the error handlers twice.
                        if (PortReader == null)
                        {
                            PortReader = new TPortReader();
                            OnCreatePortReader(PortReader);
                            PortReader.ErrorOpen += PortReader_ErrorOpen;
                            PortReader.ErrorClose += PortReader_ErrorClose;
                        }
                        PortReader.PortName = NamePort;
                        SetConfigAndStart();
                    }

                    protected virtual void OnCreatePortReader(TPortReader portReader) { }

                    public void Renew()
                    {
                        PortReader.Stop();
                        RunInFirst();
                    }

                    public void Reset()
                    {
                        SetConfigAndStart();
                    }

                    void SetConfigAndStart()
                    {
                        // Stop closes the running port first; SetConfig has to come before Create
                        // because Create copies these properties into the new SerialPort.
                        PortReader.Stop();
                        SetConfig();
                        PortReader.Create();
                        PortReader.MaintainOpen();
                    }

                    protected void SetConfig()
                    {
                        PortReader.BaudRate = Worker.Center.Config.SerialPort_BaudRate;
                        PortReader.DataBits = Worker.Center.Config.SerialPort_DataBits;
                        PortReader.ReadTimeout = Worker.Center.Config.SerialPort_ReadTimeout;
                        PortReader.WriteTimeout = Worker.Center.Config.SerialPort_WriteTimeout;
                        PortReader.CHandshake = Worker.Center.Config.SerialPort_Handshake;
                        PortReader.CParity = Worker.Center.Config.SerialPort_Parity;
                        PortReader.CStopBits = Worker.Center.Config.SerialPort_StopBits;

                        OnSetConfig(PortReader);
                    }

                    protected virtual void OnSetConfig(TPortReader portReader) { }

                    public sealed override void StopRun()
                    {
                        PortReader.Stop();
                    }

                    void PortReader_ErrorClose(Exception ex) => Worker.Center.ShowMessage("Đóng SerialPort lỗi: " + ex.Message);
                    void PortReader_ErrorOpen(Exception ex) => Worker.Center.ShowMessage("Mở SerialPort lỗi: " + ex.Message);

                }
            }

            public class Two : WorkerOneSecond
            {
                public Two()
                {
                    Add<SendModbusRequest04>();
                }

                public class SendModbusRequest04 : WorkerOneSecond.Control
                {
                    protected override int Time => Worker.Center.Config.TimeSendModbusRequest04;

                    protected override void Work()
                    {
                        // ModbusCenter is null until the port reader has been created, so until
                        // then this tick does nothing.
                        Worker.Center.ModbusCenter?.SendC04();
                    }
                }
            }

            public class Three : WorkerOneSecond
            {
                public Three()
                {
                    Add<SendCounterValue>();
                }

                public class SendCounterValue : WorkerOneSecond.Control
                {
                    protected override int Time => Worker.Center.Config.TimeSendCounterValue;

                    protected override void Work()
                    {
                        // Same null guard as in worker Two.
                        Worker.Center.ModbusCenter?.SendCounterValue();
                    }
                }
            }
        }
        #endregion

    }
}
