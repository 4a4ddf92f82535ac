/*
 * Lists named surcharge items per company; Key and Name alias the id and name columns for generic
 * model and log code. PriceSurcharge and Note are not columns of this table.
 * DataSourceForViewSurcharge fills them by left-joining the artwork-surcharge rows that match one
 * artwork detail id. Every company item is returned, but only items linked to that detail carry a
 * price and note. The plain DataSource loads items with no extra joins or filters.
 */
using Core.Attributes;
using Core.Attributes.Validators;
using Core.Business.Entities.ERP.Treatments;
using Core.Business.Services;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using static Core.Business.MainDb;
using Newtonsoft.Json;

namespace Core.Business.Entities.ERP.Configs
{
    [TableInfo(TableName = "[ERP.Configs.SurchargeItems]", Name = "SurchargeItem")]
    public class SurchargeItem : EntityAuthor<SurchargeItem>, IModel<int>, ICompanyValidate, IEntityForLogShowName, IVersion
    {
        [Core.DataBase.ADOProvider.Attributes.FieldIdentity]
        public int SurchargeItemId { get; set; }
        [FieldSearch(Name = "Surcharge Name")]
        [ValidatorRequire]
        [ValidatorLength(Max = 500)]
        public string SurchargeItemName { get; set; }
        [Field]  //Chuẩn bị cho việc validate giá trị
        public int CompanyId { get; set; }
        [Field]
        public int Version { get; set; }
        //--- Others ---
        public int Key { get => SurchargeItemId; set => SurchargeItemId = value; }
        public string Name => SurchargeItemName;
        /// <summary>
        /// Filled only by the view data source, and null when no surcharge row is linked for the
        /// chosen detail.
        /// </summary>
        [PropertyInfo]
        public decimal? PriceSurcharge { get; set; }
        [PropertyInfo]
        public string Note { get; set; }
        #region SERVICES
        public class DataSourceForViewSurcharge : DataSourceAuto<SurchargeItem>.ForCompany
        {
            /// <summary>
            /// Must be set before building. It feeds the join condition rather than a WHERE filter,
            /// which is why unlinked items still appear; left at 0, it matches only surcharge rows
            /// with detail id 0.
            /// </summary>
            public int StyleTreatmentStrikeOffDetailArtWorkId { get; set; }
            protected override void OnBuilding()
            {
                // The join pairs each item with surcharge rows by SurchargeItemId and copies the
                // price and note from the matched row.
                this
                    .JoinLeft<TreatmentStrikeOffDetailArtWorkSurcharge>("aws", i => i.SurchargeItemId)
                    .KeyE(aws => aws.SurchargeItemId)
                    .OnEqual(aws => aws.StyleTreatmentStrikeOffDetailArtWorkId, StyleTreatmentStrikeOffDetailArtWorkId)
                    .Gets(
                    aws => aws.PriceSurcharge,
                    aws => aws.Note
                    );
            }
        }
        public class DataSource : DataSourceAuto<SurchargeItem>.ForCompany
        {

        }
        #endregion
    }
}
