/*
 * Describes a region row in [ST.Configs.Locations.Regions], owned by a nationality and able to
 * nest under another region through ParentId. Region implements ITreeItem by forwarding RegionId,
 * Name and ParentId to the tree members. Its nested Language class keeps per-language Name and
 * Description rows in the Languages table, keyed back by RegionId.
 */
using Core.Attributes;
using Core.Attributes.Validators;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
//using Core.Enums;
using Core.Web.WebBase.HtmlBuilders;
using static Core.Business.MainDb;

using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Core.Utility.Trees;

namespace Core.Business.Entities.ST.Configs
{
    [TableInfo(TableName = "[ST.Configs.Locations.Regions]", Name = "Vùng Miền", NeedValidateDelete = true)]
    [TableExcludeValidateDelete(TableName = "[ST.Configs.Locations.Regions.Languages]")]
    public class Region : EntityAuthor<Region>, IModel<int>, IVersion, ITreeItem
    {
        [FieldIdentity]
        [DataValueField0]
        public int RegionId { get; set; }

        [Field(Name = "Quốc gia")]
        [ValidatorRequire]
        [ValidatorDenyValue0]
        public int NationalityId { get; set; }

        /// <summary>
        /// Marked with plain Field, not FieldParent as on Continent, and it has no validator
        /// attribute.
        /// </summary>
        [Field(Name = "Mục cha")]
        public int ParentId { get; set; }

        [Field] public int Version { get; set; }

        [PropertyInfo(Name = "Vùng miền")]
        [DataTextField("Vùng miền")]
        public string Name { get; set; }

        [PropertyInfo(Name = "Ghi chú")]
        public string Description { get; set; }

        [PropertyInfo(Name = "Quốc gia")]
        public string NationName { get; set; }

        public int Key { get => RegionId; set => RegionId = value; }

        /// <summary>
        /// TreeItemId and TreeItemParent box the int ids as object, so comparing them needs Equals
        /// rather than ==, which would compare references.
        /// </summary>
        [JsonIgnore]
        public object TreeItemId => RegionId;

        /// <summary>
        /// The setter writes Name, so renaming the tree item renames the region.
        /// </summary>
        [JsonIgnore]
        public string TreeItemName { get => Name; set => Name = value; }

        [JsonIgnore]
        public object TreeItemParent => ParentId;

        /// <summary>
        /// Not computed here; JsonIgnore drops it and the other tree members from Newtonsoft JSON
        /// output.
        /// </summary>
        [JsonIgnore]
        public int TreeLevel { get; set; }

        [TableInfo(TableName = "[ST.Configs.Locations.Regions.Languages]")]
        public class Language : Entity<Language>, IModel<int>, ILanguage<Language, int, int>
        {
            [FieldIdentity] public int RegionLanguageId { get; set; }

            [Field] public int LanguageId { get; set; }

            [Field] public int RegionId { get; set; }

            [Language(Name = "Vùng miền")]
            [ValidatorRequire]
            [ValidatorLength(Max = 100)]
            public string Name { get; set; }

            [Language(Name = "Ghi chú")]
            [ValidatorLength(Max = 500)]
            public string Description { get; set; }

            /// <summary>
            /// Key is the owning RegionId; KeyLanguage is RegionLanguageId.
            /// </summary>
            public int Key { get => RegionId; set => RegionId = value; }
            public int KeyLanguage { get => RegionLanguageId; set => RegionLanguageId = value; }

            public List<Language> GetEntityLanguages(int key)
            {
                return SelectToList(c => c.RegionId == key);
            }
        }
    }
}
