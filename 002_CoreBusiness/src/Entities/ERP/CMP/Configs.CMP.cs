/*
 * Entity classes for the CMP configuration tables: features, machines, machine areas, CMP sections
 * (operations) and the operation timings that tie them together. Each class maps its properties to
 * table columns through attributes and exposes an integer Key that reads and writes its identity
 * column. CmpOperationTiming references a section, a feature, a machine and a product group by
 * integer id, and each id has a name property beside it under the same display name. Its nested
 * DataSource carries a CmpOperationId property marked Equal.
 */
using Core.Attributes;
using Core.Attributes.Validators;
using Core.Business.Services;
using static Core.Business.Services.Where;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using static Core.Business.MainDb;
using Core.Web.WebBase.HtmlBuilders;
using Newtonsoft.Json;
//using Core.Business.Common;

namespace Core.Business.Entities.ERP.CMP
{
    [TableInfo(TableName = "[ERP.Configs.CMP.Features]", NeedValidateDelete = true,
        Name = "Cmp Feature")]
    public class CmpFeature : EntityAuthor<CmpFeature>, IModel<int>, ICompanyValidate, IVersion, IEntityForLogShowName
    {
        [FieldIdentity()]
        [DataValueField0]
        public int CmpFeatureId { get; set; }

        [Field]
        public int CompanyId { get; set; }

        [FieldSearch(Name = "Code")]
        [ValidatorRequire()]
        [ValidatorLength(Max = 50)]
        public string Code { get; set; }

        [FieldSearch(Name = "Name")]
        [ValidatorRequire()]
        [ValidatorLength(Max = 200)]
        [DataTextField("Feature")]
        public string Name { get; set; }

        [FieldSearch(Name = "Description")]
        [ValidatorLength(Max = 500)]
        public string Description { get; set; }

        [Field(Name = "Remark")]
        [ValidatorLength(Max = 500)]
        public string Remark { get; set; }

        /// <summary>
        /// A plain bool, so a new CmpFeature starts with Activated false; CmpOperation instead
        /// initialises its flag to true.
        /// </summary>
        [Field(Name = "Activated")]
        public bool Activated { get; set; }

        [Field]
        public int Version { get; set; }

        /// <summary>
        /// Key forwards to CmpFeatureId, so code working through IModel&lt;int&gt; reads and writes
        /// the identity column directly. JsonIgnore keeps Newtonsoft.Json from writing the id a
        /// second time under this name. The other entities in these files follow the same pattern.
        /// </summary>
        [JsonIgnore]
        public int Key
        {
            get => CmpFeatureId;
            set => CmpFeatureId = value;
        }
    }

    [TableInfo(TableName = "[ERP.Configs.Machines]", NeedValidateDelete = true,
        Name = "Cmp Machine")]
    public class Machine : EntityAuthor<Machine>, IModel<int>, ICompanyValidate, IVersion, IEntityForLogShowName
    {
        [FieldIdentity()]
        [DataValueField0]
        public int MachineId { get; set; }

        [Field]
        public int CompanyId { get; set; }

        [FieldSearch(Name = "Code")]
        [ValidatorRequire()]
        [ValidatorLength(Max = 50)]
        public string Code { get; set; }

        [FieldSearch(Name = "Name")]
        [ValidatorRequire()]
        [ValidatorLength(Max = 250)]
        public string Name { get; set; }

        /// <summary>
        /// TypeRef points this id at MachineArea. As a plain int it is 0 until assigned, which is
        /// the value ValidatorDenyValue0 is named for.
        /// </summary>
        [Field(Name = "Area", TypeRef = typeof(MachineArea))]
        [ValidatorDenyValue0()]
        public int MachineAreaId { get; set; }

        /// <summary>
        /// Shares the display name "Area" with MachineAreaId but is a settable string marked
        /// PropertyInfo rather than Field.
        /// </summary>
        [PropertyInfo(Name = "Area")]
        public string MachineAreaName { get; set; }

        [Field]
        public int Version { get; set; }

        [JsonIgnore]
        public int Key
        {
            get => MachineId;
            set => MachineId = value;
        }

        /// <summary>
        /// Computed on every read and marked DataTextField instead of Name. It joins Code and Name
        /// with a bare hyphen: Code "M01" and Name "Press" give "M01-Press". Unit and WorkType use
        /// " - " instead.
        /// </summary>
        [DataTextField("Machine")]
        public string NameCode => $"{Code}-{Name}";
    }

    [TableInfo(TableName = "[ERP.Configs.Machines.Area]", NeedValidateDelete = true,
        Name = "Machine Area")]
    public class MachineArea : EntityAuthor<MachineArea>, IModel<int>, ICompanyValidate, IVersion, IEntityForLogShowName
    {
        [FieldIdentity()]
        [DataValueField0]
        public int MachineAreaId { get; set; }

        [Field]
        public int CompanyId { get; set; }

        /// <summary>
        /// Unlike Code on CmpFeature and Machine, this Code carries no ValidatorRequire or
        /// ValidatorLength.
        /// </summary>
        [FieldSearch(Name = "Code")]
        public string Code { get; set; }

        [FieldSearch(Name = "Name")]
        [ValidatorRequire()]
        [ValidatorLength(Max = 150)]
        [DataTextField("Machine Area")]
        public string Name { get; set; }

        [Field]
        public int Version { get; set; }

        [JsonIgnore]
        public int Key
        {
            get => MachineAreaId;
            set => MachineAreaId = value;
        }
    }

    [TableInfo(TableName = "[ERP.Configs.CMP.Operations]",
        Name = "CMP Section", NeedValidateDelete = true)]
    public class CmpOperation : EntityAuthor<CmpOperation>, IModel<int>, ICompanyValidate, IVersion, IEntityForLogShowName
    {
        [FieldIdentity()]
        [DataValueField0]
        public int CmpOperationId { get; set; }

        [FieldSearch(Name = "Code")]
        [ValidatorLength(Max = 50)]
        public string Code { get; set; }

        /// <summary>
        /// Name carries ValidatorRequire but no ValidatorLength, so no maximum is declared here.
        /// </summary>
        [FieldSearch(Name = "CMP Section")]
        [ValidatorRequire()]
        [DataTextField("CMP Section")]
        public string Name { get; set; }

        [Field]
        public int DisplayOrder { get; set; }

        [Field]
        public int CompanyId { get; set; }

        [Field]
        public int Version { get; set; }

        [Field]
        public string DataField { get; set; }

        [Field]
        public string Icon { get; set; }

        [Field(Name = "Edited Timing")]
        public bool CanEditTiming { get; set; }

        /// <summary>
        /// Initialised to true, so a CmpOperation created in code is active unless the caller sets
        /// it otherwise.
        /// </summary>
        [Field]
        public bool Activated { get; set; } = true;

        [JsonIgnore]
        public int Key
        {
            get => CmpOperationId;
            set => CmpOperationId = value;
        }
    }

    [TableInfo(TableName = "[ERP.Configs.CMP.Operations.Timings]",
        Name = "Operation Timing", NeedValidateDelete = true)]
    public class CmpOperationTiming : EntityAuthor<CmpOperationTiming>, IModel<int>, ICompanyValidate, IVersion, IEntityForLogShowName
    {
        /// <summary>
        /// The identity is named OperationTimingId, not CmpOperationTimingId, so Key forwards to
        /// this name.
        /// </summary>
        [FieldIdentity()]
        [DataValueField0]
        public int OperationTimingId { get; set; }

        [FieldSearch(Name = "Code")]
        [ValidatorRequire()]
        [ValidatorLength(Max = 50)]
        public string Code { get; set; }

        [FieldSearch(Name = "Name", Description = "Tên công đoạn cắt", Position = Position.TabBasic)]
        [ValidatorRequire()]
        [ValidatorLength(Max = 100)]
        public string Name { get; set; }

        /// <summary>
        /// Frequency, QtyOfTiming and Consumption are nullable decimals, so "no value" (null) stays
        /// distinct from 0. They are marked Field, FieldCount and FieldSum respectively.
        /// </summary>
        [Field(Name = "Frequency", Description = "Chu kỳ cắt")]
        public decimal? Frequency { get; set; }

        [FieldCount(Name = "Timing (s)", Description = "Thời gian cắt")]
        public decimal? QtyOfTiming { get; set; }

        [FieldSum(Name = "Consumption (m)")]
        public decimal? Consumption { get; set; }

        [Field(Name = "Remark")]
        public string Remark { get; set; }

        /// <summary>
        /// Each foreign id here is an int paired with a TypeRef and ValidatorDenyValue0, followed
        /// by a name property under the same display name. Feature, machine and product group
        /// follow this same layout.
        /// </summary>
        [Field(Name = "CMP Section", TypeRef = typeof(CmpOperation))]
        [ValidatorDenyValue0()]
        public int CmpOperationId { get; set; }

        [PropertyInfo(Name = "CMP Section")]
        public string CmpOperationName { get; set; }

        [Field(Name = "Feature", TypeRef = typeof(CmpFeature))]
        [ValidatorDenyValue0()]
        public int CmpFeatureId { get; set; }

        [PropertyInfo(Name = "Feature")]
        public string CmpFeatureName { get; set; }

        [Field(Name = "Machine", TypeRef = typeof(Machine))]
        [ValidatorDenyValue0]
        public int MachineId { get; set; }

        /// <summary>
        /// Named CmpMachineName, although its id is MachineId and it points at Machine.
        /// </summary>
        [PropertyInfo(Name = "Machine")]
        public string CmpMachineName { get; set; }

        [Field(Name = "Activated")]
        public bool Activated { get; set; }

        [Field]
        public int CompanyId { get; set; }

        [Field()]
        public int Version { get; set; }

        [Field(Name = "Product Group", TypeRef = typeof(CmpProductGroup))]
        [ValidatorDenyValue0]
        public int CmpProductGroupId { get; set; }

        [PropertyInfo(Name = "Product Group")]
        public string CmpProductGroupName { get; set; }

        [JsonIgnore]
        public int Key
        {
            get => OperationTimingId;
            set => OperationTimingId = value;
        }

        /// <summary>
        /// Derives from DataSourceAuto&lt;CmpOperationTiming&gt;.ForCompany. Its CmpOperationId
        /// property is marked Equal, the same marker the Unit and UnitConversion data sources use.
        /// </summary>
        public class DataSource : DataSourceAuto<CmpOperationTiming>.ForCompany
        {
            [Equal]
            public int CmpOperationId { get; set; }
        }
    }
}
