/*
 * Models roll-level appearance test records for a fabric inspection request and its receiving,
 * plus several narrower entity projections that all map to the same table through the shared
 * TableAttribute. The main class and each projection carry nested query classes; their
 * [Equal]/[In] properties become filters, and OnBuilding adds joins and raw WHERE clauses using
 * the main-table alias "e" and named aliases such as "lot", "r" and "rcv". The projections each
 * serve one job: summing actual quantity for QA sending, listing rolls for QR label printing,
 * recording print outcomes, loading QA result fields, and listing rolls by pallet or location for
 * stock-in updates. In location mode with no matching rolls, the stock-in data source adds one
 * placeholder row for the first pallet it finds.
 */
using Core.Attributes;
//using Core.Business.Configurations.ERP.PO.FabricMasters.Groups;
using Core.Business.Entities.CRM;
using Core.Business.Entities.ERP.Inspections;
using Core.Business.Entities.ERP.WH.Locations;
using Core.Business.Entities.ERP.WH.Pallets;
using Core.Business.Enums.ERP;
using Core.Business.Services;
using static Core.Business.Services.Where;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Extensions;
using Core.Utility;
using Core.Web.WebBase.HtmlBuilders;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Core.Business.Entities.ERP.IPO
{
    /// <summary>
    /// The nested TableAttribute is applied here and on every projection below, so all of them read
    /// and write the same table and differ only in which columns they map.
    /// </summary>
    [IpoFabricMasterGroupInspectionRequestAppearanceTesting.TableAttribute]
    public class IpoFabricMasterGroupInspectionRequestAppearanceTesting : BaseFabricInspectionAppearanceTesting<IpoFabricMasterGroupInspectionRequestAppearanceTesting>, IModel<int>
    {
        /// <summary>
        /// Identity key; it stays at the int default (0) until the record is saved, which
        /// NeedUpdateIdQrcode relies on.
        /// </summary>
        [FieldIdentity]
        public int IPOFabricMasterGroupInspectionRequestAppearanceTestingId { get; set; }

        #region FieldConfig
        [Field(Name = "Pallet#", TypeRef = typeof(PalletStatus))]
        public int PalletId { get; set; }

        /// <summary>
        /// Overrides the base property so it can carry the nullable date JSON converter together
        /// with [Field].
        /// </summary>
        [Newtonsoft.Json.JsonConverter(typeof(Utility.Json.DateTimeNullConverter))]
        [Field]
        public override DateTime? UpdatedDate { get; set; }

        /// <summary>
        /// Marked FieldDenyUpdate here; the ForUpdatePrintResult projection below maps Printed as a
        /// plain [Field] so it can be written.
        /// </summary>
        [FieldDenyUpdate]
        public bool? Printed { get; set; }

        /// <summary>
        /// Written only when FieldQrCodeAttribute.Condition returns true, which is only while the
        /// record has no identity yet.
        /// </summary>
        [FieldQrCode(Name = "Id")]
        public string IdQRCode { get; set; }

        [FieldDenyUpdate(Name = "Path QR Code")]
        public string PathQRCode { get; set; }

        /// <summary>
        /// Deny-update like Printed; ColorShadeTypeName below turns it into a display name.
        /// </summary>
        [FieldDenyUpdate]
        public ColorShadeType ColorShadeType { get; set; }
        #endregion

        #region Dependency
        [PropertyInfo(Name = "Pallet#")]
        public string PalletName { get; set; }

        [PropertyInfo]
        public string ColorShadeTypeName
        {
            get
            {
                // The enum's default value is treated as "not set" and gives an empty string
                // without an attribute lookup.
                if (ColorShadeType != default)
                {
                    // The display name comes from the FieldInfoAttribute on the enum member; if
                    // the member has none, info is null and the getter returns null.
                    var info = EnumHelper<ColorShadeType, FieldInfoAttribute>.Inst.GetAttribute(ColorShadeType);
                    return info?.Name;
                }
                return string.Empty;
            }
        }

        public bool? ReturnToSupplier
        {
            get
            {
                // Inverts a known result: FinalResult false gives true and FinalResult true gives
                // false; a null FinalResult falls through and gives null.
                if (FinalResult.HasValue) return !FinalResult.GetValueOrDefault();
                return default;
            }
        }

        public bool NeedUpdateIdQrcode
        {
            get
            {
                // True only for an unsaved record (identity still 0), so the QR code id is set on
                // insert and left alone after that.
                return IPOFabricMasterGroupInspectionRequestAppearanceTestingId == default;
            }
        }
        #endregion

        /// <summary>
        /// Maps the IModel&lt;int&gt; key onto the identity column; JsonIgnore keeps the id from
        /// being serialized twice.
        /// </summary>
        [JsonIgnore]
        public int Key
        {
            get
            {
                return IPOFabricMasterGroupInspectionRequestAppearanceTestingId;
            }
            set
            {
                IPOFabricMasterGroupInspectionRequestAppearanceTestingId = value;
            }
        }

        /// <summary>
        /// Lets the update decide per record whether the QR code column is written, based on the
        /// model instance being saved.
        /// </summary>
        public class FieldQrCodeAttribute : FieldUpdateByConditionAttribute
        {
            public override bool Condition(ModelBase t)
            {
                return (t as IpoFabricMasterGroupInspectionRequestAppearanceTesting).NeedUpdateIdQrcode;
            }
        }

        /// <summary>
        /// Query Entity to return all attributes from database
        /// </summary>
        public class Query : DataSourceAuto<IpoFabricMasterGroupInspectionRequestAppearanceTesting>.ForCompany
        {
            [Equal]
            public int IPOFabricMasterGroupInspectionRequestId { get; set; }
            [Equal]
            public int IPOFabricMasterGroupReceivingId { get; set; }
            [Equal]
            public int IPOFabricMasterGroupInspectionRequestAppearanceTestingId { get; set; }

            /// <summary>
            /// Both ids must be positive for the condition to hold; for example, request 5 with
            /// receiving 0 gives false.
            /// </summary>
            protected override bool Condition => IPOFabricMasterGroupInspectionRequestId > 0 && IPOFabricMasterGroupReceivingId > 0;
            protected override void OnBuilding()
            {
                // Left join so rows without a pallet status still come back, with PalletName
                // filled from the joined table.
                JoinLeft<PalletStatus>().Get(f => f.PalletName, e => e.PalletName, false);
            }
        }

        /// <summary>
        /// Get Entity to return all attributes from database
        /// </summary>
        public class DataSource : DataSourceAuto<IpoFabricMasterGroupInspectionRequestAppearanceTesting>.ForCompany
        {
            [Equal]
            public int IPOFabricMasterGroupInspectionRequestId { get; set; }
            [Equal]
            public int IPOFabricMasterGroupReceivingId { get; set; }
        }
        public class TableAttribute : TableInfoAttribute
        {
            public TableAttribute()
            {
                // Square brackets make the dotted name one identifier; without them, SQL Server
                // would read the dots as schema or database separators.
                TableName = "[ERP.IPO.Fabrics.Masters.Groups.InspectionRequests.AppearanceTestings]";
            }
        }

        /// <summary>
        /// dùng để sum Qty cho check gửi qa, tolal qty = sum qty này
        /// </summary>
        [TableAttribute]
        public class ForSumActualQtyCheckedSendQA : MainDb.Entity<ForSumActualQtyCheckedSendQA>
        {
            /// <summary>
            /// Request and receiving ids are plain columns while ActualQuantity is marked FieldSum,
            /// so the query returns summed quantity alongside those ids.
            /// </summary>
            [FieldIdentity]
            public int IPOFabricMasterGroupInspectionRequestId { get; set; }
            [Field]
            public int IPOFabricMasterGroupReceivingId { get; set; }
            [FieldSum]
            public decimal? ActualQuantity { get; set; }

            public class Query : DataSourceAuto<ForSumActualQtyCheckedSendQA>
            {
                /// <summary>
                /// Fixed to true by a private setter, so this query only counts rolls whose joined
                /// lot (alias "lot") has SentToQALab set.
                /// </summary>
                [Equal(Alias = "lot")]
                public bool SentToQALab { get; private set; } = true;
                [Equal]
                public int IPOFabricMasterGroupInspectionRequestId { get; set; }
                /// <summary>
                /// Filters on the joined inspection request (alias "r"), so the sum can be limited
                /// to one fabric master group.
                /// </summary>
                [Equal(Alias = "r")]
                public int IPOFabricMasterGroupId { get; set; }
                protected override void OnBuilding()
                {
                    // Matches each row to its inspection lot on the receiving id; the lot alias is
                    // what the SentToQALab filter targets.
                    Join<FabricInspectionLot>("lot", t => t.IPOFabricMasterGroupReceivingId).KeyE(f => f.IPOFabricMasterGroupReceivingId);
                    Join<IpoFabricMasterGroupInspectionRequest>("r");
                }
            }
        }

        [TableAttribute]
        public class ForPrintRoll : MainDb.Entity<ForPrintRoll>
        {
            [FieldIdentity]
            public int IPOFabricMasterGroupInspectionRequestAppearanceTestingId { get; set; }
            [Field]
            public int IPOFabricMasterGroupInspectionRequestId { get; set; }
            [Field]
            public int IPOFabricMasterGroupReceivingId { get; set; }
            [Field]
            public string IdQRCode { get; set; }
            [Field]
            public string RollNo { get; set; }
            /// <summary>
            /// Not a mapped field; filled from the receiving join in Query.OnBuilding.
            /// </summary>
            public string LOT { get; set; }

            public class Query : DataSourceAuto<ForPrintRoll>
            {
                [Equal]
                public int IPOFabricMasterGroupInspectionRequestId { get; set; }
                /// <summary>
                /// Restricts the result to an explicit list of roll ids when one is given.
                /// </summary>
                [In(Field = "IPOFabricMasterGroupInspectionRequestAppearanceTestingId")]
                public List<int> AppearanceTestingIds { get; set; }
                [Equal]
                public int IPOFabricMasterGroupReceivingId { get; set; }
                /// <summary>
                /// In this premise, it will filter the ones that haven't been printed yet
                /// </summary>
                public bool? PrintContinue { get; set; }
                protected override void OnBeforeBuilding()
                {
                    // An explicit id list wins over PrintContinue, so rolls that were already
                    // printed can still be reprinted when chosen by id.
                    if (!AppearanceTestingIds.ListEmpty())
                    {
                        // nếu có dòng lete thì sẽ bỏ qua biến printContinue
                        PrintContinue = null;
                    }
                }
                protected override void OnBuilding()
                {
                    Join<IpoFabricMasterGroupReceiving>().Get(f => f.LOT, false);
                    if (PrintContinue == true)
                    {
                        // Raw clause on the main alias "e": a roll counts as unprinted when
                        // Printed is NULL or 0 (false).
                        Sql.Wheres.Add("(e.Printed IS NULL OR e.Printed = 0)");
                    }
                }
            }
            /// <summary>
            /// Carries the selected rolls together with the request header used when printing them.
            /// </summary>
            public class Data
            {
                public List<ForPrintRoll> Rolls { get; set; }
                public IpoFabricMasterGroupInspectionRequest.ForPrintRoll Request { get; set; }
            }
        }


        /// <summary>
        /// Narrow projection that writes only the print flag and any print error for one roll, by
        /// identity.
        /// </summary>
        [TableAttribute]
        public class ForUpdatePrintResult : MainDb.Entity<ForUpdatePrintResult>
        {
            [FieldIdentity]
            public int IPOFabricMasterGroupInspectionRequestAppearanceTestingId { get; set; }
            [Field]
            public bool? Printed { get; set; }
            [Field]
            public string ErrorWhenPrint { get; set; }
        }

        /// <summary>
        /// Loads and saves only the measurement and result fields used when sending rolls to QA,
        /// filtered by request and receiving.
        /// </summary>
        [TableAttribute]
        public class ForSendQA : MainDb.Entity<ForSendQA>
        {
            [FieldIdentity]
            public int IPOFabricMasterGroupInspectionRequestAppearanceTestingId { get; set; }
            [Field]
            public int IPOFabricMasterGroupInspectionRequestId { get; set; }
            [Field]
            public int IPOFabricMasterGroupReceivingId { get; set; }
            [Field]
            public bool? FinalResult { get; set; }
            [Field]
            public int PalletId { get; set; }
            [Field]
            public decimal? TotalWeight { get; set; }
            [Field]
            public decimal? StartMeter { get; set; }
            [Field]
            public decimal? MiddleMeter { get; set; }
            [Field]
            public decimal? EndMeter { get; set; }
            [Field]
            public string RollNo { get; set; }

            public class Query : DataSourceAuto<ForSendQA>
            {
                [Equal]
                public int IPOFabricMasterGroupInspectionRequestId { get; set; }
                [Equal]
                public int IPOFabricMasterGroupReceivingId { get; set; }
            }
        }
    }

    /// <summary>
    /// A top-level class, but it uses the same table attribute, so it works on the same appearance
    /// testing rows.
    /// </summary>
    [IpoFabricMasterGroupInspectionRequestAppearanceTesting.TableAttribute]
    public class ForUpdateFabricStockin : MainDb.Entity<ForUpdateFabricStockin>, IModel<int>
    {
        #region FieldConfig
        [FieldIdentity]
        [DataValueField0]
        public int IPOFabricMasterGroupInspectionRequestAppearanceTestingId { get; set; }
        [Field]
        public int IPOFabricMasterGroupInspectionRequestId { get; set; }
        [Field(Name = "QR Code")]
        public string IdQRCode { get; set; }
        [Field(Name = "Roll#")]
        public string RollNo { get; set; }
        /// <summary>
        /// Pallet and location are marked deny-update in this projection; their display names come
        /// from joins in Datasource.
        /// </summary>
        [FieldDenyUpdate(Name = "Pallet#", TypeRef = typeof(Pallet))]
        public int PalletId { get; set; }
        [FieldDenyUpdate(Name = "Location", TypeRef = typeof(WarehouseLocation))]
        public int WarehouseLocationId { get; set; }

        #endregion

        #region Dependency
        [PropertyInfo(Name = "Master PO")]
        public string IPOFabricMasterCode { get; set; }
        [PropertyInfo(Name = "Supplier")]
        public string SupplierPartnerName { get; set; }
        [PropertyInfo(Name = "Customer")]
        public string CustomerPartnerName { get; set; }
        [PropertyInfo]
        public string LDCode { get; set; }
        [PropertyInfo]
        public string LDShadeband { get; set; }
        /// <summary>
        /// Combines both parts only when neither is reported null by IsNull; for example, LDCode
        /// "L12" with shadeband "S3" gives "L12_S3", and a missing shadeband gives an empty string.
        /// </summary>
        [PropertyInfo(Name = "L/D Code_Option")]
        public string LDCodeOption { get => !LDCode.IsNull() && !LDShadeband.IsNull() ? $"{LDCode}_{LDShadeband}" : string.Empty; }
        [PropertyInfo(Name = "Lot#")]
        public string LOT { get; set; }
        [PropertyInfo(Name = "Location")]
        public string WarehouseLocationName { get; set; }
        [PropertyInfo(Name = "Fabric Code")]
        public string FabricSupplierCode { get; set; }
        [PropertyInfo(Name = "Fabric Name")]
        public string FabricSupplierName { get; set; }
        [PropertyInfo(Name = "Pallet")]
        public string PalletName { get; set; }

        /// <summary>
        /// Row number shown as "Stt"; the placeholder row added in Datasource sets it to 1.
        /// </summary>
        [PropertyInfo(Name = "Stt")]
        public int Row { get; set; }
        #endregion

        [JsonIgnore]
        public int Key
        {
            get
            {
                return IPOFabricMasterGroupInspectionRequestAppearanceTestingId;
            }
            set
            {
                IPOFabricMasterGroupInspectionRequestAppearanceTestingId = value;
            }
        }

        /// <summary>
        /// Each member carries a confirm message key with format placeholders; Type3 expects three
        /// arguments and the others expect two.
        /// </summary>
        public enum TypeUpdateLocation : byte
        {
            [TypeUpdateLocation(ConfirmMessage = "PO_MT_16_{0}_{1}")]
            Type1 = 1,
            [TypeUpdateLocation(ConfirmMessage = "PO_MT_17_{0}_{1}")]
            Type2 = 2,
            [TypeUpdateLocation(ConfirmMessage = "PO_MT18_{0}_{1}_{2}")]
            Type3 = 3,
        }

        public class TypeUpdateLocationAttribute : FieldInfoAttribute
        {
            public string ConfirmMessage { get; set; }
        }

        public class Datasource : DataSourceAuto<ForUpdateFabricStockin>.ForCompany
        {
            [Equal]
            public int PalletId { get; set; }
            [Equal]
            public int WarehouseLocationId { get; set; }
            [Equal]
            public int IPOFabricMasterGroupInspectionRequestAppearanceTestingId { get; set; }
            public bool ShowPallet { get; set; }
            public bool ShowLocation { get; set; }

            /// <summary>
            /// Each Show flag requires its matching id: ShowPallet with PalletId 0, or ShowLocation
            /// with WarehouseLocationId 0, makes the condition false. With neither flag set it is
            /// always true.
            /// </summary>
            protected override bool Condition
            {
                get
                {
                    if (ShowPallet)
                    {
                        if (PalletId == 0) return false;
                    }
                    if (ShowLocation)
                    {
                        if (WarehouseLocationId == 0) return false;
                    }
                    return true;
                }
            }
            /// <summary>
            /// Subscribes the handler when the data source is created, so every fetch passes
            /// through DataSource_AfterGetEntities.
            /// </summary>
            public Datasource() => AfterGetEntities += DataSource_AfterGetEntities;

            /// <summary>
            /// If there are no palet results in the case of location button
            /// Hiển thị dummy 1 row với palet đã chọn
            /// </summary>
            /// <param name="datas"></param>
            private void DataSource_AfterGetEntities(List<ForUpdateFabricStockin> datas)
            {
                // Adds a placeholder only in location mode, only when a location was chosen and no
                // rolls were found.
                if (ShowLocation && datas.Count == 0 && WarehouseLocationId != 0)
                {
                    // Length = 1 asks for at most one pallet at that location; FirstOrDefault
                    // gives null when there is none.
                    var pallet = new PalletBase<Pallet>.DataSource() { WarehouseLocationId = WarehouseLocationId, Length = 1 }.PrepairAndGet().FirstOrDefault();
                    if (pallet != null)
                    {
                        datas.Add(new ForUpdateFabricStockin()
                        {
                            Row = 1,
                            PalletId = pallet.PalletId,
                            PalletName = pallet.PalletName
                        });
                    }
                }
            }

            protected override void OnBuilding()
            {
                // Inner join, so rolls without a matching inspection lot are dropped; the extra On
                // clause also requires the lot's receiving id to equal the row's.
                Join<FabricInspectionLot.ForFabricInspectionReport>("lot", e => e.IPOFabricMasterGroupInspectionRequestId)
                .KeyE(lot => lot.IPOFabricMasterGroupInspectionRequestId)
                .On("IPOFabricMasterGroupReceivingId = e.IPOFabricMasterGroupReceivingId");

                JoinLeft<IpoFabricMasterGroupInspectionRequest>("ireq");
                // The master group is reached through the request alias "ireq" and supplies the LD
                // and fabric supplier columns.
                JoinLeft<IpoFabricMasterGroup, IpoFabricMasterGroupInspectionRequest>("ifmg", ireq => ireq.IPOFabricMasterGroupId)
                .Gets(ifmg => ifmg.LDCode, ifmg => ifmg.LDShadeband, ifmg => ifmg.FabricSupplierCode, ifmg => ifmg.FabricSupplierName);
                // Chains on to the fabric master through the group to get the master PO code.
                JoinLeft<IpoFabricMaster, IpoFabricMasterGroup>("ifm", ifmg => ifmg.IPOFabricMasterId)
                .Get(e => e.IPOFabricMasterCode, false);

                // Partner is joined twice from the group, once by supplier id and once by customer
                // id, and each join fills a different name property.
                JoinLeft<Partner, IpoFabricMasterGroup>(ifmg => ifmg.SupplierPartnerId)
                .Get(f => f.Name, e => e.SupplierPartnerName, false);

                JoinLeft<Partner, IpoFabricMasterGroup>(ifmg => ifmg.CustomerPartnerId)
                .Get(f => f.Name, e => e.CustomerPartnerName, false);

                JoinLeft<IpoFabricMasterGroupReceiving>("rcv").Get(rcv => rcv.LOT, false);

                JoinLeft<Pallet>().Get(f => f.PalletName, e => e.PalletName, false);
                // The location's BinCode is shown as the location name.
                JoinLeft<WarehouseLocation>().Get(f => f.BinCode, e => e.WarehouseLocationName, false);

                // Keeps only top-level lots, where the parent lot id is 0 or NULL; child lots are
                // left out of the result.
                Sql.Wheres.Add("(lot.IPOFabricMasterGroupInspectionRequestLOTIdParent = 0 or lot.IPOFabricMasterGroupInspectionRequestLOTIdParent is null)");
            }
        }
    }
}
