/*
 * Allows one running client by using a named system mutex: the first process runs the client form,
 * and later processes broadcast the registered message and exit.
 */
using System;
using System.Windows.Forms;
using Core.Localhost.Libraries;
using System.Threading;

namespace Core.Localhost.Clients
{
    internal static class Program
    {
        const string MutexName = "Mutex_Core.Localhost.Clients";
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            bool firstInstance;
            // Initial ownership is granted only when this call creates the mutex; if it already
            // exists, firstInstance is false and this process does not own it.
            using (Mutex m = new Mutex(true, MutexName, out firstInstance))
            {
                if (firstInstance)
                {
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);
                    Application.Run(new FrmClient());

                    // Releasing only after Run returns keeps the mutex held while the form is
                    // open.
                    m.ReleaseMutex();
                }
                else
                {
                    try
                    {
                        // Hiển thị ứng dụng trước đó
                        ExternalCaller.ShowImHereMessage();
                    }
                    catch
                    {
                        MessageBox.Show("Phần mềm Core.Localhost.Clients đã được chạy");

                    }
                }
            }
        }
    }
}
