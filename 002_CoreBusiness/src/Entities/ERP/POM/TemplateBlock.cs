/*
 * Maps a sized measurement template with three levels: a header, POM detail rows, and per-size
 * values. A header is tied to a customer, a season, a size type, a standard size and a unit, and
 * may refer to another block. The generic BaseDetail and BaseSize hold the shared columns and join
 * logic. The concrete Detail and Size classes add only their ids and a header-id filter. The
 * header data source left-joins five lookup tables for display names. Detail loading reuses the
 * feature and garment-kind inner joins, while size rows are read without joins and without
 * ordering.
 */
using System;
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
using Core.Business.Entities.CRM;

namespace Core.Business.Entities.ERP.POM
{
    /// <summary>
    /// Both child tables are named as exclusions, so neither the detail rows nor the size rows are
    /// part of the delete validation that TableInfo requests.
    /// </summary>
    [TableInfo( TableName = "[ERP.Configs.POM.TemplateBlocks]", NeedValidateDelete = true, Name = "Template Block" )]
    [TableExcludeValidateDelete( TableName = "[ERP.Configs.POM.TemplateBlocks.Details]" )]
    [TableExcludeValidateDelete( TableName = "[ERP.Configs.POM.TemplateBlocks.Details.Sizes]" )]
    public class TemplateBlock : EntityAuthor<TemplateBlock>, IModel<int>, ICompanyValidate, IEntityForLogShowName, IVersion
    {
        [FieldIdentity]
        [DataValueField0]
        public int PomTemplateBlockId { get; set; }

        [Field]
        public int CompanyId { get; set; }

        [FieldSearch( Name = "Code" )]
        [ValidatorLength( Max = 50 )]
        public string Code { get; set; }

        [FieldSearch( Name = "Name" )] 
        [ValidatorRequire] 
        [ValidatorLength( Max = 150 )]
        [DataTextField( "Template Block" )]
        public string Name { get; set; }

        /// <summary>
        /// ValidatorDenyValue0 rejects 0 here and on season, size type, standard size and unit, so
        /// each of those must be picked. BlockRefId, SizeIdMin and SizeIdMax carry no such
        /// validator.
        /// </summary>
        [Field( Name = "Customer", TypeRef = typeof( Partner ) )]
        [ValidatorDenyValue0]
        public int PartnerId { get; set; }

        [PropertyInfo( Name = "Customer" )]
        public string PartnerName { get; set; }

        [Field( Name = "Season", TypeRef = typeof( Season ) )]
        [ValidatorDenyValue0]
        public int SeasonId { get; set; }

        [PropertyInfo( Name = "Season" )]
        public string SeasonName { get; set; }

        [Field( Name = "Size Type", TypeRef = typeof( SizeType ) )]
        [ValidatorDenyValue0]
        public int SizeTypeId { get; set; }

        [PropertyInfo( Name = "Size Type" )]
        public string SizeTypeName { get; set; }

        [Field( Name = "Standard Size", TypeRef = typeof( Configs.Size ) )]
        [ValidatorDenyValue0]
        public int StandardSizeId { get; set; }

        [PropertyInfo( Name = "Standard Size" )]
        public string StandardSizeName { get; set; }

        [Field( Name = "Standard Unit", TypeRef = typeof( ERP.Configs.Unit ) )]
        [ValidatorDenyValue0]
        public int StandardUnitId { get; set; }

        [PropertyInfo( Name = "Standard Unit" )]
        public string StandardUnitName { get; set; }

        /// <summary>
        /// Refers to another TemplateBlock of the same table.
        /// </summary>
        [Field( Name = "Block Ref", TypeRef = typeof( TemplateBlock ) )]
        public int BlockRefId { get; set; }

        [Field( Name = "Remark" )]
        [ValidatorLength( Max = 500 )]
        public string Remark { get; set; }

        [Field( Name = "Total POM" )]
        public int TotalPOM { get; set; }

        [Field( Name = "Activated" )]
        public bool Activated { get; set; }

        [Field]
        public int Version { get; set; }

        /// <summary>
        /// SizeIdMin and SizeIdMax reference sizes, but no join in DataSource fills names for them.
        /// </summary>
        [Field( Name = "Size Min", TypeRef = typeof( ERP.Configs.Size ) )]
        public int SizeIdMin { get; set; }

        [Field( Name = "Size Max", TypeRef = typeof( ERP.Configs.Size ) )]
        public int SizeIdMax { get; set; }

        [Newtonsoft.Json.JsonIgnore]
        public int Key { get => PomTemplateBlockId; set => PomTemplateBlockId = value; }

        /// <summary>
        /// The size and unit joins set KeyJoinRight because the lookup tables key on SizeId and
        /// UnitId, not on StandardSizeId and StandardUnitId.
        /// </summary>
        [Join( JoinType = JoinType.Left, Table = "[CRM.Partners]", KeyJoin = "PartnerId", FieldSelect = "Name PartnerName" )]
        [Join( JoinType = JoinType.Left, Table = "[ERP.Configs.Seasons]", KeyJoin = "SeasonId", FieldSelect = "Name SeasonName" )]
        [Join( JoinType = JoinType.Left, Table = "[ERP.Configs.SizeTypes]", KeyJoin = "SizeTypeId", FieldSelect = "Name SizeTypeName" )]
        [Join( JoinType = JoinType.Left, Table = "[ERP.Configs.Sizes]", KeyJoin = "StandardSizeId", KeyJoinRight = "SizeId", FieldSelect = "Name StandardSizeName" )]
        [Join( JoinType = JoinType.Left, Table = "[ERP.Configs.Units]", KeyJoin = "StandardUnitId", KeyJoinRight = "UnitId", FieldSelect = "Name StandardUnitName" )]
        public class DataSource : DataSourceAuto<TemplateBlock>.ForCompany
        {
            [Where.Equal]
            public int PartnerId { get; set; }
            [Where.Equal]
            public int SeasonId { get; set; }
            [Where.Equal]
            public int SizeTypeId { get; set; }
            [Where.Equal]
            public int StandardSizeId { get; set; }
            [Where.Equal]
            public int StandardUnitId { get; set; }

            /// <summary>
            /// Filters blocks that refer to a given block through BlockRefId.
            /// </summary>
            [Where.Equal]
            public int BlockRefId { get; set; }
        }

        [TableInfo( TableName = "[ERP.Configs.POM.TemplateBlocks.Details]", Name = "Template Block Detail" )]
        public class Detail : BaseDetail<Detail>, IModel<int>, IModelForeign<int,Detail>, IModelForeign<int>
        {
            [FieldIdentity]
            public int PomTemplateBlockDetailId { get; set; }

            [Field]
            public int PomTemplateBlockId { get; set; }

            [Newtonsoft.Json.JsonIgnore]
            public int Key { get => PomTemplateBlockDetailId; set => PomTemplateBlockDetailId = value; }

            [Newtonsoft.Json.JsonIgnore]
            public int KeyForeign { get => PomTemplateBlockId; set => PomTemplateBlockId = value; }

            #region METHODS
            /// <summary>
            /// Stt used for ordering comes from BaseDetail, where it is a mapped field.
            /// </summary>
            public List<Detail> GetDetails( int key )
            {
                return new DataSource { PomTemplateBlockId = key, FieldOrder = nameof( Stt ) }.PrepairAndGet();
            }
            #endregion METHODS
            
            #region DataSource
            /// <summary>
            /// Derives from BaseDataSourceDetail, so it keeps the fd, feature and garment-kind
            /// joins and adds only the header filter.
            /// </summary>
            public new class DataSource : BaseDetail<Detail>.BaseDataSourceDetail
            {
                [Where.Equal]
                public int PomTemplateBlockId { get; set; }
            } 
            #endregion DataSource

            [TableInfo( TableName = "[ERP.Configs.POM.TemplateBlocks.Details.Sizes]", Name = "Template Block Detail Size" )]
            public class Size : BaseSize<Size>,  IModel<int>, IModelForeign<int, Size>, IModelForeign<int>
            {
                [FieldIdentity]
                public int PomTemplateBlockDetailSizeId { get; set; }

                /// <summary>
                /// A size row stores both the header id and the detail id.
                /// </summary>
                [Field( TypeRef = typeof( TemplateBlock ) )]
                public int PomTemplateBlockId { get; set; }

                [Field( TypeRef = typeof( Detail ) )]
                public int PomTemplateBlockDetailId { get; set; }

                [Newtonsoft.Json.JsonIgnore]
                public int Key { get => PomTemplateBlockDetailSizeId; set => PomTemplateBlockDetailSizeId = value; }

                /// <summary>
                /// KeyForeign is the header id, not the detail id, so one GetDetails call loads the
                /// sizes of every detail in the template. Rows are told apart by
                /// PomTemplateBlockDetailId.
                /// </summary>
                [Newtonsoft.Json.JsonIgnore]
                public int KeyForeign { get => PomTemplateBlockId; set => PomTemplateBlockId = value; }

                #region METHODS
                public List<Size> GetDetails( int key )
                {
                    // No FieldOrder is set, so this code imposes no row order.
                    return new DataSource { PomTemplateBlockId = key }.PrepairAndGet();
                }

                #endregion METHODS

                #region DataSource
                /// <summary>
                /// Derives from the join-free DataSourceBase, so loaded size rows carry no size
                /// names.
                /// </summary>
                public new class DataSource : DataSourceBase
                {
                    [Where.Equal]
                    public int PomTemplateBlockId { get; set; }
                }
                #endregion DataSource
            }

            /// <summary>
            /// Holds the per-size value columns shared by size entities; TSize is the concrete row
            /// type used by the data source.
            /// </summary>
            public class BaseSize<TSize> : Entity<TSize>, IEmpty, IEntityForLogShowNameByRef where TSize : ModelBase, new()
            {
                [Field( Name = "Size", TypeRef = typeof( Configs.Size ) )]
                public int SizeId { get; set; }

                /// <summary>
                /// Nullable, so a size may be saved without a numeric value while ValueRoot still
                /// holds text.
                /// </summary>
                [Field]
                public decimal? Value { get; set; }

                [Field( Name = "Value" )]
                public string ValueRoot { get; set; }

                [Field]
                public string ValueFinal { get; set; }

                [Field]
                public int DetailRandomId { get; set; }

                /// <summary>
                /// Unlike BaseDetail.Stt, this Stt has no Field attribute.
                /// </summary>
                public int Stt { get; set; }
                public bool Editted { get; set; }

                /// <summary>
                /// A row is empty when either test holds: for example DetailRandomId 0 with
                /// ValueRoot "12" is empty, and so is DetailRandomId 5 with ValueRoot failing
                /// IsNull.
                /// </summary>
                [Newtonsoft.Json.JsonIgnore]
                public bool IsEmpty => DetailRandomId == 0 || ValueRoot.IsNull();

                /// <summary>
                /// NameKey and TypeNameKey point at the Configs.Size record given by SizeId.
                /// </summary>
                [Newtonsoft.Json.JsonIgnore]
                public int NameKey => SizeId;

                [Newtonsoft.Json.JsonIgnore]
                public System.Type TypeNameKey => typeof( Configs.Size );

                /// <summary>
                /// A plain DataSourceAuto with no joins or filters; subclasses add the where
                /// fields.
                /// </summary>
                public class DataSourceBase : DataSourceAuto<TSize>
                {
                }
            }
        }

        /// <summary>
        /// Abstract with a protected constructor, so it is used only through subclasses such as
        /// Detail, which pass themselves as TDetail.
        /// </summary>
        public abstract class BaseDetail<TDetail> : Entity<TDetail>, IEmpty, IEntityForLogShowNameByRef where TDetail : ModelBase, new()
        {
            [Field]
            public int PomFeatureDetailId { get; set; }

            /// <summary>
            /// These descriptive strings have no Field attribute and are filled by
            /// BaseDataSourceDetail's joins.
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

            /// <summary>
            /// Tolerance, Grading and GradingExtend are stored as free text, not numbers.
            /// </summary>
            [Field( Name = "Tolerance" )]
            public string Tolerance { get; set; }

            [Field( Name = "Grading" )]
            public string Grading { get; set; }

            [Field( Name = "GradingExtend" )]
            public string GradingExtend { get; set; }

            [Field]
            public int RandomId { get; set; }

            /// <summary>
            /// A detail row with no feature detail chosen (PomFeatureDetailId 0) counts as empty.
            /// </summary>
            [Newtonsoft.Json.JsonIgnore]
            public bool IsEmpty => PomFeatureDetailId == 0;

            /// <summary>
            /// Mapped field that Detail.GetDetails sorts by.
            /// </summary>
            [Field]
            public int Stt { get; set; }
            public bool Editted { get; set; }
            [Newtonsoft.Json.JsonIgnore]
            public int NameKey => PomFeatureDetailId;
            [Newtonsoft.Json.JsonIgnore]
            public System.Type TypeNameKey => typeof( Feature.Detail );

            protected BaseDetail()
            {
            }

            /// <summary>
            /// Inner join under alias fd; details whose feature detail is gone are dropped.
            /// </summary>
            [Join( JoinType = JoinType.Inner, Table = "[ERP.Configs.POM.Features.Details]", KeyJoin = "PomFeatureDetailId", Alias = "fd", FieldSelect = "Code POMCode, Description, DescriptionEN, MeasureDescription, MeasureDescriptionEN" )]
            public class BaseDataSourceDetail : DataSourceAuto<TDetail>
            {
                /// <summary>
                /// Both joins refer to the alias fd from the attribute above and are inner, so a
                /// missing feature or garment kind also removes the detail row.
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
