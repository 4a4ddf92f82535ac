/*
 * Runs LocalhostClient inside FrmClient against two shared fixtures: ErpServer, which records the
 * bodies posted to its API paths, keeps a hub the client joins and takes control commands such as
 * reset, print, fail and drop, and MachineStandIn, which answers on a serial port and logs the
 * frames it receives. Start saves a Setting through ReadConfig, opens the form and waits until the
 * hub is reported. Tests then drive the client through the server's controls, the settings grid or
 * the port reader's Result callback. Because the fixtures outlive a test, each instance uses its
 * own random machine code and filters every record by it.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Core.Localhost.Clients;
using Core.Localhost.Libraries;
using Core.Localhost.Libraries.Utilities.Ports;
using Core.Utility.Xml;
using OfficeOpenXml;
using Xunit;
using Harness = Core.Tests.FormHarness<Core.Localhost.Clients.FrmClient>;

namespace Core.Tests.Localhost
{
    /// <summary>
    /// LocalhostClient as FrmClient joins it, against the stand-ins of the ERP's hub/API and of the machine.
    /// </summary>
    public sealed class LocalhostClientTests : IClassFixture<ErpServer>, IClassFixture<MachineStandIn>
    {
        private readonly ErpServer server;
        private readonly MachineStandIn machine;
        /// <summary>
        /// "M" plus eight hex digits of a new GUID; every test in the class shares the fixtures, so
        /// asserts pick out this test's posts and hub clients by this code.
        /// </summary>
        private readonly string machineCode = "M" + Guid.NewGuid().ToString("N").Substring(0, 8);
        private readonly string url;

        public LocalhostClientTests(ErpServer server, MachineStandIn machine)
        {
            this.server = server;
            this.machine = machine;
            // Trimmed of a trailing slash so it matches the hub message, which ends with the URL,
            // and the driver's BaseUrl.
            url = server.BaseUrl.TrimEnd('/');
        }

        private Harness Start(Action<LocalhostClient.Setting> change = null)
        {
            // Points the client at both fixtures; the session is built from the machine code, so
            // the UserKey check can tell this test's posts apart. A 600000 ms poll interval keeps
            // timed polls out of the way unless a test lowers it.
            var setting = new LocalhostClient.Setting
            {
                ServerDataApi = url,
                UserSession = "session-" + machineCode,
                MachineCode = machineCode,
                SerialPort_PortName = machine.PortName,
                TimeSendModbusRequest04 = 600000
            };
            // Applied before saving, since the form reads the saved settings when it starts.
            change?.Invoke(setting);
            ReadConfig<LocalhostClient.Setting>.Save(setting);
            var h = new Harness(() => new FrmClient());
            // Returns once a message mentioning MachineHub appears, so every test starts after the
            // hub attempt has been listed.
            Harness.WaitUntil(() => Messages(h).Any(m => m.Contains("MachineHub")));
            return h;
        }

        /// <summary>
        /// Edits the settings shown in the window's grid and presses "Lưu cấu hình", as a user does.
        /// </summary>
        private static void SaveSettings(Harness h, Action<LocalhostClient.Setting> change) => h.On(f =>
        {
            // The grid edits the Setting object itself, so changing it and pressing save matches a
            // user's edits.
            change((LocalhostClient.Setting)h.Get<PropertyGrid>("gridSetting").SelectedObject);
            h.Get<Button>("btnSaveSetting").PerformClick();
        });

        private static string[] Messages(Harness h) => h.On(f => h.Get<ListBox>("lstMessage").Items.Cast<string>().ToArray());

        private static LocalhostClient Client(Harness h) => h.Form.Client;

        /// <summary>
        /// Hands bytes to a reader's Result in the pieces a serial port may deliver them in.
        /// </summary>
        private static void Reply(PortReader reader, params byte[] bytes)
        {
            // Result is private, so reflection fetches the delegate and calls it on this thread
            // with the bytes as if the port had read them; the frame test asserts right after each
            // call.
            var result = (Action<byte[]>)typeof(PortReader).GetField("Result", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(reader);
            result(bytes);
        }

        /// <summary>
        /// A complete reply frame; fed whole it sets register 3 to 120, as the frame test asserts.
        /// </summary>
        private static readonly byte[] Reply04 = { 0x02, 0x04, 0x14, 0, 0, 0, 0, 0, 0, 0, 0x78, 0, 0, 0, 0x07, 0, 0, 0, 0, 0, 0, 0, 0, 0x47, 0x2C };

        /// <summary>
        /// A complete 06 reply; its eight bytes match the first eight of the reset request the CRC
        /// test expects.
        /// </summary>
        private static readonly byte[] Reply06 = { 0x02, 0x06, 0x00, 0x3E, 0x00, 0x00, 0xE8, 0x35 };

        [Fact]
        public void Start_OpensTheWindow_AndStartsWorkersDriverHubAndPrinter()
        {
            using (var h = Start(s => s.PrinterDevice = "Zebra"))
            {
                Assert.Contains(Messages(h), m => m.EndsWith("Kết nối MachineHub - " + url + " thành công"));
                var client = Client(h);
                // Three workers run; the driver takes the configured URL and the printer the
                // configured device.
                Assert.Equal(3, client.Workers.Count);
                Assert.Equal(url, client.ServerDataApi.Driver.BaseUrl);
                Assert.Equal("Zebra", client.PrinterRoll.Driver.PrintDevice);
                Assert.Contains(server.Control("hub")["clients"], c => (string)c["m"] == machineCode && (bool)c["connected"]);
            }
        }

        [Fact]
        public void SerialPort_ReportsOpenErrors_OpensTheConfiguredPort_AndReopensItAfterItClosed()
        {
            // A port name the machine does not have, so opening fails and the error is listed.
            using (var h = Start(s => s.SerialPort_PortName = machine.PortName + "-missing"))
            {
                Harness.WaitUntil(() => Messages(h).Any(m => m.Contains("Mở SerialPort lỗi: ")));
            }

            using (var h = Start())
            {
                var reader = Client(h).ModbusCenter.FIMReader;
                Harness.WaitUntil(() => reader.SerialPort.IsOpen);
                // Closed from outside; the client must open the same port again within eight
                // seconds.
                reader.SerialPort.Close();
                Harness.WaitUntil(() => reader.SerialPort.IsOpen, 8000);
            }
        }

        [Fact]
        public void Poll_SendsFunction04_AndTheMachinesReplyFillsTheRegisters()
        {
            // The machine answers, with register 3 at 120 and register 5 at 7.
            machine.Set("--mute", "off", "3=120", "5=7");
            using (var h = Start(s => s.TimeSendModbusRequest04 = 1000))
            {
                // Three identical poll frames show polling repeats at the 1000 ms interval, not
                // only once at start.
                Harness.WaitUntil(() => machine.Received().Count(f => f == "02 04 03 E8 00 0A F0 4E") >= 3);
                var registers = Client(h).ModbusCenter.Registers;
                Harness.WaitUntil(() => registers[3].Value == 120 && registers[5].Value == 7);
            }
        }

        [Fact]
        public void CounterValue_GoesToTheApi_AndAResetRequestGoesToTheMachine_AndItsReplyToTheApi()
        {
            machine.Set("--mute", "off", "3=321", "5=9");
            using (var h = Start())
            {
                // The expected 330 equals 321 + 9, the two registers set above.
                Harness.WaitUntil(() => server.Received("api/FIM_Client_Set").Any(b => (string)b["MachineCode"] == machineCode && (decimal)b["Value"] == 330m));
                // UserKey carries the configured session.
                Assert.Equal("session-" + machineCode, (string)server.Received("api/FIM_Client_Set").First(b => (string)b["MachineCode"] == machineCode)["UserKey"]);

                // A reset through the hub makes the client send its 06 request; the machine's
                // answer leads to a ResetOK post.
                server.Control("reset", new { MachineCode = machineCode });
                Harness.WaitUntil(() => server.Received("api/FIM_Client_ResetOK").Any(b => (string)b["MachineCode"] == machineCode));
            }
        }

        [Fact]
        public void ModbusReplies_AreJoinedAndSplitIntoFrames_UnknownCodesDropped_And06DiscardsTheRest()
        {
            // The machine is silent, so that no reply to the program's first poll comes between the pieces.
            machine.Set("--mute", "on");
            using (var h = Start())
            {
                var reader = Client(h).ModbusCenter.FIMReader;
                var registers = Client(h).ModbusCenter.Registers;
                // A frame in two pieces; bytes past a frame wait for the next read.
                Reply(reader, Reply04.Take(4).ToArray());
                Assert.Equal(0, registers[3].Value);
                // A second frame that differs from Reply04 in two bytes; the asserts expect it to
                // set register 3 to 0x79.
                var second = (byte[])Reply04.Clone();
                second[10] = 0x79;
                second[23] = 0x46;
                // The rest of the first frame plus the whole second in one read: only the
                // completed first frame is applied (120), and the second waits in the buffer.
                Reply(reader, Reply04.Skip(4).Concat(second).ToArray());
                Assert.Equal(120, registers[3].Value);
                // This read applies the buffered second frame (0x79) and keeps its three bytes;
                // the next read completes Reply04 again (120).
                Reply(reader, Reply04.Take(3).ToArray());
                Assert.Equal(0x79, registers[3].Value);
                Reply(reader, Reply04.Skip(3).ToArray());
                Assert.Equal(120, registers[3].Value);

                // An unknown function code drops what was buffered.
                Reply(reader, 0x02, 0x03, 0x14, 0, 0, 0);
                Reply(reader, second);
                Assert.Equal(0x79, registers[3].Value);

                // A 06 reply leads to ResetOk and drops what came after it.
                Reply(reader, Reply06.Concat(Reply04).ToArray());
                Assert.Equal(0x79, registers[3].Value);
                Assert.Contains(server.Received("api/FIM_Client_ResetOK"), b => (string)b["MachineCode"] == machineCode);
            }
        }

        [Fact]
        public void ModbusFrames_CarryTheCrcLowByteFirst()
        {
            using (var h = Start())
            {
                var center = Client(h).ModbusCenter;
                var request = new Core.Localhost.Libraries.Utilities.Modbus.ModbusRequest04 { Modbus = center, SlaveAddress = 1, StartAddress = 0, NumberOfPoint = 1 };
                // The frame ends with its CRC low byte first, here 0x31 then 0xCA, as Modbus RTU
                // orders it.
                Assert.Equal(new byte[] { 0x01, 0x04, 0x00, 0x00, 0x00, 0x01, 0x31, 0xCA }, request.Msg);
                var reset = new Core.Localhost.Libraries.Utilities.Modbus.ModbusRequest06 { Modbus = center, SlaveAddress = 2, StartAddress = 0x3E };
                Assert.Equal(new byte[] { 0x02, 0x06, 0x00, 0x3E, 0x00, 0x00, 0xE8, 0x35, 0x00 }, reset.Msg);
            }
        }

        [Fact]
        public void PrintCommand_PrintsEachRollWithTheTemplateFilled_AndReportsIt()
        {
            // One folder per machine code holds the template and the printed output.
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "print-" + machineCode)).FullName;
            var template = Path.Combine(folder, "template.xlsx");
            using (var package = new ExcelPackage())
            {
                var sheet = package.Workbook.Worksheets.Add("Sheet1");
                // One placeholder per row in column A; row 9 embeds .LOT. inside text and row 10
                // is the image marker.
                var placeholders = new[] { "IdQRCode", "RollNo", "IPOFabricMasterCode", "CustomerPartnerName", "LDCodeOption", "FabricSupplierCode", "FabricSupplierName", "ColorType", "Lot: .LOT.", "{ImageQRCode}" };
                for (int i = 0; i < placeholders.Length; i++)
                {
                    sheet.Cells[i + 1, 1].Value = placeholders[i];
                }
                package.SaveAs(new FileInfo(template));
            }
            // Printing writes to this folder a workbook named after the printer device, which the
            // test opens below.
            Environment.SetEnvironmentVariable("EXCEL_STUB_PRINT_DIR", folder);

            using (var h = Start(s => { s.TemplateRoll = template; s.PrinterDevice = "Zebra-" + machineCode; }))
            {
                // One roll and its request: the roll supplies QR code, roll number and lot, the
                // request the rest.
                server.Control("print", new
                {
                    MachineCode = machineCode,
                    Data = new
                    {
                        Rolls = new[] { new { IdQRCode = "QR-1", RollNo = "R1", LOT = "L7" } },
                        Request = new { IPOFabricMasterCode = "IPO-9", CustomerPartnerName = "Khách A", LDCode = "LD1", LDShadeband = "B", FabricSupplierCode = "S1", FabricSupplierName = "Vải S", Pantones = "P1, P2" }
                    }
                });
                Harness.WaitUntil(() => server.Received("api/FIM_Client_PrintRollResult").Any(b => (string)b["MachineCode"] == machineCode));
                var result = server.Received("api/FIM_Client_PrintRollResult").First(b => (string)b["MachineCode"] == machineCode);
                Assert.True((bool)result["Ok"], (string)result["ErrorMessage"]);
                Assert.Equal("R1", (string)result["Roll"]["RollNo"]);

                using (var printed = new ExcelPackage(new FileInfo(Path.Combine(folder, "Zebra-" + machineCode + ".xlsx"))))
                {
                    var sheet = printed.Workbook.Worksheets["Sheet1"];
                    // Each placeholder cell becomes its value: LDCodeOption becomes LD1_B from
                    // LDCode and LDShadeband, ColorType takes Pantones, and the whole "Lot: .LOT."
                    // cell becomes L7.
                    Assert.Equal(new[] { "QR-1", "R1", "IPO-9", "Khách A", "LD1_B", "S1", "Vải S", "P1, P2", "L7" }, Enumerable.Range(1, 9).Select(r => sheet.Cells[r, 1].Text));
                    // The image marker cell is emptied and the sheet holds exactly one drawing.
                    Assert.Equal("", sheet.Cells[10, 1].Text);
                    Assert.Single(sheet.Drawings);
                }
            }
        }

        [Fact]
        public void PrintCommand_WithoutATemplate_ReportsTheError()
        {
            using (var h = Start())
            {
                // No TemplateRoll is set, so printing fails and the failure is both posted and
                // listed.
                server.Control("print", new { MachineCode = machineCode, Data = new { Rolls = new[] { new { RollNo = "R2" } }, Request = new { } } });
                Harness.WaitUntil(() => server.Received("api/FIM_Client_PrintRollResult").Any(b => (string)b["MachineCode"] == machineCode));
                var result = server.Received("api/FIM_Client_PrintRollResult").First(b => (string)b["MachineCode"] == machineCode);
                Assert.False((bool)result["Ok"]);
                Assert.Equal("Template File Excel For Print Is Null", (string)result["ErrorMessage"]);
                Assert.Contains(Messages(h), m => m.Contains("In roll R2: False - Template File Excel For Print Is Null"));

                // A report that cannot reach the API is shown, and the next roll still prints.
                Client(h).ServerDataApi.Driver.BaseUrl = "http://127.0.0.1:1/";
                server.Control("print", new { MachineCode = machineCode, Data = new { Rolls = new[] { new { RollNo = "R3" }, new { RollNo = "R4" } }, Request = new { } } });
                Harness.WaitUntil(() => Messages(h).Any(m => m.Contains("In roll R4: False")));
                Assert.Contains(Messages(h), m => m.Contains("PrintRoll: ") && m.Contains("HttpRequestException"));
            }
        }

        [Fact]
        public void SavedSettings_RestartOnlyThePartsThatChanged()
        {
            // A second ErpServer to move the client to.
            using (var other = new ErpServer())
            using (var h = Start())
            {
                var client = Client(h);
                var reader = client.ModbusCenter.FIMReader;
                Harness.WaitUntil(() => reader.SerialPort.IsOpen);
                // Kept to prove the serial port and API driver objects survive the settings
                // change.
                var port = reader.SerialPort;
                var driver = client.ServerDataApi.Driver;
                var newCode = machineCode + "-2";
                Harness.WaitUntil(() => server.Received("api/FIM_Client_Set").Any(b => (string)b["MachineCode"] == machineCode));

                // Changes server URL, machine code and printer, but not the serial port.
                SaveSettings(h, edited =>
                {
                    edited.ServerDataApi = other.BaseUrl.TrimEnd('/');
                    edited.MachineCode = newCode;
                    edited.PrinterDevice = "Other";
                });

                // The new server gets the hub join and the counter posts under the new code, and
                // the old server gets none under it.
                Harness.WaitUntil(() => other.Control("hub")["clients"].Any(c => (string)c["m"] == newCode && (bool)c["connected"]));
                Harness.WaitUntil(() => other.Received("api/FIM_Client_Set").Any(b => (string)b["MachineCode"] == newCode));
                Assert.DoesNotContain(server.Received("api/FIM_Client_Set"), b => (string)b["MachineCode"] == newCode);
                Assert.Equal("Other", client.PrinterRoll.Driver.PrintDevice);
                // The same driver object is kept, and the unchanged port is neither replaced nor
                // closed.
                Assert.Same(driver, client.ServerDataApi.Driver);
                Assert.Same(port, reader.SerialPort);
                Assert.True(port.IsOpen);
                // The saved settings carry the new code.
                Assert.Equal(newCode, ReadConfig<LocalhostClient.Setting>.Load(null).MachineCode);

                // The replaced hub connection stays closed (its reconnect would come 5 s after the close).
                System.Threading.Thread.Sleep(7000);
                // No client at all stays connected on the old server.
                Assert.DoesNotContain(server.Control("hub")["clients"], c => (bool)c["connected"]);

                // With the new server down, its failed start is shown and the parts after it still restart.
                SaveSettings(h, edited =>
                {
                    // Nothing listens on port 1, so the hub start fails; the printer change after
                    // it still applies.
                    edited.ServerDataApi = "http://127.0.0.1:1";
                    edited.PrinterDevice = "Third";
                });
                Harness.WaitUntil(() => Messages(h).Any(m => m.EndsWith("Lỗi kết nối: Disconnected")));
                Harness.WaitUntil(() => client.PrinterRoll.Driver.PrintDevice == "Third");
            }
        }

        [Fact]
        public void HubConnection_IsMadeAgainAfterTheServerDropsIt_AndAFailedRestartIsShown()
        {
            using (var h = Start())
            {
                // Hub connections made so far, to show a new one follows the drop.
                var made = (int)server.Control("hub")["connectionsMade"];
                // The next negotiate answers 503 once, so the first reconnect fails and a later
                // one succeeds; drop then cuts the live connection.
                server.Control("fail", new { path = "signalr/negotiate", status = 503, count = 1 });
                server.Control("drop", new { });
                // The long waits leave room for the reconnect delays.
                Harness.WaitUntil(() => Messages(h).Any(m => m.Contains("Lỗi kết nối: ")), 40000);
                Harness.WaitUntil(() => Messages(h).Any(m => m.Contains("Kết nối đã được khởi tạo lại")), 40000);
                Assert.True((int)server.Control("hub")["connectionsMade"] > made);
                Assert.Contains(server.Control("hub")["clients"], c => (string)c["m"] == machineCode && (bool)c["connected"]);
            }
        }
    }
}
