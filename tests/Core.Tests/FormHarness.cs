/*
 * Opens a WinForms form on one shared UI thread running Application.Run and waits until the form
 * is shown. A test can then read the form's fields by reflection, run code on its thread, click
 * tool strip items and answer windows by caption. The assembly attribute turns off parallel test
 * runs, so harnesses don't share the static host thread and Application.OpenForms at the same
 * time.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Core.Tests
{
    /// <summary>
    /// Runs a form on its own UI thread with Application.Run, as a program does, and lets a test act on it.
    /// </summary>
    public sealed class FormHarness<TForm> : IDisposable where TForm : Form
    {
        /// <summary>
        /// One UI thread for the whole run: Mono's WinForms posts BackgroundWorker completions to the first UI
        /// thread only.
        /// </summary>
        private static readonly Control Host = StartHost();
        /// <summary>
        /// Set by the form's Shown event; the constructor waits on it.
        /// </summary>
        private readonly ManualResetEventSlim shown = new ManualResetEventSlim();
        public TForm Form { get; private set; }

        private static Control StartHost()
        {
            Control host = null;
            var ready = new ManualResetEventSlim();
            var thread = new Thread(() =>
            {
                host = new Control();
                // Creating the handle lets BeginInvoke marshal work to this thread before any form
                // exists.
                host.CreateControl();
                ready.Set();
                Application.Run();
            });
            // WinForms needs a single-threaded apartment.
            thread.SetApartmentState(ApartmentState.STA);
            // A background thread lets the test process end while Application.Run is still
            // looping.
            thread.IsBackground = true;
            thread.Start();
            // Waiting here makes the returned host the one the thread assigned, rather than null.
            ready.Wait();
            return host;
        }

        public FormHarness(Func<TForm> create)
        {
            // The form is created and shown on the UI thread, so its handle belongs to that
            // thread. Form stays unset on the test thread until shown is signalled.
            Host.BeginInvoke(new Action(() =>
            {
                Form = create();
                Form.Shown += (s, e) => shown.Set();
                Form.Show();
            }));
            // Fails the test if the form has not been shown within 20 seconds.
            Assert.True(shown.Wait(20000), "the form did not open");
        }

        public bool Closed => Form.IsDisposed;

        /// <summary>
        /// Reads the field by name on the calling thread. An unknown name makes GetField return
        /// null, and the call then throws.
        /// </summary>
        public T Get<T>(string field) => (T)typeof(TForm).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(Form);

        public T On<T>(Func<TForm, T> action) => (T)Form.Invoke(new Func<T>(() => action(Form)));

        public void On(Action<TForm> action) => Form.Invoke(new Action(() => action(Form)));

        /// <summary>
        /// Get runs inside On, so the field is read and clicked on the UI thread. The field must
        /// hold a ToolStripItem.
        /// </summary>
        public void Click(string field) => On(f => Get<ToolStripItem>(field).PerformClick());

        /// <summary>
        /// Waits for a message box (or other window) with the caption, gives back its text and answers it.
        /// </summary>
        public static string Answer(string caption, DialogResult result, int timeoutMs = 20000)
        {
            // Polls Application.OpenForms every 50 ms. The method is static, so it also finds
            // boxes that no harness opened.
            var end = DateTime.Now.AddMilliseconds(timeoutMs);
            while (DateTime.Now < end)
            {
                var box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == caption && f.Visible);
                if (box != null)
                {
                    string text = null;
                    box.Invoke(new Action(() =>
                    {
                        // Joins the texts of the box's child controls and appends its private
                        // msgbox_text field when the box's type has one.
                        text = string.Join("\n", box.Controls.Cast<Control>().Select(c => c.Text)) + GetMessage(box);
                        // Setting DialogResult closes a modal form and hands that result to the
                        // code that opened it.
                        box.DialogResult = result;
                    }));
                    return text;
                }
                Thread.Sleep(50);
            }
            throw new TimeoutException("no window '" + caption + "'");
        }

        private static string GetMessage(Form box)
        {
            var field = box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            return field == null ? string.Empty : "\n" + field.GetValue(box);
        }

        /// <summary>
        /// Checks the condition on the test thread every 50 ms and fails the test once the timeout
        /// passes.
        /// </summary>
        public static void WaitUntil(Func<bool> condition, int timeoutMs = 20000)
        {
            var end = DateTime.Now.AddMilliseconds(timeoutMs);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Thread.Sleep(50);
            }
        }

        public void Dispose()
        {
            if (!Form.IsDisposed)
            {
                // The InvalidOperationException is swallowed, so a form closed between the check
                // and the Invoke does not fail the test.
                try { On(f => f.Close()); } catch (InvalidOperationException) { }
            }
        }
    }
}
