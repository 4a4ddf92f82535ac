/*
 * Acts as a Modbus master over the serial port owned by a FIMReader, building request frames for
 * function codes 02, 04 and 06 and parsing the replies as they arrive. Request settings come from
 * the client configuration through ResetConfig, and each request builds and caches its frame by
 * calling CreateMsg. Incoming bytes are buffered in OnReceived until a whole frame is present,
 * then routed by function code to the matching request, whose handler may update the 100 shared
 * registers or notify the client. Send and OnReceived take the same lock, so writes, buffer
 * discards and frame parsing never interleave.
 */
using Core.Extensions;
using Core.Localhost.Libraries.FabricInspectionMachine;
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;

namespace Core.Localhost.Libraries.Utilities.Modbus
{
    public class ModbusCenter
    {
        public LocalhostClient Client { get; private set; }
        public FIMReader FIMReader { get; private set; }
        public List<Register> Registers { get; private set; } = new List<Register>();
        protected ModbusRequest02 C02 { get; private set; }
        protected ModbusRequest04 C04 { get; private set; }
        protected ModbusRequest06 C06 { get; private set; }
        /// <summary>
        /// Never assigned, so it stays 0 and the registers get addresses 0 to 99.
        /// </summary>
        private ushort StartAddress;

        /// <summary>
        /// Maps a function code to its request, so a reply can be routed by its second byte.
        /// </summary>
        private readonly Dictionary<byte, ModbusRequest> Cmds = new Dictionary<byte, ModbusRequest>();
        /// <summary>
        /// Collects bytes across Result events until a full reply frame has arrived.
        /// </summary>
        private readonly List<byte> currentData = new List<byte>();

        private const ushort Polynomial = 0xA001;
        private readonly ushort[] CRCLookupTable = new ushort[256];
        private readonly object objLock = new object();

        public ModbusCenter(LocalhostClient client, FIMReader fIMReader)
        {
            for (int i = 0; i < 100; i++)
            {
                Registers.Add(new Register() { Address = (ushort)(StartAddress + i) });
            }

            Client = client;
            FIMReader = fIMReader;

            GenerateCRCLookupTable();

            C02 = new ModbusRequest02() { Modbus = this };
            C04 = new ModbusRequest04() { Modbus = this };
            C06 = new ModbusRequest06() { Modbus = this };

            // ResetConfig needs the three requests to exist, and it runs before they are
            // registered in Cmds.
            ResetConfig();

            Cmds[C02.CommandCode] = C02;
            Cmds[C04.CommandCode] = C04;
            Cmds[C06.CommandCode] = C06;

            // Subscribing last means no reply is handled before the table, requests and lookup map
            // are ready.
            FIMReader.Result += OnReceived;
        }

        public class Register
        {
            public ushort Address { get; set; }
            public short Value { get; set; }
        }

        private void OnReceived(byte[] bytes)
        {
            lock (objLock)
            {
                currentData.AddRange(bytes);

                // Five bytes or fewer cannot yet show both the function code and the byte count.
                if (currentData.Count <= 5)
                {
                    return;
                }

                // An unknown function code means the buffer cannot be framed, so everything
                // gathered so far is dropped.
                var request = Cmds.TryGet(currentData[1]);
                if (request == null)
                {
                    currentData.Clear();
                    return;
                }

                // Byte count plus slave address, function code, count byte and two CRC bytes; a
                // count of 4 gives a 9-byte frame.
                var cnt = currentData[2] + 5;

                if (currentData.Count >= cnt)
                {
                    request.Received(currentData.Take(cnt).ToArray());

                    if (request.NeedDiscardInBufferAfterRead)
                    {
                        FIMReader.SerialPort.DiscardInBuffer();
                        currentData.Clear();
                    }
                    else
                    {
                        // Only the handled frame is removed, and any bytes of a following frame
                        // stay for the next call.
                        currentData.RemoveRange(0, cnt);
                    }
                }
            }
        }

        public void ResetConfig()
        {
            C02.SlaveAddress = Client.Config.SlaveAddress_02;
            C02.StartAddress = Client.Config.StartAddress_02;
            C02.NumberOfPoint = Client.Config.NumberOfPoint_02;
            C04.SlaveAddress = Client.Config.SlaveAddress_04;
            C04.StartAddress = Client.Config.StartAddress_04;
            C04.NumberOfPoint = Client.Config.NumberOfPoint_04;
            C06.SlaveAddress = Client.Config.SlaveAddress_06;
            C06.StartAddress = Client.Config.StartAddress_06;
            C06.NumberOfPoint = Client.Config.NumberOfPoint_06;
        }

        /// <summary>
        /// Precomputes the reflected CRC-16 (polynomial 0xA001) for every byte value, so
        /// CalculateCRC needs one lookup per byte.
        /// </summary>
        private void GenerateCRCLookupTable()
        {
            ushort value;
            ushort temp;
            for (ushort i = 0; i < CRCLookupTable.Length; ++i)
            {
                value = 0;
                temp = i;
                for (byte j = 0; j < 8; ++j)
                {
                    if (((value ^ temp) & 0x0001) != 0)
                    {
                        value = (ushort)((value >> 1) ^ Polynomial);
                    }
                    else
                    {
                        value >>= 1;
                    }
                    temp >>= 1;
                }
                CRCLookupTable[i] = value;
            }
        }

        /// <summary>
        /// Starts from 0xFFFF and applies no final XOR, as the Modbus CRC-16 does.
        /// </summary>
        private ushort CalculateCRC(List<byte> data)
        {
            ushort crc = 0xFFFF;
            for (int i = 0; i < data.Count; i++)
            {
                int index = (crc ^ data[i]) & 0xFF;
                crc = (ushort)((crc >> 8) ^ CRCLookupTable[index]);
            }
            return crc;
        }

        /// <summary>
        /// Splits a short into big-endian bytes; 0x1234 gives High 0x12 and Low 0x34, and -1 gives
        /// 0xFF and 0xFF.
        /// </summary>
        public class HL
        {
            public byte High { get; set; }
            public byte Low { get; set; }

            public HL(short number)
            {
                High = (byte)(number >> 8 & 0xFF);
                Low = (byte)(number & 0xFF);
            }

            public static implicit operator HL(short number) => new HL(number);
        }

        /// <summary>
        /// Frame layout is slave address, function code, start address and point count (each high
        /// byte first), then the CRC low byte before the high byte.
        /// </summary>
        public byte[] CreateMsg<TModbusRequest>(TModbusRequest request) where TModbusRequest : ModbusRequest
        {
            var msg = new List<byte>();

            var body = new List<byte>()
            {
                request.SlaveAddress,
                request.CommandCode,
            };

            HL start = request.StartAddress;
            body.Add(start.High);
            body.Add(start.Low);

            HL count = request.NumberOfPoint;
            body.Add(count.High);
            body.Add(count.Low);

            var crc = CalculateCRC(body);

            var crcLow = (byte)(crc & 0xFF);

            msg.AddRange(body);
            msg.Add(crcLow);

            var crcHigh = (byte)((crc >> 8) & 0xFF);

            msg.Add(crcHigh);

            // FormatMsg runs after the CRC is appended, so any bytes it adds come after the CRC
            // and are not covered by it.
            request.FormatMsg(msg);

            return msg.ToArray();
        }

        public void Send<T>(T request) where T : ModbusRequest
        {
            lock (objLock)
            {
                // Returns without writing when the port is closed.
                if (FIMReader?.SerialPort.IsOpen == false)
                {
                    return;
                }

                // Clearing stale input here lets the reply be framed from its first byte.
                if (request.NeedDiscardInBufferBeforeWrite)
                {
                    FIMReader.SerialPort.DiscardInBuffer();
                    FIMReader.SerialPort.DiscardOutBuffer();
                    currentData.Clear();
                }

                var msg = request.Msg;
                FIMReader.SerialPort.Write(msg, 0, msg.Length);     // 發送指令
            }
        }

        public void SendC02()
        {
            Send(C02);
        }

        /// <summary>
        /// The register values at indexes 5 and 3 are added as int, so 30000 + 10000 gives 40000
        /// and does not wrap.
        /// </summary>
        public void SendCounterValue()
        {
            var order = Registers[5].Value;
            var cur = Registers[3].Value;
            Client.Send_FIM_Client_SetRequest(cur + order);
        }

        public void SendC04()
        {
            Send(C04);
        }

        public void SendC06()
        {
            Send(C06);
        }

        /// <summary>
        /// Called by the 06 request once its reply has been parsed.
        /// </summary>
        public void C06Callback()
        {
            Client.Send_FIM_Client_ResetOk();
        }

        /// <summary>
        /// 由兩個位元組組成數值
        /// </summary>
        /// <param name="bytes">位元組陣列(高位在前)</param>
        public static short FromByteArray(byte[] bytes)
        {
            // The first byte is the high byte: {0x01, 0x02} gives 0x0102, which is 258.
            return FromBytes(bytes[1], bytes[0]);
        }

        /// <summary>
        /// 由高低位元組組成數值
        /// </summary>
        /// <param name="loVal">Low value</param>
        /// <param name="hiVal">High value</param>
        public static short FromBytes(byte loVal, byte hiVal)
        {
            // The cast to short makes a high byte of 0x80 or more negative: 0xFF and 0xFE give -2.
            return (short)((hiVal << 8) | loVal);
        }

        /// <summary>
        /// 將位元組陣列轉為數值陣列
        /// </summary>
        /// <param name="bytes">位元組陣列</param>
        public static short[] ByteToUInt16(byte[] bytes)
        {
            // Each pair of bytes becomes one signed value, high byte first; an odd final byte is
            // ignored, so 5 bytes give 2 values.
            var x = new short[bytes.Length / 2];
            int index = 0;
            for (int i = 0; i < bytes.Length / 2; i++)
            {
                byte[] tempB = new byte[2] { bytes[index], bytes[index + 1] };
                x[i] = FromByteArray(tempB);
                index += 2;
            }

            return x;
        }
    }
}
