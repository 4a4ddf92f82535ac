/*
 * Defines the price request that carries a proposed set of trim-supplier values through finance.
 * It reuses the supplier base fields and adds a request code, sent, approved and rejected dates
 * and users, a rejection reason, a State and a ColumnsChange text. Its Detail rows share the MOQ
 * band shape, point to the request through KeyForeign and to a supplier band through
 * TrimSupplierDetailId, and are read with joins built in code. Summary rows hold a Total per
 * company and State, with a display name and background colour taken from the state's attribute.
 */
using Core.Attributes;
using Core.Attributes.Validators;
using Core.Business.Enums.ERP;
using Core.Business.Services;
using static Core.Business.Services.Where;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
//using Core.Enums;
using Core.Extensions;
using Core.Utility;
using Core.Utility.Json;
using Core.Web.WebBase.HtmlBuilders;
using Newtonsoft.Json;
using OfficeOpenXml.Attributes;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using PriceRequestStatus = Core.Business.Enums.ERP.ErpCommonEnum.PriceRequestStatus;
using PriceRequestInfoAttribute = Core.Business.Enums.ERP.ErpCommonEnum.PriceRequestInfoAttribute;

namespace Core.Business.Entities.ERP.Configs
{
    public partial class Trim
    {
        /// <summary>
        /// Trim Supplier
        /// </summary>
        [TableInfo(TableName = "[ERP.Configs.Trims.Suppliers.Requests]", Name = "Trim Supplier Request", NeedValidateDelete = true)]
        [TableExcludeValidateDeleteAttribute(TableName = "[ERP.Configs.Trims.Suppliers.Requests.Details]")]
        public class TrimSupplierRequest : TrimSupplierBase<TrimSupplierRequest>, IModel<int>
        {
            [FieldIdentity]
            [DataValueField0]
            public int TrimSupplierRequestId { get; set; }

            /// <summary>
            /// The supplier the request belongs to. It is a plain Field without validators, so 0 is
            /// accepted.
            /// </summary>
            [Field]
            public int TrimSupplierId { get; set; }

            [Field(Name = "Remark Of Finance"), ValidatorLength(Max = 400)]
            public string RemarkOfFinance { get; set; }
            /// <summary>
            /// The request code is required, searchable and limited to 50 characters. The
            /// supplier's stored copies of request codes allow 250.
            /// </summary>
            [FieldSearch(Name = "Request#")]
            [ValidatorRequire, ValidatorLength(Max = 50)]
            public string TrimSupplierRequestCode { get; set; }
            [Field(Name = "Sent Date")]
            public DateTime? SentToFinanceDate { get; set; }

            [Field(Name = "Approved Date")]
            public DateTime? FinanceApprovedDate { get; set; }

            /// <summary>
            /// Approver and rejecter ids are plain ints, so an unset one is 0, while the matching
            /// dates are nullable.
            /// </summary>
            [Field(Name = "Approved By")]
            public int FinanceApprovedByUserId { get; set; }

            [Field(Name = "Rejected Date")]
            public DateTime? FinanceRejectedDate { get; set; }

            [Field(Name = "Rejected By")]
            public int FinanceRejectedByUserId { get; set; }

            [Field(Name = "Reject Reason"), ValidatorLength(Max = 300)]
            public string FinanceRejectedReason { get; set; }
            /// <summary>
            /// State is a stored Field here, while the supplier record only carries it as a
            /// PropertyInfo. StateName is null if the state has no PriceRequestInfoAttribute.
            /// </summary>
            [Field]
            public PriceRequestStatus State { get; set; }

            [PropertyInfo(Name = "Status")]
            public string StateName => Singleton<EnumHelper<PriceRequestStatus, PriceRequestInfoAttribute>>.Inst.GetAttribute(State)?.Name;
            /// <summary>
            /// Key maps to the request id but has no JsonIgnore, so default JSON output carries the
            /// id under both names.
            /// </summary>
            public int Key { get => TrimSupplierRequestId; set => TrimSupplierRequestId = value; }                      

            [PropertyInfo(Name = "Approved By")]
            public string FinanceApprovedByUserName { get; set; }

            [PropertyInfo(Name = "Rejected By")]
            public string FinanceRejectedByUserName { get; set; }

            public DateTime? FabricCreatedDate { get; set; }

            [Field(Name = "Remark Of Pur")]
            public string RemarkOfPur { get; set; }

            [Field]
            public string ColumnsChange { get; set; }

            /// <summary>
            /// Data Detail
            /// </summary>
            [TableInfo(TableName = "[ERP.Configs.Trims.Suppliers.Requests.Details]", Name = "Trim Supplier Request Detail")]
            public class Detail : TrimSupplierDetailBase<Detail>, IModel<int>, IEmpty, IModelForeign<int, Detail>, IModelForeign<int>
            {
                [FieldIdentity]
                [DataValueField0]
                public int TrimSupplierRequestDetailId { get; set; }

                [Field]
                public int TrimSupplierRequestId { get; set; }

                /// <summary>
                /// The supplier band this request band refers to, separate from the parent request
                /// id above.
                /// </summary>
                [Field]
                public int TrimSupplierDetailId { get; set; }

                [Field]
                public bool Adjusted { get; set; }
                [Field]
                public bool IsSendAgain { get; set; }
                [JsonIgnore]
                public int Key { get => TrimSupplierRequestDetailId; set => TrimSupplierRequestDetailId = value; }

                /// <summary>
                /// Counts as empty when both prices are null. Currency ids are not checked, unlike
                /// the supplier band's IsEmpty.
                /// </summary>
                [JsonIgnore]
                public bool IsEmpty => SamplePrice.IsNull() && BulkPrice.IsNull();

                /// <summary>
                /// Maps the IModelForeign key onto TrimSupplierRequestId, so bands are grouped
                /// under their request.
                /// </summary>
                [JsonIgnore]
                public int KeyForeign { get => TrimSupplierRequestId; set => TrimSupplierRequestId = value; }
                
                public bool Editted { get; set; }

                /// <summary>
                /// Loads every band of one request: it sets the Datasource filter to key and calls
                /// PrepairAndGet, which runs the joins set up in OnBuilding.
                /// </summary>
                public List<Detail> GetDetails(int key)
                {
                    return new Datasource { TrimSupplierRequestId = key }
                      .PrepairAndGet();
                }

                public class Datasource : DataSourceAuto<Detail>
                {
                    [Where.Equal]
                    public int TrimSupplierRequestId { get; set; }

                    protected override void OnBuilding()
                    {
                        // Copies the unit's Code into UnitNameCode, as the supplier detail
                        // source fills that same property from the unit's Code.
                        JoinLeft<Unit>()
                          .Get(f => f.Code, e => e.UnitNameCode, false);

                        // The currency lookup is joined twice, keyed once by BulkCurrencyId and
                        // once by SampleCurrencyId, each matched on CurrencyId and copying its
                        // Code.
                        JoinLeft<Business.Entities.Acc.Currency>(c => c.BulkCurrencyId)
                          .KeyE(f => f.CurrencyId)
                          .Get(f => f.Code, e => e.BulkCurrencyCode, false);

                        JoinLeft<Business.Entities.Acc.Currency>(c => c.SampleCurrencyId)
                          .KeyE(f => f.CurrencyId)
                          .Get(f => f.Code, e => e.SampleCurrencyCode, false);
                    }
                }        
                /// <summary>
                /// Equality filters on request id and shipping type, with none of the joins from
                /// Datasource.
                /// </summary>
                public class Query : DataSourceAuto<Detail>
                {
                    [Where.Equal]
                    public int TrimSupplierRequestId { get; set; }
                    [Where.Equal]
                    public Fabric.FabricSupplier.Detail.ShippingTypes ShippingType { get; set; }
                }
            }
            /// <summary>
            /// tổng request
            /// </summary>
            [TableInfo(TableName = "[ERP.Configs.Trims.Suppliers.Requests.Summaries]")]
            public class Summary : MainDb.Entity<Summary>
            {
                /// <summary>
                /// One stored total per company and state. StateName and BgColor are computed from
                /// State and are not columns.
                /// </summary>
                [FieldIdentity]
                public int TrimSupplierRequestSummaryId { get; set; }
                [Field]
                public int CompanyId { get; set; }
                [Field]
                public PriceRequestStatus State { get; set; }
                [Field]
                public int Total { get; set; }

                /// <summary>
                /// Reads Name and BgColorHex with no null check, unlike the request's StateName
                /// that uses ?. So GetAttribute must return an attribute for every State stored in
                /// this table.
                /// </summary>
                public string StateName => Singleton<EnumHelper<PriceRequestStatus, PriceRequestInfoAttribute>>.Inst.GetAttribute(State).Name;
                public string BgColor => Singleton<EnumHelper<PriceRequestStatus, PriceRequestInfoAttribute>>.Inst.GetAttribute(State).BgColorHex;

                /// <summary>
                /// Lists summaries for the current company through the ForCompany base, with no
                /// further filters.
                /// </summary>
                public class Query : DataSourceAuto<Summary>.ForCompany
                {
                }
            }
        }
    }
}
