using Core.Web.WebBase;
using System;
using System.Net.Sockets;

namespace Core.Business
{
    /// <summary>
    /// object + key info connect
    /// </summary>
    public class UserDevice // save user info and socket to search
    {
        /// <summary>
        /// Key để đưa vào bộ nhớ
        /// </summary>
        public int UserId { get; set; }
        public DeviceType Device { get; set; }
        public static UserDevice Empty = new UserDevice();

        /// <summary>
        /// Format is UserId-DeviceByte. For example, user 42 on device 3 gives "42-3", which the
        /// implicit conversion parses back.
        /// </summary>
        public override string ToString() => $"{UserId}-{(byte)Device}";

        /// <summary>
        /// With no device part, Device keeps its default. A non-numeric part throws
        /// FormatException.
        /// </summary>
        public static implicit operator UserDevice(string ud)
        {
            var s = ud.Split('-');

            var userDevice = new UserDevice { UserId = Convert.ToInt32(s[0]) };

            if (s.Length >= 2)
                userDevice.Device = (DeviceType)Convert.ToByte(s[1]);

            return userDevice;
        }
    }
}
