/*
 * Entity mapped to the operation-timing import table. Each record stores the file a company
 * uploaded, as a required FilePath and an optional FileName, plus a version. Name and Key are
 * derived views over FileName and OperationTimingImportId. NeedValidateDelete is set on the table
 * info.
 */
using Core.Attributes.Validators;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Web.WebBase.HtmlBuilders;
using Newtonsoft.Json;

namespace Core.Business.Entities.ERP.CMP
{
    [TableInfo(TableName = "[ERP.Configs.CMP.Operations.Timings.Imports]", Name = "Operation Timing Import", NeedValidateDelete = true)]
    public class CmpOperationTimingImport : MainDb.EntityAuthor<CmpOperationTimingImport>, IModel<int>, ICompanyValidate, IVersion, IEntityForLogShowName
    {
        #region Dinh danh doi tuong
        [FieldIdentity]
        [DataValueField0]
        public int OperationTimingImportId { get; set; }

        /// <summary>
        /// FilePath and FileName share the search label "File". Only the path is required.
        /// </summary>
        [FieldSearch(Name = "File")]
        [ValidatorRequire()]
        public string FilePath { get; set; }

        [FieldSearch(Name = "File")]
        public string FileName { get; set; }
        /// <summary>
        /// Name returns FileName unchanged. A record that passes validation can still show a null
        /// Name if only FilePath was filled.
        /// </summary>
        public string Name
        {
            get
            {
                return FileName;
            }
        }
        #endregion

        [Field]
        public int CompanyId { get; set; }

        [Field]
        public int Version { get; set; }
        /// <summary>
        /// JsonIgnore keeps this alias of OperationTimingImportId from appearing twice in JSON.
        /// </summary>
        [JsonIgnore]
        public int Key
        {
            get
            {
                return OperationTimingImportId;
            }

            set
            {
                OperationTimingImportId = value;
            }
        }
    }
}
