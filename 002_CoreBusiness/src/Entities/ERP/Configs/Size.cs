/*
 * Maps size-code records to a company-scoped, versioned table. Each record has an identity key, a
 * required code and name, a size-type reference and a display order. Key aliases SizeId, so
 * generic IModel<int> code reads and writes the identity through one property. The nested
 * DataSource left-joins the size-types table to fill SizeTypeName. It can also narrow rows to a
 * single SizeTypeId.
 */
using Core.Attributes;
using Core.Attributes.Validators;
using Core.Business.Services;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Web.WebBase.HtmlBuilders;
using static Core.Business.MainDb;
using Newtonsoft.Json;

namespace Core.Business.Entities.ERP.Configs
{
    [TableInfo(TableName = "[ERP.Configs.Sizes]", Name = "Bảng mã kích thước", NeedValidateDelete = true)]
    public class Size : EntityAuthor<Size>, IModel<int>, ICompanyValidate, IEntityForLogShowName, IVersion
    {
        [Core.DataBase.ADOProvider.Attributes.FieldIdentity]
        [DataValueField0]
        public int SizeId { get; set; }
        [FieldSearch(Name = "Size Code")]
        [ValidatorRequire]
        [ValidatorLength(Max = 50)]
        [DataTextField("Size")]
        public string Code { get; set; }
        [FieldSearch(Name = "Size Name")]
        [ValidatorRequire]
        public string Name { get; set; }
        [Field(Name = "Size Type")]
        [ValidatorDenyValue0]
        public int SizeTypeId { get; set; }
        [PropertyInfo(Name = "Size Type")]
        public string SizeTypeName { get; set; }
        [Field]  //Chuẩn bị cho việc validate giá trị
        public int CompanyId { get; set; }
        /// <summary>
        /// The range rule rejects negative display orders, so -1 fails validation while 0 or above
        /// passes that check.
        /// </summary>
        [Field(Name = "Display Order")]
        [ValidatorDenyValue0]
        [ValidatorRange(RangeType.GreaterEqual, Min = 0)]
        public int Stt { get; set; }
        [Field]
        public int Version { get; set; }
        //--- Others ---
        [JsonIgnore]
        public int Key { get => SizeId; set => SizeId = value; }
        #region TABLE
        /// <summary>
        /// A left join keeps sizes whose SizeTypeId has no matching type row; SizeTypeName then
        /// stays null for those rows.
        /// </summary>
        [Join(JoinType = JoinType.Left, Table = "[ERP.Configs.SizeTypes]", KeyJoin = "SizeTypeId", FieldSelect = "Name SizeTypeName")]
        #endregion TABLE
        public class DataSource : DataSourceAuto<Size>.ForCompany
        {
            /// <summary>
            /// When set, only sizes whose SizeTypeId equals this value are returned.
            /// </summary>
            [Where.Equal]
            public int SizeTypeId { get; set; }
        }
    }
}
