/*
 * Shared ERP configuration entities: weave parameters, units of measurement, unit groups with up
 * to three units and rates, units, unit conversions and work types. Each class binds properties to
 * columns through attributes and forwards an integer Key to its identity. Enum-typed columns are
 * byte-backed with Unknown as the first member. Display-name properties look up the FieldInfo name
 * of the current value and return an empty string for Unknown. UnitConversion's DataSource
 * left-joins the Unit table twice to fill the From and To names, while its Query declares the same
 * filters without joins.
 */
using Core.Attributes;
using Core.Attributes.Validators;
using Core.Business.Services;
using static Core.Business.Services.Where;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
//using Core.DataBase.ADOProvider.Attributes.Joins;
using Core.Utility;
using Core.Web.WebBase.HtmlBuilders;
using static Core.Business.MainDb;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Core.Business.Entities.ERP.Configs
{
    /// <summary>
    /// WeaveParameter neither implements IVersion nor declares a Version column, unlike UnitRate
    /// and Unit.
    /// </summary>
    [TableInfo(TableName = "[ERP.Configs.Fabrics.WeaveParameters]", Name = "WeaveParameter", NeedValidateDelete = true)]
    public class WeaveParameter : EntityAuthor<WeaveParameter>, IModel<int>, ICompanyValidate, IEntityForLogShowName
    {
        [FieldIdentity()]
        [DataValueField0]
        public int WeaveParameterId { get; set; }

        [Field(Name = "Code")]
        public string Code { get; set; }

        [FieldSearch(Name = "Name")]
        [ValidatorRequire()]
        [DataTextField("Weave Parameter")]
        public string Name { get; set; }

        /// <summary>
        /// The property is named IsActivate, but its display name is "Activated", matching the
        /// other entities' flags.
        /// </summary>
        [Field(Name = "Activated")]
        public bool IsActivate { get; set; }

        [Field]
        public int CompanyId { get; set; }

        [JsonIgnore]
        public int Key
        {
            get => WeaveParameterId;
            set => WeaveParameterId = value;
        }
    }

    /// <summary>
    /// Unlike the other classes in this file, UnitOfMeasurement sets no NeedValidateDelete and does
    /// not implement IEntityForLogShowName.
    /// </summary>
    [TableInfo(TableName = "[ERP.Configs.UnitOfMeasurements]", Name = "Unit Of Measurement")]
    public class UnitOfMeasurement : EntityAuthor<UnitOfMeasurement>, IModel<int>, ICompanyValidate
    {
        [FieldIdentity()]
        [DataValueField0]
        public int UnitOfMeasurementId { get; set; }

        [FieldSearch(Name = "Name")]
        [ValidatorRequire]
        [ValidatorLength(Max = 50)]
        [DataTextField("Unit Of Measurement")]
        public string Name { get; set; }

        [Field(Name = "Unit Type")]
        [ValidatorRequire]
        public UnitTypes UnitType { get; set; }

        /// <summary>
        /// UnitTypeName returns an empty string for Unknown. Otherwise it asks the singleton
        /// EnumHelper for the FieldInfoAttribute on the current member and returns its Name; for
        /// example, UnitTypes.AQL yields "AQL".
        /// </summary>
        [PropertyInfo(Name = "Unit Type")]
        public string UnitTypeName => UnitType != UnitTypes.Unknown ? Singleton<EnumHelper<UnitTypes, FieldInfoAttribute>>.Inst.GetAttribute(UnitType).Name : string.Empty;

        [Field]
        public int CompanyId { get; set; }

        /// <summary>
        /// Byte-backed, with Unknown declared first, so its value is 0 and a new UnitOfMeasurement
        /// starts as Unknown. The FieldInfo names here are what UnitTypeName returns.
        /// </summary>
        public enum UnitTypes : byte
        {
            [FieldInfo(Name = "-- Unit Type --")]
            Unknown,
            [FieldInfo(Name = "Decimal")]
            Decimal,
            [FieldInfo(Name = "Distribution")]
            Distribution,
            [FieldInfo(Name = "GrayScale")]
            GrayScale,
            [FieldInfo(Name = "AQL")]
            AQL,
            [FieldInfo(Name = "Standard")]
            Standard,
            [FieldInfo(Name = "SampleSize")]
            SampleSize,
        }
        /// <summary>
        /// TypesIgnore holds a list of UnitTypes under NotIn, whose Field names the UnitType
        /// property of the entity.
        /// </summary>
        public class Query : DataSourceAuto<UnitOfMeasurement>.ForCompany
        {
            [NotIn(Field = "UnitType")]
            public List<UnitTypes> TypesIgnore { get; set; }
        }

        [JsonIgnore]
        public int Key
        {
            get => UnitOfMeasurementId;
            set => UnitOfMeasurementId = value;
        }
    }

    [TableInfo(TableName = "[ERP.Configs.UnitRates]", Name = "Unit Group", NeedValidateDelete = true)]
    public class UnitRate : EntityAuthor<UnitRate>, IModel<int>, ICompanyValidate, IEntityForLogShowName, IVersion
    {
        [FieldIdentity()]
        [DataValueField0]
        public int UnitRateId { get; set; }

        [FieldSearch(Name = "Name")]
        [ValidatorRequire()]
        [DataTextField("Unit Group")]
        public string Name { get; set; }

        [FieldSearch(Name = "Description")]
        [ValidatorLength(Max = 500)]
        public string Description { get; set; }

        /// <summary>
        /// Only Unit 1 carries ValidatorRequire and ValidatorDenyValue0. Unit 2 and Unit 3 have no
        /// validators and stay 0 when unset.
        /// </summary>
        [Field(Name = "Unit 1")]
        [ValidatorRequire]
        [ValidatorDenyValue0]
        public int UnitId1 { get; set; }

        [PropertyInfo(Name = "Unit 1")]
        public string UnitName1 { get; set; }

        [Field(Name = "Unit 2")]
        public int UnitId2 { get; set; }

        [PropertyInfo(Name = "Unit 2")]
        public string UnitName2 { get; set; }

        [Field(Name = "Unit 3")]
        public int UnitId3 { get; set; }

        [PropertyInfo(Name = "Unit 3")]
        public string UnitName3 { get; set; }

        /// <summary>
        /// The three rates are nullable decimals with no validators, so each can be left empty
        /// independently of its unit.
        /// </summary>
        [Field(Name = "Rate 1")]
        public decimal? Rate1 { get; set; }

        [Field(Name = "Rate 2")]
        public decimal? Rate2 { get; set; }

        [Field(Name = "Rate 3")]
        public decimal? Rate3 { get; set; }

        [Field]
        public int CompanyId { get; set; }

        [Field]
        public int Version { get; set; }

        [JsonIgnore]
        public int Key
        {
            get => UnitRateId;
            set => UnitRateId = value;
        }
    }

    [TableInfo(TableName = "[ERP.Configs.Units]", Name = "Unit", NeedValidateDelete = true)]
    public class Unit : EntityAuthor<Unit>, IModel<int>, ICompanyValidate, IEntityForLogShowName, IVersion
    {
        /// <summary>
        /// Unknown is the first member, so it is 0 and the default for a new Unit. The FieldInfo
        /// names are what UnitTypeName shows.
        /// </summary>
        public enum Type : byte
        {
            [FieldInfo(Name = "-- Unit Type --")]
            Unknown,
            [FieldInfo(Name = "Volume")]
            Volume,
            [FieldInfo(Name = "Length")]
            Length,
            [FieldInfo(Name = "Weight")]
            Weight,
            [FieldInfo(Name = "Area")]
            Area,
            [FieldInfo(Name = "Time")]
            Time,
            [FieldInfo(Name = "Temperature")]
            Temperature,
        }

        /// <summary>
        /// Both properties are enum-typed and marked Equal, so each starts at its Unknown (0)
        /// member until the caller sets it.
        /// </summary>
        public class DataSource : DataSourceAuto<Unit>.ForCompany
        {
            [Equal()]
            public Type UnitType { get; set; }

            [Equal()]
            public Number NumberType { get; set; }
        }

        /// <summary>
        /// Same layout as Type: byte-backed, with Unknown as member 0 and display names read by
        /// NumberTypeName.
        /// </summary>
        public enum Number : byte
        {
            [FieldInfo(Name = "-- Number --")]
            Unknown,
            [FieldInfo(Name = "Numeric")]
            Numeric,
            [FieldInfo(Name = "Mixed number")]
            Mixed,
        }

        [FieldIdentity()]
        [DataValueField0]
        public int UnitId { get; set; }

        [FieldSearch(Name = "Code")]
        [ValidatorRequire()]
        [ValidatorLength(Max = 50)]
        public string Code { get; set; }

        [FieldSearch(Name = "Name")]
        [ValidatorRequire()]
        public string Name { get; set; }

        [FieldSearch(Name = "Description")]
        [ValidatorLength(Max = 500)]
        public string Description { get; set; }

        /// <summary>
        /// Marked DataTextField instead of Name. It joins Code and Name with a spaced hyphen: Code
        /// "KG" and Name "Kilogram" give "KG - Kilogram".
        /// </summary>
        [PropertyInfo(Name = "Unit")]
        [DataTextField("Unit")]
        public string NameCode => $"{Code} - {Name}";

        [Field]
        public int CompanyId { get; set; }

        [Field()]
        public int Version { get; set; }

        /// <summary>
        /// ValidatorDenyValue0 sits on an enum whose 0 member is Unknown; the same pairing appears
        /// on NumberType.
        /// </summary>
        [Field(Name = "Unit Type")]
        [ValidatorDenyValue0()]
        public Type UnitType { get; set; }

        /// <summary>
        /// NumberTypeName below works the same way: Unknown yields an empty string, and any other
        /// member yields its FieldInfo name, such as Length giving "Length".
        /// </summary>
        [PropertyInfo(Name = "Unit Type")]
        public string UnitTypeName => UnitType != Type.Unknown ? Singleton<EnumHelper<Type, FieldInfoAttribute>>.Inst.GetAttribute(UnitType).Name : string.Empty;

        [Field(Name = "Number")]
        [ValidatorDenyValue0()]
        public Number NumberType { get; set; }

        [PropertyInfo(Name = "Number")]
        public string NumberTypeName => NumberType != Number.Unknown ? Singleton<EnumHelper<Number, FieldInfoAttribute>>.Inst.GetAttribute(NumberType).Name : string.Empty;

        [JsonIgnore]
        public int Key
        {
            get => UnitId;
            set => UnitId = value;
        }
    }

    /// <summary>
    /// UnitConversion links a From unit and a To unit by plain int ids, each with a nullable rate.
    /// Unlike the other entities, its identity carries no DataValueField0.
    /// </summary>
    [TableInfo(TableName = "[ERP.Configs.UnitConversions]", Name = "UnitConversion", NeedValidateDelete = true)]
    public class UnitConversion : EntityAuthor<UnitConversion>, IModel<int>, ICompanyValidate
    {
        [FieldIdentity()]
        public int UnitConversionId { get; set; }

        [Field(Name = "From")]
        public int FromUnitId { get; set; }

        [Field(Name = "Rate")]
        public decimal? FromRate { get; set; }

        [Field(Name = "To")]
        public int ToUnitId { get; set; }

        /// <summary>
        /// FromRate and ToRate share the display name "Rate"; only the property names tell them
        /// apart.
        /// </summary>
        [Field(Name = "Rate")]
        public decimal? ToRate { get; set; }

        [Field]
        public int CompanyId { get; set; }

        [JsonIgnore]
        public int Key
        {
            get => UnitConversionId;
            set => UnitConversionId = value;
        }

        /// <summary>
        /// These are settable strings with no Field attribute. The DataSource below fills them from
        /// the joined Unit rows.
        /// </summary>
        [PropertyInfo(Name = "From")]
        public string FromUnitName { get; set; }

        [PropertyInfo(Name = "To")]
        public string ToUnitName { get; set; }

        public class DataSource : DataSourceAuto<UnitConversion>.ForCompany
        {
            [Equal]
            public int FromUnitId { get; set; }

            [Equal]
            public int ToUnitId { get; set; }

            /// <summary>
            /// Both joins read the same Unit table, so each gets its own alias (u1, u2) to keep
            /// them apart. Each matches the conversion's unit id to UnitId and copies the unit's
            /// Code, not its Name, into FromUnitName or ToUnitName. For example, a From unit with
            /// Code "KG" shows as "KG".
            /// </summary>
            protected override void OnBuilding()
            {
                JoinLeft<Unit>("u1", e => e.FromUnitId).KeyE(u1 => u1.UnitId).Get(u1 => u1.Code, e => e.FromUnitName, false);
                JoinLeft<Unit>("u2", e => e.ToUnitId).KeyE(u2 => u2.UnitId).Get(u2 => u2.Code, e => e.ToUnitName, false);
            }
        }

        /// <summary>
        /// Query declares the same two Equal filters as DataSource but does not override
        /// OnBuilding, so it adds neither Unit join.
        /// </summary>
        public class Query : DataSourceAuto<UnitConversion>.ForCompany
        {
            [Equal]
            public int FromUnitId { get; set; }

            [Equal]
            public int ToUnitId { get; set; }
        }
    }

    [TableInfo(TableName = "[ERP.Configs.WorkTypes]", Name = "WorkType", NeedValidateDelete = true)]
    public class WorkType : EntityAuthor<WorkType>, IModel<int>, ICompanyValidate, IEntityForLogShowName
    {
        [FieldIdentity()]
        [DataValueField0]
        public int WorkTypeId { get; set; }

        [Field]
        public int CompanyId { get; set; }

        [FieldSearch(Name = "Code")]
        [ValidatorRequire()]
        [ValidatorLength(Max = 50)]
        public string Code { get; set; }

        [FieldSearch(Name = "Name")]
        [ValidatorRequire()]
        public string Name { get; set; }

        /// <summary>
        /// Uses the same " - " join as Unit.NameCode: Code "WT1" and Name "Shift" give "WT1 -
        /// Shift". It also carries DataTextField in place of Name.
        /// </summary>
        [PropertyInfo(Name = "WorkType")]
        [DataTextField("WorkType")]
        public string NameCode => $"{Code} - {Name}";

        [JsonIgnore]
        public int Key
        {
            get => WorkTypeId;
            set => WorkTypeId = value;
        }
    }
}
