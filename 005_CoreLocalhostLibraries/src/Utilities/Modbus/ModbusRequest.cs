/*
 * Describes one Modbus request by its slave address, start address and point count, plus a frame
 * that is built through ModbusCenter.CreateMsg on first read and cached until any of those
 * settings changes. Replies routed here by ModbusCenter are stripped of header and CRC before the
 * subclass handler sees the data. Subclasses fix the function code and choose when the port buffer
 * is discarded; the 04 reply fills the shared registers and the 06 reply notifies the client.
 */
using System.Collections.Generic;
using static Core.Localhost.Libraries.Utilities.Modbus.ModbusCenter;

namespace Core.Localhost.Libraries.Utilities.Modbus
{
    public class ModbusRequest
    {
        private byte slaveAddress;
        private short startAddress;
        private short numberOfPoint;

        private byte[] msg;

        public byte SlaveAddress
        {
            get => slaveAddress;
            set
            {
                // Each setter drops the cached frame, so the next read of Msg rebuilds it with the
                // new values.
                Reset();
                slaveAddress = value;
            }
        }

        /// <summary>
        /// 功能碼
        /// </summary>
        public virtual byte CommandCode { get; }

        public short StartAddress
        {
            get => startAddress;
            set
            {
                Reset();
                startAddress = value;
            }
        }

        public short NumberOfPoint
        {
            get => numberOfPoint;
            set
            {
                Reset();
                numberOfPoint = value;
            }
        }

        private void Reset()
        {
            msg = null;
        }

        public byte[] Msg
        {
            get
            {
                // Building the frame goes through Modbus, so Modbus must be set before Msg is
                // first read.
                if (msg == null)
                {
                    msg= Modbus.CreateMsg(this);
                }
                return msg;
            }
        }

        public ModbusCenter Modbus { get; set; }

        public virtual bool NeedDiscardInBufferAfterRead { get => false; }
        public virtual bool NeedDiscardInBufferBeforeWrite { get => true; }

        public virtual void FormatMsg(List<byte> bytes)
        {
        }

        public void Received(byte[] bytes)
        {
            // Skips slave address, function code and count byte, and drops the two CRC bytes: a
            // 9-byte frame yields 4 data bytes.
            var data = new byte[bytes.Length - 5];       // 减去 spid + cmd + cnt + cls
            System.Array.Copy(bytes, 3, data, 0, data.Length);

            OnReceived(data);
        }

        protected virtual void OnReceived(byte[] data)
        {
        }
    }

    public class ModbusRequest02 : ModbusRequest
    {
        public override byte CommandCode => 0x02;

        protected override void OnReceived(byte[] data)
        {
        }
    }

    public class ModbusRequest04 : ModbusRequest
    {
        public override byte CommandCode => 0x04;

        protected override void OnReceived(byte[] data)
        {
            var values = ModbusCenter.ByteToUInt16(data);

            // Copies no more than the requested points, the decoded values or the 100 registers,
            // starting at register index 0.
            var count = System.Math.Min(NumberOfPoint, System.Math.Min(values.Length, Modbus.Registers.Count));

            for (var i = 0; i < count; ++i)
            {
                Modbus.Registers[i].Value = values[i];
            }
        }
    }

    public class ModbusRequest06 : ModbusRequest
    {
        public override byte CommandCode => 0x06;

        protected override void OnReceived(byte[] data)
        {
            Modbus.C06Callback();
        }

        /// <summary>
        /// Port input is discarded after the reply instead of before the write.
        /// </summary>
        public override bool NeedDiscardInBufferAfterRead => true;
        public override bool NeedDiscardInBufferBeforeWrite => false;

        public override void FormatMsg(List<byte> bytes)
        {
            // This byte is added after the CRC, so it lies outside the checked part of the frame.
            bytes.Add(0);
        }
    }
}
