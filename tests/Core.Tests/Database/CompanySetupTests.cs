/*
 * Exercises company set-up entities, from holidays and links to multilingual location names and
 * pallet triggers, against the database collection. Each test keeps to its own company ids (200 to
 * 208) or freshly generated keys, so its counts see only its own rows. Rows are written through
 * Insert, Update and Delete and read back through data sources, GetByKey, GetOneByKey or raw SQL
 * via SqlServerReplacement.Rows. Refused writes are checked as ValidatorException property and
 * rule pairs, usually followed by a count showing nothing was written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Business.Entities;
using Core.Business.Entities.Acc.Enum;
using Core.Business.Entities.Accounts;
using Core.Business.Entities.ST.Configs;
using Core.Business.Entities.Workers;
using Core.Business.Enums;
using Core.DataBase.ADOProvider;
using Core.Exceptions;
using Core.Utility;
using Xunit;

namespace Core.Tests.Database
{
    /// <summary>A company's set-up, through MainDb against the SQL Server replacement.</summary>
    [Collection("Database")]
    public class CompanySetupTests
    {
        private static int Count(string sql, params object[] values)
        {
            return Convert.ToInt32(SqlServerReplacement.Rows(sql, values).Rows[0][0]);
        }

        [Fact]
        public void Holidays_of_a_month_are_listed_for_the_company()
        {
            foreach (var (company, day) in new[] { (200, 10), (200, 20), (200, 40), (201, 11) })
            {
                // Days 10 and 20 land on 11 and 21 January and day 40 on 10 February, so the month
                // is 1 below day 31. Company 201's holiday is also in January but belongs to
                // another company.
                new Holiday { CompanyId = company, Name = "Day " + day, Date = new DateTime(2025, 1, 1).AddDays(day), Year = 2025, Month = day < 31 ? 1 : 2 }.Insert();
            }

            var holidays = new Holiday.DataSource { CompanyId = 200, Year = 2025, Month = 1, FieldOrder = "Date", Dir = "desc" };
            var list = holidays.PrepairAndGet();

            // Year 2025 and Month 1 leave days 10 and 20 of company 200, sorted by date
            // descending.
            Assert.Equal(new[] { "Day 20", "Day 10" }, list.Select(h => h.Name));
            Assert.Equal(2, holidays.Total);
            Assert.Contains("e.Year = 2025 AND e.Month = 1", holidays.SqlQuery);

            // A holiday without its day is refused before anything is written.
            var error = Assert.Throws<ValidatorException>(() => new Holiday { CompanyId = 200, Name = "No day", Year = 2025, Month = 1 }.Insert());
            Assert.Equal("Date ValidatorRequire", error.PropertyName + " " + error.Rule);
            // Company 200 has three holidays, the ones from the loop, so the refused insert wrote
            // nothing.
            Assert.Equal(3, Count("SELECT COUNT(*) FROM [Core.Holidays] WHERE CompanyId = @p0", 200));
        }

        [Fact]
        public void Links_of_a_company_are_paged_sorted_and_filtered_by_name()
        {
            foreach (var (company, name) in new[] { (202, "Drive A"), (202, "Mail"), (202, "Drive B"), (203, "Drive C") })
            {
                new Link { CompanyId = company, Name = name, PathLink = "https://example.com/" + name, LinkType = Link.Type.ExternalLink }.Insert();
            }

            var links = new Link.DataSource { CompanyId = 202, Name = "Drive", FieldOrder = "Name", Dir = "desc", Start = 0, Length = 1 };
            // Drive A and Drive B match the name. Sorted by name descending with Start 0 and
            // Length 1, only Drive B is on the page, while Total counts both.
            Assert.Equal(new[] { "Drive B" }, links.PrepairAndGet().Select(l => l.Name));
            Assert.Equal(2, links.Total);

            links.Start = 1;
            var page = links.PrepairAndGet();
            Assert.Equal("Drive A", page.Single().Name);
            Assert.Equal("https://example.com/Drive A", page.Single().PathLink);

            // No name lists all of the company's links; a sort column the table lacks gives the newest first.
            var all = new Link.DataSource { CompanyId = 202, FieldOrder = "Name DESC; --", Dir = "asc" };
            // The expected order is the reverse of insertion, not the name order that the
            // FieldOrder text starts with.
            Assert.Equal(new[] { "Drive B", "Mail", "Drive A" }, all.PrepairAndGet().Select(l => l.Name));
            Assert.Equal(3, all.Total);
        }

        [Fact]
        public void Identity_numbers_count_up_by_company_module_day_and_entity_value()
        {
            var module = (DocumentModule)3;
            var day = new DateTime(2025, 7, 25, 9, 0, 0);

            // The first call for a company, module, day and entity value returns 1, and each later
            // call adds one. Eight hours later is the same day, so it continues at 2.
            Assert.Equal(1, Identity.GetIdentityNumber(204, module, day, "A"));
            Assert.Equal(2, Identity.GetIdentityNumber(204, module, day.AddHours(8), "A"));
            Assert.Equal(3, Identity.GetIdentityNumber(204, module, day, "A"));

            // Another entity value, day, module or company has a counter of its own.
            Assert.Equal(1, Identity.GetIdentityNumber(204, module, day, "B"));
            Assert.Equal(1, Identity.GetIdentityNumber(204, module, day.AddDays(1), "A"));
            Assert.Equal(1, Identity.GetIdentityNumber(204, (DocumentModule)4, day, "A"));
            Assert.Equal(1, Identity.GetIdentityNumber(205, module, day, "A"));

            // The counter row stores the module as EntityType 3 and the date without its time
            // (day.Date), and holds the last number handed out.
            var counter = SqlServerReplacement.Rows("SELECT CurrentValue FROM [Core.Indentities] WHERE CompanyId = @p0 AND EntityType = 3 AND EntityValue = N'A' AND Date = @p1", 204, day.Date);
            Assert.Equal(3, Convert.ToInt32(counter.Rows.Cast<System.Data.DataRow>().Single()[0]));

            // A code carries the module's prefix, the formatted date and the padded number.
            Assert.Equal("PO-260315-0001", Identity.GetCode(204, DocumentModule.PurchaseOrder, new DateTime(2026, 3, 15), "x", "yyMMdd", 4));
            Assert.Equal("PO-260315-0002", Identity.GetCode(204, DocumentModule.PurchaseOrder, new DateTime(2026, 3, 15), "x", "yyMMdd", 4));
            // Without a date format or width, the code is the prefix and the number padded to
            // three digits.
            Assert.Equal("PO-001", Identity.GetCode(204, DocumentModule.PurchaseOrder));
        }

        /// <summary>Rows of an entity's language table, one a language (1, 2, ...) with its name.</summary>
        private static void Translate(Func<int, string, ModelBase> row, params string[] names)
        {
            // LanguageId follows the position in names, so the first name goes in as language 1,
            // and each row is inserted at once.
            for (var i = 0; i < names.Length; i++)
            {
                row(i + 1, names[i]).Insert();
            }
        }

        [Fact]
        public void Locations_from_continent_to_ward_keep_their_names_in_each_language()
        {
            var continent = new Continent();
            continent.Insert();
            // Each level is inserted before its translations and its children, because they take
            // its generated id.
            Translate((l, n) => new Continent.Language { ContinentId = continent.ContinentId, LanguageId = l, Name = n }, "Châu Á", "Asia");
            var nation = new Nationality { Code = "VN", ContinentId = continent.ContinentId };
            nation.Insert();
            Translate((l, n) => new Nationality.Language { NationalityId = nation.NationalityId, LanguageId = l, NationName = n, NationalityName = n + " (người)" }, "Việt Nam", "Vietnam");
            var region = new Region { NationalityId = nation.NationalityId };
            region.Insert();
            Translate((l, n) => new Region.Language { RegionId = region.RegionId, LanguageId = l, Name = n }, "Miền Nam", "South");
            var province = new Province { Code = "HCM", RegionId = region.RegionId, NationalityId = nation.NationalityId };
            province.Insert();
            Translate((l, n) => new Province.Language { ProvinceId = province.ProvinceId, LanguageId = l, Name = n }, "Hồ Chí Minh", "Ho Chi Minh City");
            // District and ward carry the ids of every level above them, not only their direct
            // parent.
            var district = new District { Code = "Q1", ProvinceId = province.ProvinceId, RegionId = region.RegionId, NationalityId = nation.NationalityId };
            district.Insert();
            Translate((l, n) => new District.Language { DistrictId = district.DistrictId, LanguageId = l, Name = n }, "Quận 1", "District 1");
            var ward = new Ward { Code = "BN", DistrictId = district.DistrictId, ProvinceId = province.ProvinceId, RegionId = region.RegionId, NationalityId = nation.NationalityId };
            ward.Insert();
            Translate((l, n) => new Ward.Language { WardId = ward.WardId, LanguageId = l, Name = n }, "Bến Nghé", "Ben Nghe");

            Assert.Equal(new[] { "1 Châu Á", "2 Asia" }, Continent.Language.Inst.GetEntityLanguages(continent.ContinentId).Select(t => t.LanguageId + " " + t.Name));
            // NationalityName is the nation name with the suffix the Translate lambda added, read
            // back in language order.
            Assert.Equal(new[] { "Việt Nam (người)", "Vietnam (người)" }, Nationality.Language.Inst.GetEntityLanguages(nation.NationalityId).Select(t => t.NationalityName));
            Assert.Equal(new[] { "Miền Nam", "South" }, Region.Language.Inst.GetEntityLanguages(region.RegionId).Select(t => t.Name));
            Assert.Equal(new[] { "Hồ Chí Minh", "Ho Chi Minh City" }, Province.Language.Inst.GetEntityLanguages(province.ProvinceId).Select(t => t.Name));
            Assert.Equal(new[] { "Quận 1", "District 1" }, District.Language.Inst.GetEntityLanguages(district.DistrictId).Select(t => t.Name));
            var wardNames = Ward.Language.Inst.GetEntityLanguages(ward.WardId);
            Assert.Equal(new[] { "Bến Nghé", "Ben Nghe" }, wardNames.Select(t => t.Name));
            // Every language row's Key is the ward's id.
            Assert.All(wardNames, t => Assert.Equal(ward.WardId, t.Key));

            // A ward whose district was not chosen, or a name too long, is refused before anything is written; a
            // location without translations has none.
            var noDistrict = Assert.Throws<ValidatorException>(() => new Ward { Code = "XX", ProvinceId = province.ProvinceId, RegionId = region.RegionId, NationalityId = nation.NationalityId }.Insert());
            // A DistrictId of 0 breaks the DenyValue0 rule even though the other parent ids are
            // set.
            Assert.Equal("DistrictId ValidatorDenyValue0", noDistrict.PropertyName + " " + noDistrict.Rule);
            var tooLong = Assert.Throws<ValidatorException>(() => new Ward.Language { WardId = ward.WardId, LanguageId = 3, Name = new string('x', 101) }.Insert());
            Assert.Equal("Name ValidatorLength", tooLong.PropertyName + " " + tooLong.Rule);
            // Only the two translations from Translate exist, and no ward with DistrictId 0 was
            // stored, so both refusals came before any write.
            Assert.Equal(2, Count("SELECT COUNT(*) FROM [ST.Configs.Locations.Wards.Languages] WHERE WardId = @p0", ward.WardId));
            Assert.Equal(0, Count("SELECT COUNT(*) FROM [ST.Configs.Locations.Wards] WHERE DistrictId = 0 AND ProvinceId = @p0", province.ProvinceId));
            var bare = new Province { Code = "DN", RegionId = region.RegionId, NationalityId = nation.NationalityId };
            bare.Insert();
            // A province inserted with no language rows gives an empty list, not an error.
            Assert.Empty(Province.Language.Inst.GetEntityLanguages(bare.ProvinceId));
        }

        [Fact]
        public void Pallet_triggers_are_queued_by_state_oldest_first()
        {
            // The days are mixed (3, 1, 2, 4) so that insertion order and date order differ, and
            // ordering by Date can be told apart from ordering by id.
            foreach (var (company, state, day) in new[] { (206, WorkState.Doing, 3), (206, WorkState.Error, 1), (206, WorkState.Done, 2), (206, WorkState.Unknown, 4), (207, WorkState.Doing, 1) })
            {
                new PalletTrigger { CompanyId = company, State = state, Date = new DateTime(2025, 3, day), TriggerType = FireTrigger.TriggerType.Update, PalletId_New = day }.Insert();
            }

            // The queue is always read oldest first, whatever order the caller asked for.
            var query = new PalletTrigger.Query { CompanyId = 206, States = new List<WorkState> { WorkState.Doing, WorkState.Error }, FieldOrder = "Id", Dir = "desc" };
            Assert.Equal(new[] { "Error 1", "Doing 3" }, query.PrepairAndGet().Select(t => $"{t.State} {t.PalletId_New}"));
            Assert.Equal(2, query.Total);
            // The requested Id descending order is replaced by e.[Date] ASC, so the day 1 Error
            // trigger comes before the day 3 Doing one. Company 207's trigger is left out.
            Assert.Contains("e.State IN (1,3) ORDER BY e.[Date] ASC", query.SqlQuery);

            // One state is compared with =; no state at all leaves the queue unfiltered.
            var done = new PalletTrigger.Query { CompanyId = 206, States = new List<WorkState> { WorkState.Done } };
            Assert.Equal(2, done.PrepairAndGet().Single().PalletId_New);
            Assert.Contains("e.State = 2", done.SqlQuery);
            // An empty States list adds no state filter, so all four of company 206's triggers
            // come back, ordered by day from 1 to 4.
            Assert.Equal(new[] { 1, 2, 3, 4 }, new PalletTrigger.Query { CompanyId = 206, States = new List<WorkState>() }.PrepairAndGet().Select(t => t.PalletId_New));
        }

        [Fact]
        public void Departments_map_types_and_package_services_are_added_read_changed_and_removed()
        {
            var sales = new Department { CompanyId = 208, Code = "SAL", Name = "Sales", Activated = true };
            var cutting = new Department { CompanyId = 208, Code = "CUT", Name = "Cutting" };
            sales.Insert();
            cutting.Insert();
            var read = new Department { DepartmentId = cutting.DepartmentId };
            Assert.True(read.GetByKey());
            // Activated was never set for cutting, so it reads back False, and the key alone was
            // enough for GetByKey to fill the other fields.
            Assert.Equal("CUT Cutting False 208", $"{read.Code} {read.Name} {read.Activated} {read.CompanyId}");

            read.Name = "Cutting room";
            read.Activated = true;
            // Update returns the number of rows changed, which is 1 here.
            Assert.Equal(1, read.Update());
            // The 51-character name breaks the length rule, so the stored name stays "Cutting
            // room", as the raw read below shows.
            var tooLong = Assert.Throws<ValidatorException>(() => { read.Name = new string('x', 51); read.Update(); });
            Assert.Equal("Name ValidatorLength", tooLong.PropertyName + " " + tooLong.Rule);
            Assert.Equal(1, sales.Delete());
            var rows = SqlServerReplacement.Rows("SELECT Name, Activated FROM Departments WHERE CompanyId = @p0", 208);
            // After the delete only the cutting department is left for company 208, and GetByKey
            // on the deleted key returns false.
            Assert.Equal("Cutting room True", $"{rows.Rows.Cast<System.Data.DataRow>().Single()[0]} {Convert.ToBoolean(rows.Rows[0][1])}");
            Assert.False(new Department { DepartmentId = sales.DepartmentId }.GetByKey());

            var map = new MapType { Name = "Satellite" };
            map.Insert();
            map.Name = "Terrain";
            map.Update();
            Assert.Equal("Terrain", new MapType { MapTypeId = map.MapTypeId }.GetOneByKey().Name);
            Assert.Equal(1, map.Delete());
            // GetOneByKey returns the entity read by its key, or null once the entity is deleted.
            Assert.Null(new MapType { MapTypeId = map.MapTypeId }.GetOneByKey());

            var package = new PackageService { Name = "Basic", UserIdForDashBoard = 7, DashBoardTabIds = "1,2" };
            package.Insert();
            // A name of a single space breaks a rule, and the count at the end shows no row with
            // that name was stored.
            Assert.Throws<ValidatorException>(() => new PackageService { Name = " " }.Insert());
            package.DashBoardTabIds = "1,2,3";
            package.Update(nameof(PackageService.DashBoardTabIds));
            // Update was given only DashBoardTabIds; the read-back shows that field changed while
            // Name and UserIdForDashBoard kept their inserted values.
            var stored = new PackageService { Key = package.Key }.GetOneByKey();
            Assert.Equal("Basic 7 1,2,3", $"{stored.Name} {stored.UserIdForDashBoard} {stored.DashBoardTabIds}");
            Assert.Equal(1, package.Delete());
            Assert.Equal(0, Count("SELECT COUNT(*) FROM PackageServices WHERE Name = N' ' OR PackageServiceId = @p0", package.Key));
        }
    }
}
