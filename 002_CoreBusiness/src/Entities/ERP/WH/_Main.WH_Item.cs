/*
 * Declares a warehouse item, stored in [WH.Items], with a name, code, batch and an
 * ObjectId/ObjectType pair that ties the item to a record of another kind. The nested DataSource,
 * derived from DataSourceAuto<Item>.ForCompany, looks items up by that pair, and ItemRoll uses the
 * same pair in its join to find the item belonging to a roll.
 */
using Core.Attributes;
using Core.Attributes.Validators;
using Core.Business.Entities.ERP.Configs;
//using Core.Business.Entities.ERP.RND;
using Core.Business.Services;
using static Core.Business.Services.Where;
using Core.Business.Entities.Acc;
using Core.Business.Entities.ERP.WH;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using static Core.Business.MainDb;
using System;
//using Core.Business.Entities.ERP.YR;
using Core.Web.WebBase.HtmlBuilders;
using static Core.Business.Entities.ERP.Configs.Fabric;
//using Core.Business.Entities.ERP.ADM;
//using Core.Business.Entities.ERP.TM;
//using Core.Business.Entities.ERP.SMD;
using Core.Business.Entities.Acc.Enum;

namespace Core.Business.Entities.ERP.WH
{
    [TableInfo(TableName = "[WH.Items]", Name = "Item", NeedValidateDelete = true)]
    public class Item : Entity<Item>, IModel<int>, ICompanyValidate, IEntityForLogShowName
    {
        #region Models
        [FieldIdentity]
        public int ItemId { get; set; }

        [Field]
        public int CompanyId { get; set; }

        [Field(Name = "Name"), ValidatorLength(Max = 300)]
        public string ItemName { get; set; }

        [Field(Name = "Code"), ValidatorLength(Max = 100)]
        public string ItemCode { get; set; }

        [Field(Name = "Batch"), ValidatorLength(Max = 1000)]
        public string Batch { get; set; }

        /// <summary>
        /// ObjectId alone is ambiguous across object kinds, so it only identifies the linked record
        /// together with ObjectType.
        /// </summary>
        [Field(Name = "Object Id")]
        public int ObjectId { get; set; }

        [Field(Name = "Object Type")]
        public ObjectType ObjectType { get; set; }
        #endregion

        #region Interfaces implements

        [Newtonsoft.Json.JsonIgnore]
        public string Name => ItemName;

        [Newtonsoft.Json.JsonIgnore]
        public int Key { get => ItemId; set => ItemId = value; }

        #endregion

        #region Controllers
        /// <summary>
        /// Filtering on both properties finds the item for one object; ItemRoll's join matches
        /// ObjectType UA_RollItem with ObjectId equal to the roll id.
        /// </summary>
        public class DataSource : DataSourceAuto<Item>.ForCompany
        {
            [Equal]
            public int ObjectId { get; set; }

            [Equal]
            public ObjectType ObjectType { get; set; }
        }
        #endregion
    }
}
