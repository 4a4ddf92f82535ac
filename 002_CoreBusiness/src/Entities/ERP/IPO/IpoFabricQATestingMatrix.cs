/*
 * Maps one QA testing matrix row, keyed by an identity id and tied to a fabric type, a fabric
 * color and a company, along with eight inspection flags that are not table columns. The nested
 * DataSource filters by type, color and activation. It left-joins the type and color tables to
 * fill their display names. After loading, it copies each matching detail row's checked value into
 * the flag for that row's inspection station. Flags with no matching detail keep their false
 * default.
 */
namespace Core.Business.Entities.ERP.IPO
{
    using Business.Entities.ERP.Configs;
    using static Business.Entities.ERP.Configs.Fabric;
    using Business.Entities.ERP.Inspections;
    using Business.Entities.ERP.TrimPO;
    using Business.Services;
    using static Business.Services.Where;
    using Newtonsoft.Json;
    using System.Collections.Generic;
    using System.Linq;
    using Utility;
    using Core.Attributes;
    using Core.DataBase.ADOProvider.Attributes;
    using Core.Extensions;
    using Core.Utility;
    using EntityAuthor = Business.MainDb.EntityAuthor<IpoFabricQATestingMatrix>;

    /// <summary>
    /// The table name is bracketed because it contains dots, which SQL would otherwise read as name
    /// separators.
    /// </summary>
    [TableInfo(TableName = "[ERP.IPO.Fabrics.QATestingMatrixes]", NeedValidateDelete = true, Name = "IpoFabricQATestingMatrix")]
    public class IpoFabricQATestingMatrix : EntityAuthor,
        DataBase.ADOProvider.IModel<int>,
        ICompanyValidate,
        DataBase.ADOProvider.IVersion,
        DataBase.ADOProvider.Attributes.IEntityForLogShowName
    {
        [FieldIdentity]
        [Web.WebBase.HtmlBuilders.DataValueField(0)]
        public int QATestingMatrixId { get; set; }

        [FieldSearch(Name = "Code")]
        [Attributes.Validators.ValidatorRequire()]
        public string QATestingMatrixCode { get; set; }

        [Field(Name = "Fabric Type", TypeRef = typeof(GroupFabricType))]
        [Attributes.Validators.ValidatorRequire()]
        [Attributes.Validators.ValidatorDenyValue(0)]
        public int GroupFabricTypeId { get; set; }
        /// <summary>
        /// Filled by the left join in OnBuilding, not stored in this table.
        /// </summary>
        [PropertyInfo(Name = "Fabric Type")]
        public string GroupFabricTypeName { get; set; }

        [Field(Name = "Fabric Color", TypeRef = typeof(FabricColor))]
        [Attributes.Validators.ValidatorRequire()]
        [Attributes.Validators.ValidatorDenyValue(0)]
        public int FabricColorId { get; set; }
        [PropertyInfo(Name = "Fabric Color")]
        public string FabricColorName { get; set; }

        [Field(Name = "Activated")]
        public bool Activated { get; set; }

        [Field]
        public int CompanyId { get; set; }

        [Field]
        public int Version { get; set; }

        /// <summary>
        /// These flags are display properties only. They start false and are set by
        /// DataSource_AfterGetEntities from detail rows, so they read false on any instance loaded
        /// without that data source.
        /// </summary>
        [PropertyInfo(Name = "Shipping Sample")]
        public bool ShippingSample { get; set; } = false;

        [PropertyInfo(Name = "Twisting Test")]
        public bool TwistingTest { get; set; } = false;

        [PropertyInfo(Name = "Basic Insp")]
        public bool BasicInsp { get; set; } = false;
        [PropertyInfo(Name = "Printing Test")]
        public bool PrintingTest { get; set; }= false;

        [PropertyInfo(Name="ColorFastness")]
        public bool ColorFastness { get; set; } = false;

        [PropertyInfo(Name ="Appearance Insp")]
        public bool AppearanceInsp { get; set; } = false;

        [PropertyInfo(Name ="ColorShade")]
        public bool ColorShade { get; set; } = false;

        [PropertyInfo(Name ="Blanket")]
        public bool Blanket { get; set; } = false;

        /// <summary>
        /// Key mirrors QATestingMatrixId for the generic model interface, and JsonIgnore keeps the
        /// id from being serialized a second time.
        /// </summary>
        [JsonIgnore]
        public int Key
        {
            get { return QATestingMatrixId; }
            set { QATestingMatrixId = value; }
        }

        /// <summary>
        /// Returns the code, so the code serves as the record's display name.
        /// </summary>
        [JsonIgnore]
        public string Name => this.QATestingMatrixCode;


        /// <summary>
        /// Company-scoped query over the matrix table, where each property marked Where.Equal
        /// becomes an equality filter.
        /// </summary>
        public class DataSource : DataSourceAuto<IpoFabricQATestingMatrix>.ForCompany
        {
            [Where.Equal]
            public int GroupFabricTypeId { get; set; }

            [Where.Equal]
            public int FabricColorId { get; set; }

            [Where.Equal]
            public bool? Activated { get; set; }

            /// <summary>
            /// Hooks the post-load step in the constructor, so every query through this data source
            /// fills the inspection flags.
            /// </summary>
            public DataSource() => AfterGetEntities += DataSource_AfterGetEntities;

            private void DataSource_AfterGetEntities(List<IpoFabricQATestingMatrix> datas)
            {
                // Loads detail rows through a new data source whose filters are left unset, then
                // matches them to matrices in memory by QATestingMatrixId. Each matrix scans the
                // full detail list.
                var details = new IpoFabricQATestingMatrixDetail.DataSource().PrepairAndGet();
                datas.ForEach(item =>
                {
                    details.Where(dt => dt.QATestingMatrixId == item.QATestingMatrixId)
                            .ForEach(dt => {
                                // Each station sets exactly one flag, and a null IsChecked becomes
                                // false. If two details for one matrix share a station, the later
                                // one in the list wins. For example, a detail with station
                                // COLOR_SHADE and IsChecked true sets ColorShade to true.
                                switch (dt.InspectionStation)
                                {
                                    case InspectionTypes.BASIC_INSPECTION:
                                        item.BasicInsp = dt.IsChecked.GetValueOrDefault();
                                        break;
                                    case InspectionTypes.APPEARANCE_INSPECTION:
                                        item.AppearanceInsp = dt.IsChecked.GetValueOrDefault();
                                        break;
                                    case InspectionTypes.COLOR_SHADE:
                                        item.ColorShade = dt.IsChecked.GetValueOrDefault();
                                        break;
                                    case InspectionTypes.BLANKET:
                                        item.Blanket = dt.IsChecked.GetValueOrDefault();
                                        break;
                                    case InspectionTypes.SHIPPINGSAMPLE:
                                        item.ShippingSample = dt.IsChecked.GetValueOrDefault();
                                        break;
                                    case InspectionTypes.TWISTINGTEST:
                                        item.TwistingTest = dt.IsChecked.GetValueOrDefault();
                                        break;
                                    case InspectionTypes.PRINTING_TEST:
                                        item.PrintingTest = dt.IsChecked.GetValueOrDefault();
                                        break;
                                    case InspectionTypes.COLORFASTNESS:
                                        item.ColorFastness = dt.IsChecked.GetValueOrDefault();
                                        break;
                                    // Stations outside these eight leave every flag untouched.
                                    default:
                                        break;
                                }
                            });
                });
            }

            protected override void OnBuilding()
            {
                // Left joins keep matrices whose color or type row is missing, and only the Name
                // columns are copied into the display properties.
                this.JoinLeft<FabricColor>(f => f.FabricColorId).Get(fc => fc.Name, e => e.FabricColorName);
                this.JoinLeft<GroupFabricType>(f => f.GroupFabricTypeId).Get(fc => fc.Name, e => e.GroupFabricTypeName);
            }
        }
    }
}
