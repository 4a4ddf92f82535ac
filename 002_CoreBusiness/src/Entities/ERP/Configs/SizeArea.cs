/*
 * Stores quantity bands per size, scoped by company and versioned. Each row ties a SizeId to an
 * area text and a FromQty to ToQty range. Name, From and To expose existing fields through the
 * show-name and IRange<int> contracts, are hidden from JSON and add no columns. The Datasource
 * left-joins Size to fill SizeCode and SizeName, which are display-only properties rather than
 * stored fields.
 */
using Core.Attributes;
using Core.Attributes.Validators;
using Core.Business.Services;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Utility;
using Core.Web.WebBase.HtmlBuilders;
using static Core.Business.MainDb;
using Newtonsoft.Json;

namespace Core.Business.Entities.ERP.Configs
{
    [TableInfo(TableName = "[ERP.Configs.Sizes.Areas]", NeedValidateDelete = true, Name = "SizeArea")]
    public class SizeArea : EntityAuthor<SizeArea>, IModel<int>, ICompanyValidate, IVersion, IEntityForLogShowName, IRange<int>
    {
        [FieldIdentity]
        [DataValueField0]
        public int SizeAreaId { get; set; }
        [Field(Name = "Size")]
        [ValidatorDenyValue0]
        public int SizeId { get; set; }
        [FieldSearch(Name = "Area (cm2)")]
        [ValidatorLength(Max = 25)]
        public string Area { get; set; }
        [PropertyInfo(Name = "Size")]
        [DataTextField]
        public string SizeCode { get; set; }
        [PropertyInfo(Name = "Size Name")]
        public string SizeName { get; set; }
        /// <summary>
        /// FromQty must be above 0 and ToQty greater than FromQty, so a band of 1 to 50 passes
        /// while 10 to 10 or 0 to 5 fails.
        /// </summary>
        [FieldSearch(Name = "From")]
        [ValidatorRange(RangeType.Greater, Min = 0)]
        public int FromQty { get; set; }
        [FieldSearch(Name = "To")]
        [ValidatorRequire]
        [ValidatorDenyValue0]
        [ValidatorGreater("FromQty")]
        public int ToQty { get; set; }
        [Field(Name = "Display Order")]
        public int DisplayOrder { get; set; }
        [Field]
        public int CompanyId { get; set; }
        [Field]
        public int Version { get; set; }
        //--- Others ---
        [JsonIgnore]
        public int Key { get => SizeAreaId; set => SizeAreaId = value; }
        [JsonIgnore]
        public string Name => Area;
        /// <summary>
        /// Wrapping the int field in int? never yields null here, so range consumers always receive
        /// both bounds.
        /// </summary>
        [JsonIgnore]
        public int? From => FromQty;
        [JsonIgnore]
        public int? To => ToQty;

        #region SERVICES
        public class Datasource : DataSourceAuto<SizeArea>.ForCompany
        {
            protected override void OnBuilding()
            {
                // The left join keeps areas whose size row is missing; code and name then stay
                // unset for those rows.
                JoinLeft<Size>().Get(f => f.Code, e => e.SizeCode).Get(f => f.Name, e => e.SizeName);
            }
        }
        #endregion
    }
}
