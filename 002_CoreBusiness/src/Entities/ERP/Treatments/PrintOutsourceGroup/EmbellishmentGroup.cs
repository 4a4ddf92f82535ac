/*
 * Defines the embellishment-group entity, stored in [ERP.Configs.PrintOutsourceGroups] with
 * PrintOutsourceGroupId as its identity, so the class name differs from the table and key names.
 * It holds a company-scoped code, a name of up to 150 characters, a version and a surcharge flag.
 * Key maps to that identity for generic IModel<int> code.
 */
using Core.Attributes.Validators;
//using Core.Auth.Services;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Web.WebBase.HtmlBuilders;
using static Core.Business.MainDb;
using Newtonsoft.Json;
using System;

namespace Core.Business.Entities.ERP.Treatments.PrintOutsourceGroup
{
    [TableInfo(TableName = "[ERP.Configs.PrintOutsourceGroups]", Name = "EmbellishmentGroup", NeedValidateDelete = true)]
    public class EmbellishmentGroup : EntityAuthor<EmbellishmentGroup>, IModel<int>, ICompanyValidate, IVersion
    {
        [FieldIdentity]
        [DataValueField0]
        public int PrintOutsourceGroupId { get; set; }

        [FieldSearch]
        [ValidatorRequire]
        [ValidatorLength(Max = 50)]
        public string Code { get; set; }

        [FieldSearch(Name = "Name")]
        [ValidatorRequire]
        [ValidatorLength(Max = 150)]
        [DataTextField("Embellishment Group")]
        public string Name { get; set; }

        [Field]
        public int CompanyId { get; set; }

        [Field]
        public int Version { get; set; }

        /// <summary>
        /// Nullable, so a group may have this flag set to true, set to false, or left unset.
        /// </summary>
        [Field(Name = "Input Surcharge")]
        public bool? RequireInputSurcharge { get; set; }

        [JsonIgnore]
        public int Key { get => PrintOutsourceGroupId; set => PrintOutsourceGroupId = value; }
    }
}
