/*
 * Declares a roll of fabric, stored in [WH.Items.Rolls], described by supplier, L/D code and
 * option and roll number, and tied to a receiving record through IPOFabricMasterGroupReceivingId.
 * ItemId is not filled from this table: the nested DataSource left-joins the Item whose ObjectType
 * is UA_RollItem and whose ObjectId equals the roll's id, and copies that item's id. Its Equal
 * filters let callers find a roll by id, by supplier, code and option, or by roll number.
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

namespace Core.Business.Entities.ERP.WH
{
    [TableInfo(TableName = "[WH.Items.Rolls]", Name = "Item Roll")]
    public class ItemRoll : Entity<ItemRoll>, IModel<int>, ICompanyValidate, IEntityForLogShowName
    {
        #region Models
        [FieldIdentity]
        public int ItemRollId { get; set; }

        [Field]
        public int CompanyId { get; set; }

        [Field]
        public int FabricSupplierId { get; set; }

        [Field]
        public int IPOFabricMasterGroupReceivingId { get; set; }

        [Field(Name = "L/D Code"), ValidatorLength(Max = 300)]
        public string LDCode { get; set; }

        [Field(Name = "L/D Option"), ValidatorLength(Max = 300)]
        public string LDOption { get; set; }

        [Field(Name = "Roll#"), ValidatorLength(Max = 300)]
        public string RollNo { get; set; }

        /// <summary>
        /// Carries no Field attribute, unlike the stored columns; DataSource.OnBuilding fills it
        /// from the joined Item.
        /// </summary>
        public int ItemId { get; set; }

        #endregion

        #region Interfaces Implements

        /// <summary>
        /// RollNo serves as the display name, with Key aliasing the identity column.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public string Name => RollNo;

        [Newtonsoft.Json.JsonIgnore]
        public int Key { get => ItemRollId; set => ItemRollId = value; }

        #endregion

        #region Controllers
        public class DataSource : DataSourceAuto<ItemRoll>.ForCompany
        {
            [Equal]
            public int ItemRollId { get; set; }

            [Equal]
            public int FabricSupplierId { get; set; }

            [Equal]
            public string LDCode { get; set; }

            [Equal]
            public string LDOption { get; set; }

            [Equal]
            public string RollNo { get; set; }

            protected override void OnBuilding()
            {
                // Joins Item as i on i.ObjectId = ItemRollId and i.ObjectType = UA_RollItem and
                // takes its ItemId; for example, roll 42 picks up the Item with ObjectId 42 of
                // that type. Being a left join, a roll with no such item is still returned,
                // without an item id from the join.
                JoinLeft<Item>("i", e => e.ItemRollId).KeyE(i => i.ObjectId).OnEqual(i => i.ObjectType, Acc.Enum.ObjectType.UA_RollItem).Get(e => e.ItemId);
            }
        }
        #endregion
    }
}
