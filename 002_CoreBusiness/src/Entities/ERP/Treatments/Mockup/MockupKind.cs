/*
 * Defines the mockup-kind lookup entity in [ERP.Configs.MockupKinds]: a company-scoped code and
 * name pair with a version number. Unlike the sibling lookups, it has no Activated column. Name is
 * the display text and MockupKindId is both the value and the Key, and the class also implements
 * IEntityForLogShowName.
 */
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Attributes.Validators;
using Core.Web.WebBase.HtmlBuilders;
using static Core.Business.MainDb;
using Newtonsoft.Json;

namespace Core.Business.Entities.ERP.Treatments.Mockup
{
    [TableInfo(TableName = "[ERP.Configs.MockupKinds]", NeedValidateDelete = true, Name = "Mockup Kind")]
    public class MockupKind : EntityAuthor<MockupKind>, IModel<int>, ICompanyValidate, IVersion, IEntityForLogShowName
    {
        [FieldIdentity]
        [DataValueField0]
        public int MockupKindId { get; set; }

        [FieldSearch(Name = "Code")]
        [ValidatorRequire]
        [ValidatorLength(Max = 50)]
        public string Code { get; set; }

        [FieldSearch(Name = "Name")]
        [ValidatorRequire]
        [ValidatorLength(Max = 50)]
        [DataTextField("Mockup Kind")]
        public string Name { get; set; }

        [Field]
        public int CompanyId { get; set; }

        [Field]
        public int Version { get; set; }

        [JsonIgnore]
        public int Key { get => MockupKindId; set => MockupKindId = value; }
    }
}
