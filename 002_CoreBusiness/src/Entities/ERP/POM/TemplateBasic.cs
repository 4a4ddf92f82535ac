/*
 * Maps a POM template header to a database table, along with its ordered detail rows. Each header
 * belongs to a company, may carry a product-type category and an activation flag. Each detail row
 * points to one feature detail. The header data source left-joins the category table to fill
 * StyleCategoryName and can filter by category within a company. The detail data source
 * inner-joins feature details, features and garment kinds to fill the descriptive columns that
 * have no Field attribute. GetDetails loads one header's rows sorted by Stt.
 */
using Core.Attributes;
using Core.Attributes.Validators;
using Core.Business.Entities.ERP.Configs;
//using Core.Business.Entities.ERP.SpecScales;
using Core.Business.Services;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Extensions;
using Core.Utility;
using Core.Web.WebBase.HtmlBuilders;
using static Core.Business.MainDb;
using System.Collections.Generic;

namespace Core.Business.Entities.ERP.POM
{
    /// <summary>
    /// NeedValidateDelete asks for delete validation on headers, and the exclusion attribute names
    /// this header's own detail table so that table is set apart from that check.
    /// </summary>
    [TableInfo( TableName = "[ERP.Configs.POM.TemplateBasics]", NeedValidateDelete = true, Name = "Template Basic" )]
    [TableExcludeValidateDelete( TableName = "[ERP.Configs.POM.TemplateBasics.Details]" )]
    public class TemplateBasic : EntityAuthor<TemplateBasic>, IModel<int>, ICompanyValidate, IEntityForLogShowName, IVersion
    {
        [FieldIdentity]
        [DataValueField0]
        public int PomTemplateBasicId { get; set; }

        [Field]
        public int CompanyId { get; set; }
        
        [FieldSearch( Name = "Code" )]
        [ValidatorLength( Max = 50 )]
        public string Code { get; set; }

        [FieldSearch( Name = "Name" )] 
        [ValidatorRequire] 
        [ValidatorLength( Max = 250 )]
        [DataTextField( "POM" )]
        public string Name { get; set; }

        /// <summary>
        /// Only the id is a field; the readable category name arrives in StyleCategoryName through
        /// the DataSource join.
        /// </summary>
        [Field( Name = "Product Type", TypeRef = typeof( StyleCategory ) )]
        public int StyleCategoryId { get; set; }

        /// <summary>
        /// Has no Field attribute, so it is filled only by the join's "Name StyleCategoryName"
        /// select.
        /// </summary>
        [PropertyInfo( Name = "Product Type" )]
        public string StyleCategoryName { get; set; }

        [Field( Name = "Total POM" )]
        public int TotalPOM { get; set; }

        [Field( Name = "Activated" )]
        public bool Activated { get; set; }

        [Field]
        public int Version { get; set; }

        [Field( Name = "Description" )]
        [ValidatorLength( Max = 500 )]
        public string Description { get; set; }

        [Newtonsoft.Json.JsonIgnore]
        public int Key { get => PomTemplateBasicId; set => PomTemplateBasicId = value; }

        /// <summary>
        /// A left join keeps templates whose category id has no matching row; their
        /// StyleCategoryName then stays null.
        /// </summary>
        [Join( JoinType = JoinType.Left, Table = "[ERP.Configs.StyleCategories]", KeyJoin = "StyleCategoryId", FieldSelect = "Name StyleCategoryName" )]
        public class DataSource : DataSourceAuto<TemplateBasic>.ForCompany
        {
            [Where.Equal]
            public int StyleCategoryId { get; set; }
        }

        [TableInfo( TableName = "[ERP.Configs.POM.TemplateBasics.Details]", Name = "Template Basic Detail" )]
        public class Detail : Entity<Detail>, IModel<int>, IEmpty, IModelForeign<int, Detail>, IModelForeign<int>, IEntityForLogShowNameByRef
        {
            [FieldIdentity]
            public int PomTemplateBasicDetailId { get; set; }

            [Field( TypeRef = typeof( TemplateBasic ) )]
            public int PomTemplateBasicId { get; set; }

            [Field( TypeRef = typeof( Feature.Detail ) )]
            public int PomFeatureDetailId { get; set; }

            /// <summary>
            /// POMCode and the strings below it carry no Field attribute; they are read from the
            /// joined feature, feature-detail and garment-kind columns in Detail.DataSource.
            /// </summary>
            public string POMCode { get; set; }

            public string Description { get; set; }
            public string DescriptionEN { get; set; }
            public string PomFeatureCode { get; set; }
            public string PomFeatureName { get; set; }
            public string GarmentKindCode { get; set; }
            public string GarmentKindName { get; set; }
            public string MeasureDescription { get; set; }
            public string MeasureDescriptionEN { get; set; }

            [Newtonsoft.Json.JsonIgnore]
            public int Key { get => PomTemplateBasicDetailId; set => PomTemplateBasicDetailId = value; }

            /// <summary>
            /// A row with no feature chosen, for example a blank row with PomFeatureDetailId 0,
            /// counts as empty.
            /// </summary>
            [Newtonsoft.Json.JsonIgnore]
            public bool IsEmpty => PomFeatureDetailId == 0;

            /// <summary>
            /// KeyForeign links each detail row to its header through PomTemplateBasicId.
            /// </summary>
            [Newtonsoft.Json.JsonIgnore]
            public int KeyForeign { get => PomTemplateBasicId; set => PomTemplateBasicId = value; }

            [Field]
            public int Stt { get; set; }
            public bool Editted { get; set; }
            [Newtonsoft.Json.JsonIgnore]
            public int NameKey => PomFeatureDetailId;
            [Newtonsoft.Json.JsonIgnore]
            public System.Type TypeNameKey => typeof( Feature.Detail );

            /// <summary>
            /// Uses only the key argument, not this instance's values, and returns the header's
            /// rows sorted by Stt.
            /// </summary>
            public List<Detail> GetDetails( int key )
            {
                return new DataSource { PomTemplateBasicId = key, FieldOrder = nameof( Stt ) }.PrepairAndGet();
            }

            /// <summary>
            /// Inner join under alias fd, so a detail whose feature detail no longer exists is
            /// dropped from results.
            /// </summary>
            [Join( JoinType = JoinType.Inner, Table = "[ERP.Configs.POM.Features.Details]", KeyJoin = "PomFeatureDetailId", Alias = "fd", FieldSelect = "Code POMCode, Description, DescriptionEN, MeasureDescription, MeasureDescriptionEN" )]
            public class DataSource : DataSourceAuto<Detail>
            {
                [Where.Equal]
                public int PomTemplateBasicId { get; set; }

                /// <summary>
                /// Both added joins refer to the alias fd from the Join attribute, so renaming that
                /// alias breaks them; both are inner joins, so a missing feature or garment kind
                /// also drops the row.
                /// </summary>
                protected override void OnBuilding()
                {
                    Sql.Joins.Add( "INNER JOIN [ERP.Configs.POM.Features] f ON f.PomFeatureId = fd.PomFeatureId" );
                    Sql.ExtendFieldSelects.Add( "f.Code PomFeatureCode, f.Name PomFeatureName" );

                    Sql.Joins.Add( "INNER JOIN [ERP.Configs.POM.GarmentKinds] gk ON gk.GarmentKindId = fd.GarmentKindId" );
                    Sql.ExtendFieldSelects.Add( "gk.Code GarmentKindCode, gk.Name GarmentKindName" );
                }
            }
        }
    }
}
