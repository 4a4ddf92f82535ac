using Core.Business.Entities.CRM;
using static Core.Business.Entities.ERP.Configs.Fabric;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Extensions;
using System;
using System.Linq.Expressions;

namespace Core.Business.Entities.ERP.PO
{
	public partial class PurchaseOrder : BasePurchaseOrder<PurchaseOrder>, IModel<int>, ICompanyValidate, IEntityForLogShowName, IVersion
	{
		#region Style
		public partial class Style : BaseStyle<Style>, IStyleId, IPurchaseOrderId, IModel<int>, IEntityForLogShowName, IModelForeign<int, Style>, IModelForeign<int>, IEmpty
		{
			#region Treatment
			public partial class Treatment
			{
				public partial class ForStyle
				{
					/// <summary>
					/// This returns the treatments of one style.
					/// </summary>
					public System.Collections.Generic.List<ForStyle> GetDetails(int key)
					{
						return new DataSource { StyleId = key }.PrepairAndGet();
					}

					/// <summary>
					/// This filters rows by an equality test on StyleId.
					/// </summary>
					public class DataSource : Core.Business.Services.DataSourceAuto<ForStyle>
					{
						[Core.Business.Services.Where.Equal]
						public int StyleId { get; set; }
					}
				}
			}
			#endregion

			#region Trim
			[PurchaseOrder.Style.Trim.Table]
			public partial class Trim : MainDb.Entity<Trim>, IModel<int>, IEntityForLogShowNameByRef, IEmpty, IModelForeign<int, Trim>, IModelForeign<int>, IStyleId, IPurchaseOrderId, IOriginalId
			{
				#region PrimaryKey
				/// <summary>
				/// Định danh của phụ liệu trong mã đơn hàng bên ngoài hệ thống. (Auto!)
				/// </summary>
				[FieldIdentity]
				public int StyleTrimId { get; set; }
				#endregion

				#region Foreign key
				/// <summary>
				/// Mã mã hàng
				/// </summary>
				[Field]
				public int StyleId { get; set; }

				/// <summary>
				/// Mã đơn hàng
				/// </summary>
				[Field]
				public int PurchaseOrderId { get; set; }


				/// <summary>
				/// Mã nhóm phụ liệu
				/// </summary>
				[Field]
				public int TrimGroupId { get; set; }
				#endregion

				#region Properties
				/// <summary>
				/// Tên nhóm phụ liệu
				/// </summary>
				[Core.Attributes.PropertyInfo(Name = "Trim Group")]
				public string TrimGroupName { get; set; }

				/// <summary>
				/// Tên phụ liệu bên ngoài (khi yêu cầu phát triển phụ liệu mới)
				/// </summary>
				[Field(Name = "Trim Name (External)")]
				public string Name { get; set; }


				/// <summary>
				/// Kích thước phụ liệu bên ngoài (khi yêu cầu phát triển phụ liệu mới)
				/// </summary>
				[Field(Name = "Dimension (External)")]
				public string DimensionExt { get; set; }


				/// <summary>
				/// Màu phụ liệu bên ngoài (khi yêu cầu phát triển phụ liệu mới)
				/// </summary>
				[Field(Name = "Color(External)")]
				public string ColorExt { get; set; }


				/// <summary>
				/// Mã màu phụ liệu bên ngoài (khi yêu cầu phát triển phụ liệu mới)
				/// </summary>
				[Field(Name = "Pantone(External)")]
				public string PantoneExt { get; set; }
				/// <summary>
				/// Mã màu phụ liệu bên ngoài (khi yêu cầu phát triển phụ liệu mới)
				/// </summary>
				[Field(Name = "Fabric Color")]
				public string FabricColorExt { get; set; }

				/// <summary>
				/// Mã đề xuất bởi người nào
				/// </summary>
				[Field]
				public int? NominationId { get; set; }

				/// <summary>
				/// Giao cho ai thực hiện (Tên theo danh sách đề xuất)
				/// </summary>
				[Core.Attributes.PropertyInfo(Name = "Nominated")]
				public string NominationName { get; set; }

				/// <summary>
				/// Turn 2 3 4
				/// </summary>
				[Core.Attributes.PropertyInfo(Name = "StyleNoInternal")]
				public string StyleNoInternal_Ref { get; set; }
				/// <summary>
				/// Mã nhà cung cấp
				/// </summary>
				[Field]
				public int TrimSupplierId { get; set; }

				/// <summary>
				/// This is a stored id of the supplier request.
				/// </summary>
				[Field]
				public int TrimSupplierRequestId { get; set; }

				/// <summary>
				/// Mã nhà cung cấp phụ liệu (Đồng bộ theo TrimSupplier.PartnerId)
				/// </summary>
				[Field]
				public int PartnerId { get; set; }

				/// <summary>
				/// Mã phụ liệu
				/// </summary>
				[Field]
				public int TrimId { get; set; }

				/// <summary>
				/// Mã cũ nếu trimid cluster sẽ thay đổi khi duyệt
				/// </summary>
				[Field]
				public int? StyleReferenceId { get; set; }

				/// <summary>
				/// Có phụ liệu thay thế
				/// </summary>
				[Field(Name = "Substitute")]
				public bool HasSubstitute { get; set; }

				/// <summary>
				/// Có phụ liệu chưa được swatch
				/// </summary>
				[Field(Name = "SWATCH")]
				public bool ApprovedSwatch { get; set; }

				/// <summary>
				/// Có phụ liệu chưa được lab dip
				/// </summary>
				[Field(Name = "LAB-DIP")]
				public bool ApprovedLabDip { get; set; }

				/// <summary>
				/// Cần dye to match phù hợp với fabric
				/// Được sinh ra trong trường hợp khi chưa biết có dye to match hay không biết chắc Marking sẽ là nhà cung cấp nào
				/// </summary>
				[Field(Name = "DYE TO MATCH")]
				public bool DyeToMatched { get; set; }

				/// <summary>
				///  [INFO] Loại phụ liệu theo mảnh vải nhưng phải nằm trong cùng 1 lab dip code và cùng 1 shade band
				/// DeclareQuantity = (số lượng vải theo style/số lượng yard sãn của configs Kind of Fabric) x số lượng phụ liệu theo packing
				/// </summary>
				[Field]
				public int? KindOfFabricId { get; set; }

				/// <summary>
				/// [INFO] Đây là shadeband của vải (Bulk) định nghĩa vải 
				/// </summary>
				[Field]
				public int? FabricShadebandId { get; set; }
				/// <summary>
				/// [INFO] Đây là pantone của vải (Bulk) định nghĩa vải
				/// </summary>
				[Field(Name = "LAB-DIP Code")]
				public string PantoneOfFabric { get; set; }

				/// <summary>
				/// [INFO] Đây là shadeband của vải (Bulk) định nghĩa vải
				/// </summary>
				[Field(Name = "Shade Band")]
				public string ShadeBandName { get; set; }

				/// <summary>
				/// [INFO] Ngày phê duyệt Swatch
				/// </summary>
				[Field(Name = "Swatch Approved Date")]
				[Newtonsoft.Json.JsonConverter(typeof(Core.Utility.Json.DateTimeNullConverter))]
				public DateTime? SwatchApprovedDate { get; set; }

				/// <summary>
				/// [INFO] Ngày phê duyệt LabDip
				/// </summary>
				[Field(Name = "LabDip Approved Date")]
				[Newtonsoft.Json.JsonConverter(typeof(Core.Utility.Json.DateTimeNullConverter))]
				public DateTime? LabDipApprovedDate { get; set; }

				/// <summary>
				/// [INFO] Phiên bản gốc trước khi được sửa đổi thêm bớt
				/// </summary>
				[FieldDenyUpdate]
				public int OriginalId { get; set; }

				/// <summary>
				/// Trạng thái của phụ liệu
				/// </summary>
				[Field]
				public Style.Status State { get; set; }
				#endregion

				/// <summary>
				/// [INFO] Số lượng swatch
				/// </summary>
				[Field]
				public int TotalOfSwatch { get; set; }

				/// <summary>
				/// [INFO] Số lượng nhà dev
				/// </summary>
				[Field]
				public int TotalOfDevelop { get; set; }

				/// <summary>
				/// [INFO] Số lượng lại lab dip
				/// </summary>
				[Field]
				public int TotalOfLabDip { get; set; }

				/// <summary>
				/// [INFO] Yêu cầu trưởng dự án nhận có X swatch/lab dip cần dev/dip. Đã nhận mẫu, bắt đầu Swatch type 3
				/// </summary>
				[Field]
				public bool PurReceived { get; set; }

				/// <summary>
				/// [INFO] Yêu cầu trưởng dự án nhận có X lab dip cần dev/dip. Đã nhận mẫu bắt đầu lab dip
				/// </summary>
				[Field]
				public bool PurReceivedLabDip { get; set; }

				/// <summary>
				/// [INFO] Phải lab dip lại
				/// </summary>
				[Field]
				public bool MustLabdiped { get; set; }

				/// <summary>
				/// [INFO] Ghi chú
				/// </summary>
				[Field]
				public string Remark { get; set; }

				/// <summary>
				/// [INFO] Mã thuộc cụm phụ liệu nào
				/// </summary>
				[Field]
				public int StyleRandomId { get; set; }

				/// <summary>
				/// [INFO] Thuộc công ty nào
				/// </summary>
				[Field]
				public int CompanyId { get; set; }

				/// <summary>
				/// Lán định nghĩa phiên bản phụ liệu để tính năng cập nhật lại các code
				/// Giá trị v1 là giá trị gốc
				/// </summary>
				[Field]
				public int Version { get; set; }

				/// <summary>
				/// [INFO] Đánh dấu đặc biệt trong trường hợp phụ liệu vẫn cần được dev thêm khi có y/c (họ có thể là hàng tồn kho nên cho chọn chứ không cần dev)
				/// </summary>
				[Field]
				public bool MustDeveloped { get; set; }

				/// <summary>
				/// [INFO] Giá trị random update liên tục khi phụ liệu được chuyển đổi đến lab dip hay các giai đoạn tương thích
				/// </summary>
				[Field]
				public int RandomId { get; set; }

				/// <summary>
				/// [INFO] Kiểu phụ liệu. Thông báo trên taskpaine
				/// </summary>
				[Field]
				public int FabricTypeId { get; set; }


				/// <summary>
				/// [INFO] Mã yêu cầu của lab dip
				/// </summary>
				[Field]
				public int Ref_StyleFabricLabDipId { get; set; }

				/// <summary>
				/// [INFO] Có cần put logo hay không nếu có
				/// </summary>
				[Field]
				public bool? MarkAsLogo { get; set; }

				/// <summary>
				/// [INFO] Nếu yes sẽ không cho phép khóa hay chỉnh sửa
				/// </summary>
				[FieldDenyUpdate]
				public bool HasCustomerCancelled { get; set; }

				/// <summary>
				/// Đồng bộ với đường dẫn mặc định trong configs TrimComment
				/// </summary>
				[Field]
				public bool SentToBOM { get; set; }

				/// <summary>
				/// Đánh giá phụ liệu
				/// Chỉ nhận đánh giá cho phụ liệu gốc (lab dip đầu tiên từ few mới đánh giá) của Cluster
				/// </summary>
				[FieldDenyUpdate]
				public bool ApprovedRating { get; set; }

				/// <summary>
				/// This is filled only by the FabricType join in the ForStyle query.
				/// </summary>
				[Core.Attributes.PropertyInfo]
				public string FabricTypeName { get; set; }

				/// <summary>
				/// Kích thước
				/// Link bên FEW TrimOtherDetail số 3
				/// </summary>
				[Field(Name = "Trim Dimension")]
				public string Dimension { get; set; }
				/// <summary>
				/// Quyết định xem có cho phép tạo size rating hay không
				/// Phải đúng thứ tự tuần tự xét nếu tune lên mẫu số 3 thì mẫu số 2 vẫn phải có trước đó mới tune được
				/// </summary>
				[FieldDenyUpdate]
				public int TrimTechnicalRatingId { get; set; }


				/// <summary>
				/// [INFO] Nếu rating bị sai và cần tune (điều chỉnh) lại và TrimTechnicalRatingId > 0 thì tune lại
				/// </summary>
				[FieldDenyUpdate]
				public bool AllowResentRating { get; set; }

				/// <summary>
				/// Allow user set trim code by themself
				/// </summary>
				[Field(Name = "Item Code")]
				[Core.Attributes.Validators.ValidatorLength(Max = 100)]
				public string ItemCode { get; set; }
				#endregion

				public bool HasRating
				{
					get
					{
						// A rating counts only when one exists (id above zero) and a re-tune has
						// not been allowed; once AllowResentRating is set, the trim is treated as
						// unrated so the rating can be sent again.
						return this.TrimTechnicalRatingId > 0 && !this.AllowResentRating;
					}
				}
				#region PurStatus
				/// <summary>
				/// This is a save-time switch only; it is not serialized and has no Field
				/// attribute, so it never reaches JSON.
				/// </summary>
				[Newtonsoft.Json.JsonIgnore]
				public bool NeedUpatePurStatus { get; set; }

				public class FieldPurStatus : FieldUpdateByConditionAttribute
				{
					public override bool Condition(ModelBase t)
					{
						// PurStatus is written only when the caller sets NeedUpatePurStatus on the
						// instance, so an ordinary save does not overwrite it.
						return t.As<Trim>().NeedUpatePurStatus;
					}
				}

				/// <summary>
				/// This column is written only when FieldPurStatus.Condition returns true for the
				/// instance being saved.
				/// </summary>
				[FieldPurStatus]
				public Style.Status PurStatus { get; set; }
				#endregion


				public class DeactivedField : FieldUpdateByConditionAttribute
				{
					public override bool Condition(ModelBase t)
					{
						// Deactived is written only when StyleTrimId is 0, that is, for a row not
						// yet given its identity; later saves leave the stored value untouched.
						return t.As<Trim>().StyleTrimId == 0;
					}
				}
				[DeactivedField]
				public bool Deactived { get; set; }

				public string PurStatusName
				{
					get
					{
						// This yields null when PurStatus has no StatusForSwatch attribute, so
						// callers must handle a null name.
						return Core.Utility.Singleton<Core.Utility.EnumHelper<Style.Status, Style.StatusForSwatchAttribute>>.Inst.GetAttribute(PurStatus)?.Name;
					}
				}


				/// <summary>
				/// This is filled by the Configs.Trim join and is read by TrimCodeBySupplier.
				/// </summary>
				[Core.Attributes.PropertyInfo(Name = "Trim Code")]
				public string TrimCode { get; set; }

				/// <summary>
				/// Trim name of PO (this is one defined by TSR)
				/// </summary>
				[Core.Attributes.PropertyInfo(Name = "Trim Name")]
				public string TrimNameOfSupplier { get; set; }

				[Core.Attributes.PropertyInfo(Name = "Supplier")]
				public string PartnerName { get; set; }

				[Core.Attributes.PropertyInfo(Name = "Supplier")]
				public string PartnerCode { get; set; }

				[Core.Attributes.PropertyInfo(Name = "Trim Code (Supplier)")]
				public string TrimCodeBySupplier
				{
					get
					{
						// When either code is missing the result is an empty string, never a
						// partial value such as "CODE-". Example: TrimCode "BT01" and PartnerCode
						// "SUP" give "BT01-SUP".
						if (!TrimCode.IsNotNull() || !PartnerCode.IsNotNull())
							return string.Empty;
						return $"{TrimCode}-{PartnerCode}";
					}
				}

				[Core.Attributes.PropertyInfo(Name = "Kind Of Trim")]
				public int KindOfTrimId { get; set; }

				[Core.Attributes.PropertyInfo(Name = "Kind Of Trim")]
				public string KindOfTrimName { get; set; }

				[Core.Attributes.PropertyInfo(Name = "Type Of Trim")]
				public int TypeOfTrimId { get; set; }

				[Core.Attributes.PropertyInfo(Name = "Type Of Trim")]
				public string TypeOfTrimName { get; set; }

				[Core.Attributes.PropertyInfo]
				public int TrimCompositionId { get; set; }

				[Core.Attributes.PropertyInfo(Name = "Trim Composition")]
				public string TrimCompositionName { get; set; }
				#region
				/// <summary>
				/// Key maps to the identity column, so setting Key also changes StyleTrimId.
				/// </summary>
				[Newtonsoft.Json.JsonIgnore]
				public int Key { get => StyleTrimId; set => StyleTrimId = value; }

				/// <summary>
				/// This is read-only and returns StyleId, not the trim's own id.
				/// </summary>
				[Newtonsoft.Json.JsonIgnore]
				public int NameKey { get => StyleId; }

				[Newtonsoft.Json.JsonIgnore]
				public Type TypeNameKey { get => typeof(Trim); }

				/// <summary>
				/// A trim counts as empty when the external Name is null, whatever the ids or codes
				/// hold.
				/// </summary>
				[Newtonsoft.Json.JsonIgnore]
				public bool IsEmpty { get => Name.IsNull(); }

				/// <summary>
				/// The foreign key is StyleId, so detail lists load all trims of one style.
				/// </summary>
				[Newtonsoft.Json.JsonIgnore]
				public virtual int KeyForeign { get => StyleId; set => StyleId = value; }
				#endregion


				#region External
				/// <summary>
				/// STT nhập dữ liệu  
				/// </summary>
				public int Stt { get; set; }

				/// <summary>
				/// trạng thái nhập dữ liệu
				/// </summary>
				public bool Editted { get; set; }

				public System.Collections.Generic.List<Trim> GetDetails(int key)
				{
					return new DataSource { StyleId = key }.PrepairAndGet();

				}
				#region ForStyle
				/// <summary>
				///  Định nghĩa riêng cho Style dùng cho xuất hiện trên taskpaine
				/// </summary>
				public class ForStyle : Trim, IModelForeign<int, ForStyle>, IModelForeign<int>
				{
					/// <summary>
					/// Dùng xuất excelu
					/// </summary>
					public int Row { get; set; }

					/// <summary>
					/// Mã dùng xuất excelu
					/// </summary>
					[Core.Attributes.PropertyInfo]
					public string TrimUnitCode { get; set; }

					/// <summary>
					/// This is a read-only mirror of SentToBOM, exposed as a property for display.
					/// </summary>
					[Core.Attributes.PropertyInfo]
					public bool ChangeSentToBOM
					{
						get
						{
							return this.SentToBOM;
						}
					}
					[Newtonsoft.Json.JsonIgnore]
					public override int KeyForeign { get => StyleId; set => StyleId = value; }


					/// <summary>
					/// This hides Trim.GetDetails and returns ForStyle rows that include the unit
					/// code and fabric type name.
					/// </summary>
					public new System.Collections.Generic.List<ForStyle> GetDetails(int key)
					{
						return new DataSource { StyleId = key }.PrepairAndGet();

					}
					/// <summary>
					/// This filters by StyleId and by Ref_StyleFabricLabDipId, each tested for
					/// equality.
					/// </summary>
					public class DataSource : Core.Business.Services.DataSourceAuto<ForStyle>
					{
						[Core.Business.Services.Where.Equal]
						public new int StyleId { get; set; }
						[Core.Business.Services.Where.Equal]
						public int Ref_StyleFabricLabDipId { get; set; }
						protected override void OnBuilding()
						{
							// TrimSupplier is joined under the alias "ts" before the request join
							// below, which is linked through the supplier's LastApprovedRequestId.
							this.JoinLeft<Configs.Trim.TrimSupplier>("ts");
							//Do khi đồng bộ trước sau nên phải lấy dự liệu yêu cầu tạo phụ liệu
							this.JoinLeft<Configs.Trim.TrimSupplierRequest, Configs.Trim.TrimSupplier>("tsr", ts => ts.LastApprovedRequestId)
								.Get(tsr => tsr.Name, e => e.TrimNameOfSupplier, false);


							// The trim code comes from the Configs.Trim master joined as "tr"; the
							// unit join at the end of this method also links through Configs.Trim.
							this.JoinLeft<Configs.Trim>("tr").Get(tr => tr.Code, e => e.TrimCode, false);

							this.JoinLeft<Core.Business.Entities.ERP.Configs.Trim.Group>()
								.Get(f => f.Name, e => e.TrimGroupName, false);

							this.JoinLeft<Configs.Trim.Nomination>(e => e.NominationId)
							 	.Get(f => f.Name, e => e.NominationName, false);


							// A left join is used, so PartnerCode and PartnerName stay null when
							// no partner matches; TrimCodeBySupplier then returns an empty string.
							this.JoinLeft<Partner>().Get(f => f.Code, e => e.PartnerCode, false)
								.Get(f => f.Name, e => e.PartnerName, false);


							// The referenced style is joined on StyleReferenceId, which is
							// nullable, so StyleNoInternal_Ref is null when no reference exists.
							this.JoinLeft<Style>(e => e.StyleReferenceId).
								Get(f => f.StyleNoInternal, e => e.StyleNoInternal_Ref, false);


							this.JoinLeft<FabricType>().
								Get(f => f.Name, e => e.FabricTypeName, false);

							// Composition, kind and type are joined here through the ids on the
							// Configs.Trim master, as in the base DataSource.
							this.JoinLeft<Configs.Trim.TrimComposition, Configs.Trim>("tc", tr => tr.TrimCompositionId).
								Get(tc => tc.Name, e => e.TrimCompositionName, false);

							this.JoinLeft<Configs.Trim.KindOfTrim, Configs.Trim>("tk", tr => tr.KindOfTrimId).
								 Get(tk => tk.Name, e => e.KindOfTrimName, false);

							this.JoinLeft<Configs.Trim.TypeOfTrim, Configs.Trim>("tt", tr => tr.TypeOfTrimId).
								Get(tt => tt.Name, e => e.TypeOfTrimName, false);

							// The unit is joined through the UnitId of the Configs.Trim master, so
							// TrimUnitCode depends on the "tr" join above.
							this.JoinLeft<Configs.Unit, Configs.Trim>("u", tr => tr.UnitId)
									.Get(u => u.Code, e => e.TrimUnitCode, false);
						}
					}
				}
				#endregion

				#region ForBOM
				public partial class ForBOM : Trim, IModelForeign<int, ForBOM>, IModelForeign<int>
				{
					[Core.Attributes.PropertyInfo]
					public int SizeId { get; set; }

					[Core.Attributes.PropertyInfo]
					public string SizeCode { get; set; }

					[Core.Attributes.PropertyInfo]
					public int OrderIndexSize { get; set; }

					[Core.Attributes.PropertyInfo]
					public decimal? RatingValue { get; set; }

					[Core.Attributes.PropertyInfo]
					public decimal? Quantity { get; set; }

					[Core.Attributes.PropertyInfo]
					public decimal? ExtraQty { get; set; }

					/// <summary>
					/// This is computed on read and is not stored.
					/// </summary>
					[Core.Attributes.PropertyInfo]
					public decimal? TotalFinal
					{
						get
						{
							var q = this.Quantity;
							var e = this.ExtraQty ?? 0;
							// A missing Quantity yields null rather than zero, so "no quantity"
							// stays distinct from "zero quantity"; a missing ExtraQty counts as 0.
							// Example: Quantity 120 and ExtraQty null give 120, Quantity 120 and
							// ExtraQty 6 give 126, Quantity null and ExtraQty 6 give null.
							if (q == null)
								return null;
							return q.Value + e;
						}
					}
				}
				#endregion
				/// <summary>
				/// Each filter is an equality test on one column. It filters by PurchaseOrderId,
				/// StyleId or a single StyleTrimId.
				/// </summary>
				public new class DataSource : Core.Business.Services.DataSourceAuto<Trim>
				{
					[Core.Business.Services.Where.Equal]
					public int PurchaseOrderId { get; set; }

					[Core.Business.Services.Where.Equal]
					public int StyleId { get; set; }

					[Core.Business.Services.Where.Equal]
					public int StyleTrimId { get; set; }

					protected override void OnBuilding()
					{
						// The joins match the ForStyle query except that FabricType and Unit are
						// not joined, so FabricTypeName and TrimUnitCode stay unset here.
						this.JoinLeft<Configs.Trim.TrimSupplier>("ts");
						//Do khi đồng bộ trước sau nên phải lấy dự liệu yêu cầu tạo phụ liệu
						this.JoinLeft<Configs.Trim.TrimSupplierRequest, Configs.Trim.TrimSupplier>("tsr", ts => ts.LastApprovedRequestId)
							.Get(tsr => tsr.Name, e => e.TrimNameOfSupplier, false);

						this.JoinLeft<Configs.Trim>("tr").Get(tr => tr.Code, e => e.TrimCode, false);

						this.JoinLeft<Core.Business.Entities.ERP.Configs.Trim.Group>().Get(f => f.Name, e => e.TrimGroupName, false);

						this.JoinLeft<Configs.Trim.Nomination>(e => e.NominationId).
							Get(f => f.Name, e => e.NominationName, false);


						this.JoinLeft<Partner>().Get(f => f.Code, e => e.PartnerCode, false)
							.Get(f => f.Name, e => e.PartnerName, false);

						this.JoinLeft<Style>(e => e.StyleReferenceId).
								Get(f => f.StyleNoInternal, e => e.StyleNoInternal_Ref, false);
						// These joins go through the Configs.Trim master rather than through the
						// ids on Trim itself.
						this.JoinLeft<Configs.Trim.TrimComposition, Configs.Trim>(tr => tr.TrimCompositionId).
							Get(tc => tc.Name, e => e.TrimCompositionName, false);
						this.JoinLeft<Configs.Trim.KindOfTrim, Configs.Trim>(tr => tr.KindOfTrimId).
						  Get(tk => tk.Name, e => e.KindOfTrimName, false);

						this.JoinLeft<Configs.Trim.TypeOfTrim, Configs.Trim>(tr => tr.TypeOfTrimId).
							Get(tt => tt.Name, e => e.TypeOfTrimName, false);
					}
				}
			}
			#endregion
		}
		#endregion
	}




}
