/*
 * Maps one receivings table to a base entity and to four nested projections, each reading the same
 * table for a different screen: the inspection report, stock-in, trim labels and location updates.
 * Each projection has a nested Query or DataSource class. Its attributed properties act as filter
 * values, and its OnBuilding override declares joins whose Get calls copy joined columns onto the
 * projection's display properties. Report and stock-in rows turn nullable inspection results and
 * InspectionState values into "PASS", "FAIL", "Waiting" or empty text. The label and location
 * projections expose their identity column through Key to satisfy IModel<int>.
 */
using Core.DataBase.ADOProvider.Attributes;
using Core.Attributes;
using Core.Business.Services;
//using Core.Business.Services.SQLBuilder;
using static Core.Business.Services.Where;
using Core.Business.Entities.ERP.PO;
using Core.Business.Entities.ERP.TrimPO.Inspections;
//using Core.Utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Core.Business.Entities.ERP.TrimPO
{
    /// <summary>
    /// The nested TableAttribute below supplies the table name and display name; every nested
    /// projection applies this same attribute, so all of them target one table.
    /// </summary>
    [IpoTrimMasterGroupReceiving.Table]
    public class IpoTrimMasterGroupReceiving : IpoTrimMasterGroupReceivingBase<IpoTrimMasterGroupReceiving>
    {
        public IpoTrimMasterGroupReceiving() { }

        public new class DataSource : DataSourceBase<IpoTrimMasterGroupReceiving> { }

        /// <summary>
        /// Declared with new to hide an inherited TableAttribute of the same name, so that
        /// [IpoTrimMasterGroupReceiving.Table] resolves to this constructor's values.
        /// </summary>
        public new class TableAttribute : TableInfoAttribute
        {
            public TableAttribute()
            {
                TableName = "[ERP.IPO.Trims.Masters.Groups.Receivings]";
                Name = "Trim Master Group Receiving";
            }
        }

        /// <summary>
        /// Extends the field metadata with a background CSS class, so each InspectionState member
        /// carries both a label and a colour.
        /// </summary>
        public class InspectionStateAttribute: FieldInfoAttribute
        {
            public string BgColor { get; set; }
        }

        /// <summary>
        /// Stored as a byte. Unknown is the first member and therefore the default value 0;
        /// GetResultForReport treats Unknown differently from the other states.
        /// </summary>
        public enum InspectionState : byte
        {
            [InspectionStateAttribute(Name = "-- Inspection State --", BgColor = "bg-gray")]
            Unknown,
            [InspectionStateAttribute(Name = "Waiting", BgColor = "bg-yellow")]
            Waiting,
            [InspectionStateAttribute(Name = "Doing", BgColor = "bg-blue")]
            Doing,
            [InspectionStateAttribute(Name = "Done", BgColor = "bg-green")]
            Done,
            [InspectionStateAttribute(Name = "Close", BgColor = "bg-red")]
            Close,
        }

        /// <summary>
        /// Report row that adds per-station result text and a final verdict on top of the shared
        /// base columns.
        /// </summary>
        [IpoTrimMasterGroupReceiving.Table]
        public class ForTrimInspectionReport : IpoTrimMasterGroupReceivingBase<ForTrimInspectionReport>
        {
            public class Query : DataSourceBase<ForTrimInspectionReport>
            {
                /// <summary>
                /// Filters on the WorkType column qualified by the table alias "itmg".
                /// </summary>
                [Core.Business.Services.Where.Equal(Alias = "itmg")]
                public WorkTypes WorkType { get; set; }
            }

            public Core.Business.Entities.ERP.PO.WorkTypes WorkType { get; set; }

            /// <summary>
            /// Each of the three station properties passes its own result, its own state and its
            /// own station type, so the first-station rule in GetResultForReport can tell the
            /// stations apart.
            /// </summary>
            [PropertyInfo(Name = "Physical Result")]
            public string PhysicalResultForReport
            {
                get
                {
                    return GetResultForReport(this.PhysicalInspection_Result, this.PhysicalInspection_State, StationType.PHYSICAL_INSPECTION);
                }
            }

            [PropertyInfo(Name = "Meta Detection Result")]
            public string MetaDetectionResultForReport
            {
                get
                {
                    return GetResultForReport(this.MetaDetection_Result, this.MetaDetection_State, StationType.METAL_DETECTION_INSPECTION);
                }
            }

            [PropertyInfo(Name = "Testing For Stockin Result")]
            public string TestingForStockinResultForReport
            {
                get
                {
                    return GetResultForReport(this.TestingForStockin_Result, this.TestingForStockin_State, StationType.TESTING_FOR_TRIM);
                }
            }

            [Core.DataBase.ADOProvider.Attributes.Field(Name = "Final Result")]
            public bool? FinalResult { get; set; }

            [PropertyInfo(Name = "Final Result")]
            public string FinalResultDisplay
            {
                get
                {
                    return GetFinalResult(this.FinalResult);
                }
            }

            /// <summary>
            /// True only when FinalResult is explicitly false. A null FinalResult means no verdict
            /// yet and returns false, the same as a pass.
            /// </summary>
            [PropertyInfo(Name = "Return To Supplier")]
            public bool ReturnToSupplier
            {
                get
                {
                    if (this.FinalResult.HasValue && this.FinalResult == false) 
                    {
                        return true;
                    }
                    return false;
                }
            }

            /// <summary>
            /// Checks the station flags in a fixed order: physical, then metal detection, then
            /// testing, and returns the first one that is enabled. If no flag is true it returns
            /// Unknown, and no station property passes Unknown as its station.
            /// </summary>
            private StationType GetFirstStation()
            {
                if (PhysicalInspection == true)
                {
                    return StationType.PHYSICAL_INSPECTION;
                }

                if (MetaDetection == true)
                {
                    return StationType.METAL_DETECTION_INSPECTION;
                }

                if (TestingForStockin == true)
                {
                    return StationType.TESTING_FOR_TRIM;
                }

                return StationType.Unknown;
            }

            /// <summary>
            /// A null result gives an empty string rather than "FAIL", so an undecided verdict
            /// shows blank.
            /// </summary>
            private string GetFinalResult(bool? finalResult)
            {
                if (!finalResult.HasValue)
                {
                    return string.Empty;
                }

                return finalResult == true ? "PASS" : "FAIL";
            }

            /// <summary>
            /// A Done state yields "PASS" only for a true result; both false and null yield "FAIL".
            /// A Doing or Waiting state yields "Waiting". An Unknown state yields "Waiting" only
            /// for the first enabled station, and Close or any other state yields an empty string.
            /// Example: PhysicalInspection is false, MetaDetection is true and every state is
            /// Unknown. Then the physical column is empty, the metal column shows "Waiting" and the
            /// testing column is empty.
            /// </summary>
            private string GetResultForReport(bool? result, InspectionState state, StationType station)
            {
                if (state == InspectionState.Done)
                {
                    return result == true ? "PASS" : "FAIL";
                }

                if (state == InspectionState.Doing || state == InspectionState.Waiting || (state == InspectionState.Unknown && station == GetFirstStation()))
                {
                    return "Waiting";
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Stock-in row that adds the final verdict, a bin location name and a formatted balance.
        /// </summary>
        [IpoTrimMasterGroupReceiving.Table]
        public class ForStockIn : IpoTrimMasterGroupReceivingBase<ForStockIn>
        {
            public class Query : DataSourceBase<ForStockIn>
            {
                /// <summary>
                /// The filter value is nullable, so it can carry true, false or no value.
                /// </summary>
                [Core.Business.Services.Where.Equal]
                public bool? FinalResult { get; set; }

                /// <summary>
                /// The "itmg" and "itm" aliases qualify these columns with the table aliases of
                /// those names.
                /// </summary>
                [Core.Business.Services.Where.Equal(Alias = "itmg")]
                public int CustomerPartnerId { get; set; }

                [Core.Business.Services.Where.Equal(Alias = "itm")]
                public int KindOfTrimId { get; set; }

                [Core.Business.Services.Where.Equal(Alias = "itm")]
                public int TypeOfTrimId { get; set; }

                [Core.Business.Services.Where.Equal(Alias = "itmg")]
                public int SizeId { get; set; }

                /// <summary>
                /// The warehouse location join is a left join, so receivings with no location still
                /// return, with a null location name. base.OnBuilding runs after this join has been
                /// declared.
                /// </summary>
                protected override void OnBuilding()
                {
                    JoinLeft<Core.Business.Entities.ERP.WH.Locations.WarehouseLocation>()
                        .Get(f => f.BinCode, e => e.WarehouseLocationName, false);
                    base.OnBuilding();
                }
            }

            [Core.DataBase.ADOProvider.Attributes.Field]
            public bool? FinalResult { get; set; }

            [PropertyInfo(Name = "Location")]
            public string WarehouseLocationName { get; set; }

            [PropertyInfo(Name = "Final Result")]
            public string FinalResultDisplay
            {
                get
                {
                    return GetFinalResult(this.FinalResult);
                }
            }

            /// <summary>
            /// A null Balance shows as an empty string; a Balance of -12.5 shows as "(12.5)".
            /// </summary>
            [PropertyInfo(Name = "Balance")]
            public string BalanceDisplay
            {
                get
                {
                    // Negating drops the minus sign inside the parentheses; zero takes the first
                    // branch and shows as "0".
                    return Balance.HasValue ? Balance >= 0 ? $"{Balance}" : $"({-Balance})" : string.Empty;
                }
            }

            /// <summary>
            /// Same mapping as the report's GetFinalResult: null gives empty, true gives "PASS",
            /// false gives "FAIL".
            /// </summary>
            private string GetFinalResult(bool? finalResult)
            {
                if (!finalResult.HasValue)
                {
                    return string.Empty;
                }

                return finalResult == true ? "PASS" : "FAIL";
            }
        }

        /// <summary>
        /// Does not derive from IpoTrimMasterGroupReceivingBase. It declares every column and
        /// joined value it needs itself, and implements IModel&lt;int&gt; through Key.
        /// </summary>
        [IpoTrimMasterGroupReceiving.Table]
        public class ForTrimLabel : MainDb.Entity<ForTrimLabel>, Core.DataBase.ADOProvider.IModel<int>
        {
            /// <summary>
            /// Scoped per company through DataSourceAuto&lt;ForTrimLabel&gt;.ForCompany.
            /// </summary>
            public class DataSource : DataSourceAuto<ForTrimLabel>.ForCompany
            {
                [Core.Business.Services.Where.Equal]
                public int ListNumberId { get; set; }

                /// <summary>
                /// Targets the same ListNumberId column as the property above, but with NotEqual,
                /// so rows already on a given list can be excluded.
                /// </summary>
                [Core.Business.Services.Where.NotEqual(Field = "ListNumberId")]
                public int NotListNumberId { get; set; }

                [Core.Business.Services.Where.Equal]
                public int WarehouseLocationId { get; set; }

                [Core.Business.Services.Where.Equal(Alias ="mg")]
                public int IPOTrimMasterId { get; set; }

                /// <summary>
                /// True only for a positive WarehouseLocationId, so the int default of 0 makes it
                /// false.
                /// </summary>
                protected override bool Condition 
                {
                    get 
                    {
                        return WarehouseLocationId > 0;
                    }
                }

                protected override void OnBuilding()
                {
                    // Uses Join rather than JoinLeft for the location, unlike the other
                    // projections, so only receivings whose location row matches are returned.
                    Join<Core.Business.Entities.ERP.WH.Locations.WarehouseLocation>().Get(f => f.BinCode, false);
                    // The alias "mg" matches the Alias on the IPOTrimMasterId filter above, so
                    // that filter applies to the group's column.
                    Join<IpoTrimMasterGroup>("mg")
                        .Get(f => f.IPOTrimMasterGroupCode)
                        .Get(f => f.IPOTrimItemCodeCombined)
                        .Get(f => f.Pantone)
                        .Get(f => f.DimensionOfTechnical)
                        .Get(f => f.DimensionOfTrim)
                        .Get(f => f.TrimSupplierCode)
                        .Get(f => f.TrimSupplierName)
                        .Gets(f => f.Logo, f => f.TotalOrderQty);
                    // The master is reached through the group's IPOTrimMasterId. The kind and type
                    // joins below hang off IpoTrimMaster, so they depend on this join being
                    // declared.
                    Join<IpoTrimMaster, IpoTrimMasterGroup>("m", mg => mg.IPOTrimMasterId).KeyE(f => f.IPOTrimMasterId);
                    // Supplier, unit and size are left joins keyed from group columns, so a
                    // missing lookup row leaves the name or code null instead of dropping the
                    // label.
                    JoinLeft<Core.Business.Entities.CRM.Partner, IpoTrimMasterGroup>(mg => mg.SupplierPartnerId).KeyE(f => f.PartnerId).Get(f => f.Name, e => e.SupplierName);
                    JoinLeft<Core.Business.Entities.ERP.Configs.Unit, IpoTrimMasterGroup>(mg => mg.UnitId).KeyE(f => f.UnitId).Get(f => f.Code, e => e.UnitCode);
                    JoinLeft<Core.Business.Entities.ERP.Configs.Size, IpoTrimMasterGroup>(mg => mg.SizeId).KeyE(f => f.SizeId).Get(f => f.Code, e => e.SizeCode);
                    JoinLeft<Core.Business.Entities.ERP.Configs.Trim.KindOfTrim, IpoTrimMaster>(m => m.KindOfTrimId).KeyE(f => f.KindOfTrimId).Get(f => f.Name, e => e.KindOfTrimName);
                    JoinLeft<Core.Business.Entities.ERP.Configs.Trim.TypeOfTrim, IpoTrimMaster>(m => m.TypeOfTrimId).KeyE(f => f.TypeOfTrimId).Get(f => f.Name, e => e.TypeOfTrimName);
                    // Left join, so a receiving that is not on any list still appears, with a null
                    // ListNumber.
                    JoinLeft<IpoTrimMasterGroupReceivingListNumber>().Get(f => f.ListNumber, false);
                    // Restricts labels to receivings that already have a StockinDate.
                    Where("e.StockinDate IS NOT NULL");
                }
            }

            [Core.Attributes.PropertyInfo(Name = "Stt")]
            public int Row { get; set; }

            [Core.DataBase.ADOProvider.Attributes.FieldIdentity]
            public int IPOTrimMasterGroupReceivingId { get; set; }

            /// <summary>
            /// FieldSearch marks this column, and RequestCode below, as search columns, with
            /// display names "QR Code" and "Code".
            /// </summary>
            [Core.DataBase.ADOProvider.Attributes.FieldSearch(Name = "QR Code")]
            public string IdQRCode { get; set; }

            [Core.DataBase.ADOProvider.Attributes.FieldSearch(Name = "Code")]
            public string RequestCode { get; set; }

            [Core.DataBase.ADOProvider.Attributes.Field(Name = "Stock-in Quantity")]
            public decimal? StockinQuantity { get; set; }

            [Core.DataBase.ADOProvider.Attributes.Field]
            public int WarehouseLocationId { get; set; }

            [Core.DataBase.ADOProvider.Attributes.Field]
            public int ListNumberId { get; set; }

            [Core.DataBase.ADOProvider.Attributes.Field]
            public DateTime? StockinDate { get; set; }

            [PropertyInfo(Name = "Location")]
            public string BinCode { get; set; }

            [PropertyInfo(Name = "Exist List")]
            public string ListNumber { get; set; }

            /// <summary>
            /// Has no PropertyInfo, unlike its neighbours, although the "mg" join fills it.
            /// </summary>
            public string IPOTrimMasterGroupCode { get; set; }


            [PropertyInfo(Name = "PO Combined")]
            public string IPOTrimItemCodeCombined { get; set; }

            [PropertyInfo(Name = "Pantone")]
            public string Pantone { get; set; }

            [PropertyInfo(Name = "Dimension (Technical)")]
            public string DimensionOfTechnical { get; set; }

            [PropertyInfo(Name = "Dimension")]
            public string DimensionOfTrim { get; set; }


            [PropertyInfo(Name = "Trim Code")]
            public string TrimSupplierCode { get; set; }

            [PropertyInfo(Name = "Trim Name")]
            public string TrimSupplierName { get; set; }

            [PropertyInfo(Name = "Logo")]
            public bool Logo { get; set; }

            [PropertyInfo(Name ="Order Qty")]
            public decimal? TotalOrderQty { get; set; }

            [PropertyInfo(Name = "Supplier")]
            public string SupplierName { get; set; }

            [PropertyInfo(Name = "Unit")]
            public string UnitCode { get; set; }

            [PropertyInfo(Name = "Size")]
            public string SizeCode { get; set; }

            [PropertyInfo(Name = "Trim Kind")]
            public string KindOfTrimName { get; set; }

            [PropertyInfo(Name = "Trim Type")]
            public string TypeOfTrimName { get; set; }

            /// <summary>
            /// Exposes the identity column as the IModel&lt;int&gt; key; reading and writing Key go
            /// straight to IPOTrimMasterGroupReceivingId.
            /// </summary>
            public int Key { get => IPOTrimMasterGroupReceivingId; set => IPOTrimMasterGroupReceivingId = value; }
        }

        /// <summary>
        /// Projection for assigning or reviewing bin locations. It carries the group, master,
        /// partner and lookup names needed to identify each receiving.
        /// </summary>
        [IpoTrimMasterGroupReceiving.Table]
        public class ForUpdateLocation : MainDb.Entity<ForUpdateLocation>, Core.DataBase.ADOProvider.IModel<int>
        {
            public class DataSource : DataSourceAuto<ForUpdateLocation>.ForCompany
            {
                /// <summary>
                /// All five filters are qualified by the "itmg" or "itm" aliases, which the left
                /// joins in OnBuilding declare under those same names.
                /// </summary>
                [Core.Business.Services.Where.Equal(Alias ="itmg")]
                public int CustomerPartnerId { get; set; }

                [Core.Business.Services.Where.Equal(Alias = "itmg")]
                public int IPOTrimMasterId { get; set; }

                [Core.Business.Services.Where.Equal(Alias = "itmg")]
                public int IPOTrimMasterGroupId { get; set; }

                [Core.Business.Services.Where.Equal(Alias ="itm")]
                public int KindOfTrimId { get; set; }

                [Core.Business.Services.Where.Equal(Alias = "itm")]
                public int TypeOfTrimId { get; set; }

                /// <summary>
                /// Not a filter attribute. OnBuilding reads it to decide whether to add the
                /// ActualStockinDate condition.
                /// </summary>
                public bool UpdateLocation { get; set; }

                protected override void OnBuilding()
                {
                    // Declared first under alias "itmg", because the master, partner, size and
                    // unit joins below are keyed from IpoTrimMasterGroup columns.
                    JoinLeft<IpoTrimMasterGroup>("itmg")
                        .Get(itmg => itmg.IPOTrimItemCodeCombined, e => e.IPOTrimItemCodeCombined)
                        .Get(itmg => itmg.IPOTrimMasterGroupCode, e => e.IPOTrimMasterGroupCode)
                        .Get(itmg => itmg.Pantone, e => e.Pantone)
                        .Get(itmg => itmg.DimensionOfTechnical, e => e.DimensionOfTechnical, false)
                        .Get(itmg => itmg.Logo, e => e.Logo, false)
                        .Get(itmg => itmg.TrimSupplierCode, e => e.TrimSupplierCode, false)
                        .Get(itmg => itmg.TrimSupplierName, e => e.TrimSupplierName, false)
                        .Get(itmg => itmg.DimensionOfTrim, e => e.DimensionOfTrim, false)
                        .Get(itmg => itmg.TotalOrderQty, e => e.TotalOrderQty, false);
                    // The master is joined through the group's IPOTrimMasterId under alias "itm",
                    // which the kind and type joins then build on.
                    JoinLeft<IpoTrimMaster, IpoTrimMasterGroup>("itm", itmg => itmg.IPOTrimMasterId).KeyE(itm => itm.IPOTrimMasterId).Get(a => a.IPOTrimMasterCode, e => e.IPOTrimMasterCode);
                    // Partner is joined twice, as "ps" for the supplier and "pc" for the customer.
                    // The distinct aliases keep the two name columns apart.
                    JoinLeft<Core.Business.Entities.CRM.Partner, IpoTrimMasterGroup>("ps", itmg => itmg.SupplierPartnerId).Get(ps => ps.Name, e => e.SupplierPartnerName);
                    JoinLeft<Core.Business.Entities.CRM.Partner, IpoTrimMasterGroup>("pc", itmg => itmg.CustomerPartnerId).Get(pc => pc.Name, e => e.CustomerPartnerName);
                    // Copies both the size code and the size id, so SizeId and SizeCode come from
                    // the joined size row.
                    JoinLeft<Core.Business.Entities.ERP.Configs.Size, IpoTrimMasterGroup>("sz", itmg => itmg.SizeId).KeyE(sz => sz.SizeId).Get(sz => sz.Code, e => e.SizeCode, false).Get(sz => sz.SizeId, e => e.SizeId, false);
                    JoinLeft<Core.Business.Entities.ERP.Configs.Unit, IpoTrimMasterGroup>("u", itmg => itmg.UnitId).KeyE(u => u.UnitId).Get(u => u.Code, e => e.UnitCode, false);
                    JoinLeft< Core.Business.Entities.ERP.Configs.Trim.KindOfTrim, IpoTrimMaster>("k", itm => itm.KindOfTrimId).KeyE(k => k.KindOfTrimId).Get(k => k.Name, e => e.KindOfTrimName, false);
                    JoinLeft<Core.Business.Entities.ERP.Configs.Trim.TypeOfTrim, IpoTrimMaster>("t", itm => itm.TypeOfTrimId).KeyE(t => t.TypeOfTrimId).Get(t => t.Name, e => e.TypeOfTrimName, false);
                    JoinLeft<Core.Business.Entities.ERP.WH.Locations.WarehouseLocation>().Get(f => f.BinCode, e => e.WarehouseLocationName, false);
                    JoinLeft<IpoTrimMasterGroupReceivingListNumber>().Get(f => f.ListNumber, e => e.ListNumber, false);
                    // When UpdateLocation is true, the condition is added straight to Sql.Wheres
                    // and tests ActualStockinDate, a different column from the StockinDate used by
                    // ForTrimLabel.
                    if (UpdateLocation)
                    {
                        Sql.Wheres.Add($"e.ActualStockinDate IS NOT NULL");
                    }
                }
            }

            [Core.DataBase.ADOProvider.Attributes.FieldIdentity]
            public int IPOTrimMasterGroupReceivingId { get; set; }

            [Core.DataBase.ADOProvider.Attributes.FieldSearch(Name = "QR Code")]
            public string IdQRCode { get; set; }

            [Core.DataBase.ADOProvider.Attributes.Field(Name ="Path QR Code")]
            public string PathQRCode { get; set; }

            [Core.DataBase.ADOProvider.Attributes.Field]
            public int IPOTrimMasterGroupId { get; set; }

            [Core.DataBase.ADOProvider.Attributes.Field]
            public int IPOTrimMasterId { get; set; }

            [Core.DataBase.ADOProvider.Attributes.Field]
            public int ListNumberId { get; set; }

            [Core.Attributes.PropertyInfo(Name = "Master PO")]
            public string IPOTrimMasterCode { get; set; }

            [Core.Attributes.PropertyInfo(Name = "Code")]
            public string IPOTrimMasterGroupCode { get; set; }

            [Core.Attributes.PropertyInfo(Name = "PO Combined")]
            public string IPOTrimItemCodeCombined { get; set; }

            [Core.Attributes.PropertyInfo(Name = "Trim Kind")]
            public string KindOfTrimName { get; set; }

            [Core.Attributes.PropertyInfo(Name = "Trim Type")]
            public string TypeOfTrimName { get; set; }

            [Core.Attributes.PropertyInfo(Name = "Pantone")]
            public string Pantone { get; set; }

            /// <summary>
            /// SizeId and SizeCode share the display name "Size"; one holds the id and the other
            /// the code.
            /// </summary>
            [Core.Attributes.PropertyInfo(Name = "Size")]
            public int SizeId { get; set; }

            [Core.Attributes.PropertyInfo(Name = "Size")]
            public string SizeCode { get; set; }

            [Core.Attributes.PropertyInfo(Name = "Dimension (technical)")]
            public string DimensionOfTechnical { get; set; }

            [Core.Attributes.PropertyInfo(Name = "Logo")]
            public bool Logo { get; set; }

            [Core.Attributes.PropertyInfo(Name = "Customer")]
            public string CustomerPartnerName { get; set; }

            [Core.Attributes.PropertyInfo(Name = "Supplier")]
            public string SupplierPartnerName { get; set; }

            [Core.Attributes.PropertyInfo(Name = "Trim Code")]
            public string TrimSupplierCode { get; set; }

            [Core.Attributes.PropertyInfo(Name = "Trim Name")]
            public string TrimSupplierName { get; set; }

            [Core.Attributes.PropertyInfo(Name = "Dimension")]
            public string DimensionOfTrim { get; set; }

            [Core.Attributes.PropertyInfo(Name = "Unit")]
            public string UnitCode { get; set; }

            [Core.Attributes.PropertyInfo(Name = "Order Qty")]
            public decimal? TotalOrderQty { get; set; }

            [Core.Attributes.PropertyInfo(Name = "Stt")]
            public int Row { get; set; }

            [Core.Attributes.PropertyInfo(Name = "Location")]
            public string WarehouseLocationName { get; set; }

            [Core.Attributes.PropertyInfo(Name = "List Name")]
            public string ListNumber { get; set; }

            /// <summary>
            /// Same key mapping as ForTrimLabel: Key reads and writes
            /// IPOTrimMasterGroupReceivingId.
            /// </summary>
            public int Key { get => IPOTrimMasterGroupReceivingId; set => IPOTrimMasterGroupReceivingId = value; }
        }
    }
}
