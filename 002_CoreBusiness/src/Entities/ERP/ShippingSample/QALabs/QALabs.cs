//using Account.Business.Entities;
using Core.Attributes.Validators;
using Core.Business.Entities.CRM;
using Core.Business.Services;
using static Core.Business.Services.Where;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
//using Core.DataBase.ADOProvider.Controls;
//using Core.DataBase.ADOProvider.Extensions;
using Core.Utility;
using Core.Web.WebBase.HtmlBuilders;
using static Core.Business.MainDb;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web.UI;
using Attribute = Core.Attributes;

namespace Core.Business.Entities.ERP.ShippingSample.QALabs
{
    public partial class ShippingSample
    {
        /// <summary>
        /// QA Labs
        /// </summary>
        public partial class QALabs
        {
            /// <summary>
            /// Color Shade Standard
            /// </summary>
            [TableInfo(TableName = "[ERP.ShippingSample.ColorShadeStandards]", Name = "Color Shade Standard")]
            public partial class ColorShadeStandard : EntityAuthor<ColorShadeStandard>, IModel<int>, ICompanyValidate, IEntityForLogShowName
            {
                /// <summary>
                /// The identity key, also marked as the value field for lists, with StandardName as
                /// the matching text field.
                /// </summary>
                [FieldIdentity]
                [DataValueField0]
                public int ColorShadeStandardId { get; set; }

                [Field]
                public int CompanyId { get; set; }

                /// <summary>
                /// Code and name are both required. The code allows up to 50 characters and the
                /// name up to 150.
                /// </summary>
                [FieldSearch(Name = "Standard Code")]
                [ValidatorRequire]
                [ValidatorLength(Max = 50)]
                public string StandardCode { get; set; }

                [FieldSearch(Name = "Standard Name")]
                [ValidatorRequire]
                [ValidatorLength(Max = 150)]
                [DataTextField("Color Shade Standard")]
                public string StandardName { get; set; }

                [Field(Name = "Mark Highest Priority")]
                public bool MarkHighestPriority { get; set; }

                /// <summary>
                /// The initializer makes new standards start activated, unlike GrayScale.Activated,
                /// which defaults to false.
                /// </summary>
                [Field(Name = "Activated")]
                public bool Activated { get; set; } = true;

                /// <summary>
                /// Key is an alias for ColorShadeStandardId that meets IModel&lt;int&gt;, and
                /// setting it writes the identity. JsonIgnore keeps the same value from being
                /// serialized twice.
                /// </summary>
                [JsonIgnore]
                public int Key
                {
                    get { return ColorShadeStandardId; }
                    set { ColorShadeStandardId = value; }
                }

                /// <summary>
                /// A read-only alias of StandardName. It has no setter, so a new name has to be
                /// assigned through StandardName.
                /// </summary>
                [JsonIgnore]
                public string Name
                {
                    get { return StandardName; }
                }

                /// <summary>
                /// Query filter for standards. A set ColorShadeStandardId excludes that one row,
                /// and Activated matches rows with that active flag.
                /// </summary>
                public class DataSource : DataSourceAuto<ColorShadeStandard>.ForCompany
                {
                    [Where.NotEqual]
                    public int ColorShadeStandardId { get; set; }

                    [Where.Equal]
                    public bool? Activated { get; set; }
                }
            }

            [TableInfo(TableName = "[ERP.ShippingSample.ColorShadeStandardDetails]", Name = "Color Shade Standard Detail")]
            public partial class ColorShadeStandardDetail : Entity<ColorShadeStandardDetail>, IModel<int>, IEmpty, IModelForeign<int, ColorShadeStandardDetail>
            {
                /// <summary>
                /// One line of a color shade standard, pairing a gray scale with a quality
                /// agreement and an optional pass result.
                /// </summary>
                [FieldIdentity]
                public int ColorShadeStandardDetailId { get; set; }

                /// <summary>
                /// The parent standard id. KeyForeign reads and writes this same property, which is
                /// how a detail line is linked to its standard.
                /// </summary>
                [Field(TypeRef = typeof(ColorShadeStandard))]
                public int ColorShadeStandardId { get; set; }

                [Field(TypeRef = typeof(GrayScale))]
                public int GrayScaleId { get; set; }

                [Field(TypeRef = typeof(QualityAgreement))]
                public int QualityAgreementId { get; set; }

                /// <summary>
                /// Nullable, so a line can hold no result at all as well as true or false.
                /// </summary>
                [Field]
                public bool? Passed { get; set; }

                /// <summary>
                /// GrayScaleName and DisplayOrder are not table fields of the detail. The
                /// Datasource fills them from the joined gray scale.
                /// </summary>
                [Attribute.PropertyInfo(Name = "Gray Scale")]
                public string GrayScaleName { get; set; }

                [Attribute.PropertyInfo]
                public int DisplayOrder { get; set; }

                [JsonIgnore]
                public int Key
                {
                    get { return ColorShadeStandardDetailId; }
                    set { ColorShadeStandardDetailId = value; }
                }

                /// <summary>
                /// Trả về true nếu entity rỗng.
                /// </summary>
                public bool IsEmpty => false;
                /// <summary>
                /// Foreign key alias for ColorShadeStandardId, used through IModelForeign to tie
                /// details to their parent standard.
                /// </summary>
                [JsonIgnore]
                public int KeyForeign
                {
                    get { return ColorShadeStandardId; }
                    set { ColorShadeStandardId = value; }
                }

                [JsonIgnore]
                public int Stt { get; set; }

                [JsonIgnore]
                public bool Editted { get; set; }

                /// <summary>
                /// Lấy danh sách detail id theo Id.
                /// </summary>
                public List<ColorShadeStandardDetail> GetDetails(int key)
                {
                    // Ignores the instance it is called on. It builds a new Datasource filtered on
                    // the given standard id and returns the result, so each line carries the
                    // joined gray scale name and order. ActivatedForJoin stays false, so inactive
                    // gray scales and agreements are included.
                    return new Datasource { ColorShadeStandardId = key }.PrepairAndGet();
                }

                /// <summary>
                /// Query for detail lines. It filters by the parent standard through the equality
                /// condition and adds its joins in OnBuilding.
                /// </summary>
                public class Datasource : DataSourceAuto<ColorShadeStandardDetail>.ForCompany
                {
                    [Where.Equal]
                    public int ColorShadeStandardId { get; set; }

                    /// <summary>
                    /// Get Active entity from others table foreign
                    /// </summary>
                    public bool ActivatedForJoin { get; set; }

                    /// <summary>
                    /// Adds the joins while the query is built. The aliases gs and qa given here
                    /// must match the ones written into the raw WHERE text below.
                    /// </summary>
                    protected override void OnBuilding()
                    {
                        // Copies the gray scale's DisplayOrder and GrayScaleName into the detail
                        // properties of the same names.
                        JoinLeft<GrayScale>("gs")
                            .Gets(
                                    f => f.DisplayOrder,
                                    f => f.GrayScaleName
                                );

                        // Joined only so that its Activated column can be tested; no columns are
                        // read from it.
                        JoinLeft<QualityAgreement>("qa");

                        if (ActivatedForJoin)
                        {
                            // The raw SQL uses the gs and qa aliases, and nameof supplies the
                            // column names, so renaming Activated renames the column here too. The
                            // test is on left-joined tables, so a detail with no matching gray
                            // scale or agreement has NULL there and is dropped. With this flag on,
                            // the joins therefore act as inner joins.
                            Sql.Wheres.Add($"gs.{nameof(GrayScale.Activated)} = 1 AND qa.{nameof(QualityAgreement.Activated)} = 1");
                        }
                    }
                }
            }

            [TableInfo(TableName = "[ERP.ShippingSample.GrayScales]", Name = "Gray Scale")]
            public partial class GrayScale : EntityAuthor<GrayScale>, IModel<int>, ICompanyValidate, IEntityForLogShowName, IVersion
            {
                [FieldIdentity]
                [DataValueField0]
                public int GrayScaleId { get; set; }

                [FieldSearch(Name = "Gray Scale")]
                [ValidatorRequire]
                [ValidatorLength(Max = 50)]
                [DataTextField("Gray Scale")]
                public string GrayScaleName { get; set; }

                [Field(Name = "Activated")]
                public bool Activated { get; set; }

                [Field]
                public int CompanyId { get; set; }

                [Field]
                public int Version { get; set; }

                /// <summary>
                /// A required ordering value. The detail Datasource copies it onto each detail line
                /// as DisplayOrder.
                /// </summary>
                [Field(Name = "Display Order")]
                [ValidatorRequire]
                public int DisplayOrder { get; set; }

                [JsonIgnore]
                public int Key
                {
                    get { return GrayScaleId; }
                    set { GrayScaleId = value; }
                }

                [JsonIgnore]
                public string Name
                {
                    get { return GrayScaleName; }
                }
            }
        }

        [TableInfo(TableName = "[ERP.ShippingSample.HandFeelCriterions]", Name = "Hand Feel Criteria")]
        public partial class HandFeelCriterion : EntityAuthor<HandFeelCriterion>, IModel<int>, ICompanyValidate, IEntityForLogShowName, IVersion
        {
            /// <summary>
            /// Follows the same pattern as GrayScale: an identity key, a required name of up to 50
            /// characters, an active flag, a company and a version.
            /// </summary>
            [FieldIdentity]
            [DataValueField0]
            public int HandFeelCriterionId { get; set; }

            [FieldSearch(Name = "Name")]
            [ValidatorRequire]
            [ValidatorLength(Max = 50)]
            [DataTextField("Hand Feel Criteria")]
            public string Name { get; set; }

            [Field(Name = "Activated")]
            public bool Activated { get; set; }

            [Field]
            public int CompanyId { get; set; }

            [Field]
            public int Version { get; set; }

            [JsonIgnore]
            public int Key
            {
                get { return HandFeelCriterionId; }
                set { HandFeelCriterionId = value; }
            }
        }

        [TableInfo(TableName = "[ERP.ShippingSample.HandFeelStandards]", Name = "Hand Feel Standard")]
        public partial class HandFeelStandard : EntityAuthor<HandFeelStandard>, IModel<int>, ICompanyValidate, IEntityForLogShowName, IVersion
        {
            [FieldIdentity]
            [DataValueField0]
            public int HandFeelStandardId { get; set; }

            /// <summary>
            /// The criterion this level belongs to. TypeRef points it at HandFeelCriterion, and the
            /// deny-zero validator sits on it because 0 is the int default when no criterion is
            /// chosen.
            /// </summary>
            [Field(Name = "Hand Feel Criteria", TypeRef = typeof(HandFeelCriterion))]
            [ValidatorDenyValue0]
            public int HandFeelCriterionId { get; set; }

            [FieldSearch(Name = "Level Of Evaluation")]
            [ValidatorRequire]
            [ValidatorLength(Max = 50)]
            public string StandardName { get; set; }

            /// <summary>
            /// Non-nullable here, unlike ColorShadeStandardDetail.Passed, so every level is either
            /// passing or not.
            /// </summary>
            [Field(Name = "Passed")]
            public bool Passed { get; set; }

            [Field]
            public int CompanyId { get; set; }

            [Field]
            public int Version { get; set; }

            [JsonIgnore]
            public int Key
            {
                get { return HandFeelStandardId; }
                set { HandFeelStandardId = value; }
            }

            [JsonIgnore]
            public string Name
            {
                get { return StandardName; }
            }

            /// <summary>
            /// Display name of the criterion, marked as a property rather than a table field.
            /// Nothing in this class fills it.
            /// </summary>
            [Attribute.PropertyInfo(Name = "Hand Feel Criteria")]
            public string HandFeelCriterionName { get; set; }
        }

    }
}
