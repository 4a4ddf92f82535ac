/*
 * Maps marker file rows that belong to a style's technical sheet. It also defines two query
 * sources that inner-join the technical sheet table, aliased tn, to fill RequestCode and filter by
 * style. DataSource adds its filters in OnBuilding, and adds each one only when its id is
 * positive. GetByListStyleTechnicalId declares its filters through attributes, including an IN
 * match over a list of technical sheet ids.
 */
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Web.WebBase.HtmlBuilders;
using Newtonsoft.Json;
using Core.Business.Services;

namespace Core.Business.Entities.ERP.PO
{
    [TableInfo(TableName = "[ERP.PurchaseOrders.Styles.Technicals.Markers]")]
    public class MarkerForStyle : MainDb.Entity<MarkerForStyle>, IModel<int>, IOriginalId
    {
        [FieldIdentity]
        [DataValueField0]
        public int TechnicalMarkerId { get; set; }
        [Field]
        public int StyleTechnicalId { get; set; }
        [Field]
        public string FilePath { get; set; }
        [Field]
        public string FileName { get; set; }
        [Field]
        public string Description { get; set; }
        [Field]
        public int DisplayOrder { get; set; }
        /// <summary>
        /// FieldDenyUpdate keeps OriginalId out of updates, so it keeps the value written at
        /// insert.
        /// </summary>
        [FieldDenyUpdate]
        public int OriginalId { get; set; }
        /// <summary>
        /// Filled from the joined technical sheet (no Field attribute, not a column of this table).
        /// </summary>
        public string RequestCode { get; set; }
        /// <summary>
        /// Key passes the IModel key through to the identity column, and JsonIgnore keeps the id
        /// from being serialized a second time.
        /// </summary>
        [JsonIgnore]
        public int Key
        {
            get { return TechnicalMarkerId; }
            set { TechnicalMarkerId = value; }
        }
        [Join(Table = "[ERP.PurchaseOrders.Styles.Technicals]", JoinType = JoinType.Inner, Alias = "tn", KeyJoin = "StyleTechnicalId", FieldSelect = "RequestCode")]
        public class DataSource : DataSourceAuto<MarkerForStyle>
        {
            public int StyleId { get; set; }
            public int StyleTechnicalId { get; set; }
            protected override void OnBuilding()
            {
                // A zero or negative id adds no condition here, so leaving a property unset widens
                // the query.
                if (StyleId > 0)
                {
                    Sql.Wheres.Add(string.Format("tn.StyleId = {0}", StyleId));
                }
                if (StyleTechnicalId > 0)
                {
                    Sql.Wheres.Add(string.Format("tn.StyleTechnicalId='{0}'", StyleTechnicalId));
                }
            }
        }
        [Join(Table = "[ERP.PurchaseOrders.Styles.Technicals]", JoinType = JoinType.Inner, Alias = "tn", KeyJoin = "StyleTechnicalId", FieldSelect = "RequestCode")]
        public class GetByListStyleTechnicalId : DataSourceAuto<MarkerForStyle>
        {
            [Where.Equal(Alias = "tn")]
            public int StyleId { get; set; }
            [Where.In(Alias = "tn", Field = "StyleTechnicalId")]
            public System.Collections.Generic.List<int> StyleTechnicalId { get; set; }
        }
    }
}
