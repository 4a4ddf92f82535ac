/*
 * Declares the columns of a treatment type, generic over the concrete entity type T: code, name,
 * level, section, embellishment group, activation, company and version. Code and Name are required
 * and searchable, and the section may not be left at zero. The section's display name is not
 * stored; it is computed from the attribute on the enum value.
 */
using Core.Business.Enums.ERP;
using Core.Business.Services;
using Core.DataBase.ADOProvider.Attributes;
using Core.Web.WebBase.HtmlBuilders;
using System;
using System.ComponentModel.DataAnnotations;
using MainDb = Core.DataBase.ADOProvider;
using Core.Attributes.Validators;
using Core.Utility;
using Core.Attributes;
using Core.DataBase.ADOProvider;
namespace Core.Business.Entities.ERP.Treatments
{

	public class BaseTreatmentType<T> : MainDb.EntityAuthor<T> where T : ModelBase, new()
	{

		[Key]
		[FieldIdentity]
		[DataValueField0]
		public int TreatmentTypeId { get; set; }

		[FieldSearch(Name = "Code")]

		[ValidatorRequire]

		[ValidatorLength(Max = 50)]
		public string Code { get; set; }

		[Field(Name = "Level")]

		[ValidatorLength(Max = 150)]
		public string LevelOfEffect { get; set; }

		[FieldSearch(Name = "Name")]

		[ValidatorRequire]

		[ValidatorLength(Max = 150)]
		[DataTextField("Treatment Type")]
		public string Name { get; set; }

		[Field(Name = "Section")]
		[ValidatorDenyValue0]
		public TreatmentSection TreatmentSection { get; set; }

		/// <summary>
		/// Holds the id of an EmbellishmentGroup row. PrintOutsourceGroupName sits next to it as a
		/// non-column property for the group's name.
		/// </summary>
		[Field(Name = "Embellishment Group", TypeRef = typeof(PrintOutsourceGroup.EmbellishmentGroup))]
		public int PrintOutsourceGroupId { get; set; }

		[PropertyInfo(Name = "Embellishment Group")]
		public string PrintOutsourceGroupName { get; set; }

		/// <summary>
		/// Reads the TreatmentSectionAttribute of the current enum value; the result is null when
		/// that value has no such attribute.
		/// </summary>
		[PropertyInfo(Name = "Section")]
		[ValidatorDenyValue0]
		public string TreatmentSectionName { get => EnumHelper<TreatmentSection, TreatmentSectionAttribute>.Inst.GetAttribute(TreatmentSection)?.Name; }

		[Field(Name = "Activated")]
		public bool Activated { get; set; }
		[Field]
		public int CompanyId { get; set; }
		[Field]
		public int Version { get; set; }
	}
}
