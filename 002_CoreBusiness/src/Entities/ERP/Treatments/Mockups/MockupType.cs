/*
 * Defines the mockup-type lookup entity in [ERP.Configs.MockupTypes]: a company-scoped code and
 * name with an activation flag and a version. DataTextField marks Name, captioned Mockup Type, as
 * the display text, and DataValueField0 marks MockupTypeId as the value. Key mirrors that id and
 * is left out of JSON.
 */
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Attributes.Validators;
using Core.Web.WebBase.HtmlBuilders;
using static Core.Business.MainDb;
using Newtonsoft.Json;

namespace Core.Business.Entities.ERP.Treatments.Mockups
{
    [TableInfo(TableName = "[ERP.Configs.MockupTypes]", NeedValidateDelete = true, Name = "Mockup Type")]
    public class MockupType : EntityAuthor<MockupType>, IModel<int>, ICompanyValidate, IVersion, IEntityForLogShowName
    {
        [FieldIdentity]
        [DataValueField0]
        public int MockupTypeId { get; set; }

        [FieldSearch(Name = "Code")]
        [ValidatorRequire]
        [ValidatorLength(Max = 50)]
        public string Code { get; set; }

        [FieldSearch(Name = "Name")]
        [ValidatorRequire]
        [ValidatorLength(Max = 50)]
        [DataTextField("Mockup Type")]
        public string Name { get; set; }

        [Field(Name = "Activated")]
        public bool Activated { get; set; }

        [Field]
        public int CompanyId { get; set; }

        [Field]
        public int Version { get; set; }

        [JsonIgnore]
        public int Key { get => MockupTypeId; set => MockupTypeId = value; }
    }
}
