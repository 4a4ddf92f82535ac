/*
 * Concrete treatment type entity mapped to [ERP.Configs.TreatmentTypes], with Key forwarding to
 * TreatmentTypeId. The expiry date and the surcharge flag are extra non-column values. Expired is
 * false when no expiry date is set, and a date equal to today is not yet expired.
 */
using Core.Business.Enums.ERP;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Web.WebBase.HtmlBuilders;
using Newtonsoft.Json;
using System;
namespace Core.Business.Entities.ERP.Treatments
{

	[TableInfo(TableName = "[ERP.Configs.TreatmentTypes]", NeedValidateDelete = true, Name = "TreatmentType")]
	public class TreatmentType : BaseTreatmentType<TreatmentType>, IModel<int>, ICompanyValidate, IVersion, IEntityForLogShowName
	{
		[JsonIgnore] public int Key { get => TreatmentTypeId; set => TreatmentTypeId = value; }

		[Attributes.PropertyInfo(Name = "Expiry Date")]
		public DateTime? PriceExpiryDate { get; set; }

		[Attributes.PropertyInfo]
		public  bool Expired { get => DateTime.Now.Date > PriceExpiryDate; }

		[Attributes.PropertyInfo(Name = "Input Surcharge")]
		public bool? RequireInputSurcharge { get; set; }
	}
}
