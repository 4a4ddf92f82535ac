/*
 * Describes a continent row for the data layer: attribute arguments name the table
 * [ST.Configs.Locations.Continents], the identity column and the display labels. The nested
 * Language class holds per-language Name and Description rows in
 * [ST.Configs.Locations.Continents.Languages]. Continent also implements ITreeItem, forwarding its
 * id, name and ParentId to the tree members so continents can form a parent/child tree.
 * ContinentId links the two classes, as the continent's identity and as the foreign key on each
 * Language row.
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
//using Core.Utility.Split;
using Core.Utility.Trees;

namespace Core.Business.Entities.ST.Configs
{
    [TableInfo(TableName = "[ST.Configs.Locations.Continents]", Name = "Châu lục", NeedValidateDelete = true)]
    [TableExcludeValidateDelete(TableName = "[ST.Configs.Locations.Continents.Languages]")]
    public class Continent : EntityAuthor<Continent>, IModel<int>, IVersion, ITreeItem
    {
        [FieldIdentity]
        [DataValueField0]
        public int ContinentId { get; set; }

        [Field] public int Version { get; set; }

        [FieldParent(Name = "Mục cha")]
        public int ParentId { get; set; }

        /// <summary>
        /// Alias for ContinentId; setting Key overwrites the identity.
        /// </summary>
        public int Key { get => ContinentId; set => ContinentId = value; }

        [PropertyInfo(Name = "Tên")]
        [DataTextField("Châu lục")]
        public string Name { get; set; }

        [PropertyInfo(Name = "Ghi chú")]
        public string Description { get; set; }

        [JsonIgnore]
        public object TreeItemId => ContinentId;

        /// <summary>
        /// Reads and writes Name, so renaming the tree item changes Name itself.
        /// </summary>
        [JsonIgnore]
        public string TreeItemName { get => Name; set => Name = value; }

        [JsonIgnore]
        [PropertyInfo(Name = "Mục cha")]
        public object TreeItemParent => ParentId;

        /// <summary>
        /// Set from outside, since no member here computes it; JsonIgnore keeps it and the other
        /// tree members out of Newtonsoft JSON output.
        /// </summary>
        [JsonIgnore]
        public int TreeLevel { get; set; }

        [TableInfo(TableName = "[ST.Configs.Locations.Continents.Languages]")]
        public class Language : Entity<Language>, IModel<int>, ILanguage<Language, int, int>
        {
            [FieldIdentity] public int ContinentLanguageId { get; set; }

            [Field] public int LanguageId { get; set; }

            [Field] public int ContinentId { get; set; }

            [Language(Name = "Tên")]
            [ValidatorRequire]
            [ValidatorLength(Max = 50)]
            public string Name { get; set; }

            [Language(Name = "Ghi chú")]
            [ValidatorLength(Max = 500)]
            public string Description { get; set; }

            /// <summary>
            /// Key is the owning continent's id, not this row's; KeyLanguage carries the row's own
            /// identity.
            /// </summary>
            public int Key { get => ContinentId; set => ContinentId = value; }
            public int KeyLanguage { get => ContinentLanguageId; set => ContinentLanguageId = value; }

            public List<Language> GetEntityLanguages(int key)
            {
                return SelectToList(c => c.ContinentId == key);
            }
        }
    }
}
