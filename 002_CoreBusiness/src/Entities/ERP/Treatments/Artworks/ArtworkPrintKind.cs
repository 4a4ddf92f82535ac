/*
 * Defines the print-kind lookup entity stored in [ERP.Artwork.PrintKind]: a company-scoped code
 * and name pair with an activation flag and a version number. Name is marked as the display text
 * and ArtworkPrintKindId as the value. Key exposes that id to generic IModel<int> code without
 * writing it into JSON a second time.
 */
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Attributes.Validators;
using Core.Web.WebBase.HtmlBuilders;
using static Core.Business.MainDb;
using Newtonsoft.Json;

namespace Core.Business.Entities.ERP.Treatments.Artworks
{
    [TableInfo(TableName = "[ERP.Artwork.PrintKind]", NeedValidateDelete = true, Name = "ArtworkPrintKind")]
    public class ArtworkPrintKind : EntityAuthor<ArtworkPrintKind>, IModel<int>, ICompanyValidate, IVersion
    {
        [FieldIdentity]
        [DataValueField0]
        public int ArtworkPrintKindId { get; set; }

        [FieldSearch(Name = "Code")]
        [ValidatorRequire]
        [ValidatorLength(Max = 50)]
        public string Code { get; set; }

        [FieldSearch(Name = "Name")]
        [ValidatorRequire]
        [ValidatorLength(Max = 50)]
        [DataTextField("Print Kind")]
        public string Name { get; set; }

        [Field(Name = "Activated")]
        public bool Activated { get; set; }

        [Field]
        public int CompanyId { get; set; }

        [Field]
        public int Version { get; set; }

        [JsonIgnore]
        public int Key { get => ArtworkPrintKindId; set => ArtworkPrintKindId = value; }
    }
}
