using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;

namespace Core.Tests
{
    /// <summary>
    /// Starts stubs/fim_machine (the stand-in of the fabric inspection machine) on a pty pair of its own.
    /// </summary>
    public sealed class MachineStandIn : IDisposable
    {
        private readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "fim-" + Guid.NewGuid().ToString("N"))).FullName;
        private readonly Process process;

        public string PortName => Path.Combine(dir, "ttyClient");

        public MachineStandIn()
        {
            var info = new ProcessStartInfo("bash", "\"" + Path.Combine(ErpServer.RepoRoot, "stubs", "fim_machine", "start.sh") + "\" --registers \"3=120,5=7\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            info.EnvironmentVariables["FIM_DIR"] = dir;
            info.EnvironmentVariables.Remove("LD_PRELOAD");
            process = Process.Start(info);
            while (!(process.StandardOutput.ReadLine() ?? "client port").Contains("client port"))
            {
            }
            new Thread(() => process.StandardOutput.ReadToEnd()) { IsBackground = true }.Start();
        }

        /// <summary>
        /// The frames the machine received, as hex lines ("02 04 03 E8 ...").
        /// </summary>
        public string[] Received()
        {
            var log = Path.Combine(dir, "fim_machine.log");
            if (!File.Exists(log))
            {
                return new string[0];
            }
            using (var reader = new StreamReader(new FileStream(log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                return reader.ReadToEnd().Split('\n').Where(l => l.Contains(" RX ")).Select(l => l.Substring(l.IndexOf(" RX ") + 4).Trim()).ToArray();
            }
        }

        /// <summary>
        /// Sets register values by reply position ("3=120", "5=7"); the running machine picks them up.
        /// </summary>
        public void Set(params string[] values) => Run("python3", "fim_machine.py", "set " + string.Join(" ", values));

        public void Dispose()
        {
            Run("bash", "stop.sh", "");
            process.WaitForExit(5000);
        }

        /// <summary>
        /// Runs a script of stubs/fim_machine on this machine's folder and waits for it.
        /// </summary>
        private void Run(string program, string script, string arguments)
        {
            var info = new ProcessStartInfo(program, "\"" + Path.Combine(ErpServer.RepoRoot, "stubs", "fim_machine", script) + "\" " + arguments) { UseShellExecute = false };
            info.EnvironmentVariables["FIM_DIR"] = dir;
            Process.Start(info).WaitForExit();
        }
    }
}
