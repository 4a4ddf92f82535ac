/*
 * Describes a ward row in [ST.Configs.Locations.Wards] that records its whole chain of parents
 * (nationality, region, province and district) as four separate ids, along with a searchable Code.
 * The nested Language class stores the per-language Name and Description in
 * [ST.Configs.Locations.Wards.Languages]. WardId is both the ward's identity and the foreign key
 * on those language rows.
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
    [TableInfo(TableName = "[ST.Configs.Locations.Wards]", Name = "Quận huyện", NeedValidateDelete = true)]
    [TableExcludeValidateDelete(TableName = "[ST.Configs.Locations.Wards.Languages]")]
    public class Ward : EntityAuthor<Ward>, IModel<int>, IVersion
    {
        [FieldIdentity]
        [DataValueField0]
        public int WardId { get; set; }

        /// <summary>
        /// All four parent ids carry ValidatorRequire and ValidatorDenyValue0. Each is its own
        /// column, and no code here keeps them consistent with one another, so callers set the
        /// whole chain themselves.
        /// </summary>
        [Field(Name = "Quốc gia")]
        [ValidatorRequire]
        [ValidatorDenyValue0]
        public int NationalityId { get; set; }

        [Field(Name = "Vùng miền")]
        [ValidatorRequire]
        [ValidatorDenyValue0]
        public int RegionId { get; set; }

        [Field(Name = "Tỉnh thành")]
        [ValidatorRequire]
        [ValidatorDenyValue0]
        public int ProvinceId { get; set; }

        [Field(Name = "Quận/Huyện")]
        [ValidatorRequire]
        [ValidatorDenyValue0]
        public int DistrictId { get; set; }

        [FieldSearch(Name = "Mã phường/xã")]
        [ValidatorRequire]
        public string Code { get; set; }

        [Field] public int Version { get; set; }

        public int Key { get => WardId; set => WardId = value; }

        [PropertyInfo(Name = "Phường/Xã")]
        [DataTextField("Phường/Xã")]
        public string Name { get; set; }

        /// <summary>
        /// These four name properties have PropertyInfo but no Field attribute, and nothing in this
        /// class assigns them.
        /// </summary>
        [PropertyInfo(Name = "Quốc gia")]
        public string NationName { get; set; }

        [PropertyInfo(Name = "Vùng Miền")]
        public string RegionName { get; set; }

        [PropertyInfo(Name = "Tỉnh thành")]
        public string ProvinceName { get; set; }

        [PropertyInfo(Name = "Quận/Huyện")]
        public string DistrictName { get; set; }

        [PropertyInfo(Name = "Ghi chú")]
        public string Description { get; set; }

        [TableInfo(TableName = "[ST.Configs.Locations.Wards.Languages]")]
        public class Language : Entity<Language>, IModel<int>, ILanguage<Language, int, int>
        {
            [FieldIdentity] public int WardLanguageId { get; set; }

            [Field] public int LanguageId { get; set; }

            [Field] public int WardId { get; set; }

            /// <summary>
            /// Name carries ValidatorRequire and a 100-character ValidatorLength; Description
            /// allows up to 500.
            /// </summary>
            [Language(Name = "Phường/Xã")]
            [ValidatorRequire]
            [ValidatorLength(Max = 100)]
            public string Name { get; set; }

            [Language(Name = "Ghi chú")]
            [ValidatorLength(Max = 500)]
            public string Description { get; set; }

            /// <summary>
            /// Key returns the WardId of the owning ward; KeyLanguage returns WardLanguageId.
            /// </summary>
            public int Key { get => WardId; set => WardId = value; }
            public int KeyLanguage { get => WardLanguageId; set => WardLanguageId = value; }

            /// <summary>
            /// Selects the language rows whose WardId equals key, through the inherited
            /// SelectToList.
            /// </summary>
            public List<Language> GetEntityLanguages(int key)
            {
                return SelectToList(c => c.WardId == key);
            }
        }
    }
}
