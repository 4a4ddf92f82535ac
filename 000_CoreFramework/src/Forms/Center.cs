using System;
using System.Collections.Generic;
using System.Linq;

namespace Core.Forms
{
    /// <summary>
    /// Runs a program's plays (listed by [PlayInfo] on the center's class) and its worker threads.
    /// </summary>
    public abstract class Center<TWorker, TCenter> : IErrorLog
        where TWorker : CenterThread<TCenter>
        where TCenter : Center<TWorker, TCenter>
    {
        private readonly List<Play> plays = new List<Play>();

        public virtual bool IsDebug { get; set; }

        public virtual bool IsNeedShowMessage { get; set; } = true;

        public virtual bool NeedWriteLogError { get; set; } = true;

        public List<CenterThread<TCenter>> Workers { get; } = new List<CenterThread<TCenter>>();

        /// <summary>
        /// Raised by ShowMessage when IsNeedShowMessage is on; the window that hosts the center shows it.
        /// </summary>
        public event Action<string> Message;

        public void ShowMessage(string message)
        {
            if (IsNeedShowMessage)
            {
                Message?.Invoke(message);
            }
        }

        /// <summary>
        /// Creates and starts a worker thread.
        /// </summary>
        public void AddWorker<T>() where T : CenterThread<TCenter>, new()
        {
            var worker = new T { Center = (TCenter)this };
            Workers.Add(worker);
            worker.Start();
        }

        /// <summary>
        /// Starts the plays in Stt order; a play that fails is reported and the others still start.
        /// </summary>
        public void Start()
        {
            var infos = GetType().GetCustomAttributes(typeof(PlayInfoAttribute), true).Cast<PlayInfoAttribute>().OrderBy(p => p.Stt);
            foreach (var info in infos)
            {
                var play = (Play)Activator.CreateInstance(info.TypePlay);
                play.Center = (TCenter)this;
                plays.Add(play);
                Run(play.Start, info.TypePlay.Name);
            }
        }

        /// <summary>
        /// Stops the plays in reverse order, then the workers.
        /// </summary>
        public void Stop()
        {
            for (int i = plays.Count - 1; i >= 0; i--)
            {
                Run(plays[i].Stop, plays[i].GetType().Name);
            }
            plays.Clear();

            foreach (var worker in Workers)
            {
                worker.Stop();
            }
            Workers.Clear();
        }

        internal void Run(Action action, string name)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                WriteLogError(name, ex);
            }
        }

        public void WriteLogError(string name, Exception ex)
        {
            if (NeedWriteLogError)
            {
                ShowMessage(name + ": " + (IsDebug ? ex.ToString() : ex.GetBaseException().Message));
            }
        }

        /// <summary>
        /// A part of the program that the center starts and stops.
        /// </summary>
        public abstract class Play
        {
            public TCenter Center { get; internal set; }

            public virtual void Start()
            {
            }

            public virtual void Stop()
            {
            }
        }
    }
}
