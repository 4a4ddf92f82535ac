//using Core.Business.Enums.CRM;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Web.WebBase.HtmlBuilders;
using static Core.Business.MainDb;
using Newtonsoft.Json;
using Core.Attributes;
using Core.Attributes.Validators;
using System.Collections.Generic;
using Core.Utility;
using Core.Business.Services;
//using Core.Business.Services.Archives;
//using Core.Business.Entities.ERP.GarmentPO.Packings.Carton;

namespace Core.Business.Entities.ERP.TrimPO.Inspections
{
    /// <summary>
    /// Company-scoped, activatable inspection criterion that pairs an inspection type with a
    /// station. The nested TableAttribute maps it to its table, and the nested Query filters it and
    /// left-joins the station to read its StationType.
    /// </summary>
    [TrimInspectionCriteria.TableAttribute()]
    public class TrimInspectionCriteria : EntityAuthor<TrimInspectionCriteria>, IModel<int>, ICompanyValidate
    {
        /// <summary>
        /// Khóa chính
        /// </summary> 
        [FieldIdentity()]
        [DataValueField0()]
        public int InspectionCriteriaId { get; set; }

        /// <summary>
        /// ValidatorDenyValue0 rejects a zero value, so a saved criterion needs a nonzero
        /// inspection type.
        /// </summary>
        [Field(Name = "Inspection Name")]
        [ValidatorDenyValue0()]
        public Enums.ERP.TrimInspectionType TrimInspectionType { get; set; }

        /// <summary>
        /// Also serves as the list text field, paired with InspectionCriteriaId as the value field.
        /// </summary>
        [PropertyInfo(Name = "Inspection Name")]
        [DataTextField("Criteria")]
        public string TrimInspectionTypeName
        {
            get
            {
                // Unknown yields an empty string; any other value returns the Name from the enum
                // member's FieldInfoAttribute.
                return this.TrimInspectionType != Enums.ERP.TrimInspectionType.Unknown ? Utility.Singleton<Utility.EnumHelper<Enums.ERP.TrimInspectionType, FieldInfoAttribute>>.Inst.GetAttribute(this.TrimInspectionType).Name : string.Empty;
            }
        }
         
        /// <summary>
        /// Station
        /// </summary>
        [Field(Name = "Station")]
        [ValidatorDenyValue0()]
        public int InspectionStationId { get; set; }

        /// <summary>
        /// Carries no Field attribute and is not a column of this table; Query.OnBuilding fills it
        /// from the joined TrimInspectionStation row.
        /// </summary>
        public StationType StationType { set; get; }

        [PropertyInfo(Name = "Station")]
        public string InspectionStationName { get { return Utility.Singleton<Utility.EnumHelper<StationType, FieldInfoAttribute>>.Inst.GetAttribute(StationType).Name; } }


        [Field(Name = "Activated")]
        public bool Activated { get; set; }

        [Field()]
        public int CompanyId { get; set; }

        /// <summary>
        /// Key aliases the identity column for IModel&lt;int&gt;; JsonIgnore keeps it out of
        /// serialized output so the id appears only once.
        /// </summary>
        [JsonIgnore()]
        public int Key
        {
            get { return this.InspectionCriteriaId; }
            set { this.InspectionCriteriaId = value; }
        }

        /// <summary>
        /// Supplies both the physical table name and the display name through the class-level
        /// attribute.
        /// </summary>
        public class TableAttribute : Core.DataBase.ADOProvider.Attributes.TableInfoAttribute
        {
            public TableAttribute()
            {
                this.TableName = "[ERP.Trim.PO.InspectionCriteria]";
                this.Name = "Trim Inspection Criteria";
            }
        }

        /// <summary>
        /// Company-scoped data source; each property with a Where attribute becomes a filter
        /// condition.
        /// </summary>
        public class Query : DataSourceAuto<TrimInspectionCriteria>.ForCompany
        {

            [Core.Business.Services.Where.Equal()]
            public bool? Activated { get; set; }

            /// <summary>
            /// Alias "tis" points this filter at the joined station table, because StationType is a
            /// station column, not a criteria column.
            /// </summary>
            [Core.Business.Services.Where.Equal(Alias = "tis")]
            public StationType StationType { set; get; }
             
            [Core.Business.Services.Where.Equal()]
            public Enums.ERP.TrimInspectionType TrimInspectionType { get; set; }

            [Core.Business.Services.Where.Equal()]
            public int InspectionStationId { set; get; }

            /// <summary>
            /// Matches TrimInspectionType against a list with IN, whereas the TrimInspectionType
            /// property above matches a single value.
            /// </summary>
            [Core.Business.Services.Where.In(Field = nameof(TrimInspectionType))]
            public List<Enums.ERP.TrimInspectionType> Types { set; get; }

            protected override void OnBuilding()
            {
                // The left join keeps criteria that have no matching station; Gets copies the
                // station's StationType onto each result row.
                this.JoinLeft<TrimInspectionStation>("tis")
                    .Gets(f => f.StationType); 
            }

        }


    }
}
