/*
 * Updates a program's files from a web server, using a form whose settings are loaded at startup
 * and saved on request. Loading fills the inputs and, when auto-start is set, runs the download
 * button's handler. That handler disables the inputs and starts a background worker. The worker
 * reads the latest version, then that version's file list, and downloads each listed file into the
 * working directory, sending log lines and progress to the UI thread. It re-enables the inputs
 * when done and, on full success, offers to launch the configured executable.
 */
using System;
using System.Windows.Forms;
using Core.Downloader.Properties;
using System.Net;
using System.IO;
using System.Diagnostics;
using System.Xml.Serialization;
using Core.Utility.Xml;

namespace Core.Downloader
{
    public partial class FrmMain : Form
    {
        protected UILibrary.ShellControl console;
        public FrmMain()
        {
            InitializeComponent();
            
        }

        private void FrmMain_Load(object sender, EventArgs e)
        {
            console.WriteText("Chương trình tải tệp cập nhật phiên bản của XYZ");
            console.NewLine();

            // Values read here only fill the inputs; the worker and launch step read the text
            // boxes, not this object.
            var setting = ReadConfig<Setting>.Load(null);
            txtLinkDownload.Text = setting.LinkDowload;
            chkAutoStart.Checked = setting.AutoStart;
            txtFileExe.Text = setting.FileExe;
            // Auto-start goes through the click handler so the inputs are disabled before the
            // worker starts, as with a manual click.
            if (setting.AutoStart)
                BtnDownload_Click(this.btnDownload, e);
        }

        /// <summary>
        /// Without the cast this call would pick this same overload and recurse forever. The cast
        /// sends it to Control.Invoke, which blocks the worker until the UI thread has run the
        /// action.
        /// </summary>
        public void Invoke(Action action)
        {
            Invoke((Delegate)action);
        }

        private void Worker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            bool success = true;
            try
            {
                this.Invoke(new Action(() => this.console.Clear()));
                string serverUrl = this.txtLinkDownload.Text;
                using (var client = new WebClient())
                {
                    this.Invoke(new Action(() =>
                    {
                        console.WriteText("Đang tìm phiên bản cập nhật mới nhất...");
                        console.NewLine();
                    }));
                    // serverUrl is joined without a separator, so "version.txt" lands under it
                    // only when it ends with "/". With version "1.2" the files come from serverUrl
                    // + "/v.1.2/".
                    var latestVersion = client.DownloadString(serverUrl + "version.txt").Trim();
                    this.Invoke(new Action(() =>
                    { 
                        console.WriteText("Đã phát hiện ra phiên bản mới nhất là: " + latestVersion);
                        console.NewLine();
                    }));
                    var versionUrl = serverUrl + "/v." + latestVersion +"/";
                    // The new-install checkbox picks the full file list; otherwise only the update
                    // list is fetched.
                    var fileListUrl = this.chkNew.Checked ? (versionUrl + "full.txt") : (versionUrl + "update.txt");
                    // Each non-empty line is a relative path, used both under versionUrl and as
                    // the local destination.
                    var files = client.DownloadString(fileListUrl).Split(new string[] { Environment.NewLine, "\n", "\"r" }, StringSplitOptions.RemoveEmptyEntries);
                    this.Invoke(new Action(() =>
                    {
                        this.pBar.Maximum = files.Length;
                    }));
                    // The loop variable i is shared by the lambdas below, but each Invoke finishes
                    // before the loop moves on, so the progress bar gets this pass's i + 1.
                    for (int i = 0; i < files.Length; i++)
                    {
                        string file = files[i];
                        try
                        {
                            this.Invoke(new Action(() =>
                            {
                                console.WriteText("Đang thực hiện tải file " + file);
                                console.NewLine();
                            }));
                            // A listed path that resolves outside the working directory throws
                            // here, before anything is written, and is reported by the per-file
                            // catch.
                            EnsureInsideWorkingFolder(file);
                            client.DownloadFile(versionUrl + file, file);
                            // Any path containing "config.txt" is renamed after download, for
                            // example "app/config.txt" becomes "app/config". The old target is
                            // deleted first because File.Move throws if the destination exists.
                            if (file.LastIndexOf("config.txt") >= 0)
                            {
                                var target = file.Replace("config.txt", "config");
                                EnsureInsideWorkingFolder(target);
                                if (File.Exists(target))
                                    File.Delete(target);
                                File.Move(file, target);
                            }
                            this.Invoke(new Action(() =>
                            {
                                console.WriteText("Tải file " + file + " thành công");
                                console.NewLine();
                                this.pBar.Value = i + 1;
                            }));
                        }
                        catch (Exception ex)
                        {
                            success = false;
                            this.Invoke(new Action(() =>
                            {
                                console.WriteText("Tải file " + file + " không thành công");
                                console.NewLine();
                                console.WriteText(ex.Message);
                                console.NewLine();
                            }));
                            // The first failed file ends the run, and files already downloaded
                            // stay in place.
                            break;
                        }
                    }
                }
            }catch(Exception ex)
            {
                // Reached when the version or file list cannot be fetched, which the message
                // treats as nothing to update.
                success = false;
                this.Invoke(new Action(() =>
                {
                    console.WriteText("Không tìm thấy nội dung cần cập nhật.");
                    console.NewLine();
                    console.WriteText(ex.Message);
                    console.NewLine();
                    MessageBox.Show("Không tìm thấy nội dung cần cập nhật.", "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }));
            }
            finally
            {
                // Undoes the disabling done in BtnDownload_Click, whatever the outcome.
                this.Invoke(new Action(() =>
                {
                    this.txtFileExe.Enabled = this.txtLinkDownload.Enabled = this.chkNew.Enabled = this.btnDownload.Enabled = true;
                }));
            }
            if(success)
            {
                if (MessageBox.Show("Cập nhật thành công. Bạn có muốn bật phần mềm của XYZ luôn không?", "Thông báo", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                {
                    // A relative executable name resolves against the current directory, where the
                    // files were just written.
                    Process.Start(this.txtFileExe.Text);
                    this.Invoke(new Action(() => this.Close()));
                }
            }
        }


        /// <summary>
        /// Appending a trailing separator to the base stops "C:\app2\x" from passing as inside
        /// "C:\app". For "..\x.dll" the full path leaves the base and the method throws.
        /// </summary>
        private static void EnsureInsideWorkingFolder(string file)
        {
            var baseDir = Path.GetFullPath(Environment.CurrentDirectory).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            var full = Path.GetFullPath(Path.Combine(baseDir, file));
            if (!full.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
                throw new InvalidOperationException("Đường dẫn tệp nằm ngoài thư mục chương trình: " + file);
        }

        private void BtnDownload_Click(object sender, EventArgs e)
        {

            // Disabled inputs keep the settings fixed during a run and stop a second
            // RunWorkerAsync while the worker is busy, which would throw.
            this.txtFileExe.Enabled = this.txtLinkDownload.Enabled = this.chkNew.Enabled = this.btnDownload.Enabled = false;
            worker.RunWorkerAsync();
        }

        private void ChkNew_CheckedChanged(object sender, EventArgs e)
        {
                if (chkNew.Checked)
                btnDownload.Text = "Tải phần mềm";
            else
                btnDownload.Text = "Tải bản cập nhật";

        }

        /// <summary>
        /// The new-install choice is not part of the saved settings.
        /// </summary>
        private void MiSaveConfig_Click(object sender, EventArgs e)
        {
            var setting = new Setting();
            setting.LinkDowload = txtLinkDownload.Text;
            setting.AutoStart = chkAutoStart.Checked;
            setting.FileExe = txtFileExe.Text;
            ReadConfig<Setting>.Save(setting);
            this.console.WriteText("Cập nhật cấu hình thành công");
            this.console.NewLine();
        }

        /// <summary>
        /// The initializers supply a download link and executable name for a new instance. Each
        /// property is stored as an XML element.
        /// </summary>
        public class Setting : ConfigBase
        {
            public Setting()
            {

            }
            [XmlElement]
            public string LinkDowload { get; set; } = "https://erp.example/clients/";
            [XmlElement]
            public bool AutoStart { get; set; }
            [XmlElement]
            public string FileExe { get; set; } = "Core.Localhost.Clients.exe";

        }

        private void MiAboutUs_Click(object sender, EventArgs e)
        {
            MessageBox.Show("Bản quyền thuộc về XYZ");
            this.console.WriteText("Bản quyền thuộc về XYZ");
            this.console.NewLine();
        }

        private void MiExit_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
