/*
 * Declares the shared columns of a style treatment strike-off row, generic over the concrete
 * entity type T so that derived entities reuse the same mapped fields. Key forwards to the
 * identity column StyleTreatmentStrikeOffId. OriginalId is excluded from updates, so it keeps the
 * value it was inserted with.
 */
using Core.Business.Enums.ERP;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Utility;
using Core.Web.WebBase.HtmlBuilders;
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;
using MainDb = Core.DataBase.ADOProvider;
namespace Core.Business.Entities.ERP.Treatments
{
	public class BaseTreatmentStrikeOff<T> : MainDb.Entity<T>, IModel<int>, PO.IStyleId, PO.IPurchaseOrderId, PO.IOriginalId where T : ModelBase, new()
	{
		/// <summary>
		/// Key is hidden from JSON because it only aliases the identity column, and that column is
		/// serialized under its own name.
		/// </summary>
		[JsonIgnore]
		public int Key { get { return StyleTreatmentStrikeOffId; } set { StyleTreatmentStrikeOffId = value; } }

		[FieldIdentity]
		[Key]
		public int StyleTreatmentStrikeOffId { get; set; }


		[Field]
		public int StyleId { get; set; }

		[Field]
		public int PurchaseOrderId { get; set; }

		[Field]
		public TreatmentSection TreatmentSection { get; set; }

		[Field]
		public int Stt { get; set; }

        /// <summary>
        /// Ngày tạo
        /// </summary>
        [Field]
        public DateTime? CreatedDate { get; set; }

        /// <summary>
        /// User Tạo
        /// </summary>
        [Field]
        public int CreatedByUserId { get; set; }


		[Field]
		public Treatments.TreatmentStrikeOff.TreatmentRequestTypes TreatmentRequestType { get; set; }

		[Field]
		public int LastStyleTreatmentStrikeOffDetailId { get; set; }

		[FieldDenyUpdate]
		public int OriginalId { get; set; }
	}
}
