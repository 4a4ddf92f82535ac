/*
 * Binds the ADO data layer to one SQL Server database and supplies base classes for the entities
 * stored there. MainDb fixes the provider name and reads the connection string once, when the
 * class is first used. Entity<T> makes each entity get its database service from
 * Singleton<Service>.New. EntityAuthor and EntityAuthorBySession add audit columns and
 * display-only fields on top of that.
 */
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Utility;
using Core.Web;
using Core.Web.Extensions;
using OfficeOpenXml.Attributes;
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace Core.Business
{
    public class MainDb : MainDBBase
    {
        public const string ProviderSql = "System.Data.SqlClient";
        /// <summary>
        /// Because this field is static readonly, GetDatabase runs once per app domain.
        /// MainDbContext reuses the same value.
        /// </summary>
        public static readonly string ConnectionStringConfig = MainDBBaseExtension.GetDatabase(string.Empty);
        protected override string ConnectionString => ConnectionStringConfig;
        protected override string Provider => ProviderSql;

        public class Service : DataBaseService<MainDb>
        {
        }

        public abstract class Entity<T> : ModelBase<T> where T : ModelBase, new()
        {
            protected override IDataBaseService CreateDataBaseService()
            {
                // This is where every entity derived from Entity<T> is tied to MainDb.
                return Core.Utility.Singleton<Service>.New;
            }
        }

        public abstract class EntityAuthor<T> : Entity<T>, IAuthor where T : ModelBase, new()
        {
            /// <summary>
            /// EpplusIgnore leaves the audit fields out of EPPlus exports, and LogWhenChange =
            /// false keeps their changes out of change logs.
            /// </summary>
            [EpplusIgnore]
            [Field(Name = "Creator", LogWhenChange = false)]
            public int? CreatedByUserId { get; set; }

            [EpplusIgnore]
            [Field(Name = "Created Date", LogWhenChange = false)]
            public DateTime? CreatedDate { get; set; }

            [EpplusIgnore]
            [Field(Name = "Modifier", LogWhenChange = false)]
            public int? UpdatedByUserId { get; set; }

            [EpplusIgnore]
            [Field(Name = "Modified Date", LogWhenChange = false)]
            public DateTime? UpdatedDate { get; set; }

            /// <summary>
            /// NotMapped keeps the user names and Row out of column mapping, so they only carry
            /// display values.
            /// </summary>
            [EpplusIgnore]
            [Core.Attributes.PropertyInfo(Name = "Creator")]
            [NotMapped]
            public string CreatedByUserName { get; set; }

            [EpplusIgnore]
            [Core.Attributes.PropertyInfo(Name = "Modifier")]
            [NotMapped]
            public string UpdatedByUserName { get; set; }

            /// <summary>
            /// Số thứ tự
            /// </summary>
            [EpplusIgnore]
            [Core.Attributes.PropertyInfo(Name = "Stt")]
            [NotMapped]
            public int Row { get; set; }
        }

        public abstract class EntityAuthorBySession<T> : EntityAuthor<T>, IAuthorBySession where T : ModelBase, new()
        {
            /// <summary>
            /// The session stamps are also kept out of change logs.
            /// </summary>
            [Field(LogWhenChange = false)]
            public SessionType? CreatedSession { get; set; }

            [Field(LogWhenChange = false)]
            public SessionType? UpdatedBySession { get; set; }
        }
    }
}
