/*
 * Integration tests for CRM partners and quality standards. Each test creates partners, users,
 * contacts and standards through the entities' own Insert methods, or through raw SQL where no
 * entity is used. It then checks what the stored-procedure and built-SQL data sources, the key and
 * phone lookups, and the validators return. Each test uses its own company id, so listings
 * filtered by company see only its rows. The private helpers build partners, companies, units and
 * gray-scale grades, and reduce validator failures to property and rule pairs for compact
 * assertions.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Core.Business.Entities;
using Core.Business.Entities.CRM;
using Core.Business.Entities.CRM.TrimPO;
using Core.Business.Entities.ERP.Configs;
using Core.Business.Entities.ERP.Inspections;
using Core.Business.Entities.ERP.TrimPO.Inspections;
using Core.Business.Entities.ST.Configs;
using Core.Business.Enums;
using Core.Business.Enums.ERP;
using Core.Exceptions;
using Core.Utility;
using Xunit;
using GrayScale = Core.Business.Entities.ERP.ShippingSample.QALabs.ShippingSample.QALabs.GrayScale;

namespace Core.Tests.Database
{
    /// <summary>CRM partners, their staff and contacts, and quality standards, through MainDb against the SQL Server replacement.</summary>
    [Collection("Database")]
    public class CrmTests
    {
        /// <summary>
        /// Builds and inserts a partner with only the flags a test needs. CreatedDate defaults to
        /// the current time when none is given, which the per-day counts depend on.
        /// </summary>
        private static Partner NewPartner(int company, string name, string code = null, bool customer = false, bool supplier = false,
            bool activated = true, string phone = null, DateTime? created = null)
        {
            var partner = new Partner
            {
                CompanyId = company, Name = name, Code = code, IsCustomer = customer, IsSupplier = supplier, Activated = activated,
                Phone = phone, CreatedDate = created ?? DateTime.Now,
            };
            partner.Insert();
            return partner;
        }

        /// <summary>
        /// Adds a company row by raw SQL so that joins reading the company name, such as
        /// CompanyName2, find it.
        /// </summary>
        private static void NewCompany(int company, string name)
        {
            SqlServerReplacement.Rows("INSERT INTO Companies (CompanyId, Name) VALUES (@p0, @p1)", company, name);
        }

        /// <summary>
        /// Company 300 has two active partners, one inactive customer, and a user who manages one
        /// partner and handles another's debt. The partner of company 301 must never appear.
        /// </summary>
        [Fact]
        public void Partners_by_stored_procedure_are_filtered_sorted_paged_and_counted()
        {
            var alpha = NewPartner(300, "Alpha Garments", "A01", customer: true, phone: "0903000100");
            var beta = NewPartner(300, "Beta Fabrics", "B01", supplier: true);
            NewPartner(300, "Gamma Garments", "G01", customer: true, activated: false);
            NewPartner(301, "Alpha Other", "A02", customer: true);
            new Partner.User { PartnerId = alpha.PartnerId, UserId = 3001, PartnerUserType = Partner.User.Type.Manage }.Insert();
            new Partner.User { PartnerId = beta.PartnerId, UserId = 3001, PartnerUserType = Partner.User.Type.Debt }.Insert();

            // Sorted by name descending with a page length of 1, only Gamma Garments is returned.
            // Total still counts both customers of the company, and the inactive one is not
            // filtered out by default.
            var customers = new Partner.DataSource { CompanyId = 300, CanViewAll = true, IsCustomer = Bool.True, FieldOrder = "Name", Dir = "desc", Length = 1 };
            Assert.Equal(new[] { "Gamma Garments" }, customers.PrepairAndGet().Select(p => p.Name));
            Assert.Equal(2, customers.Total);

            // Without CanViewAll a user sees the partners they are in charge of; the type narrows the role.
            var mine = new Partner.DataSource { CompanyId = 300, CurrentUserId = 3001, PartnerUserType = Partner.User.Type.Manage };
            // User 3001 manages only Alpha, so the Manage type returns it alone.
            Assert.Equal(new[] { "Alpha Garments" }, mine.PrepairAndGet().Select(p => p.Name));
            mine.PartnerUserType = Partner.User.Type.All;
            // Type All covers every role and adds Beta through the debt role. With no sort column,
            // the later partner comes first.
            Assert.Equal(new[] { "Beta Fabrics", "Alpha Garments" }, mine.PrepairAndGet().Select(p => p.Name));
            Assert.Equal(2, mine.Total);

            // The name is looked for in name, code and phone; a sort column that does not exist gives the newest first.
            var input = new Partner.DataSource { CompanyId = 300, CanViewAll = true, Name = "garments", FieldOrder = "Nmae" };
            // The lower-case search matches names without regard to case, and CodeAndName joins
            // code and name with a dash.
            Assert.Equal(new[] { "G01 - Gamma Garments", "A01 - Alpha Garments" }, input.GetForInput().Select(i => i.CodeAndName));
            input.Activated = true;
            // Setting Activated drops the inactive Gamma.
            Assert.Equal(new[] { "A01 - Alpha Garments" }, input.GetForInput().Select(i => i.CodeAndName));
            input.Name = "0903000100";
            // A phone number is matched through the same Name field.
            Assert.Equal(new[] { alpha.PartnerId }, input.GetForInput().Select(i => i.PartnerId));
        }

        /// <summary>
        /// Company 302 holds a customer with size, agreement and nationality, a supplier, and a
        /// partner that is both. The built-SQL sources must join those names in.
        /// </summary>
        [Fact]
        public void Partners_customers_and_suppliers_by_built_sql_carry_their_joined_names()
        {
            NewCompany(302, "Crm Company 302");
            var size = new EnterpriseSize { CompanyId = 302, EnterPriseSizeName = "Large", EnterPriseSizeCode = "L" };
            size.Insert();
            var agreement = new QualityAgreement { CompanyId = 302, QualityAgreementName = "QA Gold", QualityAgreementCode = "G" };
            agreement.Insert();
            var nation = new Nationality { Code = "VN", ContinentId = 1 };
            nation.Insert();
            new Nationality.Language { NationalityId = nation.NationalityId, LanguageId = 1, NationName = "Viet Nam", NationalityName = "Vietnamese" }.Insert();
            // Language 2 has its own nation name, which the customer listing picks when asked for
            // that language.
            new Nationality.Language { NationalityId = nation.NationalityId, LanguageId = 2, NationName = "Việt Nam", NationalityName = "Người Việt" }.Insert();
            var delta = new Partner.Customer
            {
                CompanyId = 302, Name = "Delta Retail", IsCustomer = true, BrandName = "Delta", YearFounded = 1990, Location = "HCM",
                IntroductionYear = 2020, Commission = 5, QualityAgreementId = agreement.QualityAgreementId,
                EnterpriseSizeId = size.EnterPriseSizeId, NationalityId = nation.NationalityId,
            };
            delta.Insert();
            var epsilon = NewPartner(302, "Epsilon Mills", supplier: true);
            var zeta = NewPartner(302, "Zeta Trading", customer: true, supplier: true);

            var customers = new Partner.Customer.DataSourceNew { CompanyId = 302, LanguageId = 2 }.PrepairAndGet();
            // Only the two customers are listed, the supplier Epsilon is left out, and the later
            // partner comes first.
            Assert.Equal(new[] { "Zeta Trading", "Delta Retail" }, customers.Select(c => c.Name));
            Assert.Equal(new[] { "Large", "QA Gold", "Việt Nam" }, new[] { customers[1].EnterpriseSizeName, customers[1].QualityAgreementName, customers[1].NationName });
            // Zeta has no agreement, so the join leaves the name null instead of dropping the row.
            Assert.Null(customers[0].QualityAgreementName);

            var suppliers = new Partner.Supplier.DataSourceNew { CompanyId = 302 };
            Assert.Equal(new[] { "Zeta Trading", "Epsilon Mills" }, suppliers.PrepairAndGet().Select(s => s.Name));
            // The supplier source builds an IsSupplier = 1 condition.
            Assert.Contains("e.IsSupplier = 1", suppliers.SqlQuery);

            // Bool.False asks for the partners that are not suppliers.
            var notSuppliers = new Partner.DataSourceNew { CompanyId = 302, IsSupplier = Bool.False };
            var partners = notSuppliers.PrepairAndGet();
            Assert.Contains("e.IsSupplier = 0", notSuppliers.SqlQuery);
            Assert.Equal(new[] { "Delta Retail" }, partners.Select(p => p.Name));
            // Delta is the only non-supplier, and its company name comes from the row added by
            // NewCompany.
            Assert.Equal("Crm Company 302", partners[0].CompanyName2);

            // KeySearch matches lower-case text against the partner name.
            Assert.Equal(new[] { "Epsilon Mills" }, new Partner.DataSourceNew { CompanyId = 302, KeySearch = "mills" }.PrepairAndGet().Select(p => p.Name));
            // An id with no partner, and partners not in the list, are absent from the result. The
            // two found come back in this order.
            var query = new Partner.Query { CompanyId = 302, PartnerIds = new List<int> { epsilon.PartnerId, zeta.PartnerId, delta.PartnerId + 100000 } };
            Assert.Equal(new[] { zeta.PartnerId, epsilon.PartnerId }, query.PrepairAndGet().Select(p => p.PartnerId));
        }

        /// <summary>
        /// Two partners share a phone number, to show which one a phone lookup returns.
        /// </summary>
        [Fact]
        public void A_partner_is_found_by_phone_or_key_with_its_api_information()
        {
            NewCompany(303, "Crm Company 303");
            var iota = NewPartner(303, "Iota Sewing", "I01", phone: "0903000001");
            var kappa = new Partner
            {
                CompanyId = 303, Name = "Kappa Knits", Code = "K01", Phone = "0903000001", Deputy = "Ms. Lan",
                Anniversary = new DateTime(2010, 5, 20), Summary_Total_Order = 7, Summary_Debt = 1250.5m,
            };
            kappa.Insert();
            NewPartner(303, "Lambda Looms", "L01", phone: "0903000002");

            // GetByPhone returns Iota, the first partner inserted with the shared number, and null
            // for an unknown number.
            Assert.Equal("Iota Sewing", Partner.Db.GetByPhone("0903000001").Name);
            Assert.Null(Partner.Db.GetByPhone("0903999999"));

            // PartnerInfo can be fetched by phone or by id. By phone, it carries the company name
            // from the company row.
            var info = Partner.Api.PartnerInfo.Get("0903000002");
            Assert.Equal(("Lambda Looms", "L01", "Crm Company 303"), (info.Name, info.Code, info.PartnerOfCompanyName));
            info = Partner.Api.PartnerInfo.Get(kappa.PartnerId);
            // Fetching by id also returns the deputy, anniversary and summary figures stored on
            // insert.
            Assert.Equal(("Kappa Knits", "Ms. Lan", new DateTime(2010, 5, 20), 7, 1250.5m),
                (info.Name, info.Deputy, info.Anniversary, info.Summary_Total_Order, info.Summary_Debt));
            // An id of 0 gives null.
            Assert.Null(Partner.Api.PartnerInfo.Get(0));

            // GetOneByKey fills the name and company name from the stored row and returns null for
            // id 0.
            var loaded = new Partner { PartnerId = iota.PartnerId }.GetOneByKey();
            Assert.Equal(("Iota Sewing", "Crm Company 303"), (loaded.Name, loaded.CompanyName2));
            Assert.Null(new Partner { PartnerId = 0 }.GetOneByKey());
        }

        /// <summary>
        /// Partners of company 304 are created at 09:00 and 15:00 today and at 23:00 yesterday. One
        /// partner of company 305 is created today and must not be counted.
        /// </summary>
        [Fact]
        public void Partner_counts_are_by_company_and_by_day_of_creation()
        {
            var today = DateTime.Today;
            NewPartner(304, "Mu Apparel", created: today.AddHours(9));
            NewPartner(304, "Nu Apparel", created: today.AddHours(15));
            NewPartner(304, "Xi Apparel", created: today.AddDays(-1).AddHours(23));
            NewPartner(305, "Omicron Apparel", created: today.AddHours(10));

            Assert.Equal(3, Partner.Db.Inst.GetTotal(304));
            // Only the two created today count. The one at 23:00 yesterday does not, and company
            // 305's partner is outside the filter.
            Assert.Equal(2, Partner.Db.Inst.GetTotalToday(304));
            var yesterday = today.AddDays(-1);
            // Counting by yesterday's day, month and year finds the single late-night partner.
            Assert.Equal(1, Partner.Db.Inst.GetTotal(304, yesterday.Day, yesterday.Month, yesterday.Year));
            // A company with no partners gives 0.
            Assert.Equal(0, Partner.Db.Inst.GetTotal(399));
        }

        [Fact]
        public void A_partners_staff_are_listed_with_their_user_names()
        {
            var pi = NewPartner(306, "Pi Denim");
            var rho = NewPartner(306, "Rho Denim");
            var an = new Core.Business.Entities.User { CompanyId = 306, UserName = "an.nguyen" };
            an.Insert();
            var binh = new Core.Business.Entities.User { CompanyId = 306, UserName = "binh.tran" };
            binh.Insert();
            // Pi gets two real users and one user id with no user row. Rho gets one user, which
            // must not appear in Pi's team.
            foreach (var (partner, user) in new[] { (pi, an.UserId), (pi, binh.UserId), (pi, binh.UserId + 100000), (rho, an.UserId) })
            {
                new Partner.ClientTeam { CompanyId = 306, PartnerId = partner.PartnerId, UserId = user }.Insert();
            }

            // A team row whose user is gone is still listed, without a user name.
            var team = new Partner.ClientTeam().GetDetails(pi.PartnerId);
            // The rows come back newest first, so the missing user's null name leads, followed by
            // binh and an.
            Assert.Equal(new[] { null, "binh.tran", "an.nguyen" }, team.Select(t => t.UserName));

            new Partner.User { PartnerId = pi.PartnerId, UserId = an.UserId, PartnerUserType = Partner.User.Type.Manage }.Insert();
            new Partner.User { PartnerId = pi.PartnerId, UserId = binh.UserId, PartnerUserType = Partner.User.Type.Debt }.Insert();
            new Partner.User { PartnerId = rho.PartnerId, UserId = an.UserId, PartnerUserType = Partner.User.Type.Found }.Insert();
            // Pi's roles come back one per user, as stored, and Rho's Found role is not included.
            Assert.Equal(new[] { (an.UserId, Partner.User.Type.Manage), (binh.UserId, Partner.User.Type.Debt) },
                Partner.User.GetByPartnerId(pi.PartnerId).Select(u => (u.UserId, u.PartnerUserType)));
            // A partner id with no roles gives an empty list.
            Assert.Empty(Partner.User.GetByPartnerId(rho.PartnerId + 100000));
        }

        [Fact]
        public void Contacts_sale_agents_and_files_keep_their_rules()
        {
            var sigma = NewPartner(307, "Sigma Sportswear");
            // Every contact shares the same partner and person details. Only the phones and the
            // date range vary per call.
            Partner.Contact Contact(string phones, DateTime start, DateTime? finish) => new Partner.Contact
            {
                CompanyId = 307, PartnerId = sigma.PartnerId, ContactName = "Hoa Le", Location = "Da Nang", NationalityId = 1,
                Phones = phones, StartDate = start, FinishDate = finish, Gender = Gender.Female, Salutation = Salutation.Mrs,
            };

            var contact = Contact("090 1234 , 091 5678,", new DateTime(2025, 1, 10), new DateTime(2025, 3, 1));
            contact.Insert();
            var loaded = new Partner.Contact { ContactId = contact.ContactId }.GetOneByKey();
            // Phones are split on commas and trimmed, and the trailing comma leaves a final empty
            // entry, three numbers in all.
            Assert.Equal(new[] { "090 1234", "091 5678", "" }, loaded.PhoneNumbers.Select(n => n.Phone));
            // Gender and salutation names match the enum member names.
            Assert.Equal(("Female", "Mrs"), (loaded.GenderName, loaded.SalutationName));
            var plain = Contact(null, new DateTime(2025, 1, 10), null);
            plain.Insert();
            // A null phone string gives an empty list.
            Assert.Empty(new Partner.Contact { ContactId = plain.ContactId }.GetOneByKey().PhoneNumbers);

            // A finish date must fall on a later day than the start.
            var error = Assert.Throws<ValidatorException>(() => Contact(null, new DateTime(2025, 3, 1), new DateTime(2025, 3, 1, 18, 0, 0)).Insert());
            // A finish on the same day at 18:00 is rejected: the finish must fall on a later day,
            // whatever the time.
            Assert.Equal(("FinishDate", "ValidatorDateGreater"), (error.PropertyName, error.Rule));
            // Only the two valid contacts were stored, so the failing insert wrote nothing.
            Assert.Equal(2, SqlServerReplacement.Rows("SELECT 1 FROM [CRM.Partners.Contacts] WHERE PartnerId = @p0", sigma.PartnerId).Rows.Count);

            // A sale agent's commission is required and may be 0, not below; a customer's score point must be above 0.
            Partner.SaleAgent Agent(decimal? commission) => new Partner.SaleAgent
            {
                CompanyId = 307, PartnerId = sigma.PartnerId, ContactId = contact.ContactId, ContactName = "Hoa Le",
                SaleAgentTermId = 1, Commission = commission,
            };
            // A commission of 0 is accepted.
            Agent(0).Insert();
            Assert.Equal("ValidatorRange", Assert.Throws<ValidatorException>(() => Agent(-0.5m).Insert()).Rule);
            Assert.Equal("ValidatorRequire", Assert.Throws<ValidatorException>(() => Agent(null).Insert()).Rule);
            // Only the zero-commission agent was stored.
            Assert.Equal(1, SqlServerReplacement.Rows("SELECT 1 FROM [CRM.Partners.SaleAgents] WHERE PartnerId = @p0", sigma.PartnerId).Rows.Count);
            // The customer is checked by the validator alone, with no insert.
            var customer = new Partner.Customer { ScorePoint = 0, Commission = 3 };
            Assert.Contains(EntityValidatorErrors(customer), e => e == "ScorePoint ValidatorRange");
            customer.ScorePoint = 0.5m;
            customer.Commission = null;
            Assert.DoesNotContain(EntityValidatorErrors(customer), e => e.StartsWith("ScorePoint"));
            // Clearing Commission on a customer gives a required-field error.
            Assert.Contains(EntityValidatorErrors(customer), e => e == "Commission ValidatorRequire");

            var file = new Partner.File { CompanyId = 307, PartnerId = sigma.PartnerId, FileName = "Spec", FilePath = "docs/spec.v2.PDF" };
            file.Insert();
            // The extension is the text after the last dot of the path, in its own case:
            // docs/spec.v2.PDF gives PDF.
            Assert.Equal("PDF", new Partner.File { FileId = file.FileId }.GetOneByKey().FileExtension);
        }

        /// <summary>
        /// Runs the entity validator without touching the database and formats each error as
        /// property and rule joined by a space, so assertions compare plain strings.
        /// </summary>
        private static IEnumerable<string> EntityValidatorErrors(object entity)
        {
            return Core.Attributes.Validators.EntityValidator.GetErrors(entity).Select(e => e.PropertyName + " " + e.Rule);
        }

        [Fact]
        public void The_quality_standard_for_a_po_is_the_one_applied_last_by_the_po_date()
        {
            int Agreement(string name)
            {
                var agreement = new QualityAgreement { CompanyId = 308, QualityAgreementName = name, QualityAgreementCode = name };
                agreement.Insert();
                return agreement.QualityAgreementId;
            }

            var silver = Agreement("QA Silver");
            var bronze = Agreement("QA Bronze");
            // Each tuple adds a PO standard and a trim standard with the same apply day, counted
            // from 1 January 2025: day 10 is 10 January, day 40 is 9 February and day 1 is 1
            // January. Trim codes get a T prefix.
            foreach (var (agreement, code, day) in new[] { (silver, "S-10", 10), (silver, "S-40", 40), (bronze, "B-01", 1) })
            {
                new QualityAgreementStandard { CompanyId = 308, QualityAgreementId = agreement, StandardCode = code, StandardName = code, ApplyDate = new DateTime(2025, 1, 1).AddDays(day - 1) }.Insert();
                new TrimQualityAgreementStandard { CompanyId = 308, QualityAgreementId = agreement, StandardCode = "T" + code, StandardName = code, ApplyDate = new DateTime(2025, 1, 1).AddDays(day - 1) }.Insert();
            }

            var query = new QualityAgreementStandard.QueryForCheckPassFail { CompanyId = 308, QualityAgreementId = silver, POCreatedDate = new DateTime(2025, 1, 25, 16, 30, 0) };
            var found = query.PrepairAndGet();
            // For a PO created on 25 January, the latest silver standard applied by then is S-10.
            // The bronze one belongs to another agreement.
            Assert.Equal(new[] { ("S-10", "QA Silver") }, found.Select(s => (s.StandardCode, s.QualityAgreementName)));
            query.POCreatedDate = new DateTime(2025, 2, 9, 8, 0, 0);
            // On 9 February, S-40, applied that same day, takes over.
            Assert.Equal(new[] { "S-40" }, query.PrepairAndGet().Select(s => s.StandardCode));
            query.POCreatedDate = new DateTime(2025, 1, 5);
            // Before the first silver apply date, nothing is found.
            Assert.Empty(query.PrepairAndGet());
            query.POCreatedDate = null;
            // Without a PO date, every silver standard is returned, newest apply date first.
            Assert.Equal(new[] { "S-40", "S-10" }, query.PrepairAndGet().Select(s => s.StandardCode));

            var trim = new TrimQualityAgreementStandard.QueryForCheckPassFail { CompanyId = 308, QualityAgreementId = silver, ApplyDate = new DateTime(2025, 1, 25) };
            // The trim query returns every standard applied on or before its date, not only the
            // last: TS-10 alone on 25 January, and both, newest first, on 9 February.
            Assert.Equal(new[] { ("TS-10", "QA Silver") }, trim.PrepairAndGet().Select(s => (s.StandardCode, s.QualityAgreementName)));
            trim.ApplyDate = new DateTime(2025, 2, 9);
            Assert.Equal(new[] { "TS-40", "TS-10" }, trim.PrepairAndGet().Select(s => s.StandardCode));
        }

        /// <summary>
        /// Inserts a unit of measurement and returns its id. Its unit type decides how tolerances
        /// are displayed.
        /// </summary>
        private static int Unit(int company, string name, UnitOfMeasurement.UnitTypes type)
        {
            var unit = new UnitOfMeasurement { CompanyId = company, Name = name, UnitType = type };
            unit.Insert();
            return unit.UnitOfMeasurementId;
        }

        /// <summary>
        /// Inserts an activated gray-scale grade with a display order and returns it.
        /// </summary>
        private static GrayScale Gray(int company, string name, int order)
        {
            var gray = new GrayScale { CompanyId = company, GrayScaleName = name, DisplayOrder = order, Activated = true };
            gray.Insert();
            return gray;
        }

        [Fact]
        public void A_standards_criteria_show_their_tolerance_by_unit_type_and_their_result()
        {
            var percent = Unit(309, "%", UnitOfMeasurement.UnitTypes.Decimal);
            var inch = Unit(309, "inch", UnitOfMeasurement.UnitTypes.Distribution);
            var grade = Unit(309, "grade", UnitOfMeasurement.UnitTypes.GrayScale);
            var gray = Gray(309, "4-5", 2);
            var weight = new FabricInspection { CompanyId = 309, FabricInspectionType = FabricInspectionType.Weight, UnitOfMeasurementId = percent };
            weight.Insert();
            var gsm = new FabricInspectionDetail { CompanyId = 309, FabricInspectionId = weight.FabricInspectionId, Name = "GSM" };
            gsm.Insert();
            var standard = new QualityAgreementStandard { CompanyId = 309, StandardName = "Knit", ApplyDate = new DateTime(2025, 1, 1), HasUsed = true };
            standard.Insert();
            QualityAgreementStandardDetail Detail(int unit) => new QualityAgreementStandardDetail
            {
                CompanyId = 309, QualityAgreementStandardId = standard.QualityAgreementStandardId, FabricInspectionId = weight.FabricInspectionId,
                FabricInspectionDetailId = gsm.FabricInspectionDetailId, UnitOfMeasurementId = unit,
            };

            // A percent tolerance is set on the percent fields and marked as passing.
            var byPercent = Detail(percent);
            byPercent.FromTolerancePercent = 2.5m;
            byPercent.ToTolerancePercent = 5m;
            byPercent.Result = true;
            byPercent.Insert();
            // An inch tolerance is kept as fraction text.
            var byInch = Detail(inch);
            byInch.FromToleranceInch = "1/8";
            byInch.ToToleranceInch = "1/4";
            byInch.Result = false;
            byInch.Insert();
            // A gray-scale criterion points at a grade instead of a range, and its result is left
            // unset.
            var byGray = Detail(grade);
            byGray.GrayScaleId = gray.GrayScaleId;
            byGray.Insert();
            var reversed = Detail(percent);
            reversed.FromTolerancePercent = 5m;
            reversed.ToTolerancePercent = 2.5m;
            // A From above the To is rejected on ToTolerancePercent.
            Assert.Equal(("ToTolerancePercent", "ValidatorGreater"), Field(Assert.Throws<ValidatorException>(() => reversed.Insert())));

            var details = new QualityAgreementStandardDetail.Query { CompanyId = 309, QualityAgreementStandardId = standard.QualityAgreementStandardId }.PrepairAndGet()
                .OrderBy(d => d.QualityAgreementStandardDetailId).ToList();
            // ResultName is PASS for a true result, and FAIL both for false and for the unset gray
            // criterion.
            Assert.Equal(new[] { "Weight|GSM|%|PASS", "Weight|GSM|inch|FAIL", "Weight|GSM|grade|FAIL" },
                details.Select(d => $"{d.FabricInspectionName}|{d.FabricInspectionDetailName}|{d.UnitOfMeasurementName}|{d.ResultName}"));
            // Percent tolerances are formatted in the current culture, so they are parsed back
            // with it.
            Assert.Equal(2.5m, decimal.Parse(details[0].FromTolerance, CultureInfo.CurrentCulture));
            Assert.Equal(5m, decimal.Parse(details[0].ToTolerance, CultureInfo.CurrentCulture));
            // Inch tolerances are shown as their stored fraction text.
            Assert.Equal(("1/8", "1/4"), (details[1].FromTolerance, details[1].ToTolerance));
            // A gray-scale criterion shows the grade name as From, an empty To, and the grade's
            // display order.
            Assert.Equal(("4-5", "", 2), (details[2].FromTolerance, details[2].ToTolerance, details[2].DisplayOrder));
            // HasUsed comes from the standard, which was set true on insert.
            Assert.All(details, d => Assert.True(d.HasUsed));
        }

        [Fact]
        public void A_trim_standards_criteria_are_filtered_by_station_and_type_and_shown_by_unit_type()
        {
            var aql = Unit(310, "AQL", UnitOfMeasurement.UnitTypes.AQL);
            var grade = Unit(310, "grade", UnitOfMeasurement.UnitTypes.GrayScale);
            var gray = Gray(310, "3-4", 1);
            var standard = new TrimQualityAgreementStandard { CompanyId = 310, StandardName = "Buttons", ApplyDate = new DateTime(2025, 1, 1), HasUsed = false };
            standard.Insert();
            int Criteria(TrimInspectionType type)
            {
                var criteria = new TrimInspectionCriteria { CompanyId = 310, TrimInspectionType = type, InspectionStationId = 1 };
                criteria.Insert();
                return criteria.InspectionCriteriaId;
            }

            // Two criteria of different inspection types share station 1. Only the colour-change
            // one gets a detail row named Shade.
            var colorChange = Criteria(TrimInspectionType.ColorChange);
            var staining = Criteria(TrimInspectionType.Staining);
            var shade = new TrimInspectionDetail { CompanyId = 310, TrimInspectionId = colorChange, Name = "Shade" };
            shade.Insert();
            TrimQualityAgreementStandardDetail Detail(int criteria, StationType station, int unit, decimal? from, decimal? to, int grayScale, bool? result)
            {
                var detail = new TrimQualityAgreementStandardDetail
                {
                    CompanyId = 310, TrimQualityAgreementStandardId = standard.TrimQualityAgreementStandardId, InspectionCriteriaId = criteria,
                    DetailId = shade.TrimInspectionDetailId, StationType = station, UnitOfMeasurementId = unit, FromTolerance = from, ToTolerance = to,
                    GrayScaleId = grayScale, Result = result,
                };
                detail.Insert();
                return detail;
            }

            // Five details differ by criterion, station, unit, gray grade and result. The query
            // keeps only the first three, those for colour change at the trim-testing station.
            Detail(colorChange, StationType.TESTING_FOR_TRIM, aql, 1m, 2.5m, 0, false);
            Detail(colorChange, StationType.TESTING_FOR_TRIM, grade, null, null, gray.GrayScaleId, true);
            Detail(colorChange, StationType.TESTING_FOR_TRIM, grade, 3m, 4m, 0, null);
            Detail(colorChange, StationType.PHYSICAL_INSPECTION, grade, 3m, 4m, 0, true);
            Detail(staining, StationType.TESTING_FOR_TRIM, aql, 1m, 2m, 0, true);
            // Equal From and To values are rejected, so ToTolerance must be strictly greater.
            Assert.Equal(("ToTolerance", "ValidatorGreater"), Field(Assert.Throws<ValidatorException>(() => Detail(staining, StationType.TESTING_FOR_TRIM, aql, 2m, 2m, 0, true))));

            var query = new TrimQualityAgreementStandardDetail.Query
            {
                CompanyId = 310, TrimQualityAgreementStandardId = standard.TrimQualityAgreementStandardId,
                StationType = StationType.TESTING_FOR_TRIM, TrimInspectionType = TrimInspectionType.ColorChange,
            };
            var details = query.PrepairAndGet().OrderBy(d => d.TrimQualityAgreementStandardDetailId).ToList();
            Assert.Equal(new[] { "Color Change|Shade|AQL|AQL", "Color Change|Shade|grade|PASS", "Color Change|Shade|grade|FAIL" },
                details.Select(d => $"{d.TrimInspectionTypeName}|{d.DetailName}|{d.UnitOfMeasurementName}|{d.ResultDisplay}"));
            // Result_PassFail maps false, true and null to Fail, Pass and Unknown. ResultDisplay
            // shows AQL for an AQL unit whatever the result, and FAIL for a null grade result.
            Assert.Equal(new[] { "Fail", "Pass", "Unknown" }, details.Select(d => d.Result_PassFail.ToString()));
            Assert.Equal(2.5m, decimal.Parse(details[0].ToToleranceDisplay, CultureInfo.CurrentCulture));
            // A gray-scale detail with a grade shows the grade name and an empty To.
            Assert.Equal(("3-4", ""), (details[1].FromToleranceDisplay, details[1].ToToleranceDisplay));
            // Without a grade, a detail with a gray-scale unit shows its numeric range.
            Assert.Equal(4m, decimal.Parse(details[2].ToToleranceDisplay, CultureInfo.CurrentCulture));
            // HasUsed is false here, taken from the standard.
            Assert.All(details, d => Assert.False(d.HasUsed));
        }

        /// <summary>
        /// Reduces a validator failure to its property and rule for tuple comparison.
        /// </summary>
        private static (string, string) Field(ValidatorException error) => (error.PropertyName, error.Rule);
    }
}
