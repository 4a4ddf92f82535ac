/*
 * Hosts a LocalhostClient in a window. The client starts on a background task when the form loads
 * and stops when it closes, and its messages are listed with a time stamp. A property grid edits a
 * separate copy of the saved settings; saving writes that copy, hands it to the client and has the
 * client reconfigure from the old settings. A registered window message brings the window back to
 * the front.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using Core.Localhost.Libraries;
using Core.Utility.Xml;

namespace Core.Localhost.Clients
{
    /// <summary>
    /// The main window: runs LocalhostClient with its saved settings, shows its messages and edits its settings.
    /// </summary>
    public class FrmClient : Form
    {
        private readonly ListBox lstMessage = new ListBox { Dock = DockStyle.Fill, HorizontalScrollbar = true };
        private readonly PropertyGrid gridSetting = new PropertyGrid { Dock = DockStyle.Fill };
        private readonly Button btnSaveSetting = new Button { Dock = DockStyle.Bottom, Text = "Lưu cấu hình" };
        private static readonly int imHereMessage = GetImHereMessage();

        public LocalhostClient Client { get; } = new LocalhostClient();

        public FrmClient()
        {
            Text = "XYZ - Máy kiểm vải";
            Width = 1000;
            Height = 600;
            var panel = new Panel { Dock = DockStyle.Right, Width = 360 };
            panel.Controls.Add(gridSetting);
            panel.Controls.Add(btnSaveSetting);
            Controls.Add(lstMessage);
            Controls.Add(panel);

            Client.Config = ReadConfig<LocalhostClient.Setting>.Load(null);
            // A second load, so edits in the grid leave the running client's settings untouched
            // until saved.
            gridSetting.SelectedObject = ReadConfig<LocalhostClient.Setting>.Load(null);
            Client.Message += ShowMessage;
            btnSaveSetting.Click += BtnSaveSetting_Click;
            Load += (s, e) => Task.Run(() => Client.Start());
            FormClosing += (s, e) => Client.Stop();
        }

        /// <summary>
        /// The message id is registered through user32, which only Windows has; elsewhere no message matches.
        /// </summary>
        private static int GetImHereMessage()
        {
            try
            {
                return ReadImHereMessage();
            }
            catch (TypeInitializationException)
            {
                return 0;
            }
        }

        /// <summary>
        /// Kept out of line so that ExternalCaller's type initializer, and its
        /// TypeInitializationException, runs inside GetImHereMessage's try.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static int ReadImHereMessage() => ExternalCaller.ImHereMessage;

        /// <summary>
        /// Message can be raised from the background task running the client, so the line is added
        /// on the UI thread through BeginInvoke; a message arriving before the handle exists or
        /// after disposal is dropped.
        /// </summary>
        private void ShowMessage(string message)
        {
            if (IsHandleCreated && !IsDisposed)
            {
                BeginInvoke(new Action(() => lstMessage.Items.Add(DateTime.Now.ToString("HH:mm:ss") + " " + message)));
            }
        }

        private void BtnSaveSetting_Click(object sender, EventArgs e)
        {
            var oldConfig = Client.Config;
            var newConfig = (LocalhostClient.Setting)gridSetting.SelectedObject;
            ReadConfig<LocalhostClient.Setting>.Save(newConfig);
            Client.Config = newConfig;
            // The grid gets a freshly loaded copy so further edits stay apart from the object now
            // in use; ReConfig runs off the UI thread with the previous settings.
            gridSetting.SelectedObject = ReadConfig<LocalhostClient.Setting>.Load(null);
            Task.Run(() => Client.ReConfig(oldConfig));
        }

        protected override void WndProc(ref Message m)
        {
            // On that message the window is shown, restored from minimized and activated; the
            // message still goes on to the base handler.
            if (imHereMessage != 0 && m.Msg == imHereMessage)
            {
                Show();
                WindowState = FormWindowState.Normal;
                Activate();
            }
            base.WndProc(ref m);
        }
    }
}
