/*
 * Declares a fabric-supplier item, one row per supplier with its L/D code and option, stored in
 * [WH.Items.FabricSuppliers]; import and export detail lines reference it through
 * ItemFabricSupplierId. The nested DataSource filters by supplier, code and option, so a caller
 * can find the existing row for one combination.
 */
using Core.Business.Services;
using static Core.Business.Services.Where;
using Core.Attributes;
using Core.Attributes.Validators;
using Core.Business.Entities.ERP.Configs;
using Core.Business.Entities.ERP.WH;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using static Core.Business.MainDb;

namespace Core.Business.Entities.ERP.WH
{
    [TableInfo(TableName = "[WH.Items.FabricSuppliers]", Name = "Item FabricSupplier", NeedValidateDelete = true)]
    public class ItemFabricSupplier : Entity<ItemFabricSupplier>, IModel<int>, ICompanyValidate, IEntityForLogShowName
    {
        #region Models
        [FieldIdentity]
        public int ItemFabricSupplierId { get; set; }

        [Field]
        public int CompanyId { get; set; }

        [Field]
        public int FabricSupplierId { get; set; }

        [Field(Name = "L/D Code"), ValidatorLength(Max = 300)]
        public string LDCode { get; set; }

        [Field(Name = "L/D Option"), ValidatorLength(Max = 300)]
        public string LDOption { get; set; }

        #endregion

        #region Interfaces Implements

        /// <summary>
        /// LDCode is the display name, so two rows of one supplier that differ only in LDOption
        /// show the same name.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public string Name => LDCode;

        [Newtonsoft.Json.JsonIgnore]
        public int Key { get => ItemFabricSupplierId; set => ItemFabricSupplierId = value; }


        #endregion
        /// <summary>
        /// Matching all three Equal filters picks out one supplier, code and option combination;
        /// any rows sharing it are all returned.
        /// </summary>
        public class DataSource : DataSourceAuto<ItemFabricSupplier>.ForCompany
        {
            [Equal]
            public int FabricSupplierId { get; set; }

            [Equal]
            public string LDCode { get; set; }

            [Equal]
            public string LDOption { get; set; }
        }
    }
}
