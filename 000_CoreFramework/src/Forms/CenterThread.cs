using System;
using System.Collections.Generic;
using System.Threading;

namespace Core.Forms
{
    /// <summary>
    /// A worker of a center, running on its own background thread.
    /// </summary>
    public abstract class CenterThread<TCenter>
    {
        private Thread thread;
        protected readonly ManualResetEvent Stopping = new ManualResetEvent(false);

        public TCenter Center { get; set; }

        public void Start()
        {
            Stopping.Reset();
            thread = new Thread(Run) { IsBackground = true, Name = GetType().Name };
            thread.Start();
        }

        public void Stop()
        {
            Stopping.Set();
            if (thread != null && thread != Thread.CurrentThread)
            {
                thread.Join(5000);
            }
        }

        protected abstract void Run();

        /// <summary>
        /// A worker that runs each control's RunInFirst at once, then wakes once a second and runs each control whose
        /// Time (in milliseconds) has passed since its last run; so a Time under a second runs on every tick.
        /// </summary>
        public class WorkerOneSecond : CenterThread<TCenter>
        {
            public List<Control> ControlsRun { get; } = new List<Control>();

            public void Add<T>() where T : Control, new()
            {
                ControlsRun.Add(new T { Worker = this });
            }

            protected override void Run()
            {
                foreach (var control in ControlsRun)
                {
                    Guard(control, control.RunInFirst);
                }

                var lastRun = new Dictionary<Control, DateTime>();
                while (!Stopping.WaitOne(1000))
                {
                    foreach (var control in ControlsRun)
                    {
                        if (!lastRun.TryGetValue(control, out var last) || (DateTime.Now - last).TotalMilliseconds >= control.Interval)
                        {
                            lastRun[control] = DateTime.Now;
                            Guard(control, control.RunWork);
                        }
                    }
                }

                foreach (var control in ControlsRun)
                {
                    Guard(control, control.StopRun);
                }
            }

            private void Guard(Control control, Action action)
            {
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    (Center as IErrorLog)?.WriteLogError(control.GetType().Name, ex);
                }
            }

            /// <summary>
            /// One job of a worker, run every Time milliseconds.
            /// </summary>
            public abstract class Control
            {
                public WorkerOneSecond Worker { get; internal set; }

                protected virtual int Time => 1000;

                internal int Interval => Time;

                protected abstract void Work();

                internal void RunWork() => Work();

                public virtual void RunInFirst()
                {
                }

                public virtual void StopRun()
                {
                }
            }
        }
    }
}
