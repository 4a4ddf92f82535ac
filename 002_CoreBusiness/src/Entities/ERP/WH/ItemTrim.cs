/*
 * Describes a trim item stored in [WH.Items.Trims]. Each item has an identity key and is scoped to
 * a company. It holds supplier, pantone, technical dimension, size and logo columns. Key and Name
 * expose ItemTrimId and Pantone for the shared model and log-name interfaces and are left out of
 * JSON. DataSource builds company-scoped queries whose properties add equality filters. It also
 * left-joins the Item table, so results carry the linked ItemId.
 */
using Core.Attributes;
using Core.Attributes.Validators;
using Core.Business.Entities.Acc.Enum;
using Core.Business.Entities.ERP.WH;
using Core.Business.Entities.ERP.WH.Locations;
using Core.Business.Entities.ERP.WH.Pallets;
//using Core.Business.Entities.ERP.WH.Receiving;
//using Core.Business.Entities.ERP.Procuts;
using Core.Business.Services;
using static Core.Business.Services.Where;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
//using Core.DataBase.ADOProvider.Querys;
//using Core.DataBase.ADOProvider.Querys.JoinBy;
//using Core.DataBase.ADOProvider.SqlCommandBuilder.DataAccessSqlDb;
//using Core.DataBase.ADOProvider.SqlCommandBuilder.MemberRenamings;
//using Core.Domain.Enums.Model;
using Core.Web.WebBase.HtmlBuilders;
//using Core.Web.WebBase.Razor;
using Core.Business.Entities.ERP.Costings;
using Newtonsoft.Json;
using System.Linq.Expressions;

namespace Core.Business.Entities.ERP.WH 
{
  [TableInfo(TableName = "[WH.Items.Trims]", Name = "Item Trim")]
  public class ItemTrim : MainDb.Entity<ItemTrim>, IModel<int>, ICompanyValidate, IEntityForLogShowName
  {
    #region Fields
    [FieldIdentity]
    public int ItemTrimId { get; set; }

    [Field]
    public int TrimSupplierId { get; set; }

    [Field]
    public string Pantone { get; set; }

    [Field]
    public string DimensionOfTechnical { get; set; }

        [Field]
        public int DimensionUnitIdOfTechnical { get; set; }

        [Field]
        public decimal? DimensionValueOfTechnical { get; set; }

        [Field]
    public int SizeId { get; set; }

    [Field]
    public bool? Logo { get; set; }

    [Field]
    public int CompanyId { get; set; }
    #endregion
    #region Ext Fields
    /// <summary>
    /// Has no Field attribute; DataSource fills it from the joined Item row.
    /// </summary>
    public int ItemId { get; set; }
    [JsonIgnore]
    public string Name { get { return Pantone; } }
    [JsonIgnore]
    public int Key { get { return ItemTrimId; } set { ItemTrimId = value; } } 
        #endregion

        public class DataSource : DataSourceAuto<ItemTrim>.ForCompany
        {
            [Equal]
            public int ItemTrimId { get; set; }

            [Equal]
            public int TrimSupplierId { get; set; }

            [Equal]
            public string Pantone { get; set; }
            
            [Equal]
            public int DimensionUnitIdOfTechnical { get; set; }

            [Equal]
            public decimal? DimensionValueOfTechnical { get; set; }

            [Equal]
            public int SizeId { get; set; }

            [Equal]
            public bool? Logo { get; set; }

            protected override void OnBuilding()
            {
              // Item rows match on ObjectId equal to ItemTrimId. The ObjectType condition stops
              // Item rows of other object types that share the same ObjectId from matching.
              this.JoinLeft<Item>("i", e => e.ItemTrimId).KeyE(i => i.ObjectId)
                .OnEqual<ObjectType>(i => i.ObjectType, ObjectType.UA_TrimItem)
                .Get(e => e.ItemId, false);
            }
        }
  }
}
