//using Core.Business.Entities.CRM.ValueObjects;
using Core.DataBase.ADOProvider;
using Core.Utility;
using Core.Utility.Json;
using Newtonsoft.Json;
using System;

namespace Core.Business.Entities.CRM
{
    public partial class Partner
    {
        /// <summary>
        /// Api is only a namespace-like container for the read model below and keeps no state of
        /// its own.
        /// </summary>
        public class Api
        {
            /// <summary>
            /// PartnerInfo is a flat result shape filled from the rows of two stored procedures and
            /// returned to API callers; the partner, company, contact, address and summary columns
            /// all arrive in one row.
            /// </summary>
            public class PartnerInfo
            {
                public int PartnerId { get; set; }
                public string Name { get; set; }
                public string Code { get; set; }
                public string Address { get; set; }
                public string Phone { get; set; }
                public string Email { get; set; }
                public string TaxCode { get; set; }
                public string CompanyName { get; set; }
                public string ContactName { get; set; }
                public string Deputy { get; set; }
                /// <summary>
                /// Anniversary is nullable, so it goes through the Null variant of
                /// DateToLongConverter when serialized to JSON.
                /// </summary>
                [JsonConverter(typeof(DateToLongConverter.Null))]
                public DateTime? Anniversary { get; set; }
                public string CompanyAddress { get; set; }
                public string CompanyCode { get; set; }
                public int ProvinceId { get; set; }
                public string ProvinceName { get; set; }
                public int DistrictId { get; set; }
                public string DistrictName { get; set; }
                public int WardId { get; set; }
                public string WardName { get; set; }
                public string PartnerOfCompanyName { get; set; }


                /// <summary>
                /// The summary values come back in the same procedure row as the partner columns.
                /// The order count is a plain int, while the money amounts are nullable decimals.
                /// </summary>
                public int Summary_Total_Order { get; set; }

                /// <summary>
                /// All three decimal summaries use the nullable MoneyConverter, so a missing total,
                /// debt or point value can be serialized without a default being invented.
                /// </summary>
                [JsonConverter(typeof(MoneyConverter.Null))]
                public decimal? Summary_Total_Purchase_Money { get; set; }
                [JsonConverter(typeof(MoneyConverter.Null))]
                public decimal? Summary_Debt { get; set; }
                [JsonConverter(typeof(MoneyConverter.Null))]
                public decimal? Summary_Point { get; set; }

                /// <summary>
                /// The overload is chosen by argument type: a string such as Get("0900") takes the
                /// phone path. The phone is passed as the only argument to
                /// sp_CRM_Partners_Api_GetByPhone through Partner.Db, and the first row is mapped
                /// onto PartnerInfo.
                /// </summary>
                public static PartnerInfo Get(string phone)
                {
                    return Partner.Db.Inst.ExeStoreToFirst<PartnerInfo>("sp_CRM_Partners_Api_GetByPhone", phone);
                }

                /// <summary>
                /// An int argument, as in Get(42), takes this overload instead and calls
                /// sp_CRM_Partners_Api_GetByPartnerId, mapping its first row the same way.
                /// </summary>
                public static PartnerInfo Get(int partnerId)
                {
                    return Partner.Db.Inst.ExeStoreToFirst<PartnerInfo>("sp_CRM_Partners_Api_GetByPartnerId", partnerId);
                }
            }
        }
    }
}
