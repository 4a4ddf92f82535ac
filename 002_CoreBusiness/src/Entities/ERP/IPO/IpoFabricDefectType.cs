/*
 * Defines the company-scoped fabric defect type record stored in the [ERP.IPO.Fabrics.DefectTypes]
 * table. It holds a code with a length validator of Max 1, a searchable name of up to 400
 * characters, an activation flag and a version number. Key and Name expose the identity and
 * display name for IModel<int>, and the nested DataSource adds equality filters on activation and
 * id.
 */
using System;
using Core.Attributes.Validators;
using Core.Business.Services;
//using Core.Business.Services.Validators;
using static Core.Business.Services.Where;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
//using Core.DataBase.ADOProvider.Cacher;
//using Core.DataBase.Cache;
//using Core.Utility.Logs;
using Core.Web.WebBase.HtmlBuilders;
using Core.Utility;

using Newtonsoft.Json;

namespace Core.Business.Entities.ERP.IPO
{
    [TableInfo(TableName = "[ERP.IPO.Fabrics.DefectTypes]", NeedValidateDelete = true, Name = "PO Fabric Defect Type")]
    public class IpoFabricDefectType : MainDb.EntityAuthor<IpoFabricDefectType>, ICompanyValidate, IModel<int>, IVersion
    {
        [FieldIdentity, DataValueField0]
        public int FabricDefectTypeId { get; set; }
        [Field(Name = "Code"), ValidatorRequire, ValidatorLength(Max = 1)]
        public string FabricDefectTypeCode { get; set; }
        [FieldSearch(Name = "Fabric Defect Type"), ValidatorRequire, ValidatorLength(Max = 400), DataTextField("Fabric Defect Type")]
        public string FabricDefectTypeName { get; set; }
        [Field(Name = "Activated")]
        public bool? Activated { get; set; }
        [Field]
        public int CompanyId { get; set; }

        /// <summary>
        /// Key reads and writes FabricDefectTypeId, so setting Key changes the identity; JsonIgnore
        /// keeps this duplicate out of serialized JSON.
        /// </summary>
        [JsonIgnore]
        public int Key { get { return FabricDefectTypeId; } set => FabricDefectTypeId = value; }
        [JsonIgnore]
        public string Name { get { return FabricDefectTypeName; } }

        [Field]
        public int Version { get; set; }
        /// <summary>
        /// Activated is nullable here, as in the entity, so it can hold true, false or null.
        /// </summary>
        public class DataSource : DataSourceAuto<IpoFabricDefectType>.ForCompany
        {
            [Equal]
            public bool? Activated { get; set; }
            [Equal]
            public int FabricDefectTypeId { get; set; }
        }
    }
}
