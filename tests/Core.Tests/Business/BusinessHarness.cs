using System;
using System.IO;
using System.Web.Hosting;

namespace Core.Tests.Business
{
    /// <summary>
    /// A request as the web server hands it to ASP.NET, coming from the given IP address.
    /// </summary>
    public sealed class WebRequestFrom : SimpleWorkerRequest
    {
        private readonly string ip;

        public WebRequestFrom(string ip) : base("/", Path.GetTempPath(), "default.aspx", string.Empty, new StringWriter())
        {
            this.ip = ip;
        }

        public override string GetRemoteAddress() => ip;
    }

    /// <summary>
    /// Runs work in an app domain of its own, which reads the test run's configuration afresh. Under Mono, once
    /// System.Web is used (a request's browser, HttpUtility.UrlEncode), the domain's configuration is read as a web
    /// site's and its appSettings are gone: work that uses System.Web runs here so as not to take them from the
    /// tests after it, and work that reads appSettings runs here so as not to lose them to the tests before it.
    /// </summary>
    public static class OwnDomain
    {
        public static T Run<T>(Func<T> work)
        {
            var domain = AppDomain.CreateDomain("own", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                domain.DoCallBack(new Job<T> { Work = work }.Run);
                return (T)domain.GetData("result");
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        [Serializable]
        private sealed class Job<T>
        {
            public Func<T> Work;

            public void Run() => AppDomain.CurrentDomain.SetData("result", Work());
        }
    }
}
