/*
 * Declares one line of an import of fabric-supplier items: supplier, L/D code and option, the
 * matched ItemFabricSupplier and Item, and three quantities in three units. Rows hang off an
 * ImportItemFabricSupplier header via ImportItemFabricSupplierId, exposed as KeyForeign.
 * GetDetails returns the rows of one header through the nested DataSource, which joins
 * FabricSupplier for the supplier code and name. Unlike the export detail, the quantities here are
 * non-nullable int, which changes how IsEmpty behaves.
 */
using Core.Business.Services;
using static Core.Business.Services.Where;
using Core.Attributes;
using Core.Attributes.Validators;
using Core.Business.Entities.ERP.Configs;
using static Core.Business.Entities.ERP.Configs.Fabric;
using Core.Business.Entities.ERP.WH;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Utility;
using static Core.Business.MainDb;
using System.Collections.Generic;
using Core.Web.WebBase.HtmlBuilders;
namespace Core.Business.Entities.ERP.WH
{
    [TableInfo(TableName = "[WH.ImportItems.1.FabricSuppliers.Details]", Name = "Fabric Supplier Detail", NeedValidateDelete = true)]
    public class ImportItemFabricSupplierDetail : Entity<ImportItemFabricSupplierDetail>, IModel<int>, ICompanyValidate, IEmpty, IModelForeign<int, ImportItemFabricSupplierDetail>
    {

        #region Models

        [FieldIdentity]
        public int ImportItemFabricSupplierDetailId { get; set; }

        [Field]
        public int ImportItemFabricSupplierId { get; set; }

        [Field]
        public int FabricSupplierId { get; set; }

        [Field]
        public int CompanyId { get; set; }

        [Field(Name = "L/D Code"), ValidatorLength(Max = 300)]
        public string LDCode { get; set; }

        [Field(Name = "L/D Option"), ValidatorLength(Max = 300)]
        public string LDOption { get; set; }

        [Field(Name = "ItemFabricSupplier")]
        public int ItemFabricSupplierId { get; set; }

        [Field(Name = "Item")]
        public int ItemId { get; set; }

        [Field(Name = "Unit 1")]
        public int UnitId1 { get; set; }

        [Field(Name = "Unit 2")]
        public int UnitId2 { get; set; }

        [Field(Name = "Unit 3")]
        public int UnitId3 { get; set; }

        /// <summary>
        /// Whole-number int quantities, so fractional amounts cannot be held here, unlike the
        /// decimal quantities of the export detail.
        /// </summary>
        [Field(Name = "Quantity 1")]
        public int Quantity1 { get; set; }

        [Field(Name = "Quantity 2")]
        public int Quantity2 { get; set; }

        [Field(Name = "Quantity 3")]
        public int Quantity3 { get; set; }

        /// <summary>
        /// FabricSupplierCode and Name are PropertyInfo values filled from the FabricSupplier join
        /// in DataSource.
        /// </summary>
        [PropertyInfo]
        public string FabricSupplierCode { get; set; }

        [PropertyInfo]
        public string Name { get; set; }

        #endregion

        #region Interface implements

        [Newtonsoft.Json.JsonIgnore]
        public int Key { get => ImportItemFabricSupplierDetailId; set => ImportItemFabricSupplierDetailId = value; }

        /// <summary>
        /// With int quantities an unset row reads 0, 0, 0 and counts as empty; any nonzero value,
        /// for example 0, 2, 0, makes the row non-empty.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public bool IsEmpty => Quantity1 == 0 && Quantity2 == 0 && Quantity3 == 0;

        /// <summary>
        /// Same value as ImportItemFabricSupplierId, so setting KeyForeign moves the row to another
        /// header.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int KeyForeign { get => ImportItemFabricSupplierId; set => ImportItemFabricSupplierId = value; }

        [Newtonsoft.Json.JsonIgnore]
        public int Stt { get; set; }

        [Newtonsoft.Json.JsonIgnore]
        public bool Editted { get; set; }

        #endregion

        #region Methods
        /// <summary>
        /// Filters only on the header id; the other DataSource filters are left at their default.
        /// </summary>
        public List<ImportItemFabricSupplierDetail> GetDetails(int key)
        {
            return new DataSource { ImportItemFabricSupplierId = key }.PrepairAndGet();
        }


        #endregion
        public class DataSource : DataSourceAuto<ImportItemFabricSupplierDetail>
        {
            [Equal]
            public int ImportItemFabricSupplierId { get; set; }

            /// <summary>
            /// Besides the header, rows can be matched by item supplier and the three units.
            /// </summary>
            [Equal]
            public int ItemFabricSupplierId { get; set; }

            [Equal]
            public int UnitId1 { get; set; }

            [Equal]
            public int UnitId2 { get; set; }

            [Equal]
            public int UnitId3 { get; set; }

            /// <summary>
            /// NotEqual leaves out the row with this id, so a query can match the other rows with
            /// the same header, item supplier and units while setting one row aside.
            /// </summary>
            [NotEqual]
            public int ImportItemFabricSupplierDetailId { get; set; }

            protected override void OnBuilding()
            {
                // Left join, so rows whose supplier is missing are still returned, without a code
                // or name.
                JoinLeft<FabricSupplier>().Gets(e => e.FabricSupplierCode, e => e.Name);
            }
        }
    }
}
