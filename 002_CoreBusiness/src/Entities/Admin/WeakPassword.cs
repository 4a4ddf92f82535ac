/*
 * Admin list of passwords marked as weak, kept in its own table with an identity key and one
 * password column. The nested data source pages, sorts and filters the rows through stored
 * procedures.
 */
namespace Core.Business.Entities.Admin
{
    using System.Collections.Generic;

    using Core.DataBase.ADOProvider;
    using Core.DataBase.ADOProvider.Attributes;
    using Core.Utility;
    using static MainDb;

    [TableInfo(TableName = "[Core.WeakPasswords]", Name = "Mật khẩu yếu")]
    public class WeakPassword : EntityAuthor<WeakPassword>, IModel<int>, IEntityForLogShowName
    {
        #region MyRegion

        /// <summary>
        /// Each page is fetched with Name, Start, Length, FieldOrder and Dir; the total comes from
        /// a separate count procedure filtered by the same Name, so both procedures must apply that
        /// filter alike.
        /// </summary>
        public class DataSource : DataSource<WeakPassword>.Module
        {
            public string Name { get; set; }

            protected override List<WeakPassword> GetEntities() => Inst.ExeStoreToList("sp_Core_WeakPasswords_GetData",
                this.Name, this.Start, this.Length, this.FieldOrder, this.Dir);

            protected override int GetTotal() => Inst.SelectFirstValue<int>("sp_CRM_Core_WeakPasswords_GetData_Count",
                this.Name);
        }

        #endregion

        [Field(IsKey = true, IsIdentity = true)]
        public int WeakPasswordId { get; set; }

        [Field(Name = "Mật khẩu yếu")]
        public string Password { get; set; }

        /// <summary>
        /// Generic key required by IModel, mapped straight onto the identity column.
        /// </summary>
        public int Key { get => this.WeakPasswordId;
            set => this.WeakPasswordId = value;
        }

        /// <summary>
        /// The password itself serves as the display name wherever the entity is shown.
        /// </summary>
        public string Name => this.Password;
    }
}
