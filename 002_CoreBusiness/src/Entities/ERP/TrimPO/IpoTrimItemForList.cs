/*
 * Describes rows of trim items for internal purchase orders and the queries that load them.
 * BaseDataSource joins the style under alias "s" and a set of lookup tables to fill display names
 * and codes. It also filters the item table by the values set on its properties. DataSource adds
 * the names of the users who cancelled and the cancellation reason. The read-only flags on each
 * row decide whether a row is selectable and whether the merchandising (MER) or purchasing (PUR)
 * cancel buttons show. ForCombine reuses the same base query, adds a ship-date range, and makes
 * Condition depend on a customer partner being chosen.
 */
using Core.Business.Entities.ERP.Configs;
using static Core.Business.Entities.ERP.Configs.Fabric;
using static Core.Business.Entities.ERP.Configs.Trim;
using Core.Business.Entities.ERP.IPO;
using Core.Business.Entities.ERP.PO;
using static Core.Business.Entities.ERP.PO.PurchaseOrder;
using Core.Business.Entities.CRM;
using Core.Utility;
using Core.Business.Services;
using static Core.Business.Services.Where;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
//using Core.Utility.HtmlHelper;
//using Core.Utility.HtmlHelper.Attributes;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity;
using Core.Attributes;
//using Core.Business.Services.ForeignKey;

namespace Core.Business.Entities.ERP.TrimPO
{
    /// <summary>
    /// Row type for list screens, mapped to the same table attribute as IpoTrimItem; IPOTrimItemId
    /// is overridden so it can carry the identity attribute for this type.
    /// </summary>
    [IpoTrimItem.Table]
    public class IpoTrimItemForList : IpoTrimItem<IpoTrimItemForList>.ForList, IModel<int>
    {
        [FieldIdentity]
        public override int IPOTrimItemId { get; set; }

        #region - Properties
        [Field(Name = "Dimension (Customer)")]
        public string DimensionOfCustomer { get; set; }
        #endregion

        /// <summary>
        /// Exposes IPOTrimItemId as the IModel&lt;int&gt; key; setting Key writes straight through
        /// to the id.
        /// </summary>
        public int Key
        {
            get { return IPOTrimItemId; }
            set { IPOTrimItemId = value; }
        }

        [PropertyInfo(Name = "Select")]
        public virtual bool Selected
        {
            get
            {
                // True for every status except MerchCancelled, Draft and Unknown, so a Combined or
                // PurchCancelled row still reads as selected; there is no setter.
                return IPOTrimStatus != IpoTrimStatus.MerchCancelled
                    && IPOTrimStatus != IpoTrimStatus.Draft
                    && IPOTrimStatus != IpoTrimStatus.Unknown;
            }
        }

        [PropertyInfo(Name = "Stt")]
        public int Row { get; set; }

        /// <summary>
        /// Dùng cho MER hủy po
        /// </summary>
        public bool EnableCancelPOButtonByMer
        {
            get
            {
                // MER can cancel only an item that is saved (id above zero), not cancelled by
                // either side, and not yet under a master code; for example, a new row with id 0,
                // or any row whose IPOTrimMasterCode is set, gets false.
                return  IPOTrimStatus != IpoTrimStatus.MerchCancelled 
                        && IPOTrimStatus != IpoTrimStatus.PurchCancelled                        
                        && string.IsNullOrEmpty(IPOTrimMasterCode)
                        && IPOTrimItemId > 0;
            }
        }

        /// <summary>
        /// Dùng cho PUR hủy po
        /// </summary>
        public bool EnableCancelPOByPurButton
        {
            get
            {
                // Unlike the MER check, Draft and Combined also block PUR, while the master code
                // and the id are not tested; a Combined item with an empty master code is
                // therefore cancellable by MER but not by PUR.
                return IPOTrimStatus != IpoTrimStatus.PurchCancelled
                    && IPOTrimStatus != IpoTrimStatus.Combined
                    && IPOTrimStatus != IpoTrimStatus.Draft
                    && IPOTrimStatus != IpoTrimStatus.MerchCancelled;
            }
        }

        [PropertyInfo(Name = "Work Type")]
        public string WorkTypeName
        {
            get
            {
                if (WorkType == WorkTypes.Unknown) return string.Empty;
                // Values equal to WorkTypes.Unknown show as an empty string; any other value shows
                // its FieldInfo name, or null when it has no such attribute.
                return Singleton<EnumHelper<WorkTypes, FieldInfoAttribute>>.Inst.GetAttribute(WorkType)?.Name;
            }
        }

        [FieldDenyUpdate]
        public bool HasSentToPur { get; set; }

        [FieldDenyUpdate(Name = "Pur Cancel Date")]
        public DateTime? PurCancelDate { get; set; }

        /// <summary>
        /// Resolved to PurCancelByUserName by a left join to User in DataSource.
        /// </summary>
        [FieldDenyUpdate]
        public int PurCancelByUserId { get; set; }

        [PropertyInfo(Name = "Pur Cancel By")]
        public string PurCancelByUserName { get; set; }

        [FieldDenyUpdate(Name = "Mer Cancel Date")]
        public DateTime? MerCancelDate { get; set; }

        /// <summary>
        /// Resolved to MerCancelByUserName by a left join to User in DataSource.
        /// </summary>
        [FieldDenyUpdate]
        public int MerCancelByUserId { get; set; }

        [PropertyInfo(Name = "Mer Cancel By")]
        public string MerCancelByUserName { get; set; }     

        /// <summary>
        /// Resolved to IPOCancellationName through IpoReason in DataSource, separately from the
        /// reason the base query joins by default.
        /// </summary>
        [FieldDenyUpdate]
        public int IPOCancellationId { get; set; }

        [PropertyInfo(Name = "Cancel Reason")]
        public string IPOCancellationName { get; set; }

        public class DataSource : IpoTrimItemForList.BaseDataSource<IpoTrimItemForList>
        {
            /// <summary>
            /// The base call must run first so the style join, the lookup joins and the IsPOTypeNew
            /// clause are built before the cancellation joins are added.
            /// </summary>
            protected override void OnBuilding()
            {
                base.OnBuilding();
                JoinLeft<User>(f => f.MerCancelByUserId)
                    .Get(e => e.UserName, f => f.MerCancelByUserName);
                JoinLeft<User>(f => f.PurCancelByUserId)
                    .Get(e => e.UserName, f => f.PurCancelByUserName);
                // Joins IpoReason on IPOCancellationId rather than on the default key, so one
                // query carries both IPOReasonName and IPOCancellationName.
                JoinLeft<IpoReason>(s => s.IPOCancellationId)
                    .Get(f => f.ReasonName, e => e.IPOCancellationName);
            }
        }

        /// <summary>
        /// Generic so IpoTrimItemForList and ForCombine share the same joins and filters; each
        /// Equal property becomes a comparison on the column with its name.
        /// </summary>
        public class BaseDataSource<T> : DataSourceAuto<T>.ForCompany, ICompanyValidate
            where T : IpoTrimItem<T>.ForList, new()
        {
            /// <summary>
            /// Alias "s" matches the Style join, so CompanyId and PurchaseOrderId are compared on
            /// style columns rather than on the item table.
            /// </summary>
            [Equal(Alias = "s")]
            public int CompanyId { get; set; }

            [Equal(Alias = "s")]
            public int PurchaseOrderId { get; set; }

            [Equal]
            public int CustomerPartnerId { get; set; }

            [Equal]
            public int SupplierPartnerId { get; set; }

            [Equal]
            public int IPOTrimItemId { get; set; }

            /// <summary>
            /// Has no filter attribute; OnBuilding reads it to add a raw where clause.
            /// </summary>
            public bool IsPOTypeNew { get; set; }

            [Equal]
            public WorkTypes WorkType { get; set; }

            [Equal]
            public IpoTrimStatus IPOTrimStatus { get; set; }

            [Equal]
            public int ProcessTypeId { get; set; }

            [Equal]
            public int StyleId { get; set; }

            [Equal]
            public int SeasonId { get; set; }

            [Equal]
            public int DropId { get; set; }

            /// <summary>
            /// Rows whose IPOTrimStatus is in this list are excluded.
            /// </summary>
            [NotIn(Field = "IPOTrimStatus")]
            public List<IpoTrimStatus> NotIpoTrimStatuses { get; set; }

            /// <summary>
            /// Nullable, unlike the other Equal filters.
            /// </summary>
            [Equal]
            public bool? HasSentToPur { get; set; }

            /// <summary>
            /// Chooses how the style join is made.
            /// </summary>
            public JoinType JoinTypeStyle { get; set; }

            protected override void OnBuilding()
            {
                var styleJoin = Join<Style>("s")
                    .Get(f => f.SkuNo, e => e.SkuNo, true)
                    .Get(f => f.StyleNoInternal, e => e.StyleNoInternal, true)
                    .Get(f => f.StyleName, e => e.StyleName, true);

                // A value other than Inner, Left or Right leaves the style join as Join<Style>
                // built it.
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

                JoinLeft<Drop>().Get(f => f.Code, e => e.DropCode);
                JoinLeft<ProcessType>().Get(f => f.Name, e => e.ProcessTypeName);

                // The style's own colour and category are reached through the style row, so
                // StyleColorCode is independent of the item colour joined below as "c2".
                JoinLeft<Color, Style>("c", s => s.ColorId).Get(f => f.Code, e => e.StyleColorCode);
                JoinLeft<StyleCategory, Style>("sc", s=>s.StyleCategoryId).Get(f => f.Name, e => e.StyleCategoryName);

                // Each join gets a distinct alias so that Color ("c", "c2") and Partner ("cp",
                // "sp") can each be joined twice in one query.
                JoinLeft<Nomination>("tn", e => e.Nominated)
                    .Get(tn => tn.Name, e => e.NominationName);

                JoinLeft<KindOfTrim>("k", e => e.KindOfTrimId)
                    .KeyE(k => k.KindOfTrimId)
                    .Get(k => k.Name, e => e.KindOfTrimName);

                JoinLeft<TypeOfTrim>("t", e => e.TypeOfTrimId)
                    .KeyE(t => t.TypeOfTrimId)
                    .Get(t => t.Name, e => e.TypeOfTrimName);

                JoinLeft<TrimComposition>("tc", e => e.TrimCompositionId)
                    .KeyE(tc => tc.TrimCompositionId)
                    .Get(tc => tc.Name, e => e.TrimCompositionName);

                JoinLeft<Color>("c2", e => e.ColorId)
                    .KeyE(c2 => c2.ColorId)
                    .Get(c2 => c2.Code, e => e.ColorCode);

                JoinLeft<Partner>("cp", e => e.CustomerPartnerId)
                    .KeyE(cp => cp.PartnerId)
                    .Get(cp => cp.Name, e => e.CustomerPartnerName);

                JoinLeft<Partner>("sp", e => e.SupplierPartnerId)
                    .KeyE(sp => sp.PartnerId)
                    .Get(sp => sp.Name, e => e.SupplierPartnerName);


                JoinLeft<Unit>("u", e => e.UnitId)
                    .KeyE(u => u.UnitId)
                    .Get(u => u.Code, e => e.UnitCode);

                JoinLeft<Size>("sz", e => e.SizeId)
                    .KeyE(sz => sz.SizeId)
                    .Get(sz => sz.Code, e => e.SizeCode);

                JoinLeft<FabricType>("ft", e => e.FabricTypeId)
                    .KeyE(ft => ft.FabricTypeId)
                    .Get(ft => ft.Name, e => e.FabricTypeName);

                // Joined with no key selector and read into IPOReasonName; DataSource joins
                // IpoReason again on IPOCancellationId.
                JoinLeft<IpoReason>()
                    .Get(f => f.ReasonName, e => e.IPOReasonName);

                JoinLeft<Season>(f => f.SeasonId)
                    .Get(f => f.Code, e => e.SeasonCode);

                JoinLeft<User>(f => f.SentPurByUserId)
                    .Get(f => f.UserName, e => e.SentPurByUserName);
                         
                // Alias "e" is the item table; when IsPOTypeNew is set, only items whose
                // IPOReasonId is 0 are kept.
                if (IsPOTypeNew) Sql.Wheres.Add("e.IPOReasonId = 0");
            }
        }


        #region - For Combine

        /// <summary>
        /// Row type used when combining items, mapped to the same table; it repeats the list flags,
        /// but Selected is fixed.
        /// </summary>
        [IpoTrimItem.Table]
        public class ForCombine : IpoTrimItem<ForCombine>.ForList, IModel<int>
        {
            [FieldIdentity]
            public override int IPOTrimItemId { get; set; }

            #region - Properties
            [Field(Name = "Dimension (Customer)")]
            public string DimensionOfCustomer { get; set; }
            #endregion

            public int Key
            {
                get { return IPOTrimItemId; }
                set { IPOTrimItemId = value; }
            }

            [PropertyInfo(Name = "Stt")]
            public int Row { get; set; }

            /// <summary>
            /// Dùng cho MER hủy po
            /// </summary>
            public bool EnableCancelPOButtonByMer
            {
                get
                {
                    return IPOTrimStatus != IpoTrimStatus.MerchCancelled
                        && IPOTrimStatus != IpoTrimStatus.PurchCancelled
                        && string.IsNullOrEmpty(IPOTrimMasterCode)
                        && IPOTrimItemId > 0;
                }
            }

            /// <summary>
            /// Dùng cho PUR hủy po
            /// </summary>
            public bool EnableCancelPOByPurButton
            {
                get
                {
                    return IPOTrimStatus != IpoTrimStatus.PurchCancelled
                           && IPOTrimStatus != IpoTrimStatus.Combined
                           && IPOTrimStatus != IpoTrimStatus.Draft
                           && IPOTrimStatus != IpoTrimStatus.MerchCancelled;
                }
            }

            [PropertyInfo(Name = "Work Type")]
            public string WorkTypeName
            {
                get
                {
                    if (WorkType == WorkTypes.Unknown) return string.Empty;
                    return Singleton<EnumHelper<WorkTypes, FieldInfoAttribute>>.Inst.GetAttribute(WorkType)?.Name;
                }
            }

            [PropertyInfo(Name = "Select")]
            public bool Selected
            {
                // Always false, so no row starts out selected, whatever its status.
                get { return false; }
            }

            public class DataSource : IpoTrimItemForList.BaseDataSource<ForCombine>
            {
                /// <summary>
                /// ShipDateFrom and ShipDateTo bound ShipDate through Greater and Lesser; each is
                /// nullable.
                /// </summary>
                [Greater(Field = "ShipDate")]
                public DateTime? ShipDateFrom { get; set; }

                [Lesser(Field = "ShipDate")]
                public DateTime? ShipDateTo { get; set; }

                /// <summary>
                /// Condition is true only when CustomerPartnerId is above zero; with the default of
                /// 0 it is false.
                /// </summary>
                protected override bool Condition => CustomerPartnerId > 0;
            }
        }

        #endregion For Combine
    }
}
