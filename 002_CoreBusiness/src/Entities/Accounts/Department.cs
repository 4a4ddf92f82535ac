/*
 * Department entity mapped to [Departments]. It is scoped to a company through CompanyId for
 * ICompanyValidate. Code is optional and searchable, and the name is required and limited to 50
 * characters.
 */
using Core.Attributes.Validators;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Web.WebBase.HtmlBuilders;
using static Core.Business.MainDb;
using Newtonsoft.Json;
using Core.Extensions;
using Core.Utility;
using Core.Caching;

namespace Core.Business.Entities.Accounts
{
    #region Department
    /// <summary>
    /// Phong ban cua cong ty
    /// </summary>
    [TableInfo(TableName="[Departments]",Name="Department")]
    public class Department : EntityAuthor<Department>, IModel<int>, ICompanyValidate
    {
        [FieldIdentity]
        [DataValueField0]
        public int DepartmentId { get; set; }
        [FieldSearch(Name = "Code")]
        [ValidatorLength(Max = 50)]
        public string Code { get; set; }
        [FieldSearch(Name = "Name")]
        [DataTextField("Department")]
        [ValidatorRequire]
        [ValidatorLength(Max = 50)]
        public string Name { get; set; }
        /// <summary>
        /// Has no initializer, so a new Department is inactive (false) until set.
        /// </summary>
        [Field(Name = "Activated")]
        public bool Activated { get; set; }
        [Field]
        public int CompanyId { get; set; }

        [JsonIgnore]
        public int Key
        {
            get { return this.DepartmentId; }
            set { this.DepartmentId = value; }
        }
    }

    #endregion

}
