/*
 * Declares one line of an export of fabric-supplier items: which supplier and L/D code and option,
 * which item, and up to three quantities, each in its own unit. Rows link to their
 * ExportItemFabricSupplier header through ExportItemFabricSupplierId, which doubles as KeyForeign
 * for IModelForeign. GetDetails loads the rows of one header through the nested DataSource, which
 * left-joins FabricSupplier so each loaded row also carries the supplier's code and name. IsEmpty
 * decides from the three nullable quantities whether a line carries anything.
 */
using Core.Business.Services;
using static Core.Business.Services.Where;
using Core.Attributes;
using Core.Attributes.Validators;
using Core.Business.Entities.ERP.Configs;
using static Core.Business.Entities.ERP.Configs.Fabric;
//using Core.Business.Entities.ERP.YR;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Utility;
using Core.Web.WebBase.HtmlBuilders;
using static Core.Business.MainDb;
using System.Collections.Generic;
namespace Core.Business.Entities.ERP.WH
{
    [TableInfo(TableName = "[WH.ExportItems.1.FabricSuppliers.Details]", Name = "Export Item Fabric Supplier Detail", NeedValidateDelete = true)]
    public class ExportItemFabricSupplierDetail : Entity<ExportItemFabricSupplierDetail>, IModel<int>, ICompanyValidate, IEmpty, IModelForeign<int, ExportItemFabricSupplierDetail>
    {
        #region Models
        [FieldIdentity, DataValueField0]
        public int ExportItemFabricSupplierDetailId { get; set; }

        [Field(Name = "Export Item Fabric Supplier", TypeRef = typeof(ExportItemFabricSupplier))]
        public int ExportItemFabricSupplierId { get; set; }

        [Field(Name = "Fabric Supplier", TypeRef = typeof(FabricSupplier))]
        public int FabricSupplierId { get; set; }

        [PropertyInfo(Name = "Fabric Supplier#")]
        public string FabricSupplierCode { get; set; }

        [PropertyInfo(Name = "Fabric Supplier Name")]
        public string Name { get; set; }

        [Field(Name = "L/D Code"), ValidatorLength(Max = 300)]
        public string LDCode { get; set; }

        [Field(Name = "L/D Option"), ValidatorLength(Max = 300)]
        public string LDOption { get; set; }

        [Field(Name = "Item Fabric Supplier", TypeRef = typeof(ItemFabricSupplier))]
        public int ItemFabricSupplierId { get; set; }

        [Field(Name = "Item")]
        public int ItemId { get; set; }

        [Field(Name = "Unit 1", TypeRef = typeof(Unit))]
        public int UnitId1 { get; set; }

        [Field(Name = "Unit 2", TypeRef = typeof(Unit))]
        public int UnitId2 { get; set; }

        [Field(Name = "Unit 3", TypeRef = typeof(Unit))]
        public int UnitId3 { get; set; }

        [Field(Name = "Quantity 1")]
        public decimal? Quantity1 { get; set; }

        [Field(Name = "Quantity 2")]
        public decimal? Quantity2 { get; set; }

        [Field(Name = "Quantity 3")]
        public decimal? Quantity3 { get; set; }

        [Field]
        public int CompanyId { get; set; }

        /// <summary>
        /// A list property marked PropertyInfo, not a Field column of this table; nothing in this
        /// class fills or reads it.
        /// </summary>
        [PropertyInfo]
        public List<ExportItemDetail> OldExportItemDetails { get; set; }


        #endregion

        #region Interface Implements

        [Newtonsoft.Json.JsonIgnore]
        public int Key { get => ExportItemFabricSupplierDetailId; set => ExportItemFabricSupplierDetailId = value; }

        [Newtonsoft.Json.JsonIgnore]
        public bool IsEmpty
        {
            get
            {
                // A row is empty when all three quantities are null, or when at least one is set
                // and all three equal 0. A null never compares equal to 0 in C#, so 0, 0, 0 gives
                // true, 5, null, null gives false, and a mix such as 0, null, 0 also gives false.
                if (Quantity1 != null || Quantity2 != null || Quantity3 != null) return Quantity1 == 0 && Quantity2 == 0 && Quantity3 == 0;
                return true;
            }
        }

        /// <summary>
        /// KeyForeign and ExportItemFabricSupplierId are the same value, so setting either attaches
        /// the row to another header.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int KeyForeign { get => ExportItemFabricSupplierId; set => ExportItemFabricSupplierId = value; }

        /// <summary>
        /// Stt and Editted carry no Field attribute and are JsonIgnore'd; neither is read in this
        /// class.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int Stt { get; set; }

        [Newtonsoft.Json.JsonIgnore]
        public bool Editted { get; set; }


        #endregion

        #region Methods
        /// <summary>
        /// Builds a DataSource filtered on the given header id and runs it; the UnitId filters are
        /// left at their default.
        /// </summary>
        public List<ExportItemFabricSupplierDetail> GetDetails(int key)
        {
            return new DataSource { ExportItemFabricSupplierId = key }.PrepairAndGet();
        }

        #endregion
        /// <summary>
        /// Query object for detail rows: the properties marked Equal act as equality filters on the
        /// matching columns.
        /// </summary>
        public class DataSource : DataSourceAuto<ExportItemFabricSupplierDetail>
        {
            [Equal]
            public int ExportItemFabricSupplierId { get; set; }

            [Equal]
            public int UnitId1 { get; set; }

            [Equal]
            public int UnitId2 { get; set; }

            [Equal]
            public int UnitId3 { get; set; }

            protected override void OnBuilding()
            {
                // A left join, so a detail row whose FabricSupplierId matches no supplier is still
                // returned, with no code or name filled.
                JoinLeft<FabricSupplier>().Gets(e => e.FabricSupplierCode, e => e.Name);
            }
        }
    }
}
