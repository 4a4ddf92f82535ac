/*
 * Describes a district row in [ST.Configs.Locations.Districts], with province, region and
 * nationality ids and a searchable Code. A nested Language class keeps rows in
 * [ST.Configs.Locations.Districts.Languages] that carry a per-language Name and Description. Both
 * classes meet on DistrictId, which is the identity of the district and the foreign key on each
 * language row.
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
    [TableInfo(TableName = "[ST.Configs.Locations.Districts]", Name = "Quận huyện", NeedValidateDelete = true)]
    [TableExcludeValidateDelete(TableName = "[ST.Configs.Locations.Districts.Languages]")]
    public class District : EntityAuthor<District>, IModel<int>, IVersion
    {
        [FieldIdentity]
        [DataValueField0]
        public int DistrictId { get; set; }

        /// <summary>
        /// Each of the three parent ids carries both ValidatorRequire and ValidatorDenyValue0.
        /// Nothing in this class derives one from another, so region and nationality are stored as
        /// their own columns rather than looked up through the province.
        /// </summary>
        [Field(Name = "Tỉnh thành")]
        [ValidatorRequire]
        [ValidatorDenyValue0]
        public int ProvinceId { get; set; }

        [Field(Name = "Vùng miền")]
        [ValidatorRequire]
        [ValidatorDenyValue0]
        public int RegionId { get; set; }

        [Field(Name = "Quốc gia")]
        [ValidatorRequire]
        [ValidatorDenyValue0]
        public int NationalityId { get; set; }

        [FieldSearch(Name = "Mã quận/huyện")]
        [ValidatorRequire]
        public string Code { get; set; }

        [Field] public int Version { get; set; }

        public int Key { get => DistrictId; set => DistrictId = value; }

        [PropertyInfo(Name = "Quận/Huyện")]
        [DataTextField("Quận/Huyện")]
        public string Name { get; set; }

        /// <summary>
        /// NationName, RegionName and ProvinceName are display properties with PropertyInfo but no
        /// Field attribute, and nothing here fills them.
        /// </summary>
        [PropertyInfo(Name = "Quốc gia")]
        public string NationName { get; set; }

        [PropertyInfo(Name = "Vùng Miền")]
        public string RegionName { get; set; }

        [PropertyInfo(Name = "Tỉnh thành")]
        public string ProvinceName { get; set; }

        [PropertyInfo(Name = "Ghi chú")]
        public string Description { get; set; }

        [TableInfo(TableName = "[ST.Configs.Locations.Districts.Languages]")]
        public class Language : Entity<Language>, IModel<int>, ILanguage<Language, int, int>
        {
            [FieldIdentity] public int DistrictLanguageId { get; set; }

            [Field] public int LanguageId { get; set; }

            [Field] public int DistrictId { get; set; }

            [Language(Name = "Quận/Huyện")]
            [ValidatorRequire]
            [ValidatorLength(Max = 100)]
            public string Name { get; set; }

            [Language(Name = "Ghi chú")]
            [ValidatorLength(Max = 500)]
            public string Description { get; set; }

            /// <summary>
            /// Key maps to the owning DistrictId; KeyLanguage maps to this row's own identity.
            /// </summary>
            public int Key { get => DistrictId; set => DistrictId = value; }
            public int KeyLanguage { get => DistrictLanguageId; set => DistrictLanguageId = value; }

            /// <summary>
            /// Returns the language rows whose DistrictId equals key, through the inherited
            /// SelectToList.
            /// </summary>
            public List<Language> GetEntityLanguages(int key)
            {
                return SelectToList(c => c.DistrictId == key);
            }
        }
    }
}
