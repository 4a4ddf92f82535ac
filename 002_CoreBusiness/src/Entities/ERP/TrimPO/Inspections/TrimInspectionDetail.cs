/*
 * Describes one inspection detail row: a named item under an inspection criteria, with an optional
 * activation flag and a company id. Its inspection type is not set from its own fields. The nested
 * Query fills that type by joining the criteria table, and it filters on activation, criteria id
 * and that joined type.
 */
using Core.Business.Enums;
using Core.Business.Enums.ERP;
using Core.Business.Services;
using static Core.Business.Services.Where;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Web.WebBase.HtmlBuilders;
using Core.Attributes;
using Core.Attributes.Validators;
using Core.Utility;
using Newtonsoft.Json;
using System;
using System.Linq.Expressions;
using F = Core.Business.MainDb;
using Q = Core;

namespace Core.Business.Entities.ERP.TrimPO.Inspections
{
	[TrimInspectionDetail.TableAttribute]
	public class TrimInspectionDetail : F.EntityAuthor<TrimInspectionDetail>, Q.Business.Entities.ICompanyValidate, IModel<int>
	{
		[FieldIdentity]
		[DataValueField0]
		public int TrimInspectionDetailId { get; set; }

		[Field(Name = "Inspection Criteria")]
		[ValidatorDenyValue0]
		public int TrimInspectionId { get; set; }

		[PropertyInfo(Name = "Inspection Type")]
		public TrimInspectionType TrimInspectionType { get; set; }

		[PropertyInfo(Name = "Inspection Type")]
		public String TrimInspectionTypeName
		{
			get
			{
				// Unknown gives an empty string. Any other member gives the Name of the
				// FieldInfoAttribute placed on that enum member.
				return TrimInspectionType != TrimInspectionType.Unknown ? EnumHelper<TrimInspectionType, FieldInfoAttribute>.Inst.GetAttribute(TrimInspectionType).Name : String.Empty;
			}
		}

		[FieldSearch(Name = "Name")]
		[ValidatorRequire]
		[DataTextField("Inspection Detail")]
		public String Name { get; set; }

		[Field(Name = "Activated")]
		public Boolean? Activated { get; set; }

		[Field]
		public int CompanyId { get; set; }

		/// <summary>
		/// Key reads and writes the identity column, so code that sees the entity only as
		/// IModel&lt;int&gt; works on TrimInspectionDetailId.
		/// </summary>
		[JsonIgnore]
		public int Key
		{
			get
			{
				return TrimInspectionDetailId;
			}
			set
			{
				TrimInspectionDetailId = value;
			}
		}

		/// <summary>
		/// Setting TableName and Name in the constructor lets the bare
		/// [TrimInspectionDetail.TableAttribute] on the class carry the table mapping.
		/// </summary>
		public class TableAttribute : TableInfoAttribute
		{
			public TableAttribute()
			{
				base.TableName = "[ERP.Trim.PO.InspectionDetail]";
				base.Name = "Trim Inspection Detail";
			}
		}

		public class Query : DataSourceAuto<TrimInspectionDetail>.ForCompany
		{
			[Equal]
			public Boolean? Activated { get; set; }

			[Equal]
			public int TrimInspectionId { get; set; }

			/// <summary>
			/// The "ti" alias names the criteria join built in OnBuilding, so this filter compares
			/// the criteria row's inspection type.
			/// </summary>
			[Equal(Alias = "ti")]
			public TrimInspectionType TrimInspectionType { get; set; }

			protected override void OnBuilding()
			{
				// Matches this row's TrimInspectionId to the criteria's InspectionCriteriaId and
				// copies the criteria's TrimInspectionType into the entity; without this join the
				// type filter above has no "ti" table to use.
				base.Join<TrimInspectionCriteria>("ti", item => item.TrimInspectionId).KeyE(ti => ti.InspectionCriteriaId)
					.Gets(f => f.TrimInspectionType);
			}
		}
	}
}
