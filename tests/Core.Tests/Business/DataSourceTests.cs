using System;
using System.Data.Common;
using System.Linq;
using System.Text.RegularExpressions;
using Core.Business.Entities;
using Core.Business.Entities.ERP.Configs;
using Core.Business.Services;
using Xunit;

namespace Core.Tests.Business
{
    /// <summary>
    /// The SQL a data source sends through the ORM: its joins, page, order and search (job 1), and the bulk
    /// update and delete by the same filter (job 3).
    /// </summary>
    public class DataSourceTests
    {
        /// <summary>
        /// A list of sizes with the joins a caller adds while the data source is built.
        /// </summary>
        public class SizeList : DataSourceAuto<Size>
        {
            [Where.Equal]
            public int SizeTypeId { get; set; }

            protected override bool Condition => CompanyId > 0;

            protected override void OnBuilding()
            {
                JoinLeft<User>("u1", e => e.CreatedByUserId).KeyE(u1 => u1.UserId)
                    .Get(u1 => u1.UserName, e => e.CreatedByUserName, true);
                Join<SizeType>("st").OnEqual(st => st.CompanyId, 3).Get(st => st.Code, "SizeTypeCode");
                JoinLeft<User, SizeType>("u2", st => st.UpdatedByUserId).KeyE(u2 => u2.UserId).On("CompanyId = 3");
                JoinRight<Company>("co").On("(co.Domain IS NOT NULL)").Gets(co => co.Name, co => co.Domain);
                Sql.Join("OUTER APPLY (SELECT 1 One) x");
                Where("e.Stt > 0");
            }
        }

        private static string Parameters(DbCommand command)
        {
            return string.Join(" ", command.Parameters.Cast<DbParameter>().Select(p => p.ParameterName + "=" + p.Value));
        }

        [Fact]
        public void Joins_AreBuiltFromTheirKeysAndConditions_AndAJoinedFieldCanBeSearchedAndSortedBy()
        {
            var db = new DataBaseStandIn();
            var source = new SizeList
            {
                CompanyId = 3, SizeTypeId = 2, KeySearch = " M ", Start = 20, Length = 10,
                FieldOrder = "CreatedByUserName", Dir = "desc", Service = db,
            };

            Assert.Empty(source.PrepairAndGet());

            const string from = "FROM [ERP.Configs.Sizes] e"
                + " LEFT OUTER JOIN Users u1 ON u1.UserId = e.CreatedByUserId"
                + " INNER JOIN [ERP.Configs.SizeTypes] st ON st.SizeTypeId = e.SizeTypeId AND st.CompanyId = 3"
                + " LEFT OUTER JOIN Users u2 ON u2.UserId = st.UpdatedByUserId AND u2.CompanyId = 3"
                + " RIGHT OUTER JOIN Companies co ON co.CompanyId = e.CompanyId AND (co.Domain IS NOT NULL)"
                + " OUTER APPLY (SELECT 1 One) x"
                + " WHERE 1 = 1 AND e.CompanyId = @CompanyId AND (e.Code LIKE @KeySearch OR e.Name LIKE @KeySearch OR u1.UserName LIKE @KeySearch)"
                + " AND e.SizeTypeId = 2 AND e.Stt > 0";
            Assert.Equal("SELECT e.*, ROW_NUMBER() OVER (ORDER BY u1.[UserName] DESC) AS [Row],"
                + " u1.UserName CreatedByUserName,st.Code SizeTypeCode,co.Name,co.Domain " + from
                + " ORDER BY u1.[UserName] DESC OFFSET @Start ROWS FETCH NEXT @Length ROWS ONLY", source.SqlQuery);
            Assert.Equal("@CompanyId=3 @KeySearch=%M% @Start=20 @Length=10", Parameters(db.Commands[0]));
            Assert.Equal("SELECT COUNT(1) " + from, db.Commands[1].CommandText);

            // A source whose condition does not hold asks nothing of the database.
            var none = new SizeList { Service = db };
            Assert.Empty(none.PrepairAndGet());
            Assert.Equal(0, none.Total);
            Assert.Equal(2, db.Commands.Count);
        }

        [Fact]
        public void EntityDataSource_WithItsJoinAttribute_ListsOnePageOfTheCompany()
        {
            var db = new DataBaseStandIn();
            var source = new Size.DataSource { CompanyId = 3, SizeTypeId = 2, FieldOrder = "SizeTypeName", Service = db };

            source.PrepairAndGet();

            var alias = Regex.Match(source.SqlQuery, @"LEFT OUTER JOIN \[ERP\.Configs\.SizeTypes\] (t_\d+_\d+_\d+) ").Groups[1].Value;
            Assert.NotEmpty(alias);
            Assert.Equal($"SELECT e.*, ROW_NUMBER() OVER (ORDER BY {alias}.[Name] ASC) AS [Row], {alias}.Name SizeTypeName"
                + $" FROM [ERP.Configs.Sizes] e LEFT OUTER JOIN [ERP.Configs.SizeTypes] {alias} ON e.SizeTypeId = {alias}.SizeTypeId "
                + $" WHERE 1 = 1 AND e.CompanyId = @CompanyId AND e.SizeTypeId = 2 ORDER BY {alias}.[Name] ASC"
                + " OFFSET @Start ROWS FETCH NEXT @Length ROWS ONLY", source.SqlQuery);
            Assert.Equal($"@CompanyId=3 @Start=0 @Length={int.MaxValue}", Parameters(db.Commands[0]));
        }

        [Fact]
        public void SetAndDelele_UpdateOrDeleteTheRowsOfTheFilter()
        {
            var db = new DataBaseStandIn();
            var holidays = new Holiday.DataSource { CompanyId = 3, Year = 2024, Month = 2, Service = db };
            const string filter = "FROM [Core.Holidays] e  WHERE 1 = 1 AND e.CompanyId = @CompanyId AND e.Year = 2024 AND e.Month = 2";

            holidays.Set(e => e.Name, "Tết O'Neil")
                .Set(e => e.Date, new DateTime(2024, 2, 10, 7, 30, 0))
                .Set(e => e.CreatedDate, (DateTime?)new DateTime(2024, 1, 2))
                .Set(e => e.BorderColor, null)
                .Set(e => e.Version, 5)
                .SetE(e => e.Month, "e.Month + 1")
                .Set<User>(e => e.UpdatedByUserId, u => u.CreatedByUserId)
                .Exe();
            holidays.Set<User>(e => e.BackgroundColor, h => h.BorderColor).Exe();
            holidays.GetUpdater().Exe();
            holidays.Delele();

            Assert.Equal(new[]
            {
                "UPDATE e SET e.Name = 'Tết O''Neil',e.Date = '2024-02-10 07:30:00',e.CreatedDate = '2024-01-02 00:00:00',"
                    + "e.BorderColor = NULL,e.Version = '5',e.Month = e.Month + 1,e.UpdatedByUserId = u.CreatedByUserId " + filter,
                "UPDATE e SET e.BackgroundColor = h.BorderColor " + filter,
                "DELETE e " + filter,
            }, db.Commands.Select(c => c.CommandText));
            Assert.All(db.Commands, c => Assert.Equal("@CompanyId=3", Parameters(c)));
        }
    }
}
