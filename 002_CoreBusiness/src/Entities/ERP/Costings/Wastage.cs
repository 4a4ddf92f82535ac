/*
 * Defines a company-scoped wastage rule, stored in the wastages table, together with a list query
 * that can filter by one type or by several. Each rule carries a type and a print kind, plus plain
 * wastage and shrinkage percentages. When IsAOP is set, the two display properties switch to the
 * AopWastageDefect and AopShrinkageRate values. Those values, like FromNumber and ToNumber, are
 * plain properties rather than table fields, so they must be filled in by the caller.
 */
using System.Linq;
using Core.Attributes;
using Core.Attributes.Validators;
using Core.Business.Enums.ERP;
using Core.Business.Services;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Extensions;
using Core.Utility;
using Core.Web.WebBase.HtmlBuilders;
using Newtonsoft.Json;

namespace Core.Business.Entities.ERP.Costings
{
    [TableInfo(TableName = "[ERP.Costing.Wastages]", NeedValidateDelete = true, Name = "Wastage")]
    [TableExcludeValidateDelete(TableName = "[ERP.Costing.Wastages.Details]")]
    public partial class Wastage : MainDb.EntityAuthor<Wastage>, IModel<int>, ICompanyValidate, IEntityForLogShowName
    {
        #region Properties

        [FieldIdentity, DataValueField(0)]
        public int WastageId { get; set; }
        /// <summary>
        /// The Unknown member is denied by the validator, so a wastage cannot be saved until a real
        /// type has been chosen.
        /// </summary>
        [Field(Name = "Type"), ValidatorDenyValue(Values = new byte[] { (byte)ErpCommonEnum.WastageTypes.Unknown })]
        public ErpCommonEnum.WastageTypes Type { get; set; }
        [PropertyInfo(Name = "Type"), ValidatorDenyValue(Values = new byte[] { (byte)ErpCommonEnum.WastageTypes.Unknown })]
        public string TypeName
        {
            // Unknown maps to an empty string. Any other member takes the Name from its attribute
            // on the enum, and gives null if that member has no such attribute.
            get { return Type != ErpCommonEnum.WastageTypes.Unknown ? Singleton<EnumHelper<ErpCommonEnum.WastageTypes, FieldInfoAttribute>>.Inst.GetAttribute(Type)?.Name : string.Empty; }
        }
        [FieldSearch(Name = "Name"), ValidatorRequire, DataTextField("Wastage")]
        public string Name { get; set; }
        [Field(Name = "Wastage %")]
        public decimal? WastagePercentage { get; set; }
        [Field(Name = "Shrinkage %")]
        public decimal? ShrinkageRateOfFabric { get; set; }
        [Field(Name = "Kind Of Print")]
        public ErpCommonEnum.KindOfPrintEnum KindOfPrint { get; set; }
        [PropertyInfo(Name = "Kind Of Print")]
        public string KindOfPrintName
        {
            get { return KindOfPrint != ErpCommonEnum.KindOfPrintEnum.Unknown ? Singleton<EnumHelper<ErpCommonEnum.KindOfPrintEnum, FieldInfoAttribute>>.Inst.GetAttribute(KindOfPrint)?.Name : string.Empty; }
        }
        [Field(Name = "Display Order")]
        public int DisplayOrder { get; set; }
        [Field(Name = "AOP")]
        public bool IsAOP { get; set; }
        [Field]
        public int CompanyId { get; set; }

        [PropertyInfo(Name = "FromNumber")]
        public int? FromNumber { get; set; }
        [PropertyInfo(Name = "ToNumber")]
        public int? ToNumber { get; set; }
        [PropertyInfo] 
        public decimal? AopWastageDefect { get; set; }
        [PropertyInfo]
        public decimal? AopShrinkageRate { get; set; }
        /// <summary>
        /// For example, with IsAOP true, WastagePercentage 3 and AopWastageDefect 5, this shows 5.
        /// With IsAOP false it shows 3.
        /// </summary>
        [PropertyInfo(Name = "Wastage %")]
        public decimal? WastageToDisplay => IsAOP == false ? WastagePercentage: AopWastageDefect;
        [PropertyInfo(Name = "Shrinkage %")]
        public decimal? ShrinkageRateToDisplay => IsAOP == false ? ShrinkageRateOfFabric: AopShrinkageRate;
        #endregion

        #region IModel Implements
        [JsonIgnore]
        public int Key { get => WastageId; set => WastageId = value; }
        #endregion

        #region Data Source

        /// <summary>
        /// The query is limited to the current company by the ForCompany base. Type adds an
        /// equality filter, and Types adds an IN filter built in OnBuilding.
        /// </summary>
        public class DataSource : DataSourceAuto<Wastage>.ForCompany
        {
            [Where.Equal]
            public ErpCommonEnum.WastageTypes Type { get; set; }
            public string Types { get; set; }

            protected override void OnBuilding()
            {
                if (Types.IsNotNull())
                {
                    // Each comma-separated part is trimmed and parsed as an int. Parts that fail
                    // to parse are dropped, and the rest are reprinted from the parsed numbers.
                    // Only integer text therefore reaches the SQL string: "1, x,3" becomes
                    // ["1","3"].
                    var values = Types.Split(',')
                        .Select(t => int.TryParse(t.Trim(), out var v) ? (int?)v : null)
                        .Where(v => v.HasValue)
                        .Select(v => v.Value.ToString())
                        .ToList();
                    // If no part parses, "1 = 0" makes the query return no rows, instead of
                    // producing an empty and invalid "IN ()". With ["1","3"] the condition is
                    // "e.Type IN (1,3)".
                    Sql.Wheres.Add(values.Count > 0 ? $"e.Type IN ({string.Join(",", values)})" : "1 = 0");
                }
            }
        }

        #endregion

        #region Constructor

        public Wastage() { }

        #endregion
    }


}
