/*
 * Drives FrmMain through its controls, with a background HttpListener serving a temporary site
 * folder under /clients/ and recording each requested path. Each test gets a fresh temporary tree:
 * a work folder made the current directory, where downloaded files land, and a sibling site folder
 * that Publish fills with version.txt and a v.<version> folder holding the file list and the
 * files. Tests press the download button through Download, close the resulting dialog through
 * Harness.Answer, and check the work folder, the console text and the request log. Dispose
 * restores the current directory, stops the listener and deletes the tree.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Core.Downloader;
using Xunit;
using Harness = Core.Tests.FormHarness<Core.Downloader.FrmMain>;

namespace Core.Tests.Downloader
{
    /// <summary>
    /// FrmMain run as Program.Main runs it, against an update server on 127.0.0.1 that serves a folder.
    /// </summary>
    public sealed class DownloaderTests : IDisposable
    {
        /// <summary>
        /// The work folder sits one level below a unique temporary folder, so site, the test
        /// program and its marker can live beside it and Dispose removes them all by deleting that
        /// parent.
        /// </summary>
        private readonly string work = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "dl-" + Guid.NewGuid().ToString("N"), "work")).FullName;
        private readonly string site;
        private readonly HttpListener listener = new HttpListener();
        private readonly List<string> requests = new List<string>();
        private readonly string url;
        /// <summary>
        /// Saved before the constructor changes the current directory, so Dispose can put it back.
        /// </summary>
        private readonly string previousDirectory = Environment.CurrentDirectory;

        public DownloaderTests()
        {
            site = Directory.CreateDirectory(Path.Combine(work, "..", "site")).FullName;
            // The port comes from FreePort just before binding; the URL ends in a slash because
            // HttpListener prefixes must.
            var port = FreePort();
            url = "http://127.0.0.1:" + port + "/clients/";
            listener.Prefixes.Add(url);
            listener.Start();
            // A background thread, so it does not keep the process alive; between requests it
            // blocks in GetContext.
            new Thread(Serve) { IsBackground = true }.Start();
            // Downloads land relative to the current directory, which is why the asserts look in
            // work.
            Environment.CurrentDirectory = work;
        }

        /// <summary>
        /// Binding port 0 lets the system pick a free port; it is read and released so the caller
        /// can bind it, and the unreachable-server test uses one with nothing listening.
        /// </summary>
        private static int FreePort()
        {
            var socket = new TcpListener(IPAddress.Loopback, 0);
            socket.Start();
            var port = ((IPEndPoint)socket.LocalEndpoint).Port;
            socket.Stop();
            return port;
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                // Closing the listener in Dispose makes GetContext throw, which ends this loop.
                try { context = listener.GetContext(); } catch (Exception) { return; }
                // The decoded path minus the /clients/ prefix, so a request for
                // /clients/v.1.2/full.txt is logged and looked up as v.1.2/full.txt.
                var path = Uri.UnescapeDataString(context.Request.Url.AbsolutePath).Substring("/clients/".Length).TrimStart('/');
                // Locked because this thread adds while test threads read the list.
                lock (requests) requests.Add(path);
                var file = Path.Combine(site, path);
                if (File.Exists(file))
                {
                    var bytes = File.ReadAllBytes(file);
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                }
                else
                {
                    // A missing file answers 404 with an empty body; this is how a listed but
                    // unwritten file fails.
                    context.Response.StatusCode = 404;
                }
                context.Response.Close();
            }
        }

        /// <summary>
        /// version.txt is written at the site root, so each call replaces the version the form
        /// sees; the list and files go into v.&lt;version&gt;, each file holding "content of " plus
        /// its name for the content asserts.
        /// </summary>
        private void Publish(string version, string list, string listName = "update.txt", params string[] files)
        {
            File.WriteAllText(Path.Combine(site, "version.txt"), version);
            var folder = Directory.CreateDirectory(Path.Combine(site, "v." + version)).FullName;
            File.WriteAllText(Path.Combine(folder, listName), list);
            foreach (var file in files)
            {
                File.WriteAllText(Path.Combine(folder, file), "content of " + file);
            }
        }

        /// <summary>
        /// Text of the form's console control, read on the UI thread through On.
        /// </summary>
        private static string Console(Harness h) => h.On(f => h.Get<UILibrary.ShellControl>("console").Text);

        /// <summary>
        /// True once all four inputs are enabled again, which the tests take as the end of a
        /// download run.
        /// </summary>
        private static bool InputsEnabled(Harness h) => h.On(f => h.Get<Button>("btnDownload").Enabled && h.Get<TextBox>("txtLinkDownload").Enabled && h.Get<TextBox>("txtFileExe").Enabled && h.Get<CheckBox>("chkNew").Enabled);

        private void Download(Harness h, string link)
        {
            // Waits for the previous run's worker to finish so the click starts a new run.
            Harness.WaitUntil(() => !h.On(f => h.Get<System.ComponentModel.BackgroundWorker>("worker").IsBusy));
            h.On(f =>
            {
                h.Get<TextBox>("txtLinkDownload").Text = link;
                h.Get<Button>("btnDownload").PerformClick();
            });
        }

        [Fact]
        public void Update_DownloadsTheListedFiles_RenamesConfig_AndStartsTheProgram()
        {
            // Both files as an editor saves them, each line ended by a line break.
            Publish("1.2", "a.dll\nconfig.txt\n", "update.txt", "a.dll", "config.txt", "b.dll");
            // version.txt is rewritten to end in a line break, so the version must still be read
            // as 1.2; full.txt below has no break after its last line.
            File.WriteAllText(Path.Combine(site, "version.txt"), "1.2\n");
            File.WriteAllText(Path.Combine(site, "v.1.2", "full.txt"), "a.dll\nb.dll");
            // The script only touches this marker, so its existence proves the program was
            // started; chmod makes it executable, which needs a Unix-like system with sh and
            // chmod.
            var marker = Path.Combine(work, "..", "started");
            var program = Path.Combine(work, "..", "client.sh");
            File.WriteAllText(program, "#!/bin/sh\ntouch '" + marker + "'\n");
            System.Diagnostics.Process.Start("chmod", "+x " + program).WaitForExit();

            using (var h = new Harness(() => new FrmMain()))
            {
                h.On(f => h.Get<TextBox>("txtFileExe").Text = program);
                Download(h, url);
                // Cancel closes the success dialog without starting the program.
                Assert.Contains("Cập nhật thành công", Harness.Answer("Thông báo", DialogResult.Cancel));

                Assert.Equal("content of a.dll", File.ReadAllText(Path.Combine(work, "a.dll")));
                Assert.Equal("content of config.txt", File.ReadAllText(Path.Combine(work, "config")));
                Assert.False(File.Exists(Path.Combine(work, "config.txt")));
                // b.dll is served but only full.txt lists it, so the update run leaves it out; the
                // two listed files set the progress bar to 2 of 2.
                Assert.False(File.Exists(Path.Combine(work, "b.dll")));
                Assert.Equal(2, h.On(f => h.Get<ProgressBar>("pBar").Value));
                Assert.Equal(2, h.On(f => h.Get<ProgressBar>("pBar").Maximum));
                Assert.Contains("Đã phát hiện ra phiên bản mới nhất là: 1.2", Console(h));
                Assert.Contains("Tải file a.dll thành công", Console(h));
                Assert.Contains("Tải file config.txt thành công", Console(h));

                // "Tải mới" takes full.txt; OK starts the program named in "File chạy" and closes the window.
                h.On(f => h.Get<CheckBox>("chkNew").Checked = true);
                // With chkNew set the list comes from full.txt; OK then starts the program and
                // closes the window, so the wait covers both.
                Download(h, url);
                Harness.Answer("Thông báo", DialogResult.OK);
                Harness.WaitUntil(() => h.Closed && File.Exists(marker));
                Assert.Equal("content of b.dll", File.ReadAllText(Path.Combine(work, "b.dll")));
                Assert.Contains("v.1.2/full.txt", requests);
            }
        }

        [Fact]
        public void Update_StopsAtAMissingFile_OrAPathOutsideTheFolder()
        {
            // Version 2 lists missing.dll, which is never written, between two served files.
            Publish("2", "a.dll\nmissing.dll\nc.dll", "update.txt", "a.dll", "c.dll");
            // This call leaves version.txt at 3, which is why the first run writes 2 back before
            // starting.
            Publish("3", "../outside.dll\nc.dll", "full.txt", "c.dll");
            // A real file at the site root, so a request that reached it would succeed.
            File.WriteAllText(Path.Combine(site, "outside.dll"), "x");

            using (var h = new Harness(() => new FrmMain()))
            {
                File.WriteAllText(Path.Combine(site, "version.txt"), "2");
                Download(h, url);
                // The run stops at the first failed file: a.dll before it is kept and c.dll after
                // it is never fetched.
                Harness.WaitUntil(() => InputsEnabled(h) && Console(h).Contains("không thành công"));
                Assert.Contains("Tải file missing.dll không thành công", Console(h));
                Assert.True(File.Exists(Path.Combine(work, "a.dll")));
                Assert.False(File.Exists(Path.Combine(work, "missing.dll")));
                Assert.False(File.Exists(Path.Combine(work, "c.dll")));

                File.WriteAllText(Path.Combine(site, "version.txt"), "3");
                h.On(f => h.Get<CheckBox>("chkNew").Checked = true);
                Download(h, url);
                Harness.WaitUntil(() => InputsEnabled(h) && Console(h).Contains("không thành công"));
                Assert.Contains("Tải file ../outside.dll không thành công", Console(h));
                // Nothing is written outside work, and c.dll is again not reached after the
                // failing line.
                Assert.False(File.Exists(Path.Combine(work, "..", "outside.dll")));
                Assert.False(File.Exists(Path.Combine(work, "c.dll")));
                // Removing the literal ../outside.dll text leaves any other request that named
                // outside.dll, such as one resolved to the site root; none may remain.
                Assert.DoesNotContain("outside.dll", string.Join(" ", requests).Replace("../outside.dll", ""));
                // A failed run leaves the window open.
                Assert.False(h.Closed);
            }
        }

        [Fact]
        public void Update_FromAnUnreachableServer_ShowsTheError()
        {
            using (var h = new Harness(() => new FrmMain()))
            {
                // A fresh free port with nothing listening, so the connection fails.
                Download(h, "http://127.0.0.1:" + FreePort() + "/");
                // The error dialog's text is also written to the console once the inputs are
                // enabled again.
                Assert.Contains("Không tìm thấy nội dung cần cập nhật.", Harness.Answer("Lỗi", DialogResult.OK));
                Harness.WaitUntil(() => InputsEnabled(h));
                Assert.Contains("Không tìm thấy nội dung cần cập nhật.", Console(h));
            }
        }

        [Fact]
        public void Settings_AreSaved_ShownAtTheNextStart_AndAutoStartDownloads()
        {
            Publish("4", "a.dll", "update.txt", "a.dll");
            using (var h = new Harness(() => new FrmMain()))
            {
                h.On(f =>
                {
                    h.Get<TextBox>("txtLinkDownload").Text = url;
                    h.Get<TextBox>("txtFileExe").Text = "other.exe";
                    h.Get<CheckBox>("chkAutoStart").Checked = true;
                });
                // The menu saves link, program and auto-start; the next form reads them at start.
                h.Click("MiSaveConfig");
                Assert.Contains("Cập nhật cấu hình thành công", Console(h));
            }

            using (var h = new Harness(() => new FrmMain()))
            {
                // With auto-start saved, the new form downloads on its own, so the success dialog
                // comes without a click.
                Assert.Contains("Cập nhật thành công", Harness.Answer("Thông báo", DialogResult.Cancel));
                Assert.Equal(url, h.On(f => h.Get<TextBox>("txtLinkDownload").Text));
                Assert.Equal("other.exe", h.On(f => h.Get<TextBox>("txtFileExe").Text));
                Assert.True(h.On(f => h.Get<CheckBox>("chkAutoStart").Checked));
                Assert.True(File.Exists(Path.Combine(work, "a.dll")));
            }
        }

        [Fact]
        public void Menu_SwitchesTheButton_ShowsAbout_AndExits()
        {
            using (var h = new Harness(() => new FrmMain()))
            {
                // The default link is an https address, not the local server.
                Assert.StartsWith("https://", h.On(f => h.Get<TextBox>("txtLinkDownload").Text));
                h.On(f => h.Get<CheckBox>("chkNew").Checked = true);
                Assert.Equal("Tải phần mềm", h.On(f => h.Get<Button>("btnDownload").Text));
                h.On(f => h.Get<CheckBox>("chkNew").Checked = false);
                Assert.Equal("Tải bản cập nhật", h.On(f => h.Get<Button>("btnDownload").Text));

                // Queued with BeginInvoke rather than run through On, so this thread is free to
                // answer the modal dialog the click opens.
                h.Form.BeginInvoke(new Action(() => h.Get<ToolStripItem>("MiAboutUs").PerformClick()));
                Assert.Contains("Bản quyền thuộc về XYZ", Harness.Answer("", DialogResult.OK));
                Harness.WaitUntil(() => Console(h).Contains("Bản quyền thuộc về XYZ"));

                // The exit menu item closes the window.
                h.Click("MiExit");
                Harness.WaitUntil(() => h.Closed);
            }
        }

        public void Dispose()
        {
            // Restored first, since the folder about to be deleted is the current directory until
            // then.
            Environment.CurrentDirectory = previousDirectory;
            // Closing ends the Serve loop through the exception GetContext throws.
            listener.Close();
            // Deletes work, site, script and marker together; an IOException leaves the tree
            // behind rather than failing the test.
            try { Directory.Delete(Path.Combine(work, ".."), true); } catch (IOException) { }
        }
    }
}
