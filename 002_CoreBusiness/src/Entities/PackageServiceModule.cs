using System.Collections.Generic;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using static Core.Business.MainDb;

namespace Core.Business.Entities
{
    /// <summary>
    /// One right (PermissionId) contained in a service package.
    /// </summary>
    [TableInfo(TableName = MainDbTable.PackageServiceModules, Name = "Package Service Module")]
    public class PackageServiceModule : Entity<PackageServiceModule>, IModel<int>
    {
        [FieldIdentity]
        public int PackageServiceModuleId { get; set; }

        [Field(TypeRef = typeof(PackageService))]
        public int PackageServiceId { get; set; }

        [Field]
        public int PermissionId { get; set; }

        public int Key
        {
            get => PackageServiceModuleId;
            set => PackageServiceModuleId = value;
        }

        /// <summary>
        /// The modules of every package the company has, one row per module.
        /// </summary>
        public static List<PackageServiceModule> GetByCompanyId(int companyId)
        {
            return Inst.ExeStoreToList("sp_PackageServiceModules_GetByCompanyId", companyId);
        }
    }
}
