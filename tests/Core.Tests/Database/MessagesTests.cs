/*
 * Checks the queues of outgoing messages and their senders. Messages inserted into the queue
 * tables are read back through Send<T>.Source.Inst.GetData, which returns those that are due and
 * not yet sent or cancelled, and SaveResult records the outcome of each try. An e-mail is sent
 * through the mailer that a company's settings build, to a local SMTP process started from a
 * Python script. Push notifications are queued from the mobiles of a notification's recipients and
 * posted by the Firebase service to a local HttpListener. A last test covers the typed callback
 * after sending and how send results map to send states.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Net.Sockets;
using System.Threading.Tasks;
using Core.Business.Entities;
using Core.Business.Entities.Acc.Enum;
using Core.Business.Entities.Resource;
using Core.Business.Entities.Send;
using Core.Business.Entities.Send.Enum;
using Newtonsoft.Json.Linq;
using Xunit;
using FcmService = Core.Business.Services.FireBase;

namespace Core.Tests.Database
{
    /// <summary>Outgoing e-mails, SMS and push notifications, through MainDb against the SQL Server replacement,
    /// the SMTP stand-in of stubs/smtp and a local HTTP stand-in of Firebase Cloud Messaging.</summary>
    [Collection("Database")]
    public class MessagesTests
    {
        /// <summary>
        /// Queues an e-mail to one fixed address with the given due time and flags. A null due time
        /// leaves DateNeedSend empty.
        /// </summary>
        private static Email QueueEmail(int company, string subject, DateTime? due, bool sent = false, bool cancel = false, string typeJson = null)
        {
            var email = new Email { CompanyId = company, Subject = subject, Body = "Body of " + subject, ToEmail = "buyer@brand.test", DateNeedSend = due, SendOk = sent, Cancel = cancel, TypeJson = typeJson };
            email.Insert();
            return email;
        }

        [Fact]
        public void Queued_messages_still_to_send_are_read_and_only_their_outcome_is_saved()
        {
            var now = DateTime.Now;
            var late = QueueEmail(320, "Late", now.AddHours(-1));
            QueueEmail(320, "Undated", null);
            QueueEmail(320, "Tomorrow", now.AddDays(1));
            QueueEmail(320, "Sent", now.AddHours(-2), sent: true);
            QueueEmail(320, "Cancelled", now.AddHours(-2), cancel: true);
            new Sms { CompanyId = 320, Message = "Due", ToPhone = "0903000320", DateNeedSend = now.AddMinutes(-5) }.Insert();
            new Sms { CompanyId = 320, Message = "Done", ToPhone = "0903000320", DateNeedSend = now.AddMinutes(-5), SendOk = true }.Insert();

            // Reads only the queue of company 320, so rows that other tests leave in the shared
            // tables don't interfere.
            List<string> Pending() => Send<Email>.Source.Inst.GetData().Where(e => e.CompanyId == 320).Select(e => e.Subject).ToList();
            // Late is past due and Undated has no due time, so both are pending. Tomorrow is not
            // yet due, and Sent and Cancelled are past due but finished. SMS follow the same rule.
            Assert.Equal(new[] { "Late", "Undated" }, Pending());
            Assert.Equal(new[] { "Due" }, Send<Sms>.Source.Inst.GetData().Where(s => s.CompanyId == 320).Select(s => s.Message));

            // A failed try keeps the message queued; a sent one leaves the queue. Only the outcome columns are written.
            late.TotalFail = 1;
            late.Exception = "4.4.1 Connection timed out";
            // The subject edited in memory checks what is written: the row keeps Late after both
            // saves.
            late.Subject = "Edited";
            late.SaveResult();
            // One failure with SendOk still false leaves the e-mail pending.
            Assert.Equal(new[] { "Late", "Undated" }, Pending());
            late.SendOk = true;
            late.TotalSend = 1;
            late.SaveResult();
            Assert.Equal(new[] { "Undated" }, Pending());
            var row = SqlServerReplacement.Rows("SELECT Subject, SendOk, TotalSend, TotalFail, Exception FROM [Send.Emails] WHERE EmailId = @p0", late.EmailId).Rows[0];
            // TotalFail and Exception from the first save survive the second, since the same
            // object is saved twice and only SendOk and TotalSend change between the saves.
            Assert.Equal(("Late", true, 1, 1, "4.4.1 Connection timed out"),
                ((string)row["Subject"], Convert.ToBoolean(row["SendOk"]), Convert.ToInt32(row["TotalSend"]), Convert.ToInt32(row["TotalFail"]), (string)row["Exception"]));
        }

        [Fact]
        public void A_queued_email_goes_out_through_the_mailer_built_from_the_company_settings()
        {
            // The script is given port 0 and prints the port it bound as the text after the last
            // colon of its first output line. Each message it receives is later printed as one
            // JSON line on the same stream.
            var smtp = Process.Start(new ProcessStartInfo("python3", "\"" + Path.Combine(ErpServer.RepoRoot, "stubs", "smtp", "smtp_standin.py") + "\" --port 0")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            });
            try
            {
                var port = int.Parse(smtp.StandardOutput.ReadLine().Split(':').Last());
                var config = new Company.Config.Item
                {
                    EmailHost = "127.0.0.1", EmailPort = port, EmailSendBy = "Acme Garments", EmailCC = "qa@acme.test",
                    EmailFromId = "noreply@acme.test", EmailFromPassword = "s3cret",
                };
                // GetEmailProvider on Gmail returns a GmailProvider whose ShMailer holds the
                // SmtpClient and MailMessage built from the settings. The host and port given are
                // kept and SSL is switched on.
                var mailer = ((GmailProvider)EmailProvider.Gmail.GetEmailProvider(config)).ShMailer;
                Assert.Equal(("127.0.0.1", port, true), (mailer.Smtp.Host, mailer.Smtp.Port, mailer.Smtp.EnableSsl));

                // The sender's part: the queued e-mail is sent with the mailer's account and its outcome saved.
                QueueEmail(321, "PO 321 approved", DateTime.Now.AddMinutes(-1));
                var email = Send<Email>.Source.Inst.GetData().Single(e => e.CompanyId == 321);
                mailer.Smtp.EnableSsl = false; // the stand-in speaks plain SMTP
                // The credentials and sender come from the account the settings put into the
                // mailer, so the user, password and sender received show what the mailer carried.
                mailer.Smtp.Credentials = new NetworkCredential(mailer.EmailFrom, mailer.PasswordEmailFrom);
                mailer.Mail.From = new MailAddress(mailer.EmailFrom, mailer.SendBy);
                mailer.Mail.To.Add(email.ToEmail);
                mailer.Mail.Subject = email.Subject;
                mailer.Mail.Body = email.Body;
                mailer.Smtp.Send(mailer.Mail);
                email.SendOk = true;
                email.TotalSend = 1;
                email.SaveResult();

                // Blocks until the script reports the message. The to list holds the recipient and
                // the company's CC address, which the mailer added to the message itself, since
                // the test adds only the recipient.
                var received = JObject.Parse(smtp.StandardOutput.ReadLine());
                Assert.Equal(("noreply@acme.test", "s3cret", "noreply@acme.test"), ((string)received["user"], (string)received["password"], (string)received["from"]));
                Assert.Equal(new[] { "buyer@brand.test", "qa@acme.test" }, received["to"].Select(t => (string)t));
                Assert.Contains("Subject: PO 321 approved", (string)received["data"]);
                Assert.Contains("Acme Garments", (string)received["data"]);
                // Once SendOk is saved, the e-mail no longer appears among the messages to send.
                Assert.DoesNotContain(Send<Email>.Source.Inst.GetData(), e => e.CompanyId == 321);
            }
            finally
            {
                // Killed in finally, so the SMTP process ends even when an assert fails.
                smtp.Kill();
            }

            // With no host the mailer goes to Gmail on the default port; no provider for Unknown.
            var gmail = ((GmailProvider)EmailProvider.Gmail.GetEmailProvider(new Company.Config.Item())).ShMailer;
            // An empty config gives smtp.gmail.com on port 587 and no CC address.
            Assert.Equal(("smtp.gmail.com", 587, 0), (gmail.Smtp.Host, gmail.Smtp.Port, gmail.Mail.CC.Count));
            Assert.Null(EmailProvider.Unknown.GetEmailProvider(new Company.Config.Item { EmailHost = "127.0.0.1" }));
        }

        /// <summary>
        /// The request the Firebase service sends. The asserts show how it maps to the posted JSON:
        /// DeviceId becomes to, Sound becomes Enabled or Disable, and TypeAction becomes an
        /// integer.
        /// </summary>
        private class Push : FcmService.IRequest
        {
            public string Title { get; set; }
            public string Body { get; set; }
            public string DeviceId { get; set; }
            public bool Sound { get; set; }
            public string Data { get; set; }
            public FcmService.TypeAction TypeAction { get; set; }
        }

        [Fact]
        public void A_notification_is_queued_for_its_recipients_mobiles_and_pushed_to_firebase()
        {
            // A null token writes no mobile row, and an empty token writes one with an empty
            // token. The last login is set that many days back.
            int NewUser(string name, string token, int daysSinceLogin)
            {
                var user = new User { CompanyId = 322, UserName = name };
                user.Insert();
                if (token != null)
                {
                    SqlServerReplacement.Rows("INSERT INTO [Users.Mobiles] (UserId, TokenFireBase, LastLoginDate) VALUES (@p0, @p1, @p2)", user.UserId, token, DateTime.Now.AddDays(-daysSinceLogin));
                }

                return user.UserId;
            }

            int Notify(string title, params int[] users)
            {
                // Inserts the notification and reads its id back in the same batch, then links
                // each recipient to it.
                var id = Convert.ToInt32(SqlServerReplacement.Rows("INSERT INTO Notifications (CompanyId, Title, Content, CreatedDate) VALUES (322, @p0, @p1, NOW()); SELECT LAST_INSERT_ID()", title, "Content of " + title).Rows[0][0]);
                foreach (var user in users)
                {
                    SqlServerReplacement.Rows("INSERT INTO [Notifications.Users] (NotificationId, UserId) VALUES (@p0, @p1)", id, user);
                }

                return id;
            }

            var recent = NewUser("chi.pham", "token-recent", 1);
            var idle = NewUser("dung.vo", "token-idle", 10);
            var noApp = NewUser("em.do", null, 0);
            var noToken = NewUser("giang.ly", "", 0);
            // With 3 days, only the user whose mobile logged in a day ago is queued: the idle one
            // is 10 days out, and users with no mobile row or an empty token get no row. With 0
            // the idle one is queued too, so 0 sets no limit.
            FireBase.Db.Inst.InsertFromNotifycations(Notify("Within 3 days", recent, idle, noApp, noToken), 3);
            FireBase.Db.Inst.InsertFromNotifycations(Notify("Everyone", recent, idle), 0);
            var queued = Send<FireBase>.Source.Inst.GetData().Where(f => f.CompanyId == 322).OrderBy(f => f.FireBaseId).ToList();
            Assert.Equal(new[] { "Within 3 days token-recent", "Everyone token-recent", "Everyone token-idle" }, queued.Select(f => f.Title + " " + f.TokenFireBase));
            // The queued body is the content of the notification.
            Assert.Equal("Content of Everyone", queued[2].Body);

            var port = FreePort();
            using (var fcm = new HttpListener())
            {
                fcm.Prefixes.Add($"http://127.0.0.1:{port}/fcm/send/");
                fcm.Start();
                // FCM_PART is the URL posted to. FCM_TOKEN and SENDER_ID go into the Authorization
                // and Sender headers as key= and id=.
                var service = new FcmService { FCM_PART = $"http://127.0.0.1:{port}/fcm/send/", FCM_TOKEN = "server-key", SENDER_ID = "4242" };
                var push = queued[0];
                // Answer is armed before Send. Send waits for the reply, so the listener must
                // already be taking the request.
                var answer = Answer(fcm, 200, "{\"success\":1}");
                Assert.Equal("{\"success\":1}", service.Send(new Push { Title = push.Title, Body = push.Body, DeviceId = push.TokenFireBase, Sound = true, Data = "https://erp.test/po/322", TypeAction = FcmService.TypeAction.Link }));
                var (headers, body) = answer.Result;
                Assert.Equal(("POST", "application/json", "key=server-key", "id=4242"), (headers[0], headers[1], headers[2], headers[3]));
                Assert.Equal("token-recent", (string)body["to"]);
                Assert.Equal(("Within 3 days", "Content of Within 3 days", "Enabled", "https://erp.test/po/322", 1),
                    ((string)body["notification"]["title"], (string)body["notification"]["body"], (string)body["notification"]["sound"], (string)body["notification"]["data"], (int)body["notification"]["typeAction"]));

                // No device goes to the default topic; an error status from Firebase surfaces as an exception.
                answer = Answer(fcm, 200, "{\"message_id\":7}");
                service.Send(new Push { Title = "Logout", TypeAction = FcmService.TypeAction.Logout });
                // With no DeviceId the message goes to a fixed topic. Sound false gives Disable,
                // and Logout is typeAction 2 against Link's 1.
                Assert.Equal(("/topics/LanmeRex_DaiLy", "Disable", 2), ((string)answer.Result.Item2["to"], (string)answer.Result.Item2["notification"]["sound"], (int)answer.Result.Item2["notification"]["typeAction"]));
                answer = Answer(fcm, 401, "{\"error\":\"Unauthorized\"}");
                // The 401 reply makes Send throw WebException, yet the request still went out with
                // the device token.
                Assert.Throws<WebException>(() => service.Send(new Push { Title = "Denied", DeviceId = "token-idle" }));
                Assert.Equal("token-idle", (string)answer.Result.Item2["to"]);
            }
        }

        /// <summary>
        /// Binds port 0 so the system picks a free port, reads that port, and frees it for the
        /// HttpListener.
        /// </summary>
        private static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>The next request the FCM stand-in receives (method, content type, Authorization, Sender; its JSON body), answered with status and body.</summary>
        private static Task<(string[], JObject)> Answer(HttpListener listener, int status, string reply)
        {
            // The listener is already started, so GetContextAsync takes the next request. The
            // continuation reads the whole body before answering, then replies with the given
            // status and body and closes the response so the sender's call returns.
            return listener.GetContextAsync().ContinueWith(t =>
            {
                var context = t.Result;
                var request = context.Request;
                string body;
                using (var reader = new StreamReader(request.InputStream))
                {
                    body = reader.ReadToEnd();
                }

                var headers = new[] { request.HttpMethod, request.ContentType, request.Headers["Authorization"], request.Headers["Sender"] };
                context.Response.StatusCode = status;
                var bytes = System.Text.Encoding.UTF8.GetBytes(reply);
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
                // The body is parsed after the reply is closed, so a body that is not JSON faults
                // the task after the sender has its answer.
                return (headers, JObject.Parse(body));
            });
        }

        /// <summary>
        /// The typed payload the callback expects; the e-mail's TypeJson is read into it.
        /// </summary>
        private class PoNotice
        {
            public int PurchaseOrderId { get; set; }
            public string Code { get; set; }
        }

        private class RecordingCallback : CallbackProvider<PoNotice>
        {
            public List<(PoNotice, SendResult)> Calls { get; } = new List<(PoNotice, SendResult)>();

            /// <summary>
            /// Records each call's payload and result in call order for the asserts.
            /// </summary>
            protected override void OnCallback(PoNotice data, SendResult result) => Calls.Add((data, result));
        }

        [Fact]
        public void After_sending_the_callback_gets_the_messages_typed_payload_and_the_result_becomes_a_send_state()
        {
            QueueEmail(323, "With payload", DateTime.Now.AddMinutes(-1), typeJson: "{\"PurchaseOrderId\":323,\"Code\":\"PO-323\"}");
            QueueEmail(323, "Without payload", DateTime.Now.AddMinutes(-1));
            var callback = new RecordingCallback();
            // Ordered by id so the e-mail with a payload is called first. The result chosen is Ok
            // when TypeJson is set and Fail otherwise.
            foreach (var email in Send<Email>.Source.Inst.GetData().Where(e => e.CompanyId == 323).OrderBy(e => e.EmailId))
            {
                ((CallbackProvider)callback).Callback(email, email.TypeJson == null ? SendResult.Fail : SendResult.Ok);
            }

            // The non-generic Callback reads the JSON into a PoNotice. Without TypeJson the
            // payload is null and the call still happens.
            Assert.Equal(new[] { "323 PO-323 Ok", "null Fail" }, callback.Calls.Select(c => (c.Item1 == null ? "null" : $"{c.Item1.PurchaseOrderId} {c.Item1.Code}") + " " + c.Item2));

            // No object type names a callback provider: none is run, None included.
            var run = 0;
            // Every ObjectType value, None included, is asked for its callback provider, and the
            // counter shows none is run.
            foreach (ObjectType type in Enum.GetValues(typeof(ObjectType)))
            {
                type.OnCallbackProvider(provider => run++);
            }

            Assert.Equal(0, run);

            // Ok and Fail map to SendOk and SendFail, and Cancel maps to NotSend. The value 9,
            // outside the enum, falls back to Unknown like Unknown itself.
            Assert.Equal(new[] { "Unknown", "SendOk", "SendFail", "NotSend", "Unknown" },
                new[] { SendResult.Unknown, SendResult.Ok, SendResult.Fail, SendResult.Cancel, (SendResult)9 }.Select(r => r.ConvertResult().ToString()));
        }
    }
}
