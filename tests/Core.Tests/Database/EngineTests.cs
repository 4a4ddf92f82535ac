/*
 * Runs the data-source engine against the test database. Each fact inserts rows through the small
 * New* helpers and fills a source's filter properties. It then calls PrepairAndGet,
 * PrepairAndSummary, GetSummary, Set…Exe or Delele and checks the rows, Total and the SqlQuery
 * text that was built. SizeList and TimingList declare their filters with Where attributes plus a
 * Condition guard; while Condition is false they build no SQL and return nothing. CountedService
 * forwards to MainDb.Service and counts the calls. The facts use different company ids so their
 * rows stay apart in the shared database.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using Core.Business;
using Core.Business.Entities;
using Core.Business.Entities.ERP.CMP;
using Core.Business.Entities.ERP.Configs;
using Core.Business.Services;
using Core.DataBase.ADOProvider;
using Xunit;

namespace Core.Tests.Database
{
    /// <summary>The data source engine (listing, totals, bulk update and delete) through MainDb.</summary>
    [Collection("Database")]
    public class EngineTests
    {
        /// <summary>
        /// A caller's list of sizes: filters by attribute, joins added while it is built, only for a company.
        /// </summary>
        public class SizeList : DataSourceAuto<Size>
        {
            /// <summary>
            /// Equality filter on e.Name, named after the property; the first fact sets it to an
            /// empty string and still gets sizes of every name.
            /// </summary>
            [Where.Equal]
            public string Name { get; set; }

            /// <summary>
            /// Field sends the IN filter to the Code column instead of the property name; in the
            /// first fact the list S, M, XL, XS already leaves out L before the joins and the Stt
            /// filter drop more.
            /// </summary>
            [Where.In(Field = "Code")]
            public List<string> Codes { get; set; }

            /// <summary>
            /// When this is false the engine skips the query: PrepairAndGet returns an empty list,
            /// Total stays 0 and SqlQuery stays null, as the end of the first fact checks.
            /// </summary>
            protected override bool Condition => CompanyId > 0;

            /// <summary>
            /// Joins are registered while the source is built and appear in SqlQuery in this order,
            /// under the aliases given here, which the raw strings in On and Where refer to. Get
            /// copies a joined column into an entity property; only the u1 call passes true, and
            /// KeySearch is matched against u1.UserName.
            /// </summary>
            protected override void OnBuilding()
            {
                // Left join on the creator, so sizes inserted with a null CreatedByUserId are
                // still updated through this source in the third fact.
                JoinLeft<User>("u1", e => e.CreatedByUserId).KeyE(u1 => u1.UserId)
                    .Get(u1 => u1.UserName, e => e.CreatedByUserName, true);
                // Inner join on the size type plus st.CompanyId equal to the source's company, so
                // a size whose type belongs to another company drops out (XL in the first fact).
                Join<SizeType>("st").OnEqual(st => st.CompanyId, CompanyId).Get(st => st.Name, e => e.SizeTypeName);
                // Joined from st rather than e, so u2 is the user who last updated the size type;
                // the raw On text comes out qualified as u2.CompanyId in the asserted SQL.
                JoinLeft<User, SizeType>("u2", st => st.UpdatedByUserId).KeyE(u2 => u2.UserId).On("CompanyId = " + CompanyId)
                    .Get(u2 => u2.UserName, e => e.UpdatedByUserName);
                // No key is given; the asserted SQL shows the join made on co.CompanyId =
                // e.CompanyId plus this raw condition. The facts that use SizeList insert a
                // Companies row with a Domain first.
                JoinRight<Company>("co").On("(co.Domain IS NOT NULL)");
                // Raw filter on the main alias e; it leaves out XS, inserted with Stt 9.
                Where("e.Stt < 9");
            }
        }

        /// <summary>A company's timings by their consumption.</summary>
        public class TimingList : DataSourceAuto<CmpOperationTiming>.ForCompany
        {
            /// <summary>
            /// Lower bound on Consumption; with Least 1.5 the Sew timing at 1.2 is dropped even
            /// though 1.2 is in Consumptions.
            /// </summary>
            [Where.GreaterOrEqual(Field = "Consumption")]
            public decimal? Least { get; set; }

            /// <summary>
            /// IN filter on the same column; both filters apply together, so Iron at 3 passes Least
            /// but not this list.
            /// </summary>
            [Where.In(Field = "Consumption")]
            public List<decimal> Consumptions { get; set; }

            /// <summary>
            /// Guard on top of ForCompany: Delele without a company deletes nothing and returns 0.
            /// </summary>
            protected override bool Condition => CompanyId > 0;
        }

        /// <summary>Consumption and number of timings of one section.</summary>
        public class BySection
        {
            /// <summary>
            /// The property names match the aliases and the group column of the select passed to
            /// PrepairAndSummary&lt;BySection&gt;, which is how each grouped row fills this type.
            /// </summary>
            public int CmpOperationId { get; set; }

            public decimal Consumption { get; set; }

            public int Timings { get; set; }
        }

        /// <summary>MainDb's service, counting the commands sent through it.</summary>
        private sealed class CountedService : IDataBaseService
        {
            /// <summary>
            /// Raised before delegating, so a call counts even if its command throws.
            /// </summary>
            public int Commands { get; private set; }

            /// <summary>
            /// Each call hands the work to a new MainDb.Service and returns that call's result.
            /// </summary>
            public TResult Execute<TResult>(Func<DbCommand, TResult> work)
            {
                Commands++;
                return new MainDb.Service().Execute(work);
            }
        }

        /// <summary>
        /// Returns the UserId that Insert leaves on the entity; the facts use it as the key for the
        /// creator and updater joins.
        /// </summary>
        private static int NewUser(int company, string name)
        {
            var user = new User { CompanyId = company, UserName = name, FullName = name };
            user.Insert();
            return user.UserId;
        }

        private static int NewSizeType(int company, string name, int? updatedBy = null)
        {
            // Code is the name's first letter (Tops gives T); the third fact later overwrites a
            // size's Code with this type's Name.
            var type = new SizeType { CompanyId = company, Code = name.Substring(0, 1), Name = name, UpdatedByUserId = updatedBy };
            type.Insert();
            return type.SizeTypeId;
        }

        /// <summary>
        /// Name is Size plus the code and Stt defaults to 1; createdBy may be null.
        /// </summary>
        private static void NewSize(int company, string code, int type, int? createdBy, int stt = 1)
        {
            new Size { CompanyId = company, Code = code, Name = "Size " + code, SizeTypeId = type, Stt = stt, CreatedByUserId = createdBy }.Insert();
        }

        /// <summary>
        /// Feature, machine and product group are fixed at 1 for each timing; timing and
        /// consumption may each be null.
        /// </summary>
        private static void NewTiming(int company, int section, string name, decimal? timing, decimal? consumption)
        {
            new CmpOperationTiming
            {
                CompanyId = company, CmpOperationId = section, Code = name, Name = name, QtyOfTiming = timing, Consumption = consumption,
                CmpFeatureId = 1, MachineId = 1, CmpProductGroupId = 1,
            }.Insert();
        }

        [Fact]
        public void Sizes_are_listed_with_their_joins_searched_sorted_by_a_joined_field_and_paged()
        {
            SqlServerReplacement.Rows("INSERT INTO Companies (CompanyId, Name, Domain) VALUES (101, N'Engine 101', N'e101.example.com')");
            var anna = NewUser(101, "eng_anna");
            var binh = NewUser(101, "eng_binh");
            var tops = NewSizeType(101, "Tops", binh);
            var kids = NewSizeType(101, "Kids");
            var bottoms = NewSizeType(101, "Bottoms");
            var foreign = NewSizeType(102, "Foreign");
            NewSize(101, "S", tops, anna);
            NewSize(101, "M", kids, anna);
            NewSize(101, "L", bottoms, binh);
            NewSize(101, "XL", foreign, anna); // its type is another company's
            NewSize(101, "XS", tops, anna, stt: 9);
            NewSize(102, "S", foreign, anna);

            // The entity's own source: its [Join] gives SizeTypeName, which the list is sorted by.
            var sizes = new Size.DataSource { CompanyId = 101, FieldOrder = "SizeTypeName", Dir = "desc", Start = 2, Length = 2 };
            // Nothing here filters on Stt or on the type's company, so all five sizes of company
            // 101 count. Sorted by type name descending they run Tops, Tops, Kids, Foreign,
            // Bottoms. Start 2 skips two rows, Length 2 takes rows 3 and 4, and Row numbers each
            // row within the whole sort.
            var page = sizes.PrepairAndGet();
            Assert.Equal(new[] { "M Kids 3", "XL Foreign 4" }, page.Select(s => $"{s.Code} {s.SizeTypeName} {s.Row}"));
            Assert.Equal(5, sizes.Total);
            // The sort goes to the column behind the entity's own join, under an engine-made alias
            // matched by digits, and not to the SizeTypeName property.
            Assert.Matches(@"ORDER BY t_\d+_\d+_\d+\.\[Name\] DESC", sizes.SqlQuery);

            // A caller's own joins: found by the creator's name, only sizes of a type of the company and of Stt < 9; an
            // empty Name filters nothing.
            var list = new SizeList { CompanyId = 101, KeySearch = " anna ", Name = string.Empty, Codes = new List<string> { "S", "M", "XL", "XS" }, FieldOrder = "SizeTypeName" };
            // Of the four codes, XL falls to the inner join and XS to Stt < 9. S and M both have
            // the first user as creator, and KeySearch matches that user despite its spaces.
            // Sorted by type name, Kids comes before Tops; Kids has no updater, hence the trailing
            // space.
            Assert.Equal(new[] { "M Kids eng_anna ", "S Tops eng_anna eng_binh" },
                list.PrepairAndGet().Select(s => $"{s.Code} {s.SizeTypeName} {s.CreatedByUserName} {s.UpdatedByUserName}"));
            Assert.Equal(2, list.Total);
            Assert.Contains("INNER JOIN [ERP.Configs.SizeTypes] st ON st.SizeTypeId = e.SizeTypeId AND st.CompanyId = 101"
                + " LEFT OUTER JOIN Users u2 ON u2.UserId = st.UpdatedByUserId AND u2.CompanyId = 101"
                + " RIGHT OUTER JOIN Companies co ON co.CompanyId = e.CompanyId AND (co.Domain IS NOT NULL)", list.SqlQuery);
            Assert.Contains("u1.UserName LIKE @KeySearch", list.SqlQuery);

            // Without its condition the source asks nothing of the database.
            var none = new SizeList { Codes = new List<string> { "S" } };
            // No CompanyId, so Condition fails even though Codes is set.
            Assert.Empty(none.PrepairAndGet());
            Assert.Equal(0, none.Total);
            Assert.Null(none.SqlQuery);
        }

        [Fact]
        public void Totals_follow_the_filter_of_the_source_and_its_service()
        {
            NewTiming(105, 1, "Cut front", 10m, 1.5m);
            NewTiming(105, 1, "Cut back", null, 2.25m);
            NewTiming(105, 2, "Sew side", 30m, 4m);
            NewTiming(106, 1, "Cut front", 20m, 7m);

            var section = new CmpOperationTiming.DataSource { CompanyId = 105, CmpOperationId = 1 }.PrepairAndSummary();
            Assert.Equal(1m, section.QtyOfTiming); // a count of the timings given
            // Company 105's section 1 holds Cut front and Cut back, so consumption adds 1.5 + 2.25
            // = 3.75; company 106's row is outside the filter.
            Assert.Equal(3.75m, section.Consumption);

            var service = new CountedService();
            // KeySearch cut matches both Cut timings of company 105 but not Sew side; setting
            // Service routes every command through the counter.
            var search = new CmpOperationTiming.DataSource { CompanyId = 105, KeySearch = "cut", Service = service };
            // Builds the filter and runs the page and the total.
            search.PrepairAndGet();
            // Sums over the filter that the last prepare built, without preparing again, and gives
            // the same 3.75.
            Assert.Equal(3.75m, search.GetSummary().Consumption);

            // The grouped summary's SQL keeps only the company filter, not the search, so section
            // 2 comes back too. Section 1 gives 1.5 + 2.25 = 3.75 over 2 timings, and section 2
            // gives 4 over 1.
            var bySection = search.PrepairAndSummary<BySection>("SUM(e.Consumption) Consumption, COUNT(1) Timings", "e.CmpOperationId");
            Assert.Equal(new[] { "1 3.75 2", "2 4 1" }, bySection.OrderBy(s => s.CmpOperationId)
                .Select(s => FormattableString.Invariant($"{s.CmpOperationId} {s.Consumption:0.##} {s.Timings}")));
            // The group column is appended to the select after a bare comma and then grouped on;
            // SqlQuery now holds this last statement.
            Assert.Equal("SELECT SUM(e.Consumption) Consumption, COUNT(1) Timings,e.CmpOperationId FROM [ERP.Configs.CMP.Operations.Timings] e"
                + "  WHERE 1 = 1 AND e.CompanyId = @CompanyId GROUP BY e.CmpOperationId", search.SqlQuery);
            Assert.Equal(4, service.Commands); // the page, the count, the summary and the summary by section
        }

        [Fact]
        public void Set_and_Delele_change_only_the_rows_of_the_filter()
        {
            SqlServerReplacement.Rows("INSERT INTO Companies (CompanyId, Name, Domain) VALUES (104, N'Engine 104', N'e104.example.com')");
            var tops = NewSizeType(104, "Tops");
            var kids = NewSizeType(104, "Kids");
            NewSize(104, "S", tops, null, stt: 1);
            NewSize(104, "M", kids, null, stt: 2);
            NewSize(104, "L", kids, null, stt: 3);
            NewSize(103, "S", NewSizeType(103, "Tops"), null);

            var small = new SizeList { CompanyId = 104, Codes = new List<string> { "S", "M" } };
            // Each Set returns the builder, and Exe runs one UPDATE over SizeList's filter and
            // joins. The asserted SQL shows how values are written: text as an N'' literal with
            // its quote doubled, a date as a quoted literal, an int quoted too, SetE as raw SQL,
            // and Set<SizeType> as the joined st column.
            small.Set(e => e.Name, "Cỡ O'Neil")
                .Set(e => e.UpdatedDate, (DateTime?)new DateTime(2024, 2, 10, 7, 30, 0))
                .Set(e => e.Version, 5)
                .SetE(e => e.Stt, "e.Stt + 10")
                .Set<SizeType>(e => e.Code, st => st.Name)
                .Exe();
            Assert.StartsWith("UPDATE e SET e.Name = N'Cỡ O''Neil',e.UpdatedDate = '2024-02-10 07:30:00',e.Version = '5',e.Stt = e.Stt + 10,"
                + "e.Code = st.Name FROM [ERP.Configs.Sizes] e LEFT OUTER JOIN Users u1", small.SqlQuery);

            // Only L, of type Kids and company 104, matches; Delele returns the number of rows it
            // removed.
            Assert.Equal(1, new SizeList { CompanyId = 104, Codes = new List<string> { "L" } }.Delele());

            var rows = SqlServerReplacement.Rows("SELECT CompanyId, Code, Name, Stt, Version, UpdatedDate FROM [ERP.Configs.Sizes] WHERE CompanyId IN (103, 104) ORDER BY CompanyId, Stt");
            // Rows are ordered by company, then Stt. Company 103's size keeps its name, Version 0
            // and no date, which Trim drops. S and M took Code from their type, Stt 1 + 10 = 11
            // and 2 + 10 = 12, and Version 5. L is gone.
            Assert.Equal(new[]
            {
                "103 S Size S 1 0",
                "104 Tops Cỡ O'Neil 11 5 2024-02-10 07:30",
                "104 Kids Cỡ O'Neil 12 5 2024-02-10 07:30",
            }, rows.Rows.Cast<System.Data.DataRow>().Select(r => FormattableString.Invariant(
                $"{r["CompanyId"]} {r["Code"]} {r["Name"]} {r["Stt"]} {r["Version"]} {r["UpdatedDate"] as DateTime?:yyyy-MM-dd HH:mm}").Trim()));

            // Under the Vietnamese culture of the ERP's users a decimal is still written as the number it is, in a
            // set and in a filter.
            NewTiming(107, 1, "Cut", 1m, 1m);
            // Only the Cut timing exists for company 107 at this point, so only it gets 2.5 and
            // Activated; Sew and Iron are inserted afterwards.
            SqlServerReplacement.Vietnamese(() => new CmpOperationTiming.DataSource { CompanyId = 107 }.Set(e => e.Consumption, 2.5m).Set(e => e.Activated, true).Exe());
            NewTiming(107, 1, "Sew", 1m, 1.2m);
            NewTiming(107, 1, "Iron", 1m, 3m);
            Assert.Equal(0, new TimingList { Consumptions = new List<decimal> { 2.5m } }.Delele()); // without its condition, nothing
            // Cut at 2.5 passes both filters; Sew at 1.2 fails Least, and Iron at 3 is not in
            // Consumptions.
            Assert.Equal(new[] { "Cut 2.5 True" }, SqlServerReplacement.Vietnamese(() => new TimingList { CompanyId = 107, Least = 1.5m, Consumptions = new List<decimal> { 1.2m, 2.5m } }
                .PrepairAndGet().Select(t => FormattableString.Invariant($"{t.Code} {t.Consumption:0.##} {t.Activated}"))));
        }
    }
}
