/*
 * Stock-in label list: a company-scoped list number tied to a warehouse location, with a total
 * item count and a version column. The generic IpoTrimMasterGroupReceivingListNumber<T> holds the
 * stored columns and their validation. The non-generic class closes that generic over itself and
 * adds the table mapping. It also adds a BinCode display value, which its company-scoped
 * DataSource fills by left-joining WarehouseLocation and which can be filtered by location.
 */
using Core.Attributes;
using Core.Attributes.Validators;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Business.Services;
using Core.Utility;
using static Core.Business.MainDb;
using Newtonsoft.Json;

namespace Core.Business.Entities.ERP.TrimPO
{
    /// <summary>
    /// The nested TableAttribute supplies this entity's table and display names.
    /// </summary>
    [IpoTrimMasterGroupReceivingListNumber.TableAttribute()]
    public class IpoTrimMasterGroupReceivingListNumber : IpoTrimMasterGroupReceivingListNumber<IpoTrimMasterGroupReceivingListNumber>
    {

        /// <summary>
        /// PropertyInfo only, not a column; it is set by the DataSource's join and stays null on
        /// instances loaded any other way.
        /// </summary>
        [PropertyInfo(Name = "Location")]
        public string BinCode { get; set; }

        public class TableAttribute : Core.DataBase.ADOProvider.Attributes.TableInfoAttribute
        {
            public TableAttribute()
            {
                this.TableName = "[ERP.IPO.Trims.Masters.Groups.Receivings.ListNumbers]";
                this.Name = "Trim Stockin Label";
            }
        }

        /// <summary>
        /// ForCompany scopes the results to a company; WarehouseLocationId is an additional
        /// equality filter.
        /// </summary>
        public class DataSource : DataSourceAuto<IpoTrimMasterGroupReceivingListNumber>.ForCompany
        {
            [Core.Business.Services.Where.Equal()]
            public int WarehouseLocationId { get; set; }
            protected override void OnBuilding()
            {
                // The left join keeps label lists whose location has no match and copies the
                // location's BinCode onto each row.
                this.JoinLeft<Core.Business.Entities.ERP.WH.Locations.WarehouseLocation>()
                    .Get(f => f.BinCode, false);

            }
        }
    }

    /// <summary>
    /// Generic so a derived type can reuse the column set, with T as the final entity type.
    /// ListNumber is required and limited to 100 characters, and WarehouseLocationId may not be 0.
    /// </summary>
    public class IpoTrimMasterGroupReceivingListNumber<T> : EntityAuthor<T>, IModel<int>, ICompanyValidate, IVersion
        where T : ModelBase, new()
    {

        /// <summary>
        /// ListNumberId
        /// </summary> 
        [FieldIdentity()]
        public int ListNumberId { get; set; }

        /// <summary>
        /// ListNumber
        /// </summary> 
        [FieldSearch(Name ="List Number")]
        [ValidatorRequire()]
        [ValidatorLength(Max = 100)]
        public string ListNumber { get; set; }

        /// <summary>
        /// CompanyId
        /// </summary> 
        [Field()]
        public int CompanyId { get; set; }

        /// <summary>
        /// WarehouseLocationId
        /// </summary> 
        [Field(Name = "Location")]
        [ValidatorDenyValue0()]
        public int WarehouseLocationId { get; set; }

        /// <summary>
        /// TotalItems
        /// </summary>
        [Field(Name = "Total Items")]
        public int TotalItems { get; set; }

        /// <summary>
        /// Version
        /// </summary> 
        [Field()]
        public int Version { get; set; }

        /// <summary>
        /// Key aliases ListNumberId for IModel&lt;int&gt; and is excluded from JSON.
        /// </summary>
        [JsonIgnore()]
        public int Key { get { return this.ListNumberId; } set { this.ListNumberId = value; } }
    }
}
