using Core.Attributes;
using Core.Business.Entities.ERP.PO;
using Core.Business.Services;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Utility;
using System.Collections.Generic;

namespace Core.Business.Entities.ERP.TrimPO
{

	/// <summary>
	/// IPO Trim PO Master Detail
	/// </summary>
	[Table]
	public class IpoTrimMasterGroupDetail : IpoTrimItem<IpoTrimMasterGroupDetail>, IModel<int>, IModelForeign<int, IpoTrimMasterGroupDetail>, IEmpty
	{
		/// <summary>
		/// Primarykey
		/// </summary>
		[FieldIdentity]
		public int IPOTrimMasterGroupDetailId { get; set; } = 0;

		/// <summary>
		/// IPOTrimMasterGroupId 
		/// </summary>
		[Field]
		public int IPOTrimMasterGroupId { get; set; } = 0;

        /// <summary>
        /// IPOTrimMasterId 
        /// </summary>
        [Field]
		public int IPOTrimMasterId { get; set; } = 0;

        /// <summary>
        /// Có chứa file đính kèm?
        /// </summary>
        [FieldDenyUpdate]
		public bool? Has_FileAttachment { get; set; }

		/// <summary>
		/// Get/set KeyForeign
		/// </summary>
		public int KeyForeign
		{
			get
			{
				// The foreign key is the master PO id, not the group id, so details are attached
				// to and loaded by their master.
				return IPOTrimMasterId;
			}
			set
			{
				IPOTrimMasterId = value;
			}
		}

		/// <summary>
		/// Get/set Key
		/// </summary>
		[Newtonsoft.Json.JsonIgnore]
		public int Key
		{
			get
			{
				// Excluded from JSON because it only mirrors IPOTrimMasterGroupDetailId.
				return IPOTrimMasterGroupDetailId;
			}
			set
			{
				IPOTrimMasterGroupDetailId = value;
			}
		}

		/// <summary>
		/// Thứ tự
		/// </summary>
		public int Stt { get; set; } = 0;

		public bool Editted { get; set; } = false;

		/// <summary>
		/// This record always reports itself as non-empty.
		/// </summary>
		public bool IsEmpty => false;

		public List<IpoTrimMasterGroupDetail> GetDetails(int key)
		{
			// Only the master id is set here; the group and item filters keep their default of 0.
			return new Query
			{
				IPOTrimMasterId = key
			}.PrepairAndGet();
		}

		#region QUERY

		/// <summary>
		/// DataSource Query
		/// </summary>
		public class Query : DataSourceAuto<IpoTrimMasterGroupDetail>
		{
			/// <summary>
			/// Search
			/// </summary>
			[Where.Equal]
			public int IPOTrimMasterId { get; set; }

			[Where.Equal]
			public int IPOTrimMasterGroupId { get; set; }

			[Where.Equal]
			public int IPOTrimItemId { get; set; }
		}

		#endregion

		#region VIEWINFO

		/// <summary>
		/// IPO Trim PO Master Detail Table
		/// </summary>
		public class TableAttribute : TableInfoAttribute
		{
			/// <summary>
			/// TableAttribute
			/// </summary>
			public TableAttribute()
			{
				// The brackets keep the dotted name one identifier, so the dots are not read as
				// schema separators.
				TableName = "[ERP.IPO.Trims.Masters.Groups.Details]";
			}
		}

		#endregion

		#region GRID INFO

		/// <summary>
		///  Item in LIST
		/// </summary>
		[Table]
		public class GridItem : IpoTrimItem<GridItem>.ForList
		{
			/// <summary>
			/// Primarykey
			/// </summary>
			[FieldIdentity]
			public int IPOTrimMasterGroupDetailId { get; set; } = 0;

			/// <summary>
			/// IPOTrimMasterGroupId 
			/// </summary>
			[Field]
			public int IPOTrimMasterGroupId { get; set; } = 0;

			/// <summary>
			/// IPOTrimMasterId 
			/// </summary>
			[Field]
			public int IPOTrimMasterId { get; set; } = 0;

			/// <summary>
			/// IPOTrimItemId
			/// </summary>
			[Field]
			public override int IPOTrimItemId
			{
				get
				{
					// Overridden only so the list item can mark this inherited property as a
					// [Field]; the value is still held by the base class.
					return base.IPOTrimItemId;
				}
				set
				{
					base.IPOTrimItemId = value;
				}
			}

			/// <summary>
			/// Có chứa file đính kèm?
			/// </summary>
			[FieldDenyUpdate]
			public bool? Has_FileAttachment { get; set; }

			/// <summary>
			/// Get/set Key
			/// </summary>
			[Newtonsoft.Json.JsonIgnore]
			public int Key
			{
				get
				{
					return IPOTrimMasterGroupDetailId;
				}
				set
				{
					IPOTrimMasterGroupDetailId = value;
				}
			}

			/// <summary>
			/// Work Type Name
			/// </summary>
			public string WorkTypeName
			{
				get
				{
					// NotDefined has no display name to look up, so it shows blank; every other
					// work type shows the Name of the FieldInfoAttribute on its enum member.
					if (WorkType == WorkTypes.Unknown)
						return string.Empty;
					else
						return Singleton<EnumHelper<WorkTypes, FieldInfoAttribute>>.Inst.GetAttribute(WorkType).Name;
				}
			}

			/// <summary>
			/// Display grid data source
			/// </summary>
			public class DataSource : IpoTrimItemForList.BaseDataSource<GridItem>
			{
				/// <summary>
				/// Search
				/// </summary>
				[Where.Equal]
				public int IPOTrimMasterId { get; set; }
			}
		}

		#endregion
	}
}
