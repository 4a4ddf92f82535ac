/*
 * Maps the fabric lines of a cutting docket to the [ERP.CuttingDocket.Fabrics] table in two shapes
 * that share the table and key. Fabric is the full row with quantity, width and rating fields, and
 * FabricCard is a lighter card-style view. Each has a DataSource that filters by docket id and
 * left-joins the purchase order style fabric (alias psf), pulling display names and codes from the
 * fabric type, partner, fabric and supplier tables. GetDetails on either type builds its
 * DataSource with the docket id and returns the list. The derived properties combine the joined
 * codes into supplier-qualified labels.
 */
using Core.Attributes;
using Core.Attributes.Validators;
using Core.Business.Enums;
using Core.Business.Services;
using static Core.Business.Services.Where;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Extensions;
using Core.Web.WebBase.HtmlBuilders;
using static Core.Business.MainDb;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Core.Business.Entities.ERP.CuttingDockets
{
    public partial class CuttingDocket
    {
        [TableInfo(TableName = "[ERP.CuttingDocket.Fabrics]", Name = "Cutting Docket Fabric")]
        public partial class Fabric : Entity<Fabric>, IModel<int>, IModelForeign<int, Fabric>, IEmpty
        {
            /// <summary>
            /// Uses the same table as Fabric, with NeedValidateDelete = false. Its DataSource
            /// derives from plain DataSourceAuto rather than the ForCompany variant used by
            /// Fabric.DataSource.
            /// </summary>
            [TableInfo(TableName = "[ERP.CuttingDocket.Fabrics]", NeedValidateDelete = false, Name = "FabricCard")]
            public class FabricCard : Entity<FabricCard>, IModel<int>, IModelForeign<int, FabricCard>, IEmpty
            {
                public class DataSource : DataSourceAuto<FabricCard>
                {
                    [Equal]
                    public int CuttingDocketId { get; set; }

                    /// <summary>
                    /// psf is joined first because the fabric type, partner, fabric and supplier
                    /// joins all key off its columns. Joined values land only in properties without
                    /// [Field], such as PartnerCode and FabricCode.
                    /// </summary>
                    protected override void OnBuilding()
                    {
                        JoinLeft<PO.PurchaseOrder.Style.Fabric>("psf");
                        JoinLeft<Configs.Fabric.FabricType, PO.PurchaseOrder.Style.Fabric>(psf => psf.FabricTypeId)
                            .Get(f => f.Name, e => e.FabricTypeName, false);
                        JoinLeft<CRM.Partner, PO.PurchaseOrder.Style.Fabric>(psf => psf.PartnerId)
                            .Get(f => f.Code, e => e.PartnerCode, false);
                        JoinLeft<Configs.Fabric, PO.PurchaseOrder.Style.Fabric>("fb", psf => psf.FabricId)
                            .Get(f => f.Code, e => e.FabricCode, false);
                        JoinLeft<Configs.Fabric.FabricSupplier, PO.PurchaseOrder.Style.Fabric>(psf => psf.FabricSupplierId)
                            .Get(f => f.Name, e => e.FabricNameOfSupplier, false);
                    }
                }

                [FieldIdentity]
                public int CuttingDocketFabricId { get; set; }

                [Field]
                public int CuttingDocketId { get; set; }

                [Field]
                public int CompanyId { get; set; }

                [Field]
                public int PurchaseOrderId { get; set; }

                [Field]
                public int StyleId { get; set; }

                [Field]
                public int StyleFabricId { get; set; }

                [Field]
                public int RandomId { get; set; }

                public string PartnerCode { get; set; }

                public string FabricCode { get; set; }

                /// <summary>
                /// Builds "code-partner" only when both parts pass IsNotNull; for example,
                /// FabricCode F01 and PartnerCode P9 give F01-P9. If either part fails, the result
                /// is an empty string.
                /// </summary>
                public string FabricCodeBySupplier { get => FabricCode.IsNotNull() && PartnerCode.IsNotNull() ? FabricCode + "-" + PartnerCode : string.Empty; }

                public string FabricNameOfSupplier { get; set; }

                /// <summary>
                /// Concatenates with no separator; for example, F01-P9 and Jersey give
                /// F01-P9Jersey. When FabricCodeBySupplier is empty, only the supplier name
                /// remains.
                /// </summary>
                public string FabricCardName { get => FabricCodeBySupplier + FabricNameOfSupplier; }

                public string FabricTypeName { get; set; }

                /// <summary>
                /// Recomputed from FabricTypeName on every read through the RemoveDigit extension.
                /// </summary>
                public string FabricTypeNameNonDigit { get => FabricTypeName.RemoveDigit(); }

                [ValidatorLength(Max = 50)]
                [Field]
                public string PONumber { get; set; }

                [JsonIgnore]
                public int Key { get => CuttingDocketFabricId; set => CuttingDocketFabricId = value; }

                /// <summary>
                /// Points to the docket, so a FabricCard's parent link is CuttingDocketId, the same
                /// column the DataSource filters on.
                /// </summary>
                [JsonIgnore]
                public int KeyForeign { get => CuttingDocketId; set => CuttingDocketId = value; }

                public int Stt { get; set; }

                public bool Editted { get; set; }

                public bool IsEmpty => false;

                public List<Fabric.FabricCard> GetDetails(int key)
                {
                    return new DataSource { CuttingDocketId = key }.PrepairAndGet();
                }

            }

            public class DataSource : DataSourceAuto<Fabric>.ForCompany
            {
                [Equal]
                public int CuttingDocketId { get; set; }

                /// <summary>
                /// Unlike FabricCard.DataSource, this also copies HasSubstitute, ShadeBandName,
                /// CutWidth and ColorExt from psf through Gets, and adds the unit and nomination
                /// lookups.
                /// </summary>
                protected override void OnBuilding()
                {
                    JoinLeft<PO.PurchaseOrder.Style.Fabric>("psf")
                        .Gets(
                            f => f.HasSubstitute,
                            f => f.ShadeBandName,
                            f => f.CutWidth,
                            f => f.ColorExt);
                    JoinLeft<Configs.Fabric.FabricType, PO.PurchaseOrder.Style.Fabric>(psf => psf.FabricTypeId)
                        .Get(f => f.Name, e => e.FabricTypeName, false);
                    JoinLeft<CRM.Partner, PO.PurchaseOrder.Style.Fabric>(psf => psf.PartnerId)
                        .Get(f => f.Code, e => e.PartnerCode, false);
                    JoinLeft<Configs.Fabric, PO.PurchaseOrder.Style.Fabric>("fb", psf => psf.FabricId)
                        .Get(f => f.Code, e => e.FabricCode, false);
                    // Keys off the Configs.Fabric join (alias fb) through UnitId, so it is
                    // declared after that join.
                    JoinLeft<Configs.Unit, Configs.Fabric>(fb => fb.UnitId)
                        .Get(u => u.Code, e => e.UnitCode, false);
                    JoinLeft<Configs.Fabric.FabricSupplier, PO.PurchaseOrder.Style.Fabric>(psf => psf.FabricSupplierId)
                        .Get(f => f.Name, e => e.FabricNameOfSupplier, false);
                    // Given no key selector, unlike the other joins here.
                    JoinLeft<Configs.Fabric.FabricNomination>().Get(f => f.Name, e => e.FabricNominationName, false);
                }
            }

            #region Props

            [FieldIdentity]
            public int CuttingDocketFabricId { get; set; }

            [Field]
            public int CuttingDocketId { get; set; }

            [Field]
            public int CompanyId { get; set; }

            [Field]
            public int PurchaseOrderId { get; set; }

            [Field]
            public int StyleId { get; set; }

            [Field]
            public int StyleFabricId { get; set; }

            [Field]
            public decimal? DefectPercent { get; set; }

            [Field]
            public decimal? DefectQuantity { get; set; }

            [Field]
            public decimal? TestQuantityPRT { get; set; }

            [Field]
            public decimal? TestQuantityOS { get; set; }

            [Field]
            public decimal? CutGrossQuantity { get; set; }

            [Field]
            public string Remark { get; set; }

            [Field]
            public int RandomId { get; set; }

            [ValidatorLength(Max = 50)]
            [Field]
            public string PONumber { get; set; }

            [JsonIgnore]
            public int Key { get => CuttingDocketFabricId; set => CuttingDocketFabricId = value; }

            [JsonIgnore]
            public int KeyForeign { get => CuttingDocketId; set => CuttingDocketId = value; }

            public int Stt { get; set; }
            public bool Editted { get; set; }

            public bool IsEmpty => false;

            public List<Fabric> GetDetails(int key) => new DataSource { CuttingDocketId = key }.PrepairAndGet();

            public string ColorExt { get; set; }

            public string FabricTypeName { get; set; }

            public string FabricTypeNameNonDigit => FabricTypeName.RemoveDigit();

            public bool HasSubstitute { get; set; }

            /// <summary>
            /// Supplier Fabric
            /// </summary>
            public string PartnerCode { get; set; }

            /// <summary>
            /// Fabric
            /// </summary>
            public string FabricCode { get; set; }

            /// <summary>
            /// Same rule as FabricCard.FabricCodeBySupplier: both codes must pass IsNotNull,
            /// otherwise the result is empty.
            /// </summary>
            public string FabricCodeBySupplier { get => FabricCode.IsNotNull() && PartnerCode.IsNotNull() ? FabricCode + "-" + PartnerCode : string.Empty; }

            public string FabricNameOfSupplier { get; set; }

            /// <summary>
            /// Stored on the docket fabric row, and also among the values the DataSource reads from
            /// psf.
            /// </summary>
            [Field]
            public decimal? CutWidth { get; set; }

            public string ShadeBandName { get; set; }

            [Field]
            public decimal? Total { get; set; }

            /// <summary>
            /// Rating
            /// </summary>
            [Field]
            public decimal? RatingValue { get; set; }

            [Field]
            public decimal? NET { get; set; }

            public string UnitCode { get; set; }

            [Field]
            public int FabricNominationId { get; set; }

            /// <summary>
            /// Filled from the FabricNomination join. FabricNominationId above is the stored
            /// column.
            /// </summary>
            public string FabricNominationName { get; set; }

            #endregion
        }
    }
}
