/*
 * Supplier maps [CRM.Partners] as another BasePartner type named Supplier, with no extra columns.
 * Its DataSourceNew reuses the shared partner query and starts the IsSupplier filter at true.
 */
using Core.Attributes;
using Core.Attributes.Validators;
using Core.Business.Services;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Utility;
using Newtonsoft.Json;

namespace Core.Business.Entities.CRM
{
    public partial class Partner
    {
        /// <summary>
        /// 1. Khách hàng: IsCustomer = 1
        /// 2. Nhà cung cấp: IsSupplier = 1
        /// </summary>
        [TableInfo(TableName = "[CRM.Partners]", Name = "Supplier", NeedValidateDelete = true)]
        public class Supplier : BasePartner<Supplier>
        {
            #region Info

            /// <summary>
            /// Inherits the creator and updater joins and the Activated filter from
            /// BaseDataSourcePartner without adding any joins.
            /// </summary>
            public class DataSourceNew : BaseDataSourcePartner<Supplier>
            {
                /// <summary>
                /// IsSupplier starts at Bool.True, so results are limited to suppliers unless the
                /// caller assigns another value.
                /// </summary>
                [Where.Equal]
                public override Bool IsSupplier { get; set; } = Bool.True;
            }
            #endregion
        }
    }
}
