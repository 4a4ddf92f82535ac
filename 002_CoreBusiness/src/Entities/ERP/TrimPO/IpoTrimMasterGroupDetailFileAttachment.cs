using Core.Attributes;
using Core.Business.Services;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;

namespace Core.Business.Entities.ERP.TrimPO
{
	/// <summary>
	/// IPO Trim Master Group Detail File Attachment
	/// </summary>
	[Table]
	public class IpoTrimMasterGroupDetailFileAttachment : MainDb.Entity<IpoTrimMasterGroupDetailFileAttachment>, IModel<int>
	{
		/// <summary>
		/// Primarykey
		/// </summary>
		[FieldIdentity]
		public int IPOTrimMasterGroupDetailFileAttachmentId { get; set; } = 0;

		/// <summary>
		/// IPOTrimItemFileAttachmentId
		/// </summary>
		[Field]
		public int IPOTrimItemFileAttachmentId { get; set; } = 0;

		/// <summary>
		/// IPOTrimMasterGroupDetailId
		/// </summary>
		[Field]
		public int IPOTrimMasterGroupDetailId { get; set; } = 0;

		/// <summary>
		/// IPOTrimItemId
		/// </summary>
		[Field]
		public int IPOTrimItemId { get; set; } = 0;

		/// <summary>
		///Master PO item group
		/// </summary>
		[Field]
		public int IPOTrimMasterGroupId { get; set; } = 0;

		/// <summary>
		/// Get/set Key
		/// </summary>
		public int Key
		{
			get
			{
				// Unlike the detail records, Key here has no JsonIgnore, so it is serialized next
				// to the id it mirrors. Queries can filter by item, item attachment or group
				// detail, but not by group.
				return IPOTrimMasterGroupDetailFileAttachmentId;
			}
			set
			{
				IPOTrimMasterGroupDetailFileAttachmentId = value;
			}
		}

		#region QUERY

		/// <summary>
		/// DataSource Query
		/// </summary>
		public class Query : DataSourceAuto<IpoTrimMasterGroupDetailFileAttachment>
		{
			/// <summary>
			/// Search
			/// </summary>
			[Where.Equal]
			public int IPOTrimItemId { get; set; }

			/// <summary>
			/// Search
			/// </summary>
			[Where.Equal]
			public int IPOTrimItemFileAttachmentId { get; set; }

			/// <summary>
			/// Search
			/// </summary>
			[Where.Equal]
			public int IPOTrimMasterGroupDetailId { get; set; }
		}

		#endregion

		#region VIEWINFO

		/// <summary>
		/// IPO Trim Master Detail File Attachment Table
		/// </summary>
		public class TableAttribute : TableInfoAttribute
		{
			/// <summary>
			/// TableAttribute
			/// </summary>
			public TableAttribute()
			{
				// Bracketed so the dotted name stays one identifier; it extends the detail table
				// name with FileAttachments.
				TableName = "[ERP.IPO.Trims.Masters.Groups.Details.FileAttachments]";
				// Display name for the table; the detail table sets none.
				Name = "Trim PO Detail File Attachment";
			}
		}

		#endregion
	}
}
