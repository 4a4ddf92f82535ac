/*
 * Describes a province row in [ST.Configs.Locations.Provinces] with a searchable Code, a RegionId
 * and a NationalityId. A nested Language class holds the per-language Name and Description in
 * [ST.Configs.Locations.Provinces.Languages]. ProvinceId is the identity of the outer row and the
 * foreign key that ties each language row back to it.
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
    [TableInfo(TableName = "[ST.Configs.Locations.Provinces]", Name = "Tỉnh Thành", NeedValidateDelete = true)]
    [TableExcludeValidateDelete(TableName = "[ST.Configs.Locations.Provinces.Languages]")]
    public class Province : EntityAuthor<Province>, IModel<int>, IVersion
    {
        [FieldIdentity]
        [DataValueField0]
        public int ProvinceId { get; set; }

        [FieldSearch(Name = "Mã tỉnh thành")]
        [ValidatorRequire]
        public string Code { get; set; }

        /// <summary>
        /// RegionId and NationalityId are stored as separate columns, and nothing here checks that
        /// the region belongs to that nationality.
        /// </summary>
        [Field(Name = "Vùng miền")]
        [ValidatorRequire]
        [ValidatorDenyValue0]
        public int RegionId { get; set; }

        [Field(Name = "Quốc gia")]
        [ValidatorRequire]
        [ValidatorDenyValue0]
        public int NationalityId { get; set; }

        [Field] public int Version { get; set; }

        public int Key { get => ProvinceId; set => ProvinceId = value; }

        [PropertyInfo(Name = "Tỉnh thành")]
        [DataTextField("Tỉnh thành")]
        public string Name { get; set; }

        /// <summary>
        /// NationName, RegionName and Description carry PropertyInfo but not Field, unlike the id
        /// columns above.
        /// </summary>
        [PropertyInfo(Name = "Quốc gia")]
        public string NationName { get; set; }

        [PropertyInfo(Name = "Vùng Miền")]
        public string RegionName { get; set; }

        [PropertyInfo(Name = "Ghi chú")]
        public string Description { get; set; }

        [TableInfo(TableName = "[ST.Configs.Locations.Provinces.Languages]")]
        public class Language : Entity<Language>, IModel<int>, ILanguage<Language, int, int>
        {
            [FieldIdentity] public int ProvinceLanguageId { get; set; }

            [Field] public int LanguageId { get; set; }

            [Field] public int ProvinceId { get; set; }

            /// <summary>
            /// Name carries ValidatorRequire and a 100-character ValidatorLength; the outer Name
            /// has no validators of its own.
            /// </summary>
            [Language(Name = "Tỉnh thành")]
            [ValidatorRequire]
            [ValidatorLength(Max = 100)]
            public string Name { get; set; }

            [Language(Name = "Ghi chú")]
            [ValidatorLength(Max = 500)]
            public string Description { get; set; }

            /// <summary>
            /// Key yields the ProvinceId of the owning province; KeyLanguage yields this row's
            /// identity.
            /// </summary>
            public int Key { get => ProvinceId; set => ProvinceId = value; }
            public int KeyLanguage { get => ProvinceLanguageId; set => ProvinceLanguageId = value; }

            /// <summary>
            /// Filters on ProvinceId == key through the inherited SelectToList.
            /// </summary>
            public List<Language> GetEntityLanguages(int key)
            {
                return SelectToList(c => c.ProvinceId == key);
            }
        }
    }
}
