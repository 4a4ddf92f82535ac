/*
 * Defines the printing price header entity, the price request entity and the query builders for
 * both. PrintingPrice<T>.DataSource left-joins each price to its detail rows under alias "d", then
 * to size area, size, treatment type, outsource group and style category, and adds quantity,
 * color-count and expiry filters from its properties. BasePrintingPriceRequest<T>.Query does the
 * same for request rows and their request details, and also inner-joins the in-house price table
 * as "pp". PrintingPriceRequest nests one subclass per price type, whose DataSource only changes
 * the default type filter, plus a Summary entity holding totals per state.
 */
using Core.Attributes;
using Core.Attributes.Validators;
using Core.Business.Entities.ERP.Configs;
using Core.Business.Enums.ERP;
using Core.Business.Services;
using static Core.Business.Services.Where;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Extensions;
using Core.Settings;
using Core.Utility;
using Core.Web.WebBase.HtmlBuilders;
using Newtonsoft.Json;
using System;

namespace Core.Business.Entities.ERP.Treatments.Printings
{
    /// <summary>
    /// T is the concrete entity that derives from this class, so DataSource returns rows typed as
    /// that subclass.
    /// </summary>
    public class PrintingPrice<T> : PrintingPriceBase<T>, IModel<int>, IEntityForLogShowName where T : PrintingPrice<T>, new()
    {
        [FieldIdentity, DataValueField0]
        public int PrintingPriceId { get; set; }

        [JsonIgnore]
        public int Key { get => PrintingPriceId; set => PrintingPriceId = value; }

        [Field(Name = "Draft")]
        public bool IsDraft { get; set; }

        [FieldDenyUpdate]
        public int ProcessingRequestId { get; set; }

        [FieldDenyUpdate]
        public int LastApprovedRequestId { get; set; }

        [FieldDenyUpdate(Name = " Processing Request#")]
        public string ProcessingRequestCode { get; set; }

        [FieldDenyUpdate(Name = "Last Approved Request#")]
        public string LastApprovedRequestCode { get; set; }

        [PropertyInfo]
        public bool PriceExpired { get; set; }

        /// <summary>
        /// Looks up the display name on the attribute of State's enum value, and is null when no
        /// attribute is found.
        /// </summary>
        [PropertyInfo(Name = "State")]
        public string StateName => EnumHelper<ErpCommonEnum.PriceRequestStatus, ErpCommonEnum.PriceRequestInfoAttribute>.Inst.GetAttribute(State)?.Name;

        [PropertyInfo(Name = "State")]
        public ErpCommonEnum.PriceRequestStatus State { get; set; }


        #region [=====SELECT QUERY-DB=====]
        /// <summary>
        /// Properties tagged Where.Equal are equality filters handled by the base builder. The
        /// untagged ones are read only in OnBuilding, which turns them into SQL conditions.
        /// </summary>
        public class DataSource : DataSourceAuto<T>.ForCompany
        {
            [Where.Equal]
            public int TreatmentTypeId { get; set; }

            /// <summary>
            /// Alias "d" points this filter at the joined detail rows rather than the price header,
            /// so only detail rows with this category are returned.
            /// </summary>
            [Where.Equal(Alias = "d")]
            public int StyleCategoryId { get; set; }

            [Where.Equal]
            public virtual int PrintOutsourceGroupId { get; set; }

            [Where.Equal(Alias = "d")]
            public int SizeAreaId { get; set; }

            public int? FromQty { get; set; }

            public int? ToQty { get; set; }

            public int NumberOfColor { get; set; }

            /// <summary>
            /// Controls how NumberOfColor is applied. When false, 0 adds no color filter. When
            /// true, 0 becomes a match on the stored value 255.
            /// </summary>
            public bool HasNumberOfColorCondition { get; set; } = false;

            /// <summary>
            /// Defaults to PrintInhouse, so a caller that never sets it still gets only in-house
            /// prices. It is virtual so that subclasses can change the default.
            /// </summary>
            [Where.Equal]
            public virtual ErpCommonEnum.PrintingPriceTypes PrintingPriceType { get; set; } = ErpCommonEnum.PrintingPriceTypes.PrintInhouse;

            [Where.Equal]
            public int PrintingPriceId { get; set; }

            /// <summary>
            /// When true, keeps only prices with no request in progress, meaning a
            /// ProcessingRequestId of 0 or NULL.
            /// </summary>
            public bool AdjustQuickPrice { get; set; }

            public DateTime? ExpirationDate { get; set; }

            protected override void OnBuilding()
            {
                this.JoinLeft<TreatmentType>().Get(f => f.Name, e => e.TreatmentTypeName, false);
                // Left join to the detail rows as "d", linked by PrintingPriceId, with Gets
                // copying the listed detail columns onto the result. A price with N details yields
                // N rows, and a price with none still yields one row.
                this.JoinLeft<PrintingPriceDetail>("d", f => f.PrintingPriceId).KeyE(e => e.PrintingPriceId)
                    .Gets(f => f.PrintingPriceDetailId, f => f.FromQty, f => f.ToQty, f => f.SizeAreaId, f => f.NumberOfColor, f => f.Price, f => f.StyleCategoryId, f => f.Remark);
                // SizeArea is reached from the detail row rather than the header, and the alias
                // "sa" lets the Size join on the next line use it.
                this.JoinLeft<SizeArea, PrintingPriceDetail>("sa", d => d.SizeAreaId);
                this.JoinLeft<Size, SizeArea>(sa => sa.SizeId).Get(f => f.Code, e => e.SizeCode, false);
                this.JoinLeft<PrintOutsourceGroup.EmbellishmentGroup>().Get(f => f.Name, e => e.PrintOutsourceGroupName, false);
                this.JoinLeft<StyleCategory, PrintingPriceDetail>(d => d.StyleCategoryId).Get(f => f.Name, e => e.StyleCategoryName, false);

                // apply filter
                if (FromQty.IsNotNull())            this.Where($"d.FromQty >= {FromQty}");
                // With both bounds set, for example FromQty 100 and ToQty 500, only details whose
                // band lies inside 100..500 remain. A detail whose ToQty is NULL fails this
                // comparison and is dropped.
                if (ToQty.IsNotNull())              this.Where($"(d.ToQty <= {ToQty})");
                if (AdjustQuickPrice)               this.Where($"(e.ProcessingRequestId = 0 OR e.ProcessingRequestId IS NULL)");
                if (ExpirationDate.IsNotNull())
                {
                    // Keeps prices whose PriceExpiryDate falls on or before ExpirationDate, which
                    // is written into the SQL as yyyy-MM-dd HH:mm:ss.
                    Where($"PriceExpiryDate <= '{ExpirationDate:yyyy-MM-dd HH:mm:ss}'");
                }

                // If the flag is false and NumberOfColor is 0, no filter is added. False with 3
                // adds d.NumberOfColor = 3. True with 0 adds d.NumberOfColor = 255. True with 3
                // adds d.NumberOfColor = 3.
                if (!HasNumberOfColorCondition)
                {
                    if (NumberOfColor != 0)         this.Where($"d.NumberOfColor = {NumberOfColor}");
                }
                else
                {
                    if (NumberOfColor == 0)
                    {
                        this.Where("d.NumberOfColor = 255");
                    }
                    else
                    {
                        this.Where($"d.NumberOfColor = {NumberOfColor}");
                    }
                }
            }
        }
        #endregion
    }


    #region [=====UPDATE/INSERT=====]
    /// <summary>
    /// Maps the requests table. Each request points at a price through PrintingPriceId and records
    /// the send to finance, the approval or the rejection, with their dates and user ids.
    /// </summary>
    [TableInfo(TableName = "[ERP.Configs.Printing.Price.Requests]", Name = "Request Treatment Price ")]
    [TableExcludeValidateDelete(TableName = "[ERP.Configs.Printing.Price.Requests.Details]")]
    public class BasePrintingPriceRequest<T> : PrintingPriceBase<T>, IModel<int> where T : BasePrintingPriceRequest<T>, new()
    {
        [FieldIdentity]
        public int PrintingPriceRequestId { get; set; }

        [Field]
        public int PrintingPriceId { get; set; }

        [FieldSearch(Name = "Request#")]
        [ValidatorRequire, ValidatorLength(Max = 50)]
        public string PrintingPriceRequestCode { get; set; }

        [Field]
        public ErpCommonEnum.PriceRequestStatus State { get; set; }

        [PropertyInfo(Name = "Status")]
        public string StateName => EnumHelper<ErpCommonEnum.PriceRequestStatus, ErpCommonEnum.PriceRequestInfoAttribute>.Inst.GetAttribute(State)?.Name;

        [Field(Name = "Sent Finance Date")]
        public DateTime? SentToFinanceDate { get; set; }

        [Field(Name = "Finance Approved Date")]
        public DateTime? FinanceApprovedDate { get; set; }

        [Field(Name = "Finance Approved By")]
        public int FinanceApprovedByUserId { get; set; }

        [Field(Name = "Finance Rejected Date")]
        public DateTime? FinanceRejectedDate { get; set; }

        [Field(Name = "Finance Rejected By")]
        public int FinanceRejectedByUserId { get; set; }

        [Field(Name = "Remark Of Finance")]
        [ValidatorLength(Max = 400)]
        public string RemarkOfFinance { get; set; }

        [JsonIgnore]
        public int Key { get => PrintingPriceRequestId; set => PrintingPriceRequestId = value; }

        [PropertyInfo(Name = "Finance Approved By")]
        public string FinanceApprovedByUserName { get; set; }

        [PropertyInfo(Name = "Finance Rejected By")]
        public string FinanceRejectedByUserName { get; set; }

        [Field(Name = "Finance Rejected Reason")]
        [ValidatorLength(Max = 300)]
        public string FinanceRejectedReason { get; set; }

        #region [=====SELECT QUERY-DB=====]
        /// <summary>
        /// Same shape as PrintingPrice&lt;T&gt;.DataSource but built over request details. Its
        /// quantity filter keeps details whose band covers the asked range instead of lying inside
        /// it.
        /// </summary>
        public class Query : DataSourceAuto<T>.ForCompany
        {
            [Where.Equal]
            public int TreatmentTypeId { get; set; }

            [Where.Equal(Alias = "d")]
            public int StyleCategoryId { get; set; }

            [Where.Equal]
            public virtual int PrintOutsourceGroupId { get; set; }

            [Where.Equal(Alias = "d")]
            public int SizeAreaId { get; set; }

            public int? FromQty { get; set; }

            public int? ToQty { get; set; }

            public int NumberOfColor { get; set; }

            public bool HasNumberOfColorCondition { get; set; } = false;

            [Where.Equal]
            public virtual ErpCommonEnum.PrintingPriceTypes PrintingPriceType { get; set; } = ErpCommonEnum.PrintingPriceTypes.PrintInhouse;

            [Where.Equal]
            public int PrintingPriceRequestId { get; set; }

            /// <summary>
            /// When true, keeps only requests whose joined in-house price has a
            /// LastApprovedRequestId above 0.
            /// </summary>
            public bool OnlyHasLastApprovedRequestId { get; set; }

            protected override void OnBuilding()
            {
                // This is an inner join, so a request with no matching row in the in-house price
                // table is excluded. The "pp" alias is what OnlyHasLastApprovedRequestId filters
                // on.
                this.Join<PrintingPriceInhouse>("pp");
                this.JoinLeft<TreatmentType>().Get(f => f.Name, e => e.TreatmentTypeName, false);
                // Request details are left-joined as "d" by PrintingPriceRequestId. Unlike the
                // price query, the detail id is not fetched.
                this.JoinLeft<PrintingPriceRequestDetail>("d", f => f.PrintingPriceRequestId).KeyE(e => e.PrintingPriceRequestId)
                    .Gets(f => f.FromQty, f => f.ToQty, f => f.SizeAreaId, f => f.NumberOfColor, f => f.Price, f => f.StyleCategoryId, f => f.Remark);
                this.JoinLeft<SizeArea, PrintingPriceRequestDetail>("sa", d => d.SizeAreaId);
                this.JoinLeft<Size, SizeArea>(sa => sa.SizeId).Get(f => f.Code, e => e.SizeCode, false);
                this.JoinLeft<StyleCategory, PrintingPriceRequestDetail>(d => d.StyleCategoryId).Get(f => f.Name, e => e.StyleCategoryName, false);

                // apply filter
                if (OnlyHasLastApprovedRequestId)                   this.Where($"pp.LastApprovedRequestId > 0");
                if (FromQty.IsNotNull())                            this.Where($"d.FromQty <= {FromQty}");
                // For example, FromQty 100 and ToQty 500 keep a detail spanning 50..1000 and one
                // from 50 with a NULL ToQty. They drop a detail starting at 150 or one ending at
                // 400.
                if (ToQty.IsNotNull())                              this.Where($"(d.ToQty IS NULL OR d.ToQty >= {ToQty})");

                // Same color rule as the price query: 0 means no filter unless
                // HasNumberOfColorCondition is set, in which case 0 matches the stored value 255.
                if (!HasNumberOfColorCondition)
                {
                    if (NumberOfColor != 0) this.Where($"d.NumberOfColor = {NumberOfColor}");
                }
                else
                {
                    if (NumberOfColor == 0)
                    {
                        this.Where("d.NumberOfColor = 255");
                    }
                    else
                    {
                        this.Where($"d.NumberOfColor = {NumberOfColor}");
                    }
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// The three nested request types share one table and differ only in their TableInfo display
    /// name and the default type of their DataSource.
    /// </summary>
    public class PrintingPriceRequest : BasePrintingPriceRequest<PrintingPriceRequest>
    {
        [TableInfo(TableName = "[ERP.Configs.Printing.Price.Requests]", Name = "Printing Inhouse Price Request")]
        public class InHouse : BasePrintingPriceRequest<InHouse>
        {
            /// <summary>
            /// The overridden default makes a new InHouse.DataSource filter on PrintInhouse without
            /// the caller setting the type.
            /// </summary>
            public class DataSource : Query
            {
                [Where.Equal]
                public override ErpCommonEnum.PrintingPriceTypes PrintingPriceType { get; set; } = ErpCommonEnum.PrintingPriceTypes.PrintInhouse;
            }
        }

        [TableInfo(TableName = "[ERP.Configs.Printing.Price.Requests]", Name = "Printing Outhouse Price Request")]
        public class OutHouse : BasePrintingPriceRequest<OutHouse>
        {
            /// <summary>
            /// Same pattern, with the default type set to PrintOuthouse.
            /// </summary>
            public class DataSource : Query
            {
                [Where.Equal]
                public override ErpCommonEnum.PrintingPriceTypes PrintingPriceType { get; set; } = ErpCommonEnum.PrintingPriceTypes.PrintOuthouse;
            }
        }

        [TableInfo(TableName = "[ERP.Configs.Printing.Price.Requests]", Name = "Dyewash Price Request")]
        public class Dyewash : BasePrintingPriceRequest<Dyewash>
        {
            public class DataSource : Query
            {
                /// <summary>
                /// Same pattern, with the default type set to Dyewash.
                /// </summary>
                [Where.Equal]
                public override ErpCommonEnum.PrintingPriceTypes PrintingPriceType { get; set; } = ErpCommonEnum.PrintingPriceTypes.Dyewash;
            }
        }

        /// <summary>
        /// Rows of the summaries table carry a company, a price type, a state and a Total, and
        /// Summary.Query filters them by price type.
        /// </summary>
        [TableInfo(TableName = "[ERP.Configs.Printing.Price.Requests.Summaries]")]
        public class Summary : MainDb.Entity<Summary>
        {
            [FieldIdentity]
            public int PrintingPriceRequestSummaryId { get; set; }

            [Field]
            public int CompanyId { get; set; }

            [Field]
            public ErpCommonEnum.PrintingPriceTypes PrintingPriceType { get; set; }

            [Field]
            public ErpCommonEnum.PriceRequestStatus State { get; set; }

            [Field]
            public int Total { get; set; }

            /// <summary>
            /// The display name and the background color hex both come from the attribute on
            /// State's enum value.
            /// </summary>
            public string StateName => EnumHelper<ErpCommonEnum.PriceRequestStatus, ErpCommonEnum.PriceRequestInfoAttribute>.Inst.GetAttribute(State).Name;

            public string BgColor => EnumHelper<ErpCommonEnum.PriceRequestStatus, ErpCommonEnum.PriceRequestInfoAttribute>.Inst.GetAttribute(State).BgColorHex;

            /// <summary>
            /// Unlike the request queries, PrintingPriceType has no initializer here.
            /// </summary>
            public class Query : DataSourceAuto<Summary>.ForCompany
            {
                [Where.Equal]
                public ErpCommonEnum.PrintingPriceTypes PrintingPriceType { get; set; }
            }
        }
    }

    #endregion
}
