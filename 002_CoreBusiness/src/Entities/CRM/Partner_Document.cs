/*
 * Maps partner documents in [CRM.Partners.Files]. Each row belongs to a company and a non-zero
 * partner, stores a required name and path, and derives its file extension from the path for
 * display.
 */
using Core.Attributes;
using Core.Attributes.Validators;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Extensions;
//using Core.Services;
using Newtonsoft.Json;
using System.IO;

namespace Core.Business.Entities.CRM
{
    public partial class Partner
    {
        [TableInfo(TableName = "[CRM.Partners.Files]", Name = "Document", NeedValidateDelete = true)]
        public class File : MainDb.EntityAuthor<File>, ICompanyValidate, IModel<int>, IVersion
        {
            [Field(IsIdentity = true, IsKey = true)]
            public int FileId { get; set; }

            [Field(Name = "Company")]
            public int CompanyId { get; set; }
            /// <summary>
            /// ValidatorDenyValue("0") rejects a document saved without a partner.
            /// </summary>
            [Field(Name = "Partner", TypeRef = typeof(Partner))]
            [ValidatorDenyValue("0")]
            public int PartnerId { get; set; }

            [FieldSearch(Name = "File Name")]
            [ValidatorRequire]
            [ValidatorLength(Max = 200)]
            public string FileName { get; set; }

            /// <summary>
            /// FilePath is required and may be up to 2000 characters. It is also the only source
            /// for FileExtension.
            /// </summary>
            [Field(Name = "File Path")]
            [ValidatorRequire]
            [ValidatorLength(Max = 2000)]
            public string FilePath { get; set; }

            [JsonIgnore]
            public int Key { get => FileId; set => FileId = value; }

            [Field]
            public int Version { get; set; }

            [PropertyInfo(Name = "Partner")]
            public string PartnerName { get; set; }

            /// <summary>
            /// FileExtension takes the last extension of the path, removes the dot and keeps the
            /// case. For example, "docs/report.PDF" gives "PDF", "a.tar.gz" gives "gz", and a path
            /// without an extension gives an empty string. A path that IsNull() reports as empty
            /// also gives an empty string.
            /// </summary>
            [PropertyInfo(Name = "File Extension")]
            public string FileExtension
            {
                get => FilePath.IsNull() ? string.Empty : Path.GetExtension(FilePath).TrimStart('.');
            }
        }
    }
}
