/*
 * Runs the repository's Python ERP server script as a child process on a port it picks itself, and
 * reads the address from the script's first output line. Tests use BaseUrl, Control for calls
 * under control/, and Received for the bodies sent to an API path. Dispose kills the process if it
 * is still running and disposes the HTTP client.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json.Linq;

namespace Core.Tests
{
    /// <summary>
    /// Starts stubs/erp_server (the stand-in of the ERP's API and machine hub) on a free 127.0.0.1 port.
    /// </summary>
    public sealed class ErpServer : IDisposable
    {
        private readonly Process process;
        private readonly HttpClient http = new HttpClient();

        public string BaseUrl { get; }

        public ErpServer()
        {
            var script = Path.Combine(RepoRoot, "stubs", "erp_server", "erp_server.py");
            // Port 0 leaves the choice of a free port to the script. The quotes keep a script path
            // with spaces as one argument.
            process = Process.Start(new ProcessStartInfo("python3", "\"" + script + "\" --port 0 --quiet --disconnect-timeout 3")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            // Blocks until the first line arrives and cuts off the "listening " prefix by its
            // length. If the script exits without printing, ReadLine gives null and Substring
            // throws.
            var first = process.StandardOutput.ReadLine();
            BaseUrl = "http://" + first.Substring("listening ".Length) + "/";
        }

        public static string RepoRoot
        {
            get
            {
                // Walks up from the test binaries' folder to the first folder holding Core.sln. If
                // no such folder exists, dir becomes null and the loop throws.
                var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
                while (!File.Exists(Path.Combine(dir.FullName, "Core.sln")))
                {
                    dir = dir.Parent;
                }
                return dir.FullName;
            }
        }

        public JToken Control(string path, object body = null)
        {
            // Sends a GET when there is no body and a JSON POST when there is one, blocking on
            // .Result. The reply is parsed as JSON whatever its status code.
            var response = body == null
                ? http.GetAsync(BaseUrl + "control/" + path).Result
                : http.PostAsync(BaseUrl + "control/" + path, new StringContent(JToken.FromObject(body).ToString(), Encoding.UTF8, "application/json")).Result;
            return JToken.Parse(response.Content.ReadAsStringAsync().Result);
        }

        /// <summary>
        /// The bodies the stand-in received on an API path, oldest first.
        /// </summary>
        public JArray Received(string apiPath)
        {
            var bodies = new JArray();
            // The API path goes into the query string unescaped.
            foreach (var request in Control("received?path=" + apiPath)["requests"])
            {
                bodies.Add(request["body"]);
            }
            return bodies;
        }

        public void Dispose()
        {
            if (!process.HasExited)
            {
                process.Kill();
            }
            http.Dispose();
        }
    }
}
