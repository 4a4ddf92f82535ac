/*
 * Declares printing price rows and their dyewash variant. PrintingPriceBase<T> maps the price
 * header columns: code, treatment kind, embellishment group, expiry date, price type, company and
 * version. It also holds detail values as PropertyInfo members rather than Field columns, such as
 * size area, price, quantity range and style category. DyewashPrice maps to the
 * [ERP.Configs.Printing.Price] table and relabels the treatment type members as the dyewash kind.
 */
using Core.Attributes;
using Core.Attributes.Validators;
using Core.Business.Enums.ERP;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Utility;
using Core.Web.WebBase.HtmlBuilders;
using System;
using MainDb = Core.DataBase.ADOProvider;
namespace Core.Business.Entities.ERP.Treatments.Printings
{
	/// <summary>
	/// NeedValidateDelete turns on delete validation for this entity. The
	/// TableExcludeValidateDelete attributes on PrintingPriceBase name the tables that check leaves
	/// out.
	/// </summary>
	[TableInfo(TableName = "[ERP.Configs.Printing.Price]", NeedValidateDelete = true, Name = "Dyewash Price", TableId = TableId.DyewashPrice)]
	public class DyewashPrice : PrintingPrice<DyewashPrice>
	{
		/// <summary>
		/// The override only changes the label to Dyewash Kind. The column stays the same, and it
		/// keeps the rule that the value may not be zero.
		/// </summary>
		[Field(Name ="Dyewash Kind", TypeRef =typeof(Treatments.TreatmentType))]
		[ValidatorDenyValue0]
		public override int TreatmentTypeId { get; set; }
		[PropertyInfo(Name = "Dyewash Kind")]
		public override string TreatmentTypeName { get; set; }
	}

	/// <summary>
	/// Lists the detail, request and request detail tables that are left out of the delete
	/// validation for price rows.
	/// </summary>
	[TableExcludeValidateDelete(TableName = "[ERP.Configs.Printing.Price.Detail]")]
	[TableExcludeValidateDelete(TableName = "[ERP.Configs.Printing.Price.Requests]")]
	[TableExcludeValidateDelete(TableName = "[ERP.Configs.Printing.Price.Requests.Details]")]
	public class PrintingPriceBase<T> : MainDb.EntityAuthor<T>, IVersion, ICompanyValidate where T : ModelBase, new()
	{
		[FieldSearch(Name = "UA Code")]
		[ValidatorLength(Max = 50)]
		public string Code { get; set; }
		/// <summary>
		/// Read-only alias of Code with no setter. It serves as the text field when a price is
		/// shown in a list.
		/// </summary>
		[FieldSearch(Name = "Name")]
		[ValidatorLength(Max = 50)]
		[DataTextField]
		public string Name { get => Code; }
		[Field(Name ="Kind Of Print", TypeRef = typeof(TreatmentType))]
		[ValidatorDenyValue0]
		public virtual int TreatmentTypeId { get; set; }
		[PropertyInfo(Name = "Kind Of Print")]
		public virtual string TreatmentTypeName { get; set; }
		[Field( Name = "Activated")]
		public bool Activated { get; set; }
		[Field]
		public int CompanyId { get; set; }
		[Field]
		public int Version { get; set; }

		[PropertyInfo(Name = "Qty From")]
		public int? FromQty { get; set; }
		[PropertyInfo(Name = "Qty To")]
		public int? ToQty { get; set; }
		[Field(Name ="Expiry Date")]
		public DateTime? PriceExpiryDate { get; set; }
		[Field(Name = "Embellishment Group", TypeRef = typeof(PrintOutsourceGroup.EmbellishmentGroup))]
		[ValidatorDenyValue0]
		public int PrintOutsourceGroupId { get; set; }
		[PropertyInfo(Name = "Embellishment Group")]
		public string PrintOutsourceGroupName { get; set; }

		[PropertyInfo(Name = "Number Of Color")]
		public ErpCommonEnum.NumberOfColorEnum NumberOfColor { get; set; }

		/// <summary>
		/// This member and NumberOfColorDisplayOrder read different attributes of the same
		/// NumberOfColor value. Each is null when that value has no matching attribute.
		/// </summary>
		[PropertyInfo(Name = "Number Of Color")]
		public string NumberOfColorName { get => EnumHelper<ErpCommonEnum.NumberOfColorEnum, FieldInfoAttribute>.Inst.GetAttribute(NumberOfColor)?.Name; }
		[PropertyInfo(Name = "Number Of Color")]
		public int? NumberOfColorDisplayOrder { get => EnumHelper<ErpCommonEnum.NumberOfColorEnum, ErpCommonEnum.NumberOfColorInfoAttribute>.Inst.GetAttribute(NumberOfColor)?.DisplayOrder; }

		[PropertyInfo ]
		public int PrintingPriceDetailId { get; set; }

		[PropertyInfo(Name = "Area (cm2)")]
		public string SizeCode { get; set; }
		[PropertyInfo(Name = "Price ($)")]
		public decimal? Price { get; set; }
		[PropertyInfo(Name = "Size Area")]
		public int SizeAreaId { get; set; }
		[PropertyInfo(Name = "Product Type")]
		public string StyleCategoryName { get; set; }
		[PropertyInfo(Name = "Style Category")]
		public int StyleCategoryId { get; set; }
		[PropertyInfo(Name = "Remark")]
		public string Remark { get; set; }
		/// <summary>
		/// Compares today's date with the expiry date. With no expiry date the lifted comparison is
		/// false, so the price does not count as expired. A price that expires today is not yet
		/// expired, because the comparison is strict.
		/// </summary>
		[PropertyInfo]
		public bool Expired { get => DateTime.Now.Date > PriceExpiryDate; }
		[Field]
		public ErpCommonEnum.PrintingPriceTypes PrintingPriceType { get; set; }
	}
}
