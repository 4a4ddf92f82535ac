/*
 * Sends one push notification to the Firebase Cloud Messaging HTTP endpoint and returns the raw
 * response body. Send packs an IRequest into NotificationObject and NotificationData, serializes
 * it to JSON, and posts it to FCM_PART with headers built from FCM_TOKEN and SENDER_ID. These
 * three properties must be set before Send is called. Requests without a device id go to
 * DEFAULT_TO.
 */
using System.IO;
using System.Net;
using System.Web.Script.Serialization;

namespace Core.Business.Services
{
    // Định nghĩa kết nối đối tượng của Json khi gửi API đến Google
    // xem một cái mẫu trên trang web của Google
    // https://firebase.google.com/docs/cloud-messaging/http-server-ref
    public class FireBase
    {
        /// <summary>
        /// Topic path used as the recipient when a request's DeviceId is null or empty.
        /// </summary>
        public string DEFAULT_TO { get; set; } = "/topics/LanmeRex_DaiLy";
        public string FCM_PART { get; set; }
        public string BASE_PART { get; set; }
        public string FCM_TOKEN { get; set; }
        public string SENDER_ID { get; set; }

        public string Send(IRequest request)
        {
            var tRequest = WebRequest.Create(FCM_PART);
            tRequest.Method = "post";
            tRequest.ContentType = "application/json";
            // The lower-case property names become the JSON keys, because JavaScriptSerializer
            // writes names as declared. Sound true gives "Enabled" and false gives "Disable".
            var objNotification = new NotificationObject
            {
                to = string.IsNullOrEmpty(request.DeviceId) ? DEFAULT_TO : request.DeviceId,
                notification = new NotificationData
                {
                    title = request.Title,
                    body = request.Body,
                    data = request.Data,
                    typeAction = (byte)request.TypeAction,
                    sound = request.Sound ? "Enabled" : "Disable"
                }
            };
            var jss = new JavaScriptSerializer();
            var json = jss.Serialize(objNotification);
            var byteArray = System.Text.Encoding.UTF8.GetBytes(json);
            // Each header is added as a whole "Name: value" string, which WebHeaderCollection
            // splits at the colon.
            tRequest.Headers.Add($"Authorization: key={FCM_TOKEN}");
            tRequest.Headers.Add($"Sender: id={SENDER_ID}");
            // This must be set before GetRequestStream. It is the UTF-8 byte count, which is
            // larger than json.Length when the text has non-ASCII characters.
            tRequest.ContentLength = byteArray.Length;
            using (var dataStream = tRequest.GetRequestStream())
            {
                dataStream.Write(byteArray, 0, byteArray.Length);

                // The response is requested only after the body is written; a non-success status
                // makes GetResponse throw WebException, which Send doesn't catch.
                using (var tResponse = tRequest.GetResponse())
                {
                    using (var dataStreamResponse = tResponse.GetResponseStream())
                    {
                        using (var tReader = new StreamReader(dataStreamResponse))
                        {
                            return tReader.ReadToEnd();
                        }
                    }
                }
            }
        }

        public class NotificationObject
        {
            public string to { get; set; }
            public NotificationData notification { get; set; }
        }

        public class NotificationData
        {
            public string title { get; set; }
            public string body { get; set; }
            public string sound { get; set; }
            public string data { get; set; }
            //1: Mở link
            //2: Đăng xuất về màn hình mở đầu
            public byte typeAction { get; set; }
        }

        /// <summary>
        /// Callers implement this; TypeAction is cast to byte for the payload, so its values must
        /// stay within 0 to 255.
        /// </summary>
        public interface IRequest
        {
            string Title { get; }
            string Body { get; }
            string DeviceId { get; }
            bool Sound { get; }
            string Data { get; }
            TypeAction TypeAction { get; }
        }

        public enum TypeAction
        {
            Unknown = 0,
            Link = 1,
            Logout = 2,
            OrderChangeStatus = 3,
            PartnerReceiveCommision = 4,
            BackWallet = 5
        }
    }
}
