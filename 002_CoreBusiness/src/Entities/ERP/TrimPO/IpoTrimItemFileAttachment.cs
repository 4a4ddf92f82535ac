/*
 * Describes file attachments stored against trim PO items and maps each row to a table through the
 * nested TableAttribute. The generic base holds the persisted columns. The concrete class adds the
 * integer Key that IModel<int> requires, plus a PO# code read from the joined IpoTrimItem. Query
 * narrows attachments by attachment, item, group detail or master group, and DataSource loads the
 * attachments for a list of item ids.
 */
using Core.Attributes;
using Core.Attributes.Validators;
using Core.Business.Services;
using static Core.Business.Services.Where;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
//using Core.DataBase.Attributes;
using Core.Exceptions;
using Core.Utility;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Core.Business.Entities.ERP.TrimPO
{
    [Table]
    public class IpoTrimItemFileAttachment : IpoTrimItemFileAttachment<IpoTrimItemFileAttachment>, IModel<int>, ICompanyValidate, IVersion
    {
        /// <summary>
        /// Key is an alias for the identity column IPOTrimItemFileAttachmentId, so reading or
        /// writing either one changes the same value. JsonIgnore keeps that id from being
        /// serialized twice.
        /// </summary>
        [JsonIgnore]
        public int Key
        {
            get
            {
                return IPOTrimItemFileAttachmentId;
            }
            set
            {
                IPOTrimItemFileAttachmentId = value;
            }
        }

        /// <summary>
        /// Not declared as a column here; both OnBuilding methods fill it from the joined
        /// IpoTrimItem.
        /// </summary>
        [PropertyInfo(Name = "PO#")]
        public string IPOTrimItemCode { get; set; }

        public class TableAttribute : TableInfoAttribute
        {
            public TableAttribute()
            {
                TableName = "[ERP.IPO.Trims.Items.FileAttachments]";
                Name = "Trim PO File Attachment";
            }
        }

        public class Query : DataSourceAuto<IpoTrimItemFileAttachment>
        {
            [Equal]
            public int IPOTrimItemId { get; set; }

            [Equal(Alias = "gr")]
            public int IPOTrimMasterGroupId { get; set; }

            [Equal(Alias = "dt")]
            public int IPOTrimMasterGroupDetailId { get; set; }

            [Equal]
            public int IPOTrimItemFileAttachmentId { get; set; }

            protected override void OnBuilding()
            {
                JoinLeft<IpoTrimItem>("item").Gets(
                    e => e.IPOTrimItemCode
                );

                // When an item id is given, the attachment is filtered on it directly. Otherwise
                // the group detail is joined under alias dt, matching its IPOTrimItemId to the
                // attachment's, which gives the dt-aliased detail filter a table to refer to.
                if (IPOTrimItemId == 0)
                {
                    JoinLeft<IpoTrimMasterGroupDetail>("dt", e => e.IPOTrimItemId).KeyE(dt => dt.IPOTrimItemId);

                    // The group, alias gr, is joined through the detail only when no detail id is
                    // given. That lets the gr-aliased IPOTrimMasterGroupId filter apply, while a
                    // given detail id is narrowed through the dt join alone.
                    if (IPOTrimMasterGroupDetailId == 0)
                    {
                        JoinLeft<IpoTrimMasterGroup, IpoTrimMasterGroupDetail>("gr", dt => dt.IPOTrimMasterGroupId).KeyE(gr => gr.IPOTrimMasterGroupId);
                    }
                }

            }
        }

        public class DataSource : DataSourceAuto<IpoTrimItemFileAttachment>
        {
            /// <summary>
            /// Turns a list of item ids into an IN filter on the IPOTrimItemId column, so
            /// attachments for several items load in one query.
            /// </summary>
            [In(Field = "IPOTrimItemId")]
            public List<int> IPOTrimItemIds { get; set; }

            protected override void OnBuilding()
            {
                JoinLeft<IpoTrimItem>("item").Gets(
                    e => e.IPOTrimItemCode
                );
            }
        }
    }

    public class IpoTrimItemFileAttachment<TFileAttachment> : MainDb.EntityAuthor<TFileAttachment> where TFileAttachment : ModelBase, new()
    {
        [FieldIdentity]
        public int IPOTrimItemFileAttachmentId { get; set; }

        [Field]
        public int IPOTrimItemId { get; set; }

        [FieldSearch(Name = "File Name")]
        [ValidatorLength(Max = 500)]
        public string FileName { get; set; }

        [Field(Name = "File", Description = "Max file size: 2GB")]
        [ValidatorRequire]
        [ValidatorLength(Max = 500)]
        public string FilePath { get; set; }

        [Field]
        public int CompanyId { get; set; }

        [Field]
        public int Version { get; set; }
    }
}
