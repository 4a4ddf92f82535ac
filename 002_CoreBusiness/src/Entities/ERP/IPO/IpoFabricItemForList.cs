/*
 * Lists IPO fabric items with merchandiser and purchasing remarks, cancel details and extra
 * quantity, plus read-only flags computed from IPOFabricStatus that gate the cancel buttons and
 * row selection. The nested data sources build the list query. BaseDataSource joins Style under
 * alias "s", using the join kind the caller picks, and then left-joins lookup tables to fill names
 * and codes. Its attributed properties become equality or NOT IN filters. DataSourceForSku
 * right-joins Style and keeps rows whose status is 0 or null. ForCombine turns selection off and
 * sets its query Condition to require a customer partner.
 */
using Core.Attributes.Validators;
//using Core.Business.Entities.ERP.Common;
using Core.Business.Entities.ERP.Configs;
using static Core.Business.Entities.ERP.Configs.Fabric;
using Core.Business.Entities.ERP.PO;
using static Core.Business.Entities.ERP.PO.PurchaseOrder;
//using Core.Business.Entities.ERP.Suppliers;
using Core.Business.Services;
using static Core.Business.Services.Where;
using Core.DataBase.ADOProvider.Attributes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Core.Business.Entities.CRM;
//using Core.Utils;
using WorkType = Core.Business.Entities.ERP.PO.WorkTypes;
using Core.Attributes;

namespace Core.Business.Entities.ERP.IPO
{
    [IpoFabricItem.Table]
    public class IpoFabricItemForList : BaseIpoFabricItem<IpoFabricItemForList>.ForList
    {
        [FieldDenyUpdate(Name = "Remark")]
        [ValidatorLength(Max = 500)]
        public string RemarkOfMer { get; set; }
        [FieldDenyUpdate(Name = "Remark Of Pur")]
        [ValidatorLength(Max = 500)]
        public string RemarkOfPur { get; set; }
        [FieldDenyUpdate]
        public bool HasSentToPur { get; set; }
        [FieldDenyUpdate(Name = "Pur Cancel Date")]
        public DateTime? PurCancelDate { get; set; }
        [FieldDenyUpdate]
        public int PurCancelByUserId { get; set; }
        /// <summary>
        /// Not stored on the item: BaseDataSource fills it by joining User on PurCancelByUserId.
        /// MerCancelByUserName is filled the same way from MerCancelByUserId.
        /// </summary>
        [PropertyInfo(Name = "Pur Cancel By")]
        public string PurCancelByUserName { get; set; }
        [FieldDenyUpdate(Name = "Mer Cancel Date")]
        public DateTime? MerCancelDate { get; set; }
        [FieldDenyUpdate]
        public int MerCancelByUserId { get; set; }
        [PropertyInfo(Name = "Mer Cancel By")]
        public string MerCancelByUserName { get; set; }
        [FieldDenyUpdate(Name = "Extra Qty")]
        public decimal? ExtraQty { get; set; }
        [PropertyInfo(Name = "Sku Not Yet Release")]
        public string SkuNotYetPercent { get; set; }

        public bool EnableCancelPOByPurButton
        {
            get
            {
                    // Purchasing can cancel from any status except PurchCancelled, Combined, Draft
                    // and MerchCancelled, so a row already cancelled by either side cannot be
                    // cancelled again.
                    return IPOFabricStatus != IpoStatus.PurchCancelled && IPOFabricStatus != IpoStatus.Combined && IPOFabricStatus != IpoStatus.Draft && IPOFabricStatus != IpoStatus.MerchCancelled;
            }
        }
        public bool EnableCancelPOButtonByMer
        {
            // Merchandiser cancel needs three things: neither side has cancelled,
            // IPOFabricMasterCode is null or empty, and the item id is above zero. A row with
            // IPOFabricItemId 0 therefore gets false whatever its status.
            get { return IPOFabricStatus != IpoStatus.MerchCancelled && IPOFabricStatus != IpoStatus.PurchCancelled && string.IsNullOrEmpty(IPOFabricMasterCode) && IPOFabricItemId > 0; }
        }

        [PropertyInfo(Name = "Select")]
        public virtual bool Selected
        {
            // Draft and status 0 are both excluded, so the rows that DataSourceForSku returns
            // (status 0 or null) read as not selected.
            get { return IPOFabricStatus != IpoStatus.Draft && IPOFabricStatus != 0; }
        }
        public class DataSource : BaseDataSource<IpoFabricItemForList>
        {
        }
        public class DataSourceForSku : DataSourceAuto<IpoFabricItemForList>.ForCompany
        {
            [Where.Equal(Alias = "s")]
            public int CompanyId { get; set; }
            [Where.Equal(Alias = "s")]
            public int PurchaseOrderId { get; set; }
            protected override void OnBuilding()
            {
                // A right join keeps every matching style even when it has no item row, so the
                // item columns can be null; the filter below accepts that case through "is null".
                JoinRight<Style>("s");
                Where("(e.IPOFabricStatus = 0 OR e.IPOFabricStatus is null)");
            }
        }
        public class ForCombine : IpoFabricItemForList
        {
            [PropertyInfo(Name = "Select")]
            public override bool Selected
            {
                // Combine rows never report as selected, whatever their status.
                get { return false; }
            }
            public class DataSource : BaseDataSource<ForCombine>
            {
                /// <summary>
                /// The query condition holds only when a customer partner id above zero is set.
                /// </summary>
                protected override bool Condition => CustomerPartnerId > 0;
            }
        }
        public class BaseDataSource<T> : DataSourceAuto<T>.ForCompany, ICompanyValidate where T : IpoFabricItemForList, new()
        {
            [Where.Equal()]
            public int IPOFabricItemId { get; set; }
            [Where.Equal(Alias = "s")]
            public int CompanyId { get; set; }
            [Where.Equal(Alias = "s")]
            public int PurchaseOrderId { get; set; }
            [Where.Equal()]
            public int StyleId { get; set; }
            [Where.Equal(Alias = "s")]
            public int ColorId { get; set; }
            [Where.Equal(Alias = "s")]
            public int FabricId { get; set; }
            [Where.Equal()]
            public int FabricTypeId { get; set; }
            [Where.Equal()]
            public int CustomerPartnerId { get; set; }
            [Where.Equal()]
            public int SupplierPartnerId { get; set; }
            [Where.Equal()]
            public int FabricSupplierId { get; set; }
            [Where.Equal()]
            public WorkType WorkType { get; set; }
            /// <summary>
            /// Builds a NOT IN filter on IPOFabricStatus rather than an equality filter.
            /// </summary>
            [Where.NotIn(Field = "IPOFabricStatus")]
            public List<IpoStatus> NotIpoStatuses { get; set; }
            [Where.Equal()]
            public IpoStatus IPOFabricStatus { get; set; }
            [Where.Equal()]
            public int GroupFabricTypeId { get; set; }
            [Where.Equal()]
            public int SeasonId { get; set; }
            [Where.Equal()]
            public int DropId { get; set; }
            [Where.Equal()]
            public int FabricColorId { get; set; }
            [Where.Equal()]
            public bool? HasSentToPur { get; set; }
            [Where.Equal()]
            public int ProcessTypeId { get; set; }
            /// <summary>
            /// Picks how Style is joined. Values other than Inner, Left or Right match no switch
            /// case, so the join is left as Join returned it.
            /// </summary>
            public JoinType JoinTypeStyle { get; set; }
            public bool IsPOTypeNew { get; set; }
            protected override void OnBuilding()
            {
                // Alias "s" must match the Alias used by the CompanyId, PurchaseOrderId, ColorId
                // and FabricId filters. ColorId and StyleCategoryId are read from Style because
                // the Color and StyleCategory joins below key off Style's columns.
                var styleJoin = this.Join<Style>("s").Get(f => f.SkuNo, true).Get(f => f.StyleNoInternal, true).Get(f => f.StyleName, true).Gets(f => f.ColorId, f => f.StyleCategoryId);
                switch (JoinTypeStyle)
                {
                    case JoinType.Inner:
                        styleJoin.Inner();
                        break;
                    case JoinType.Left:
                        styleJoin.Left();
                        break;
                    case JoinType.Right:
                        styleJoin.Right();
                        break;
                }

                // The lookups are left joins, so an item whose code or name is missing stays in
                // the list and only that display field is empty.
                JoinLeft<PO.PurchaseOrder>(s => s.PurchaseOrderId).Get(f => f.Code, e => e.OrderInternalCode, false);
                // The two-type form reads the join key from Style (alias "s") rather than from the
                // item row.
                JoinLeft<Color, Style>(s => s.ColorId).Get(f => f.Code, e => e.ColorCode, false);
                JoinLeft<StyleCategory, Style>(s => s.StyleCategoryId).Get(f => f.Name, e => e.StyleCategoryName, false);
                JoinLeft<Drop>().Get(f => f.Code, e => e.DropName, false);
                JoinLeft<ProcessType>().Get(f => f.Name, e => e.ProcessTypeName, false);
                JoinLeft<GroupFabricType>().Get(f => f.Name, e => e.GroupFabricTypeName, false);
                JoinLeft<FabricColor>().Get(f => f.Code, e => e.FabricColorCode, false);
                // Partner is joined twice on different keys, once for the supplier name and once
                // for the customer name. IpoReason and User are likewise joined twice below.
                JoinLeft<Partner>(f => f.SupplierPartnerId).Get(f => f.Name, e => e.SupplierPartnerName, false);
                JoinLeft<Partner>(f => f.CustomerPartnerId).Get(f => f.Name, e => e.CustomerPartnerName, false);
                JoinLeft<Unit>().Get(f => f.Name, e => e.UnitName, false);
                JoinLeft<IpoReason>().Get(f => f.ReasonName, e => e.IPOReasonName, false);
                // A second IpoReason join, keyed on IPOCancellationId, supplies the cancellation
                // reason name separately from the IPO reason.
                JoinLeft<IpoReason>(s => s.IPOCancellationId).Get(f => f.ReasonName, e => e.IPOCancellationName, false);
                JoinLeft<Season>(f=>f.SeasonId).Get(f => f.Code, e => e.SeasonCode, false);
                JoinLeft<User>(f => f.MerCancelByUserId).Get(f => f.UserName, e => e.MerCancelByUserName, false);
                JoinLeft<User>(f => f.PurCancelByUserId).Get(f => f.UserName, e => e.PurCancelByUserName, false);
                if (IsPOTypeNew)
                {
                    // With IsPOTypeNew set, a raw filter is appended that keeps only items whose
                    // IPOReasonId is 0.
                    Sql.Wheres.Add("e.IPOReasonId = 0");
                }
            }
        }
    }
}
