/*
 * Declares the trim master record and the lookup and link records around it; each class is mapped
 * to a table by TableInfo and read through DataSourceAuto query classes. A trim row stores ids for
 * its kind, type, composition, colour, customer and several units. Beside those stored Field
 * columns sit PropertyInfo strings for the matching names and codes. Kind, type and composition
 * are company-scoped entities of their own, and a type points back to a kind through its
 * KindOfTrimId. The supplier development link, the request-id projection, the group and the
 * nomination are nested in the same class.
 */
using Core.Attributes;
using Core.Attributes.Validators;
using Core.Business.Entities.CRM;
using Core.Business.Enums.ERP;
using Core.Business.Services;
using static Core.Business.Services.Where;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Extensions;
using Core.Utility;
using Core.Utility.Json;
using Core.Web.WebBase.HtmlBuilders;
using Newtonsoft.Json;
using OfficeOpenXml.Attributes;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Core.Business.Entities.ERP.Configs
{
    [TableInfo(TableName = "[ERP.Configs.Trims]", Name = "Trim", NeedValidateDelete = true)]
    public partial class Trim : MainDb.EntityAuthor<Trim>, IModel<int>, ICompanyValidate, IVersion, IEntityForLogShowName
    {
        /// <summary>
        /// Identity key of the trim. Key below reads and writes this same value, so the two can
        /// never differ.
        /// </summary>
        [FieldIdentity]
        [DataValueField0]
        public int TrimId { get; set; }

        /// <summary>
        /// Searchable code that is also the display text in lists, while TrimId is the list value.
        /// </summary>
        [FieldSearch(Name = "Trim Code")]
        [DataTextField("Trim Code")]
        public string Code { get; set; }

        /// <summary>
        /// Read-only alias that returns Code, so a trim has no separate name column and changing
        /// Code changes Name.
        /// </summary>
        public string Name => Code;

        /// <summary>
        /// ValidatorRequire together with ValidatorDenyValue0 rejects 0, which is what an unset int
        /// holds, so a kind must be picked. The same pair guards the type, composition, unit and
        /// colour ids below.
        /// </summary>
        [Field(Name = "Kind Of Trim", TypeRef = typeof(KindOfTrim))]
        [ValidatorRequire, ValidatorDenyValue0]
        public int KindOfTrimId { get; set; }

        [Field(Name = "Type Of Trim", TypeRef = typeof(TypeOfTrim))]
        [ValidatorRequire, ValidatorDenyValue0]
        public int TypeOfTrimId { get; set; }

        [PropertyInfo(Name = "Kind Of Trim")]
        public string KindOfTrimName { get; set; }

        [PropertyInfo(Name = "Type Of Trim")]
        public string TypeOfTrimName { get; set; }

        [Field(Name = "Remark"), ValidatorLength(Max = 500)]
        public string Remark { get; set; }

        [Field(Name = "Description"), ValidatorLength(Max = 500)]
        public string DescDetail { get; set; }

        [Field(Name = "Trim Composition", TypeRef = typeof(TrimComposition))]
        [ValidatorRequire, ValidatorDenyValue0]
        public int TrimCompositionId { get; set; }

        [PropertyInfo(Name = "Trim Composition")]
        public string TrimCompositionName { get; set; }

        /// <summary>
        /// The customer id has no validator, so 0 is accepted. IsAllPartner below is a separate
        /// stored flag.
        /// </summary>
        [Field(Name = "Customer", TypeRef = typeof(Partner))]
        public int PartnerId { get; set; }
        [PropertyInfo(Name = "Customer")]
        public string PartnerName { get; set; }

        [Field(Name = "All Customer")]
        public bool IsAllPartner { get; set; }

        [Field(Name = "Attach photo")]
        public string Photo { get; set; }

        [Field(Name = "Photo")]
        public string PhotoFirst { get; set; }

        [Field(Name = "Length")]
        public decimal? Length { get; set; }

        [Field(Name = "Width")]
        public decimal? Width { get; set; }

        [Field(Name = "Height")]
        public decimal? Height { get; set; }

        [Field(Name = "Dimension")]
        public string Dimension { get; set; }

        [Field(Name = "Weight From")]
        public decimal? WeightFrom { get; set; }

        [Field(Name = "Weight To")]
        public decimal? WeightTo { get; set; }

        /// <summary>
        /// Thickness and ThicknessUnitId name each other in ValidatorRelation with the two flags
        /// swapped, so the link is declared from both sides.
        /// </summary>
        [Field(Name = "Thickness"), ValidatorRelation("ThicknessUnitId", true, false)]
        public decimal? Thickness { get; set; }

        [Field(Name = "Unit", TypeRef = typeof(Unit))]
        [ValidatorRequire, ValidatorDenyValue0]
        public int UnitId { get; set; }

        /// <summary>
        /// LxWxHUnitId and WeightUnitId carry no validators, unlike UnitId, so dimensions and
        /// weight may be saved without a unit.
        /// </summary>
        [Field(Name = "LxWxH Unit", TypeRef = typeof(Unit))]
        public int LxWxHUnitId { get; set; }

        [Field(Name = "Weight Unit", TypeRef = typeof(Unit))]
        public int WeightUnitId { get; set; }

        [Field(Name = "Thickness Unit", TypeRef = typeof(Unit)), ValidatorRelation("Thickness", false, true)]
        public int ThicknessUnitId { get; set; }

        [PropertyInfo(Name = "Unit Name")]
        public string UnitName { get; set; }

        [PropertyInfo(Name = "Unit")]
        public string UnitCode { get; set; }

        [PropertyInfo(Name = "Dimension Unit")]
        public string DimensionUnitName { get; set; }
        [PropertyInfo(Name = "Dimension Unit")]
        public string DimensionUnitCode { get; set; }

        [PropertyInfo(Name = "Weight Unit")]
        public string WeightUnitName { get; set; }

        [PropertyInfo(Name = "Thickness Unit")]
        public string ThicknessUnitName { get; set; }

        [Field(Name = "Color", TypeRef = typeof(Color))]
        [ValidatorRequire, ValidatorDenyValue0]
        public int ColorId { get; set; }
        [PropertyInfo(Name = "Color")]
        public string ColorName { get; set; }


        [Field(Name = "Activated")]
        public bool IsActivate { get; set; }

        [Field]
        public int CompanyId { get; set; }

        [PropertyInfo]
        public int TrimCopyId { get; set; }

        /// <summary>
        /// Maps the IModel&lt;int&gt; key onto TrimId and keeps it out of JSON, so serialized
        /// output carries the id only once, as TrimId.
        /// </summary>
        [JsonIgnore]
        public int Key { get => TrimId; set => TrimId = value; }

        [Field]
        public int Version { get; set; }

        /// <summary>
        /// Kind of trim
        /// </summary>
        [TableInfo(TableName = "[ERP.Configs.Trims.Kinds]", Name = "Kind Of Trim", NeedValidateDelete = true)]
        public class KindOfTrim : MainDb.EntityAuthor<KindOfTrim>, IModel<int>, ICompanyValidate, IEntityForLogShowName
        {
            /// <summary>
            /// Identity of a kind. The three bool columns further down are stored per kind, and the
            /// nested DataSource lists kinds for the current company.
            /// </summary>
            [FieldIdentity]
            [DataValueField0]
            public int KindOfTrimId { get; set; }

            [FieldSearch(Name = "Code")]
            public string Code { get; set; }

            [FieldSearch(Name = "Name")]
            [ValidatorRequire]
            [DataTextField("Kind Of Trim")]
            public string Name { get; set; }

            [Field(Name = "Activated")]
            public bool IsActivate { get; set; }

            [Field]
            public int CompanyId { get; set; }

            [JsonIgnore]
            public int Key { get => KindOfTrimId; set => KindOfTrimId = value; }
            [Field(Name = "Consumption")]
            public bool IsComsumption { get; set; }
            [Field(Name = "Break Page")]
            public bool BreakPrint { get; set; }
            [Field(Name = "Trim List")]
            public bool IsTrimList { get; set; }

            public class DataSource : DataSourceAuto<KindOfTrim>.ForCompany
            {
                /// <summary>
                /// Declared bool? rather than bool, so the filter value can be left null as well as
                /// set to true or false.
                /// </summary>
                [Where.Equal]
                public bool? IsActivate { get; set; }
            }
        }
        /// <summary>
        /// Trim Composition
        /// </summary>
        [TableInfo(TableName = "[ERP.Configs.Trims.Compositions]", Name = "Trim Composition", NeedValidateDelete = true)]
        public class TrimComposition : MainDb.EntityAuthor<TrimComposition>, IModel<int>, ICompanyValidate, IEntityForLogShowName
        {
            [FieldIdentity]
            [DataValueField0]
            public int TrimCompositionId { get; set; }

            /// <summary>
            /// Unlike kind and type, a composition requires both its code and its name.
            /// </summary>
            [FieldSearch(Name = "Code"), ValidatorRequire]
            public string Code { get; set; }

            [FieldSearch(Name = "Name"), ValidatorRequire]
            [DataTextField("Trim Composition")]
            public string Name { get; set; }

            [Field(Name = "Activated")]
            public bool IsActivate { get; set; }

            [Field]
            public int CompanyId { get; set; }

            [JsonIgnore]
            public int Key { get => TrimCompositionId; set => TrimCompositionId = value; }
        }
        /// <summary>
        /// Type of trim
        /// </summary>
        [TableInfo(TableName = "[ERP.Configs.Trims.Types]", Name = "Type Of Trim", NeedValidateDelete = true)]
        public class TypeOfTrim : MainDb.EntityAuthor<TypeOfTrim>, IModel<int>, ICompanyValidate, IEntityForLogShowName
        {
            [FieldIdentity]
            [DataValueField0]
            public int TypeOfTrimId { get; set; }

            /// <summary>
            /// Each type hangs under one kind through this id. ValidatorDenyValue0 rejects 0, but
            /// unlike the trim's own kind id there is no ValidatorRequire.
            /// </summary>
            [ValidatorDenyValue0]
            [Field(Name = "Kind Of Trim")]
            public int KindOfTrimId { get; set; }

            [PropertyInfo(Name = "Kind Of Trim")]
            public string KindOfTrimName { get; set; }

            [FieldSearch(Name = "Code")]
            public string Code { get; set; }

            [FieldSearch(Name = "Name"), ValidatorRequire]
            [DataTextField("Type Of Trim")]
            public string Name { get; set; }

            [Field(Name = "Activated")]
            public bool IsActivate { get; set; }

            [Field]
            public int CompanyId { get; set; }

            [JsonIgnore]
            public int Key { get => TypeOfTrimId; set => TypeOfTrimId = value; }
        }
        /// <summary>
        /// Data source trim
        /// </summary>
        public class DataSource : DataSourceAuto<Trim>.ForCompany
        {

        }
        /// <summary>
        /// style trim development
        /// </summary>
        [TableInfo(TableName = "[ERP.Configs.Trims.Suppliers.Developments]")]
        public class TrimSupplierDevelopment : MainDb.Entity<TrimSupplierDevelopment>
        {
            /// <summary>
            /// Link row that pairs one style trim development with one trim supplier. Apart from
            /// the identity, the two ids below are its whole content.
            /// </summary>
            [FieldIdentity]
            public int Id { get; set; }

            [Field]
            public int StyleTrimDevelopmentId { get; set; }

            [Field]
            public int TrimSupplierId { get; set; }

            public class Db : MainDb.Entity<Db>
            {
                /// <summary>
                /// Runs the stored procedure with trimSupplierId as its only argument. It returns
                /// nothing, so the caller gets no count of deleted links.
                /// </summary>
                public void DeleteByTrimSupplierId(int trimSupplierId)
                {
                    this.ExeStoreNoneQuery("sp_ERP_Configs_Trims_Suppliers_Developments_DeleteByFabricSupplierId",
                                           trimSupplierId);
                }
            }

            /// <summary>
            /// Equality filters on the supplier id and on the style trim development id.
            /// </summary>
            public class DataSource : DataSourceAuto<TrimSupplierDevelopment>
            {
                [Where.Equal]
                public int TrimSupplierId { get; set; }
                [Where.Equal]
                public int StyleTrimDevelopmentId { get; set; }
            }
        }

        /// <summary>
        /// lay trim supplierId ==> orequestId
        /// </summary>
        [TableInfo(TableName = "[ERP.Configs.Trims.Suppliers]")]
        public class OnlyRequestId : MainDb.Entity<OnlyRequestId>
        {
            /// <summary>
            /// Narrow mapping of the trim supplier table that reads only the identity plus the last
            /// approved request id and code, so whole supplier rows need not be loaded.
            /// </summary>
            [FieldIdentity]
            public int TrimSupplierId { get; set; }
            [Field]
            public int LastApprovedRequestId { get; set; }
            [Field]
            public string LastApprovedRequestCode { get; set; }

            public class Query : DataSourceAuto<OnlyRequestId>
            {
                /// <summary>
                /// Where.In on TrimSupplierId fetches the request ids for many suppliers in one
                /// query. The list holds the supplier ids to match.
                /// </summary>
                [Where.In(Field = "TrimSupplierId")]
                public List<int> TrimSupplierIds { get; set; }
            }
        }

        /// <summary>
        /// Trim Group
        /// </summary>
        [TableInfo(TableName = "[ERP.Configs.TrimGroups]", Name = "Trim Group", NeedValidateDelete = true)]
        public class Group : MainDb.EntityAuthor<Group>, IModel<int>, ICompanyValidate, IEntityForLogShowName
        {
            [FieldIdentity]
            [DataValueField0]
            public int TrimGroupId { get; set; }

            /// <summary>
            /// The code is optional but limited to 50 characters, and the name is required and
            /// limited to 100.
            /// </summary>
            [FieldSearch(Name = "Code"), ValidatorLength(Max = 50)]
            public string Code { get; set; }            

            [FieldSearch(Name = "Name"), ValidatorRequire]
            [ValidatorLength(Max = 100)]
            [DataTextField("Trim Group")]
            public string Name { get; set; }


            /// <summary>
            /// The display order is stored as a string, so any ordering by text puts "10" before
            /// "9".
            /// </summary>
            [Field(Name = "Display#")]
            public string DisplayOrder { get; set; }

            /// <summary>
            /// Group and Nomination call this flag Activated, while the trim and its kind, type and
            /// composition use IsActivate.
            /// </summary>
            [Field(Name = "Activated")]
            public bool Activated { get; set; }

            [Field]
            public int CompanyId { get; set; }

            [JsonIgnore]
            public int Key { get => TrimGroupId; set => TrimGroupId = value; }
        }
        /// <summary>
        /// Trim Nomination
        /// </summary>
        [TableInfo(TableName = "[ERP.Configs.TrimNominations]", Name = "Trim Nomination", NeedValidateDelete = true)]
        public class Nomination : MainDb.EntityAuthor<Nomination>, IModel<int>, ICompanyValidate, IEntityForLogShowName
        {
            /// <summary>
            /// Same shape as Group: an optional code of up to 50 characters, a required name of up
            /// to 100, an activation flag and the company id.
            /// </summary>
            [FieldIdentity]
            [DataValueField0]
            public int TrimNominationId { get; set; }

            [FieldSearch(Name = "Code"), ValidatorLength(Max = 50)]
            public string Code { get; set; }            

            [FieldSearch(Name = "Name"), ValidatorRequire]
            [ValidatorLength(Max = 100)]
            [DataTextField("Trim Nomination")]
            public string Name { get; set; }

            [Field(Name = "Activated")]
            public bool Activated { get; set; }

            [Field]
            public int CompanyId { get; set; }

            [JsonIgnore]
            public int Key { get => TrimNominationId; set => TrimNominationId = value; }
        }
    }
}
