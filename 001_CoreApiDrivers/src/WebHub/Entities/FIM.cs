/*
 * Message types for a machine counter flow over the web hub. Client requests identify the caller
 * by an encrypted UserKey plus MachineCode, while Web requests use a plain CompanyId, UserId and
 * MachineCode. Both sides build a Key of the form company_user_machine, so the two Key strings are
 * equal when the decrypted UserKey has two parts.
 */
namespace Core.Api.Drivers.WebHub.Entities
{
    using System.Collections.Generic;
    using Core.Business.Entities.ERP.IPO;
    using Core.Extensions;
    using Core.Web.Api;
    using Newtonsoft.Json;
    public class FIM
    {
        public class Client
        {
            public class Request
            {
                public string UserKey { get; set; }
                public string MachineCode { get; set; }

                /// <summary>
                /// Not serialized and recomputed on each access, which decrypts UserKey every time.
                /// For example, decrypted "12_34" with MachineCode "M1" gives "12_34_M1".
                /// </summary>
                [JsonIgnore]
                public string Key => $"{UserKey.Decrypt()}_{MachineCode}";

                /// <summary>
                /// Splits the decrypted UserKey on '_'. "12_34" gives CompanyId 12 and UserId 34,
                /// while "12" or "12_34_5" gives UserId 0.
                /// </summary>
                public CU GetInfo()
                {
                    var parts = UserKey.Decrypt().Split('_');
                    return new CU()
                    {
                        CompanyId = parts[0].To<int>(),
                        UserId = parts.Length == 2 ? parts[1].To<int>() : 0
                    };
                }

                /// <summary>
                /// Company and user ids recovered from the UserKey.
                /// </summary>
                public class CU
                {
                    public int CompanyId { get; set; }
                    public int UserId { get; set; }
                }
            }

            public class Set
            {
                public class Request : Client.Request
                {
                    /// <summary>
                    /// Nullable, so a client can send a request without a reading.
                    /// </summary>
                    public decimal? Value { get; set; }
                }

                public class Response : ResponseBase
                {
                    /// <summary>
                    /// Flag the server returns with its reply to a Set.
                    /// </summary>
                    public bool RequireReset { get; set; }
                }
            }

            public class ResetOk
            {
                public class Request : Client.Request
                {
                }

                public class Response : ResponseBase
                {
                }
            }

            public class PrintRollResult
            {
                public class Request : Client.Request
                {
                    public IpoFabricMasterGroupInspectionRequestAppearanceTesting.ForPrintRoll Roll { get; set; }
                    /// <summary>
                    /// Tells whether printing the roll succeeded, with an error text alongside.
                    /// </summary>
                    public bool Ok { get; set; }
                    public string ErrorMessage { get; set; }
                }
                public class Response : ResponseBase
                {
                }
            }
        }

        public class Web
        {
            public class Request
            {
                public int CompanyId { get; set; }
                public int UserId { get; set; }
                public string MachineCode { get; set; }

                /// <summary>
                /// Built the same way as the client Key but from plain ids: 12, 34 and "M1" give
                /// "12_34_M1".
                /// </summary>
                [JsonIgnore]
                public string Key => $"{CompanyId}_{UserId}_{MachineCode}";
            }

            public class Get
            {
                public class Request : Web.Request
                {
                }
                public class Response : ResponseBase
                {
                    public decimal? Value { get; set; }
                }
            }

            public class Reset
            {
                public class Request : Web.Request
                {
                }
                public class Response : ResponseBase
                {
                }
            }

            public class PrintRoll
            {
                /// <summary>
                /// Stored as a byte; an unset Cmd means All, since 0 is the default value.
                /// </summary>
                public enum PrintType : byte
                {
                    All = 0,
                    Continue = 1,
                }
                public class Request : Web.Request
                {
                    public int RequestId { get; set; }
                    public List<int> AppearanceTestingIds { get; set; }
                    public int ReceivingId { get; set; }
                    public PrintType Cmd { get; set; }

                }
                public class Response : ResponseBase
                {
                }
            }
        }
    }
}
