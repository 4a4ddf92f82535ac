/*
 * Describes an inspection station: a required station type and group, an AQL sample-size reference
 * and an optional standard percentage per company. The display names for type and group come from
 * the enum members' FieldInfoAttribute, with Unknown shown as empty. The nested Query filters
 * stations by type and left-joins the AQL table to fill the sample size name.
 */
using Core.Business.Enums;
using Core.Business.Entities.ERP.TrimPO.AQLs;
using Core.Business.Services;
using static Core.Business.Services.Where;
using Newtonsoft.Json;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Web.WebBase.HtmlBuilders;
using Core.Attributes;
using Core.Attributes.Validators;
using Core.Utility;
using System;
using System.Linq.Expressions;
using F = Core.Business.MainDb;
using Q = Core;

namespace Core.Business.Entities.ERP.TrimPO.Inspections
{
	[TrimInspectionStation.TableAttribute]
	public class TrimInspectionStation : F.EntityAuthor<TrimInspectionStation>, IModel<int>, Q.Business.Entities.ICompanyValidate
	{
        [FieldIdentity]
        [DataValueField0]
        public int InspectionStationId { get; set; }

        [Field(Name = "Station Name")]
        [ValidatorDenyValue0]
        public StationType StationType { get; set; }

        [Field(Name = "Group")]
        [ValidatorDenyValue0]
        public StationGroup StationGroup { get; set; }

        /// <summary>
        /// It holds the AqlId of an AQL row. Query.OnBuilding joins on it to show
        /// AqlSampleSizeName.
        /// </summary>
        [Field(Name = "Accessories Sample Size Standard")]
        public int AqlSampleSizeId { get; set; }

        [FieldSearch(Name = "% Standard")]
        public Decimal? StandardPercent { get; set; }

        [Field]
        public int CompanyId { get; set; }

        [PropertyInfo(Name = "Station Name")]
        [DataTextField("Station")]
        public String StationTypeName
        {
            // Unknown gives an empty string. Any other value gives its FieldInfoAttribute Name,
            // which is also the data text shown for the station.
            get { return StationType != StationType.Unknown ? EnumHelper<StationType, FieldInfoAttribute>.Inst.GetAttribute(StationType).Name : String.Empty; }
        }

        [PropertyInfo(Name = "Group")]
        public String StationGroupName
        {
            // Same rule as StationTypeName, for the group enum.
            get { return StationGroup != StationGroup.Unknown ? EnumHelper<StationGroup, FieldInfoAttribute>.Inst.GetAttribute(StationGroup).Name : String.Empty; }
        }

        /// <summary>
        /// Not a mapped column. Query fills it with the joined AQL row's Name.
        /// </summary>
        [PropertyInfo(Name = "Accessories Sample Size Standard")]
        public String AqlSampleSizeName { get; set; }

        /// <summary>
        /// Key reads and writes InspectionStationId, so generic IModel&lt;int&gt; code addresses
        /// the identity column.
        /// </summary>
        [JsonIgnore]
        public int Key
        {
            get
            {
                return InspectionStationId;
            }
            set
            {
                InspectionStationId = value;
            }
        }

        public class TableAttribute : TableInfoAttribute
		{
			public TableAttribute()
			{
				base.TableName = "[ERP.Trim.PO.InspectionStation]";
				base.Name = "Trim Inspection Station";
			}
		}

		public class Query : DataSourceAuto<TrimInspectionStation>.ForCompany
		{
            [Equal]
            public StationType StationType { get; set; }

            protected override void OnBuilding()
            {
                // Matches AqlSampleSizeId to AQL.AqlId as a left join, so a station with no
                // matching AQL is still returned and its sample size name stays unset.
                base.JoinLeft<AQL>("aql", item => item.AqlSampleSizeId).KeyE(aql => aql.AqlId)
                    .Get(aql => aql.Name, e => e.AqlSampleSizeName, false);
            }
        }
	}
}
