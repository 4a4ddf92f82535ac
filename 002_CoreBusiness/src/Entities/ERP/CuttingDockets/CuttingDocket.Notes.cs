/*
 * Maps the notes attached to a cutting docket and the per-company categories they are filed under.
 * A note keeps its docket id as the foreign key plus a category id. Its DataSource loads every
 * note of one docket and left-joins the category table to fill NoteCategoryName, which is not a
 * stored column. A category has an optional code and a required name, each at most 50 characters.
 */
using Core.Attributes;
using Core.Business.Services;
using static Core.Business.Services.Where;
using Core.Utility;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Extensions;
using Core.Web.WebBase.HtmlBuilders;
using static Core.Business.MainDb;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Core.Business.Entities.ERP.CuttingDockets
{
    [TableInfo(TableName = "[ERP.CuttingDocket.Notes]", Name = "Notes")]
    public class CuttingDocketNote : Entity<CuttingDocketNote>, IVersion, IEmpty, IModelForeign<int, CuttingDocketNote>
    {
        [FieldIdentity]
        [DataValueField0]
        public int CuttingDocketNoteId { get; set; }
        [Field]
        public int CuttingDocketId { get; set; }
        [Field]
        public int NoteCategoryId { get; set; }
        /// <summary>
        /// Not stored; filled only by the category join in DataSource.
        /// </summary>
        [PropertyInfo]
        public string NoteCategoryName { get; set; }
        /// <summary>
        /// Capped at 2000 characters by the validator.
        /// </summary>
        [Field(Name = "Description")]
        [Attributes.Validators.ValidatorLength(Max = 2000)]
        public string Description { get; set; }
        [Field]
        public int Version { get; set; }

        [JsonIgnore]
        public int Key { get => CuttingDocketNoteId; set => CuttingDocketNoteId = value; }

        /// <summary>
        /// Empty only when both the description and the category are unset. A note with just a
        /// category, or just text, is kept.
        /// </summary>
        public bool IsEmpty => Description.IsNull() && NoteCategoryId == 0;

        [JsonIgnore]
        public int KeyForeign { get => CuttingDocketId; set => CuttingDocketId = value; }
        [JsonIgnore]
        public int Stt { get; set; }
        public bool Editted { get; set; }

        /// <summary>
        /// Filters by docket id, so all notes of that docket come back with their category names.
        /// </summary>
        public List<CuttingDocketNote> GetDetails(int key)
        {
            return new CuttingDocketNote.DataSource
            {
                CuttingDocketId = key,
            }.PrepairAndGet();
        }

        public class DataSource : DataSourceAuto<CuttingDocketNote>.ForCompany
        {
            [Equal]
            public int CuttingDocketId { get; set; }

            protected override void OnBuilding()
            {
                // A left join keeps notes whose category row is missing; their NoteCategoryName
                // then stays null.
                JoinLeft<CuttingDocketNoteCategory>().Get(f => f.Name, e => e.NoteCategoryName);
            }
        }
    }


    [TableInfo(TableName = "[ERP.CuttingDocket.NoteCategories]", Name = "Note Category")]
    public class CuttingDocketNoteCategory : EntityAuthor<CuttingDocketNoteCategory>, IModel<int>, ICompanyValidate, IVersion
    {
        [FieldIdentity]
        [DataValueField0]
        public int NoteCategoryId { get; set; }
        [FieldSearch]
        [Attributes.Validators.ValidatorLength(Max = 50)]
        public string Code { get; set; }
        [FieldSearch(Name = "Name")]
        [Attributes.Validators.ValidatorRequire]
        [DataTextField("Category")]
        [Attributes.Validators.ValidatorLength(Max = 50)]
        public string Name { get; set; }
        [Field]
        public int CompanyId { get; set; }
        [Field]
        public int Version { get; set; }

        [JsonIgnore]
        public int Key { get => NoteCategoryId; set => NoteCategoryId = value; }
    }
}
