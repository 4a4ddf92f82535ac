/*
 * Registers a named window message once, when the class is first used, and posts it with no
 * arguments to every top-level window through the broadcast handle.
 */
using System;

namespace Core.Localhost.Clients
{
    internal class ExternalCaller
    {
        /// <summary>
        /// PostMessage treats this handle value as HWND_BROADCAST and delivers to all top-level
        /// windows.
        /// </summary>
        private const int HwndBroadcast = 0xFFFF;
        internal static readonly int ImHereMessage = RegisterWindowMessage("ImHereMessage");

        [System.Runtime.InteropServices.DllImport("user32", EntryPoint = "PostMessage")]
        private static extern bool PostMessage(IntPtr hwnd, int msg, IntPtr wparam, IntPtr lparam);

        [System.Runtime.InteropServices.DllImport("user32", EntryPoint = "RegisterWindowMessage")]
        private static extern int RegisterWindowMessage(string message);

        internal static void ShowImHereMessage()
        {
            // PostMessage queues the message and returns without waiting for any receiver.
            PostMessage(
                (IntPtr)HwndBroadcast,
                ImHereMessage,
                IntPtr.Zero,
                IntPtr.Zero
                );
        }
    }
}
