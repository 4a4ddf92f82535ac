/*
 * Maps pallets in [WH.Warehouses.Pallets] through PalletBase. Its two subclasses differ only in
 * how IsEmpty is written: Pallet saves it as a normal field, while PalletStatus marks it
 * FieldDenyUpdate. The base carries name, activation, remark, QR code path, location and roll
 * count columns, plus company and Version fields. It also maps Key and Name onto PalletId and
 * PalletName. PalletItem loads pallets as PalletStatus, and DataSource filters by location or
 * pallet id within the company.
 */
using Core.Attributes;
using Core.Attributes.Validators;
using Core.Business.Entities.ERP.WH.Locations;
using Core.Business.Services;
using static Core.Business.Services.Where;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Web.WebBase.HtmlBuilders;
using Newtonsoft.Json;

namespace Core.Business.Entities.ERP.WH.Pallets
{
    [TableInfo(TableName = "[WH.Warehouses.Pallets]", Name = "Pallet", NeedValidateDelete = true)]
    public class Pallet : PalletBase<Pallet>
    {
        [Field(Name = "Ready To Use")]
        public bool? IsEmpty { get; set; }
    }

    [TableInfo(TableName = "[WH.Warehouses.Pallets]", Name = "Pallet", NeedValidateDelete = true)]
    public class PalletStatus : PalletBase<PalletStatus>
    {
        /// <summary>
        /// Excluded from ordinary updates here; PalletItem.UpdateDeltaTotalRolls sets it
        /// explicitly.
        /// </summary>
        [FieldDenyUpdate(Name = "Ready To Use")]
        public bool? IsEmpty { get; set; }
    }

    public class PalletBase<TPallet> : MainDb.EntityAuthor<TPallet>, IModel<int>, ICompanyValidate, IEntityForLogShowName, IVersion
        where TPallet : ModelBase, new()
    {

        #region Fields
        [FieldIdentity]
        [DataValueField0]
        public int PalletId { get; set; }

        [FieldSearch(Name = "Name")]
        [ValidatorRequire]
        [ValidatorLength(Max = 300)]
        [DataTextField("Pallet")]
        public string PalletName { get; set; }

        [Field(Name = "Activated")]
        public bool? Activated { get; set; }

        [Field(Name = "Remark")]
        [ValidatorLength(Max = 500)]
        public string Remark { get; set; }

        [Field]
        public int Version { get; set; }

        [Field]
        public int CompanyId { get; set; }

        #endregion
        #region Ext Fields
        [JsonIgnore]
        public int Key { get { return PalletId; } set { PalletId = value; } }

        [JsonIgnore]
        public string Name { get { return PalletName; } }

        [Field]
        [ValidatorLength(Max = 200)]
        public string QrCodePath { get; set; }

        /// <summary>
        /// TypeRef ties this id to WarehouseLocation; PalletItem treats 0 as having no location
        /// when it computes IsEmpty.
        /// </summary>
        [Field(TypeRef = typeof(WarehouseLocation), Name = _MemberBase.WarehouseLocation_Caption)]
        public int WarehouseLocationId { get; set; }

        /// <summary>
        /// Kept out of ordinary updates; roll counts change through the explicit Set in
        /// PalletItem.UpdateDeltaTotalRolls.
        /// </summary>
        [FieldDenyUpdate(Name = " Total Rolls")]
        public int TotalRolls { get; set; }

        [PropertyInfo(Name = "Location")]
        public string WarehouseLocationName { get; set; } 

        #endregion

        /// <summary>
        /// Typed to Pallet, so it returns Pallet rows whichever subclass reaches it.
        /// </summary>
        public class DataSource : DataSourceAuto<Pallet>.ForCompany
        {
            [Equal]
            public int WarehouseLocationId { get; set; }

            [Equal] 
            public int PalletId { get; set; }
        }
    }
}
