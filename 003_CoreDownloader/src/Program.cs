/*
 * Starts the downloader's Windows Forms interface with visual styles and runs FrmMain until that
 * window closes.
 */
using System;
using System.Windows.Forms;

namespace Core.Downloader
{
    internal static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FrmMain());
        }
    }
}
