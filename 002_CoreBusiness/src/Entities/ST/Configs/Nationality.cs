/*
 * Describes a nationality row in [ST.Configs.Locations.Nationalities] with a searchable Code, the
 * owning ContinentId, and both a country name and a nationality name. The nested Language class
 * stores per-language NationName, NationalityName and Description in the matching Languages table.
 * Those rows link back through NationalityId.
 */
using Core.Attributes;
using Core.Attributes.Validators;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
//using Core.Enums;
using Core.Web.WebBase.HtmlBuilders;
using static Core.Business.MainDb;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Core.Business.Entities.ST.Configs
{
    [TableInfo(TableName = "[ST.Configs.Locations.Nationalities]", Name = "Quốc gia/Quốc tịch", NeedValidateDelete = true)]
    [TableExcludeValidateDelete(TableName = "[ST.Configs.Locations.Nationalities.Languages]")]
    public class Nationality : EntityAuthor<Nationality>, IModel<int>, IVersion
    {
        [FieldIdentity]
        [DataValueField0]
        public int NationalityId { get; set; }

        [FieldSearch(Name = "National Code")]
        [ValidatorRequire]
        public string Code { get; set; }

        /// <summary>
        /// Unlike the parent ids on Province or District, ContinentId has ValidatorDenyValue0 but
        /// no ValidatorRequire.
        /// </summary>
        [Field(Name = "Continent")]
        [ValidatorDenyValue0]
        public int ContinentId { get; set; }

        [Field] public int Version { get; set; }

        public int Key { get => NationalityId; set => NationalityId = value; }

        /// <summary>
        /// ContinentName has no Field attribute and is a display value that nothing in this class
        /// sets.
        /// </summary>
        [PropertyInfo(Name = "Continent")]
        public string ContinentName { get; set; }

        /// <summary>
        /// Two DataTextField attributes, labelled National and Nationality, mark two separate text
        /// properties on this one entity.
        /// </summary>
        [PropertyInfo(Name = "National Name")]
        [DataTextField("National")]
        public string NationName { get; set; }

        [PropertyInfo(Name = "Nationality")]
        [DataTextField("Nationality")]
        public string NationalityName { get; set; }

        [PropertyInfo(Name = "Description")]
        public string Description { get; set; }

        [TableInfo(TableName = "[ST.Configs.Locations.Nationalities.Languages]")]
        public class Language : Entity<Language>, IModel<int>, ILanguage<Language, int, int>
        {
            [FieldIdentity] public int NationalityLanguageId { get; set; }

            [Field] public int LanguageId { get; set; }

            [Field] public int NationalityId { get; set; }

            /// <summary>
            /// Both names carry ValidatorRequire and a 100-character ValidatorLength on each
            /// language row, while Description carries only a 500-character limit.
            /// </summary>
            [Language(Name = "National Name")]
            [ValidatorRequire]
            [ValidatorLength(Max = 100)]
            public string NationName { get; set; }

            [Language(Name = "Nationality")]
            [ValidatorRequire]
            [ValidatorLength(Max = 100)]
            public string NationalityName { get; set; }

            [Language(Name = "Description")]
            [ValidatorLength(Max = 500)]
            public string Description { get; set; }

            /// <summary>
            /// Key returns the parent NationalityId, while KeyLanguage returns
            /// NationalityLanguageId, the row's own identity.
            /// </summary>
            public int Key { get => NationalityId; set => NationalityId = value; }
            public int KeyLanguage { get => NationalityLanguageId; set => NationalityLanguageId = value; }

            public List<Language> GetEntityLanguages(int key)
            {
                return SelectToList(c => c.NationalityId == key);
            }
        }
    }
}
