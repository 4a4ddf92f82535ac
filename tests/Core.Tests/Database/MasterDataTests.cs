/*
 * Database tests of the ERP's master data readers (fabric and trim quotes, sizes, units, POM, cut
 * panel and CMP templates, packing styles, the timeline and the worker queue), run through the
 * entity classes against the SQL Server replacement. Each test gives its rows a company id of its
 * own (550 to 559) and puts that number into codes of rows that have no company, so that readers
 * filtered by company, id or code keep to the rows the test made. A test inserts rows with Insert,
 * sets columns the entities leave alone through SqlServerReplacement.Rows, then calls
 * PrepairAndGet, GetDetails and the other readers and compares results, joined names and the
 * property each ValidatorException names. The Database collection keeps xUnit from running these
 * tests at the same time as others in that collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Business.Entities.Acc;
using Core.Business.Entities.Acc.Enum;
using Core.Business.Entities.CRM;
using Core.Business.Entities.ERP;
using Core.Business.Entities.ERP.CMP;
using Core.Business.Entities.ERP.Configs;
using Core.Business.Entities.ERP.Destinations;
using Core.Business.Entities.ERP.PO;
using Core.Business.Entities.ERP.POM;
using Core.Business.Entities.ERP.Treatments;
using Core.Business.Entities.ERP.Treatments.Artworks;
using Core.Business.Entities.ST.Configs;
using Core.DataBase.ADOProvider;
using Core.Exceptions;
using Xunit;
using ConfigFabric = Core.Business.Entities.ERP.Configs.Fabric;
using ConfigTrim = Core.Business.Entities.ERP.Configs.Trim;
using PriceRequestStatus = Core.Business.Enums.ERP.ErpCommonEnum.PriceRequestStatus;
using ShippingTypes = Core.Business.Entities.ERP.Configs.Fabric.FabricSupplier.Detail.ShippingTypes;
using static Core.Tests.SqlServerReplacement;

namespace Core.Tests.Database
{
    /// <summary>Master data, packing, timeline and worker queue, through MainDb against the SQL Server replacement.</summary>
    [Collection("Database")]
    public class MasterDataTests
    {
        /// <summary>
        /// Relations link two quotes in one direction, and a quote's relations must be found
        /// whether it is the source or the target. The three quotes form a ring (a to b, c to a, b
        /// to c), so quote a is source once and target once, and the third relation, b to c, must
        /// not come back for a.
        /// </summary>
        [Fact]
        public void Fabric_relations_find_the_fabrics_and_the_quotes_related_from_either_side()
        {
            const int company = 550;
            // Each fabric gets one quote from the same mill, so the relations differ by quote and
            // fabric only.
            var cotton = FabricOf(company, "F550A");
            var linen = FabricOf(company, "F550B");
            var silk = FabricOf(company, "F550C");
            var mill = Insert(new Partner { CompanyId = company, Name = "Mill 550", Code = "M50" });
            var a = Quote(company, cotton.FabricId, mill.PartnerId, "Cotton twill");
            var b = Quote(company, linen.FabricId, mill.PartnerId, "Linen plain");
            var c = Quote(company, silk.FabricId, mill.PartnerId, "Silk satin");
            // ab and ca are kept because they are the two relations that involve quote a; the b to
            // c relation is inserted without keeping it and only serves as the row that must be
            // left out.
            var ab = Insert(new ConfigFabric.Relation { FabricSupplierId = a.FabricSupplierId, FabricSupplierIdRelation = b.FabricSupplierId });
            var ca = Insert(new ConfigFabric.Relation { FabricSupplierId = c.FabricSupplierId, FabricSupplierIdRelation = a.FabricSupplierId });
            Insert(new ConfigFabric.Relation { FabricSupplierId = b.FabricSupplierId, FabricSupplierIdRelation = c.FabricSupplierId });
            // The relation rows are inserted with quote ids only; these raw updates fill in
            // FabricId and FabricRelationId for ab (cotton to linen) and ca (silk to cotton),
            // while b to c keeps no fabric ids.
            SqlServerReplacement.Rows("UPDATE [ERP.Configs.Fabrics.Relations] SET FabricId = @p0, FabricRelationId = @p1 WHERE FabricSupplierRelationId = @p2", cotton.FabricId, linen.FabricId, ab.FabricSupplierRelationId);
            SqlServerReplacement.Rows("UPDATE [ERP.Configs.Fabrics.Relations] SET FabricId = @p0, FabricRelationId = @p1 WHERE FabricSupplierRelationId = @p2", silk.FabricId, cotton.FabricId, ca.FabricSupplierRelationId);

            // Asking for the relations of quote a expects ab (a as source) and ca (a as target);
            // the ids are sorted before the comparison at 461, so the reader's own order does not
            // matter.
            var ofA = new ConfigFabric.Relation.DataSource { FabricSupplierIds = new List<int> { a.FabricSupplierId } }.PrepairAndGet();
            // Ids narrows the fabrics to cotton and silk, linen being left out although it has
            // relations, and FieldOrder FabricId orders them by insertion, so F550A comes before
            // F550C.
            var fabrics = new ConfigFabric.DataSourceForRelation { CompanyId = company, Ids = new List<int> { cotton.FabricId, silk.FabricId }, FieldOrder = "FabricId" }.PrepairAndGet();
            // Quote c has the relation ca, whose fabrics are silk and cotton, and b to c, which
            // has no fabric ids; the test expects exactly one row, silk's fabric.
            var ofSupplier = new ConfigFabric.DataSourceForRelation { CompanyId = company, FabricSupplierId = c.FabricSupplierId }.PrepairAndGet();

            Assert.Equal(new[] { ab.FabricSupplierRelationId, ca.FabricSupplierRelationId }, ofA.Select(r => r.FabricSupplierRelationId).OrderBy(i => i));
            Assert.Equal(new[] { "F550A", "F550C" }, fabrics.Select(f => f.Code));
            Assert.Equal(silk.FabricId, Assert.Single(ofSupplier).FabricId);
        }

        /// <summary>
        /// A quote lists with its partner, its price tiers carry currency and unit codes, tiers
        /// without currency or with a reversed quantity range are refused, the quick picker shows a
        /// row per tier, and an expiry date in the past marks the quote expired.
        /// </summary>
        [Fact]
        public void Fabric_quotes_list_their_price_tiers_with_currency_unit_and_country_names()
        {
            const int company = 551;
            // Currencies have no company id, so their codes carry the test's number to keep them
            // apart from other tests' currencies.
            var (usd, eur) = (NewCurrency("US1", "Dollar"), NewCurrency("EU1", "Euro"));
            var metre = Insert(new Unit { CompanyId = company, Code = "MT", Name = "Metre", UnitType = Unit.Type.Length, NumberType = Unit.Number.Numeric });
            // Nationalities have no company either, hence the code VN551; the Language row for
            // LanguageId 1 gives the name Việt Nam that the picker reads back with LanguageId = 1
            // at 503.
            var vietnam = Insert(new Nationality { Code = "VN551", ContinentId = 1 });
            Insert(new Nationality.Language { NationalityId = vietnam.NationalityId, LanguageId = 1, NationName = "Việt Nam", NationalityName = "Việt" });
            var fabric = FabricOf(company, "F551");
            var mill = Insert(new Partner { CompanyId = company, Name = "Mill 551", Code = "M51" });
            var quote = Quote(company, fabric.FabricId, mill.PartnerId, "Poplin");
            // The quote is changed after Quote has inserted it, so Update writes the nationality
            // and an expiry date of yesterday, which FabricInfo reports as Expired at 504.
            quote.NationalityId = vietnam.NationalityId;
            quote.PriceExpiryDate = DateTime.Today.AddDays(-1);
            quote.Update();
            // A second quote of the same mill on another fabric, F551B; the query by FabricId at
            // 491 must leave it out, which the Assert.Single at 497 checks.
            Quote(company, FabricOf(company, "F551B").FabricId, mill.PartnerId, "Other");
            // Tier builds a detail without saving it, so the two refused cases can call Insert
            // inside Assert.Throws while the good ones go through Insert.
            ConfigFabric.FabricSupplier.Detail Tier(decimal from, decimal to, decimal bulk, int bulkCurrency, ShippingTypes shipping) =>
                new ConfigFabric.FabricSupplier.Detail { CompanyId = company, FabricSupplierId = quote.FabricSupplierId, MOQFrom = from, MOQTo = to, BulkPrice = bulk, BulkCurrencyId = bulkCurrency, UnitId = metre.UnitId, ShippingType = shipping };
            // The sea tier covers 0 to 100 at 5 USD; Update then adds a sample price of 8 in EUR,
            // which is why the tier list at 498 shows EU1 as its sample currency while the air
            // tier, with no sample price, shows null.
            var sea = Insert(Tier(0, 100, 5, usd.CurrencyId, ShippingTypes.SEA));
            sea.SamplePrice = 8;
            sea.SampleCurrencyId = eur.CurrencyId;
            sea.Update();
            var air = Insert(Tier(100, 1000, 4, usd.CurrencyId, ShippingTypes.AIR));
            // A BulkCurrencyId of 0 counts as no currency: the exception names BulkCurrencyId
            // (checked at 501).
            var noCurrency = Assert.Throws<ValidatorException>(() => Tier(1000, 2000, 3, 0, ShippingTypes.SEA).Insert());
            // MOQFrom 500 above MOQTo 400 is refused, and the exception names MOQTo.
            var backwards = Assert.Throws<ValidatorException>(() => Tier(500, 400, 3, usd.CurrencyId, ShippingTypes.SEA).Insert());

            var quotes = new ConfigFabric.FabricSupplier.Query { FabricId = fabric.FabricId }.PrepairAndGet();
            // GetDetails takes the quote id and returns both tiers with their currency and unit
            // codes; they are sorted by id before comparing, since the reader's order is not part
            // of the test.
            var tiers = new ConfigFabric.FabricSupplier.Detail().GetDetails(quote.FabricSupplierId);
            var byAir = new ConfigFabric.FabricSupplier.Detail.Query { FabricSupplierId = quote.FabricSupplierId, ShippingType = ShippingTypes.AIR }.PrepairAndGet();
            // The picker returns one row per tier of the fabric's quotes, so prices 4 and 5, each
            // with the code F551-M51 (fabric code, a dash, partner code), the mill's name and the
            // nation name in language 1.
            var picker = new ConfigFabric.FabricSupplier.QuickItem.DataSource { CompanyId = company, FabricId = fabric.FabricId, LanguageId = 1 }.PrepairAndGet();
            var info = Assert.Single(new ConfigFabric.FabricSupplier.FabricInfo.Query { FabricSupplierId = quote.FabricSupplierId }.PrepairAndGet());

            Assert.Equal(("Poplin", "Mill 551", "M51"), (Assert.Single(quotes).Name, quotes[0].PartnerName, quotes[0].PartnerCode));
            Assert.Equal(new[] { (sea.FabricSupplierDetailId, "US1", "EU1", "MT"), (air.FabricSupplierDetailId, "US1", null, "MT") },
                tiers.OrderBy(t => t.FabricSupplierDetailId).Select(t => (t.FabricSupplierDetailId, t.BulkCurrencyCode, t.SampleCurrencyCode, t.UnitNameCode)));
            Assert.Equal(air.FabricSupplierDetailId, Assert.Single(byAir).FabricSupplierDetailId);
            Assert.Equal(("BulkCurrencyId", "MOQTo"), (noCurrency.PropertyName, backwards.PropertyName));
            Assert.Equal(new[] { 4m, 5m }, picker.Select(p => p.BulkPrice.Value).OrderBy(p => p));
            Assert.All(picker, p => Assert.Equal(("F551-M51", "Mill 551", "Việt Nam"), (p.FabricSupllierCode, p.SupplierName, p.NationName)));
            // The info row carries the fabric's own UnitId and FabricColorId, both 1 as FabricOf
            // sets them, and Expired true because the expiry date set at 478 lies in the past.
            Assert.Equal((fabric.UnitId, fabric.FabricColorId, true), (info.UnitId, info.FabricColorId, info.Expired));
        }

        /// <summary>
        /// A quote's price requests and their detail tiers, the last approved request of each
        /// quote, the per-state summary rows, and the removal of development links of one quote
        /// without touching another's.
        /// </summary>
        [Fact]
        public void Fabric_price_requests_and_development_links_of_a_quote()
        {
            const int company = 552;
            var usd = NewCurrency("US2", "Dollar");
            var yard = Insert(new Unit { CompanyId = company, Code = "YD2", Name = "Yard", UnitType = Unit.Type.Length, NumberType = Unit.Number.Numeric });
            var fabric = FabricOf(company, "F552");
            // Partner id 1 is used without inserting a partner, since no partner name is read in
            // this test.
            var quote = Quote(company, fabric.FabricId, 1, "Drill");
            var other = Quote(company, fabric.FabricId, 1, "Canvas");
            // Request inserts at once, so the refused case throws from inside Insert; every
            // request shares the quote, fabric and the fixed figures, and differs only by code and
            // state.
            ConfigFabric.FabricSupplierRequest Request(string code, PriceRequestStatus state) => Insert(new ConfigFabric.FabricSupplierRequest
            {
                CompanyId = company, FabricSupplierId = quote.FabricSupplierId, FabricId = fabric.FabricId, PartnerId = 1, Name = "Drill", NationalityId = 1,
                CutWidth = 150, MOC = 300, Shrinkage = 2, PriceQuotedDate = new DateTime(2025, 2, 1), FabricSupplierRequestCode = code, State = state,
            });
            var approved = Request("FSR-552-1", PriceRequestStatus.Approved);
            var waiting = Request("FSR-552-2", PriceRequestStatus.Waiting);
            // A request without FabricSupplierRequestCode is refused, and the exception names that
            // property (checked at 554).
            var nameless = Assert.Throws<ValidatorException>(() => Request(null, PriceRequestStatus.Waiting));
            // Two tiers on the waiting request, 6 by SEA and 7 by DHL, both for 0 to 50 in US2 and
            // yards; the detail list gets both, the DHL query only the 7.
            foreach (var (price, shipping) in new[] { (6m, ShippingTypes.SEA), (7m, ShippingTypes.DHL) })
            {
                Insert(new ConfigFabric.FabricSupplierRequestDetail { CompanyId = company, FabricSupplierId = quote.FabricSupplierId, FabricSupplierRequestId = waiting.FabricSupplierRequestId, MOQFrom = 0, MOQTo = 50, BulkPrice = price, BulkCurrencyId = usd.CurrencyId, UnitId = yard.UnitId, ShippingType = shipping });
            }

            // The approved request is recorded on the quote by a raw update; the other quote keeps
            // no last approved request, which OnlyRequestId reads back as 0 and null at 551.
            SqlServerReplacement.Rows("UPDATE [ERP.Configs.Fabrics.Suppliers] SET LastApprovedRequestId = @p0, LastApprovedRequestCode = @p1 WHERE FabricSupplierId = @p2", approved.FabricSupplierRequestId, approved.FabricSupplierRequestCode, quote.FabricSupplierId);
            // Summary rows, counts per state, are inserted directly; the query ordered by State
            // returns Waiting before Approved, each with its state name and colour (553).
            foreach (var (state, total) in new[] { (PriceRequestStatus.Waiting, 1), (PriceRequestStatus.Approved, 1) })
            {
                Insert(new ConfigFabric.FabricSupplierRequest.Summary { CompanyId = company, State = state, Total = total });
            }

            // Development links 11 and 12 belong to quote and 13 to other; deleting by quote's id
            // must leave 13 alone (555 and 556).
            foreach (var (supplier, development) in new[] { (quote, 11), (quote, 12), (other, 13) })
            {
                Insert(new ConfigFabric.FabricSupplierDevelopment { FabricSupplierId = supplier.FabricSupplierId, StyleFabricDevelopmentId = development });
            }

            var details = new ConfigFabric.FabricSupplierRequestDetail.DataSource { FabricSupplierRequestId = waiting.FabricSupplierRequestId }.PrepairAndGet();
            var byDhl = new ConfigFabric.FabricSupplierRequestDetail.Query { FabricSupplierRequestId = waiting.FabricSupplierRequestId, ShippingType = ShippingTypes.DHL }.PrepairAndGet();
            var last = new ConfigFabric.OnlyRequestId.Query { FabricSupplierIds = new List<int> { quote.FabricSupplierId, other.FabricSupplierId } }.PrepairAndGet();
            var summaries = new ConfigFabric.FabricSupplierRequest.Summary.Query { CompanyId = company, FieldOrder = "State" }.PrepairAndGet();
            // The delete runs without an Exe call; the two reads after it show the effect.
            new ConfigFabric.FabricSupplierDevelopment.Db().DeleteByFabricSupplierId(quote.FabricSupplierId);
            var left = new ConfigFabric.FabricSupplierDevelopment.DataSource { FabricSupplierId = quote.FabricSupplierId }.PrepairAndGet();
            var kept = new ConfigFabric.FabricSupplierDevelopment.DataSource { FabricSupplierId = other.FabricSupplierId }.PrepairAndGet();

            Assert.Equal(new[] { 6m, 7m }, details.Select(d => d.BulkPrice.Value).OrderBy(p => p));
            Assert.All(details, d => Assert.Equal(("US2", "YD2"), (d.BulkCurrencyCode, d.UnitNameCode)));
            Assert.Equal(7m, Assert.Single(byDhl).BulkPrice);
            Assert.Equal(new[] { (quote.FabricSupplierId, approved.FabricSupplierRequestId, "FSR-552-1"), (other.FabricSupplierId, 0, null) },
                last.OrderBy(l => l.FabricSupplierId).Select(l => (l.FabricSupplierId, l.LastApprovedRequestId, l.LastApprovedRequestCode)));
            Assert.Equal(new[] { ("Waiting", "#f39c12"), ("Approved", "#00a65a") }, summaries.Select(r => (r.StateName, r.BgColor)));
            // The inserted request already reports the name of its state, Waiting.
            Assert.Equal(("Waiting", "FabricSupplierRequestCode"), (waiting.StateName, nameless.PropertyName));
            Assert.Empty(left);
            Assert.Equal(13, Assert.Single(kept).StyleFabricDevelopmentId);
        }

        /// <summary>
        /// The quote export joins every name of a fabric and its quotes, gives one row per price
        /// tier, and filters by shipping type, days to expiry and related quote ids.
        /// </summary>
        [Fact]
        public void Fabric_quote_export_gives_a_row_per_price_tier_with_the_fabric_names()
        {
            const int company = 553;
            // Every lookup is made for this company so that each name column the export joins has
            // a known value to compare at 603.
            var kind = Insert(new KindOfFabric { CompanyId = company, Name = "Woven" });
            var structure = Insert(new ConfigFabric.FabricStructure { CompanyId = company, Name = "Twill" });
            var weave = Insert(new WeaveParameter { CompanyId = company, Name = "2/1" });
            var yarn = Insert(new ConfigFabric.FabricYarn { CompanyId = company, Name = "Ring spun" });
            var composition = Insert(new ConfigFabric.FabricComposition { CompanyId = company, Name = "CVC" });
            var feel = Insert(new FabricHandFeel { CompanyId = company, Name = "Soft" });
            var yard = Insert(new Unit { CompanyId = company, Code = "YD3", Name = "Yard", UnitType = Unit.Type.Length, NumberType = Unit.Number.Numeric });
            var dyed = Insert(new ConfigFabric.FabricColor { CompanyId = company, Code = "DY", Name = "Dyed" });
            var fabric = Insert(new ConfigFabric { CompanyId = company, Code = "F553", Name = "Chino", UnitId = yard.UnitId, KindOfFabricId = kind.KindOfFabricId, FabricStructureId = structure.FabricStructureId, FabricCompositionId = composition.FabricCompositionId, FabricYarnId = yarn.FabricYarnId, Weight = 220, WeaveParameterId = weave.WeaveParameterId, FabricColorId = dyed.FabricColorId, HandFeelId = feel.HandFeelId });
            var japan = Insert(new Nationality { Code = "JP553", ContinentId = 1 });
            Insert(new Nationality.Language { NationalityId = japan.NationalityId, LanguageId = 1, NationName = "Nhật Bản", NationalityName = "Nhật" });
            var freight = Insert(new ConfigFabric.FabricOtherFeeType { CompanyId = company, Name = "Freight" });
            var mill = Insert(new Partner { CompanyId = company, Name = "Mill 553", Code = "M53" });
            // Priced makes a quote with nationality, fee type and an expiry some days from today,
            // then one tier per shipping type: tier i runs from 100i to 100i + 100 at price 3 + i
            // in currency 2. For soon, SEA is 0 to 100 at 3 and AIR 100 to 200 at 4.
            ConfigFabric.FabricSupplier Priced(string name, int expiresInDays, params ShippingTypes[] tiers)
            {
                var quote = Quote(company, fabric.FabricId, mill.PartnerId, name);
                quote.NationalityId = japan.NationalityId;
                // Quote inserts with the fields it needs; Update then saves the nationality, fee
                // type and expiry date set here.
                quote.OtherFeeTypeId = freight.OtherFeeTypeId;
                quote.PriceExpiryDate = DateTime.Today.AddDays(expiresInDays);
                quote.Update();
                foreach (var (shipping, i) in tiers.Select((t, i) => (t, i)))
                {
                    Insert(new ConfigFabric.FabricSupplier.Detail { CompanyId = company, FabricSupplierId = quote.FabricSupplierId, MOQFrom = 100 * i, MOQTo = 100 * i + 100, BulkPrice = 3 + i, BulkCurrencyId = 2, UnitId = yard.UnitId, ShippingType = shipping });
                }

                return quote;
            }

            // soon expires in 10 days with two tiers, later in 60 with one, unpriced in 10 with
            // none; as the export gives a row per tier, unpriced appears in no result.
            var soon = Priced("Chino soon", 10, ShippingTypes.SEA, ShippingTypes.AIR);
            var later = Priced("Chino later", 60, ShippingTypes.SEA);
            Priced("Chino unpriced", 10);

            var all = new ConfigFabric.FabricSupplierExcel.DataSourceNew { CompanyId = company, FabricId = fabric.FabricId, UnitId = yard.UnitId, LanguageId = 1 }.PrepairAndGet();
            // Only company and shipping type filter here; of the three tiers only soon's AIR tier
            // at 4 matches (605).
            var byAir = new ConfigFabric.FabricSupplierExcel.DataSourceNew { CompanyId = company, ShippingType = ShippingTypes.AIR }.PrepairAndGet();
            // Kept in a variable to read its SqlQuery after the call; a 30-day window takes soon
            // (10 days) and not later (60), giving soon's two tier rows (606).
            var expiring = new ConfigFabric.FabricSupplierExcel.DataSourceNew { CompanyId = company, NumberOfExpiryDay = 30 };
            var expiringRows = expiring.PrepairAndGet();
            // Relation ids of soon and later take in every priced quote of the fabric, so the rows
            // must match those of all (608).
            var related = new ConfigFabric.FabricSupplierExcel.DataSourceNew { FabricSupplierRelationIds = new List<int> { soon.FabricSupplierId, later.FabricSupplierId }, LanguageId = 1 }.GetEntitiesRelation();
            // The fabric type is inserted inline and listed by its own id, with its
            // GroupFabricTypeId 7 read back at 609.
            var types = new ConfigFabric.FabricType.DataSource { CompanyId = company, FabricTypeIds = new List<int> { Insert(new ConfigFabric.FabricType { CompanyId = company, Name = "Main", GroupFabricTypeId = 7 }).FabricTypeId } }.PrepairAndGet();

            // Tuples are sorted before comparing: "Chino later" sorts before "Chino soon", and
            // soon's two rows by price, 3 then 4.
            Assert.Equal(new[] { ("Chino later", 3m, "SEA"), ("Chino soon", 3m, "SEA"), ("Chino soon", 4m, "AIR") }, all.Select(r => (r.Name, r.BulkPrice.Value, r.ShippingTypeName)).OrderBy(r => r));
            Assert.All(all, r => Assert.Equal(("F553", "Mill 553", "Nhật Bản", "Freight", "Woven", "Twill", "2/1", "Ring spun", "CVC", "Soft", "Yard", "Dyed", 220),
                (r.FabricCode, r.PartnerName, r.NationName, r.OtherFeeTypeName, r.KindOfFabricName, r.StructureName, r.WeaveParameterName, r.FabricYarnName, r.FabricCompositionName, r.HandFeelName, r.UnitName, r.ColorName, r.Weight)));
            Assert.Equal(4m, Assert.Single(byAir).BulkPrice);
            Assert.Equal(new[] { soon.FabricSupplierId, soon.FabricSupplierId }, expiringRows.Select(r => r.FabricSupplierId));
            // SqlQuery shows the bound of the expiry filter: today plus 30 days as a date literal
            // at midnight compared with <=, so a quote expiring on that day still counts.
            Assert.Contains($"e.PriceExpiryDate <= '{DateTime.Today.AddDays(30):yyyy-MM-dd} 00:00:00'", expiring.SqlQuery);
            Assert.Equal(all.Select(r => (r.FabricSupplierId, r.BulkPrice, r.DetailUnitId, r.NationName, r.HandFeelName)).OrderBy(r => r), related.Select(r => (r.FabricSupplierId, r.BulkPrice, r.DetailUnitId, r.NationName, r.HandFeelName)).OrderBy(r => r));
            Assert.Equal(("Main", 7), (Assert.Single(types).Name, types[0].GroupFabricTypeId));
        }

        /// <summary>
        /// Trim quotes list with their tiers, picker rows, expiry flag, last approved request,
        /// request tiers and summary, kinds filter by active flag, and removing one quote's
        /// development links keeps another's.
        /// </summary>
        [Fact]
        public void Trim_quotes_list_their_tiers_requests_and_kinds_and_drop_their_development_links()
        {
            const int company = 554;
            var usd = NewCurrency("US4", "Dollar");
            var pcs = Insert(new Unit { CompanyId = company, Code = "PC4", Name = "Piece", UnitType = Unit.Type.Volume, NumberType = Unit.Number.Numeric });
            var vietnam = Insert(new Nationality { Code = "VN554", ContinentId = 1 });
            Insert(new Nationality.Language { NationalityId = vietnam.NationalityId, LanguageId = 1, NationName = "Việt Nam", NationalityName = "Việt" });
            // One kind active and one with IsActivate left unset: the active filter returns one
            // kind, no filter returns both (667).
            var active = Insert(new ConfigTrim.KindOfTrim { CompanyId = company, Name = "Label", IsActivate = true });
            Insert(new ConfigTrim.KindOfTrim { CompanyId = company, Name = "Old kind" });
            // The trim is inserted with no Name; the trim list at 668 reports its Name as LB554,
            // its code.
            var trim = Insert(new ConfigTrim { CompanyId = company, Code = "LB554", KindOfTrimId = active.KindOfTrimId, TypeOfTrimId = 1, TrimCompositionId = 1, UnitId = pcs.UnitId, ColorId = 1 });
            var mill = Insert(new Partner { CompanyId = company, Name = "Label Mill", Code = "LM" });
            // woven expired two days ago and printed has no expiry date; only woven gets tiers and
            // a request, and each gets one development link (21 and 22).
            ConfigTrim.TrimSupplier Offer(string name, DateTime? expiry) => Insert(new ConfigTrim.TrimSupplier { CompanyId = company, TrimId = trim.TrimId, PartnerId = mill.PartnerId, NationalityId = vietnam.NationalityId, PriceQuotedDate = new DateTime(2025, 1, 1), PriceExpiryDate = expiry, Name = name });
            var woven = Offer("Woven label", DateTime.Today.AddDays(-2));
            var printed = Offer("Printed label", null);
            // The quantity range follows the price: 0.1 gives 10 to 1000 over 100, that is MOQFrom
            // 10 and MOQTo 100; 0.2 gives 20 and 200. All tiers belong to woven.
            ConfigTrim.TrimSupplier.Detail Tier(decimal bulk, int currency, ShippingTypes shipping) =>
                new ConfigTrim.TrimSupplier.Detail { CompanyId = company, TrimSupplierId = woven.TrimSupplierId, MOQFrom = bulk * 100, MOQTo = bulk * 1000, BulkPrice = bulk, BulkCurrencyId = currency, UnitId = pcs.UnitId, ShippingType = shipping };
            var sea = Insert(Tier(0.1m, usd.CurrencyId, ShippingTypes.SEA));
            var air = Insert(Tier(0.2m, usd.CurrencyId, ShippingTypes.AIR));
            // As for fabrics, currency id 0 is refused and BulkCurrencyId is the named property.
            var noCurrency = Assert.Throws<ValidatorException>(() => Tier(0.3m, 0, ShippingTypes.SEA).Insert());
            var request = Insert(new ConfigTrim.TrimSupplierRequest { CompanyId = company, TrimId = trim.TrimId, TrimSupplierId = woven.TrimSupplierId, PartnerId = mill.PartnerId, NationalityId = vietnam.NationalityId, PriceQuotedDate = new DateTime(2025, 2, 1), Name = "Woven label", TrimSupplierRequestCode = "TSR-554", State = PriceRequestStatus.Waiting });
            Insert(new ConfigTrim.TrimSupplierRequest.Detail { CompanyId = company, TrimSupplierId = woven.TrimSupplierId, TrimSupplierRequestId = request.TrimSupplierRequestId, BulkPrice = 0.09m, BulkCurrencyId = usd.CurrencyId, UnitId = pcs.UnitId, ShippingType = ShippingTypes.DHL });
            // The last approved request is set by a raw update, as the insert of the request does
            // not record it on the quote.
            SqlServerReplacement.Rows("UPDATE [ERP.Configs.Trims.Suppliers] SET LastApprovedRequestId = @p0 WHERE TrimSupplierId = @p1", request.TrimSupplierRequestId, woven.TrimSupplierId);
            Insert(new ConfigTrim.TrimSupplierRequest.Summary { CompanyId = company, State = PriceRequestStatus.Rejected, Total = 3 });
            foreach (var (supplier, development) in new[] { (woven, 21), (printed, 22) })
            {
                Insert(new ConfigTrim.TrimSupplierDevelopment { TrimSupplierId = supplier.TrimSupplierId, StyleTrimDevelopmentId = development });
            }

            // Ordered by TrimSupplierId, so woven, inserted first, comes before printed (656).
            var offers = new ConfigTrim.TrimSupplier.DataSource { TrimId = trim.TrimId, FieldOrder = "TrimSupplierId" }.PrepairAndGet();
            var tiers = new ConfigTrim.TrimSupplier.Detail.Datasource { TrimId = trim.TrimId }.PrepairAndGet();
            var byAir = new ConfigTrim.TrimSupplier.Detail.Query { TrimSupplierId = woven.TrimSupplierId, ShippingType = ShippingTypes.AIR }.PrepairAndGet();
            // TrimSupplierDetailIds narrows the picker to the air tier: price 0.2 with code
            // LB554-LM, trim code and partner code joined by a dash.
            var picker = new ConfigTrim.TrimSupplier.QuickItem.DataSource { CompanyId = company, TrimId = trim.TrimId, LanguageId = 1, TrimSupplierDetailIds = new List<int> { air.TrimSupplierDetailId } }.PrepairAndGet();
            // woven's expiry date lies two days back, so its info row reports Expired (663).
            var expired = new ConfigTrim.TrimSupplier.TrimInfo.Query { TrimSupplierId = woven.TrimSupplierId }.PrepairAndGet();
            var last = new ConfigTrim.OnlyRequestId.Query { TrimSupplierIds = new List<int> { woven.TrimSupplierId } }.PrepairAndGet();
            var requestTiers = new ConfigTrim.TrimSupplierRequest.Detail().GetDetails(request.TrimSupplierRequestId);
            var summary = new ConfigTrim.TrimSupplierRequest.Summary.Query { CompanyId = company }.PrepairAndGet();
            var kinds = new ConfigTrim.KindOfTrim.DataSource { CompanyId = company, IsActivate = true }.PrepairAndGet();
            var allKinds = new ConfigTrim.KindOfTrim.DataSource { CompanyId = company }.PrepairAndGet();
            var trims = new ConfigTrim.DataSource { CompanyId = company }.PrepairAndGet();
            // Removes woven's link 21 without an Exe call; printed's link 22 must stay (669 and
            // 670).
            new ConfigTrim.TrimSupplierDevelopment.Db().DeleteByTrimSupplierId(woven.TrimSupplierId);
            var left = new ConfigTrim.TrimSupplierDevelopment.DataSource { TrimSupplierId = woven.TrimSupplierId }.PrepairAndGet();
            var kept = new ConfigTrim.TrimSupplierDevelopment.DataSource { TrimSupplierId = printed.TrimSupplierId }.PrepairAndGet();

            Assert.Equal(new[] { "Woven label", "Printed label" }, offers.Select(o => o.Name));
            Assert.Equal(new[] { (sea.TrimSupplierDetailId, "US4", "PC4"), (air.TrimSupplierDetailId, "US4", "PC4") },
                tiers.OrderBy(t => t.TrimSupplierDetailId).Select(t => (t.TrimSupplierDetailId, t.BulkCurrencyCode, t.UnitNameCode)));
            Assert.Equal(air.TrimSupplierDetailId, Assert.Single(byAir).TrimSupplierDetailId);
            Assert.Equal("BulkCurrencyId", noCurrency.PropertyName);
            var p = Assert.Single(picker);
            Assert.Equal((0.2m, "LB554-LM", "Label Mill", "Việt Nam"), (p.BulkPrice.Value, p.TrimSupllierCode, p.SupplierName, p.NationName));
            Assert.True(Assert.Single(expired).Expired);
            Assert.Equal(request.TrimSupplierRequestId, Assert.Single(last).LastApprovedRequestId);
            Assert.Equal((0.09m, "US4", "PC4", ShippingTypes.DHL), (Assert.Single(requestTiers).BulkPrice.Value, requestTiers[0].BulkCurrencyCode, requestTiers[0].UnitNameCode, requestTiers[0].ShippingType));
            Assert.Equal(("Rejected", 3), (Assert.Single(summary).StateName, summary[0].Total));
            Assert.Equal((active.KindOfTrimId, 2), (Assert.Single(kinds).KindOfTrimId, allKinds.Count));
            Assert.Equal("LB554", Assert.Single(trims).Name);
            Assert.Empty(left);
            Assert.Equal(22, Assert.Single(kept).StyleTrimDevelopmentId);
        }

        /// <summary>
        /// The trim quote report joins the codes and names of trim, tier, units and currencies,
        /// filters by kind, shipping type, all-customer flag and days to expiry, and pages with
        /// search, start, length and sort.
        /// </summary>
        [Fact]
        public void Trim_quote_report_filters_pages_and_names_the_codes_of_each_price_tier()
        {
            const int company = 555;
            var usd = NewCurrency("US5", "Dollar");
            // Unit names equal their codes; PC5 is the trim and MOC unit and CM5 the dimension and
            // tier unit, so the four unit codes at 722 show which join each column comes from.
            Unit NewUnit(string code) => Insert(new Unit { CompanyId = company, Code = code, Name = code, UnitType = Unit.Type.Length, NumberType = Unit.Number.Numeric });
            var (pcs, cm) = (NewUnit("PC5"), NewUnit("CM5"));
            var zip = Insert(new ConfigTrim.KindOfTrim { CompanyId = company, Name = "Zip" });
            var metal = Insert(new ConfigTrim.TypeOfTrim { CompanyId = company, KindOfTrimId = zip.KindOfTrimId, Name = "Metal" });
            var brass = Insert(new ConfigTrim.TrimComposition { CompanyId = company, Code = "BR", Name = "Brass" });
            var gold = Insert(new Color { CompanyId = company, Code = "GD", Name = "Gold" });
            var zipper = Insert(new ConfigTrim { CompanyId = company, Code = "ZP555", KindOfTrimId = zip.KindOfTrimId, TypeOfTrimId = metal.TypeOfTrimId, TrimCompositionId = brass.TrimCompositionId, UnitId = pcs.UnitId, LxWxHUnitId = cm.UnitId, ColorId = gold.ColorId, Length = 20 });
            // The button is a second trim of another kind, Button, made inline; its quote is the
            // one the kind filter must drop.
            var button = Insert(new ConfigTrim { CompanyId = company, Code = "BT555", KindOfTrimId = Insert(new ConfigTrim.KindOfTrim { CompanyId = company, Name = "Button" }).KindOfTrimId, TypeOfTrimId = 1, TrimCompositionId = 1, UnitId = pcs.UnitId, ColorId = 1 });
            var mill = Insert(new Partner { CompanyId = company, Name = "Zip Mill", Code = "ZM" });
            var buyer = Insert(new Partner { CompanyId = company, Name = "Buyer 555", Code = "B5" });
            // Offer fixes buyer, MOC 500 pieces and an other fee of 15 USD, then adds one tier per
            // (shipping, price) pair, each 0 to 1000 in CM5.
            ConfigTrim.TrimSupplier Offer(ConfigTrim trim, string name, int expiresInDays, bool allCustomers, params (ShippingTypes shipping, decimal bulk)[] tiers)
            {
                var offer = Insert(new ConfigTrim.TrimSupplier { CompanyId = company, TrimId = trim.TrimId, PartnerId = mill.PartnerId, NationalityId = 1, PriceQuotedDate = new DateTime(2025, 1, 1), PriceExpiryDate = DateTime.Today.AddDays(expiresInDays), Name = name, TrimCodeBySupplier = trim.Code + "-ZM", CustomerId = buyer.PartnerId, IsAllCustomer = allCustomers, MOC = 500, MOCUnitId = pcs.UnitId, OtherFeePrice = 15, OtherFeeCurrencyId = usd.CurrencyId });
                foreach (var (shipping, bulk) in tiers)
                {
                    Insert(new ConfigTrim.TrimSupplier.Detail { CompanyId = company, TrimSupplierId = offer.TrimSupplierId, MOQFrom = 0, MOQTo = 1000, BulkPrice = bulk, BulkCurrencyId = usd.CurrencyId, UnitId = cm.UnitId, ShippingType = shipping });
                }

                return offer;
            }

            // metalZip: zipper, expires in 5 days, SEA at 1 and AIR at 2. anyBuyer: zipper, 90
            // days, for all customers, no tiers. horn: button, 90 days, SEA at 0.5.
            var metalZip = Offer(zipper, "Metal zip", 5, false, (ShippingTypes.SEA, 1m), (ShippingTypes.AIR, 2m));
            var anyBuyer = Offer(zipper, "Zip for all", 90, true);
            var horn = Offer(button, "Horn button", 90, false, (ShippingTypes.SEA, 0.5m));
            // A fresh data source per case, since each one keeps its filters and its Total after a
            // call.
            ConfigTrim.TrimSupplierExcel.DataSource Report() => new ConfigTrim.TrimSupplierExcel.DataSource { CompanyId = company, LanguageId = 1 };

            var all = Report();
            var rows = all.PrepairAndGet();
            var bySea = Report();
            bySea.KindOfTrimId = zip.KindOfTrimId;
            bySea.ShippingType = ShippingTypes.SEA;
            var forAll = Report();
            forAll.IsAllCustomer = true;
            var expiring = Report();
            expiring.NumberOfExpiryDay = 30;
            var page = Report();
            (page.KeySearch, page.Start, page.Length, page.FieldOrder, page.Dir) = ("zp555", 1, 2, "Name", "desc");
            var unsorted = Report();
            // A FieldOrder that is not a plain column name; the rows must come back in the default
            // order (728).
            unsorted.FieldOrder = "Name; DROP TABLE x";

            // Default order puts the later-inserted offer first: horn, anyBuyer, then metalZip
            // once per tier. anyBuyer appears as one row although it has no tiers, and Total
            // counts 4.
            Assert.Equal(new[] { horn.TrimSupplierId, anyBuyer.TrimSupplierId, metalZip.TrimSupplierId, metalZip.TrimSupplierId }, rows.Select(r => r.TrimSupplierId));
            Assert.Equal(4, all.Total);
            // rows[2] is the first of metalZip's two rows, its SEA tier at 1.
            var sea = rows[2];
            Assert.Equal(("ZP555", "Zip", "Metal", "Brass", "Gold", "Zip Mill", "Buyer 555", 1m, ShippingTypes.SEA), (sea.TrimCode, sea.KindOfTrimName, sea.TypeOfTrimName, sea.TrimCompositionName, sea.ColorName, sea.PartnerName, sea.CustomerName, sea.BulkPrice.Value, sea.ShippingType));
            Assert.Equal(("US5", "US5", "PC5", "CM5", "PC5", "CM5", 20m), (sea.BulkCurrencyCode, sea.OtherFeeCurrencyCode, sea.UnitCode, sea.DimensionUnitCode, sea.MOCUnitCode, sea.DetailUnitCode, sea.Length.Value));
            // Kind zip drops horn, a button; SEA drops metalZip's AIR row and anyBuyer, which has
            // no tier, leaving one row.
            Assert.Equal(metalZip.TrimSupplierId, Assert.Single(bySea.PrepairAndGet()).TrimSupplierId);
            Assert.Equal(anyBuyer.TrimSupplierId, Assert.Single(forAll.PrepairAndGet()).TrimSupplierId);
            // The 30-day window takes metalZip (5 days) with both tiers, 1 and 2; anyBuyer and
            // horn expire in 90.
            Assert.Equal(new[] { 1m, 2m }, expiring.PrepairAndGet().Select(r => r.BulkPrice.Value).OrderBy(b => b));
            Assert.Equal(new[] { "Metal zip", "Metal zip" }, page.PrepairAndGet().Select(r => r.Name));
            Assert.Equal(3, page.Total);
            Assert.Equal(rows.Select(r => r.TrimSupplierId), unsorted.PrepairAndGet().Select(r => r.TrimSupplierId));
        }

        /// <summary>
        /// Sizes filter by size type and need an order number, size areas name their size,
        /// conversions name their units, measures leave out ignored types, and surcharge items show
        /// the price and note of one artwork.
        /// </summary>
        [Fact]
        public void Sizes_units_conversions_and_surcharge_items_are_listed_for_the_company()
        {
            const int company = 556;
            var letters = Insert(new SizeType { CompanyId = company, Code = "LT", Name = "Letters" });
            var small = Insert(new Size { CompanyId = company, Code = "S", Name = "Small", SizeTypeId = letters.SizeTypeId, Stt = 1 });
            // Size 28 belongs to another size type and must be left out by the SizeTypeId filter
            // at 753.
            Insert(new Size { CompanyId = company, Code = "28", Name = "28", SizeTypeId = Insert(new SizeType { CompanyId = company, Code = "NB", Name = "Numbers" }).SizeTypeId, Stt = 2 });
            // A size without Stt is refused, and the exception names Stt (762).
            var unordered = Assert.Throws<ValidatorException>(() => new Size { CompanyId = company, Code = "M", Name = "Medium", SizeTypeId = letters.SizeTypeId }.Insert());
            var area = Insert(new SizeArea { CompanyId = company, SizeId = small.SizeId, Area = "10x10", FromQty = 1, ToQty = 100 });
            // Unit names are the code plus " unit"; the conversion reader's FromUnitName and
            // ToUnitName return the codes, KG6, G6 and LB6 (764).
            Unit NewUnit(string code) => Insert(new Unit { CompanyId = company, Code = code, Name = code + " unit", UnitType = Unit.Type.Weight, NumberType = Unit.Number.Numeric });
            var (kg, g, lb) = (NewUnit("KG6"), NewUnit("G6"), NewUnit("LB6"));
            // 1 kg converts to 1000 g and to 2.2046 lb; ordered by id, the gram conversion comes
            // first.
            var kgToG = Insert(new UnitConversion { CompanyId = company, FromUnitId = kg.UnitId, FromRate = 1, ToUnitId = g.UnitId, ToRate = 1000 });
            var kgToLb = Insert(new UnitConversion { CompanyId = company, FromUnitId = kg.UnitId, FromRate = 1, ToUnitId = lb.UnitId, ToRate = 2.2046m });
            foreach (var (name, type) in new[] { ("Decimal", UnitOfMeasurement.UnitTypes.Decimal), ("AQL 2.5", UnitOfMeasurement.UnitTypes.AQL), ("Grey scale", UnitOfMeasurement.UnitTypes.GrayScale) })
            {
                Insert(new UnitOfMeasurement { CompanyId = company, Name = name, UnitType = type });
            }

            // Glitter's surcharge belongs to artwork 5561 with price and note; Foil's belongs to
            // 5562 without a note.
            var (glitter, foil) = (Insert(new SurchargeItem { CompanyId = company, SurchargeItemName = "Glitter" }), Insert(new SurchargeItem { CompanyId = company, SurchargeItemName = "Foil" }));
            Insert(new TreatmentStrikeOffDetailArtWorkSurcharge { StyleTreatmentStrikeOffDetailArtWorkId = 5561, SurchargeItemId = glitter.SurchargeItemId, PriceSurcharge = 0.3m, Note = "Front" });
            Insert(new TreatmentStrikeOffDetailArtWorkSurcharge { StyleTreatmentStrikeOffDetailArtWorkId = 5562, SurchargeItemId = foil.SurchargeItemId, PriceSurcharge = 0.5m });

            var sizes = new Size.DataSource { CompanyId = company, SizeTypeId = letters.SizeTypeId }.PrepairAndGet();
            var fromKg = new UnitConversion.DataSource { CompanyId = company, FromUnitId = kg.UnitId, FieldOrder = "UnitConversionId" }.PrepairAndGet();
            // The Query form returns the kg-to-lb conversion without ToUnitName, which stays null
            // (765), while the DataSource form fills it.
            var toLb = new UnitConversion.Query { CompanyId = company, ToUnitId = lb.UnitId }.PrepairAndGet();
            // AQL and SampleSize are ignored; no SampleSize measure exists, so Decimal and Grey
            // scale remain, ordered by Name. UnitTypeName is the enum member's name, GrayScale,
            // not the measure's Name.
            var measures = new UnitOfMeasurement.Query { CompanyId = company, TypesIgnore = new List<UnitOfMeasurement.UnitTypes> { UnitOfMeasurement.UnitTypes.AQL, UnitOfMeasurement.UnitTypes.SampleSize }, FieldOrder = "Name" }.PrepairAndGet();
            // Ignoring AQL alone leaves 2 measures, and the SQL holds the ignored type as its
            // number in an e.UnitType <> condition (768).
            var notAql = new UnitOfMeasurement.Query { CompanyId = company, TypesIgnore = new List<UnitOfMeasurement.UnitTypes> { UnitOfMeasurement.UnitTypes.AQL } };
            var notAqlRows = notAql.PrepairAndGet();
            // Every surcharge item of the company is listed by name, each with the price and note
            // of its surcharge on artwork 5561 if it has one: Foil has none, so null and null;
            // Glitter has 0.3 and Front.
            var surcharges = new SurchargeItem.DataSourceForViewSurcharge { CompanyId = company, StyleTreatmentStrikeOffDetailArtWorkId = 5561, FieldOrder = "SurchargeItemName" }.PrepairAndGet();

            Assert.Equal((small.SizeId, "Letters"), (Assert.Single(sizes).SizeId, sizes[0].SizeTypeName));
            Assert.Equal("Stt", unordered.PropertyName);
            Assert.Equal((area.SizeAreaId, "S", "Small"), new SizeArea.Datasource { CompanyId = company }.PrepairAndGet().Select(a => (a.SizeAreaId, a.SizeCode, a.SizeName)).Single());
            Assert.Equal(new[] { (kgToG.UnitConversionId, "KG6", "G6", 1000m), (kgToLb.UnitConversionId, "KG6", "LB6", 2.2046m) }, fromKg.Select(c => (c.UnitConversionId, c.FromUnitName, c.ToUnitName, c.ToRate.Value)));
            Assert.Equal((kgToLb.UnitConversionId, (string)null), (Assert.Single(toLb).UnitConversionId, toLb[0].ToUnitName));
            Assert.Equal(new[] { ("Decimal", "Decimal"), ("Grey scale", "GrayScale") }, measures.Select(m => (m.Name, m.UnitTypeName)));
            Assert.Equal(2, notAqlRows.Count);
            Assert.Contains("e.UnitType <> 4", notAql.SqlQuery);
            Assert.Equal(new[] { ("Foil", (decimal?)null, (string)null), ("Glitter", 0.3m, "Front") }, surcharges.Select(i => (i.Name, i.PriceSurcharge, i.Note)));
        }

        /// <summary>
        /// Cut panel, POM basic, block and CMP templates list their lines with the names of what
        /// each line points to, and templates without a season or style category are refused.
        /// </summary>
        [Fact]
        public void Cut_panel_POM_and_CMP_templates_list_their_lines_with_the_names_they_point_to()
        {
            const int company = 557;
            var (tops, bottoms) = (Insert(new StyleCategory { CompanyId = company, Code = "TP", Name = "Tops" }), Insert(new StyleCategory { CompanyId = company, Code = "BT", Name = "Bottoms" }));
            var body = Insert(new Feature { CompanyId = company, Code = "BD", Name = "Body" });
            var shirt = Insert(new GarmentKind { CompanyId = company, Code = "SH", Name = "Shirt" });
            // Point makes a measuring point under the Body feature and the Shirt kind, described
            // as its code plus " width".
            Feature.Detail Point(string code) => Insert(new Feature.Detail { CompanyId = company, PomFeatureId = body.PomFeatureId, GarmentKindId = shirt.GarmentKindId, Code = code, Description = code + " width", MeasureDescription = "Across" });
            var (chest, waist) = (Point("CH"), Point("WA"));
            // An artwork position, with a Vietnamese and an English name, serves as the cut panel
            // the template lists at 823.
            var front = Insert(new ArtworkPosition { CompanyId = company, Code = "FR7", Name = "Thân trước", NameEng = "Front", PomFeatureId = body.PomFeatureId });
            var cutPanels = Insert(new TemplateCutPanel { CompanyId = company, Name = "Shirt panels", StyleCategoryId = tops.StyleCategoryId });
            Insert(new TemplateCutPanel.Detail { TemplateCutPanelId = cutPanels.TemplateCutPanelId, ArtworkPositionId = front.ArtworkPositionId, PanelQty = 2 });
            var basic = Insert(new TemplateBasic { CompanyId = company, Name = "Shirt POM", StyleCategoryId = tops.StyleCategoryId });
            Insert(new TemplateBasic { CompanyId = company, Name = "Pants POM", StyleCategoryId = bottoms.StyleCategoryId });
            // Lines are inserted in the order waist (Stt 2), chest (Stt 1), then -1 (Stt 3);
            // GetDetails returns CH then WA, in Stt order, and the line pointing at no feature
            // detail is not among them.
            foreach (var (point, stt) in new[] { (waist.PomFeatureDetailId, 2), (chest.PomFeatureDetailId, 1), (-1, 3) })
            {
                Insert(new TemplateBasic.Detail { PomTemplateBasicId = basic.PomTemplateBasicId, PomFeatureDetailId = point, Stt = stt });
            }

            var buyer = Insert(new Partner { CompanyId = company, Name = "Buyer 557", Code = "B7" });
            var season = Insert(new Season { CompanyId = company, Code = "FW25", Name = "Winter" });
            var letters = Insert(new SizeType { CompanyId = company, Code = "LT7", Name = "Letters" });
            var medium = Insert(new Size { CompanyId = company, Code = "M", Name = "Medium", SizeTypeId = letters.SizeTypeId, Stt = 2 });
            var inch = Insert(new Unit { CompanyId = company, Code = "IN7", Name = "Inch", UnitType = Unit.Type.Length, NumberType = Unit.Number.Numeric });
            // Block makes a block for this buyer, season, size type, medium size and inch; derived
            // refers to block through BlockRefId, and 0 means no reference.
            TemplateBlock Block(string name, int blockRef) => Insert(new TemplateBlock { CompanyId = company, Name = name, PartnerId = buyer.PartnerId, SeasonId = season.SeasonId, SizeTypeId = letters.SizeTypeId, StandardSizeId = medium.SizeId, StandardUnitId = inch.UnitId, BlockRefId = blockRef });
            var block = Block("Shirt block", 0);
            var derived = Block("Slim block", block.PomTemplateBlockId);
            // A block without SeasonId is refused, and the exception names SeasonId.
            var noSeason = Assert.Throws<ValidatorException>(() => new TemplateBlock { CompanyId = company, Name = "No season", PartnerId = buyer.PartnerId, SizeTypeId = letters.SizeTypeId, StandardSizeId = medium.SizeId, StandardUnitId = inch.UnitId }.Insert());
            // The line's RandomId 71 is repeated as DetailRandomId on its size row, read back at
            // 831.
            var chestLine = Insert(new TemplateBlock.Detail { PomTemplateBlockId = block.PomTemplateBlockId, PomFeatureDetailId = chest.PomFeatureDetailId, Tolerance = "0.5", Stt = 1, RandomId = 71 });
            // Value holds 21.5 and ValueRoot keeps the text "21 1/2" as written.
            Insert(new TemplateBlock.Detail.Size { PomTemplateBlockId = block.PomTemplateBlockId, PomTemplateBlockDetailId = chestLine.PomTemplateBlockDetailId, SizeId = medium.SizeId, Value = 21.5m, ValueRoot = "21 1/2", DetailRandomId = 71 });
            var machine = Insert(new Machine { CompanyId = company, Code = "SN", Name = "Single needle", MachineAreaId = 1 });
            var sewing = Insert(new CmpFeature { CompanyId = company, Code = "SW", Name = "Sewing" });
            var timing = Insert(new CmpOperationTiming { CompanyId = company, Code = "T1", Name = "Join shoulder", CmpOperationId = 1, CmpFeatureId = sewing.CmpFeatureId, MachineId = machine.MachineId, CmpProductGroupId = 1 });
            var cmp = Insert(new CmpTemplate { CompanyId = company, Name = "Shirt CMP", StyleCategoryId = tops.StyleCategoryId });
            // A CMP template without StyleCategoryId is refused, and the exception names
            // StyleCategoryId.
            var untyped = Assert.Throws<ValidatorException>(() => new CmpTemplate { CompanyId = company, Name = "No type" }.Insert());
            // Stt 2 has no timing (id 0) and Stt 1 has timing; read back in Stt order, the timed
            // line comes first, and the line without timing has a null timing name but still its
            // machine and feature names (833).
            foreach (var (stt, timed) in new[] { (2, 0), (1, timing.OperationTimingId) })
            {
                Insert(new CmpTemplate.Detail { CmpTemplateId = cmp.CmpTemplateId, CompanyId = company, Stt = stt, OperationTimingId = timed, MachineId = machine.MachineId, CmpFeatureId = sewing.CmpFeatureId, QtyOfTiming = 12 });
            }

            var panels = new TemplateCutPanel.Detail().GetDetails(cutPanels.TemplateCutPanelId);
            var topTemplates = new TemplateBasic.DataSource { CompanyId = company, StyleCategoryId = tops.StyleCategoryId }.PrepairAndGet();
            var points = new TemplateBasic.Detail().GetDetails(basic.PomTemplateBasicId);
            var blocks = new TemplateBlock.DataSource { CompanyId = company, PartnerId = buyer.PartnerId, FieldOrder = "PomTemplateBlockId" }.PrepairAndGet();
            var fromBlock = new TemplateBlock.DataSource { CompanyId = company, BlockRefId = block.PomTemplateBlockId }.PrepairAndGet();
            var blockLines = new TemplateBlock.Detail().GetDetails(block.PomTemplateBlockId);
            var blockSizes = new TemplateBlock.Detail.Size().GetDetails(block.PomTemplateBlockId);
            var cmps = new CmpTemplate.DataSource { CompanyId = company, StyleCategoryId = tops.StyleCategoryId }.PrepairAndGet();
            var operations = new CmpTemplate.Detail().GetDetails(cmp.CmpTemplateId);

            var panel = Assert.Single(panels);
            Assert.Equal((2, "FR7", "Thân trước", "Front", "Body"), (panel.PanelQty, panel.CutPanelCode, panel.Name, panel.NameEng, panel.PomFeatureName));
            Assert.Equal(("Shirt POM", "Tops"), (Assert.Single(topTemplates).Name, topTemplates[0].StyleCategoryName));
            Assert.Equal(new[] { ("CH", "CH width", "Body", "Shirt"), ("WA", "WA width", "Body", "Shirt") }, points.Select(d => (d.POMCode, d.Description, d.PomFeatureName, d.GarmentKindName)));
            Assert.Equal(new[] { "Shirt block", "Slim block" }, blocks.Select(b => b.Name));
            Assert.Equal(("Buyer 557", "Winter", "Letters", "Medium", "Inch"), (blocks[0].PartnerName, blocks[0].SeasonName, blocks[0].SizeTypeName, blocks[0].StandardSizeName, blocks[0].StandardUnitName));
            Assert.Equal(derived.PomTemplateBlockId, Assert.Single(fromBlock).PomTemplateBlockId);
            Assert.Equal(("SeasonId", "StyleCategoryId"), (noSeason.PropertyName, untyped.PropertyName));
            Assert.Equal(("CH", "0.5", "Body"), (Assert.Single(blockLines).POMCode, blockLines[0].Tolerance, blockLines[0].PomFeatureName));
            Assert.Equal(("21 1/2", 21.5m, 71), (Assert.Single(blockSizes).ValueRoot, blockSizes[0].Value.Value, blockSizes[0].DetailRandomId));
            Assert.Equal(("Shirt CMP", "Tops"), (Assert.Single(cmps).Name, cmps[0].StyleCategoryName));
            Assert.Equal(new[] { ("Join shoulder", "Single needle", "Sewing"), (null, "Single needle", "Sewing") }, operations.Select(o => (o.OperationTimingName, o.CmpMachineName, o.CmpFeatureName)));
        }

        /// <summary>
        /// Packing styles list with their style, sizes and shipment; marking a purchase order sent
        /// sets the flag and date once, and removing a shipment detail unlinks every packing style
        /// attached to it.
        /// </summary>
        [Fact]
        public void Packing_styles_list_their_style_and_shipment_and_are_sent_once_and_unlinked_from_a_shipment()
        {
            const int company = 558;
            var buyer = Insert(new Partner { CompanyId = company, Name = "Buyer 558", Code = "B8" });
            var po = Insert(new PurchaseOrder { CompanyId = company, Code = "PO-558", CFC = "C558", PartnerId = buyer.PartnerId, SeasonId = 1, WorkType = WorkTypes.Bulk, ReceiveDate = DateTime.Now.AddDays(30) });
            var sample = Insert(new ProcessType { Name = "Fit sample" });
            var shirts = Insert(new StyleCategory { CompanyId = company, Code = "SH8", Name = "Shirts" });
            var letters = Insert(new SizeType { CompanyId = company, Code = "LT8", Name = "Letters", Color = "#ff0", NameCode = "LT8 - Letters" });
            var navy = Insert(new Color { CompanyId = company, Code = "NV8", Name = "Navy", NameCode = "NV8 - Navy", ColorRGB = "#000080" });
            var style = Insert(new PurchaseOrder.Style { CompanyId = company, PurchaseOrderId = po.PurchaseOrderId, SkuNo = "SKU-558", WorkType = WorkTypes.Bulk, TargetPrice = 7.5m, ProcessTypeId = sample.ProcessTypeId, StyleCategoryId = shirts.StyleCategoryId, SizeTypeId = letters.SizeTypeId, ColorId = navy.ColorId });
            var france = Insert(new Nationality { Code = "FR558", ContinentId = 1 });
            Insert(new Nationality.Language { NationalityId = france.NationalityId, LanguageId = 1, NationName = "Pháp", NationalityName = "Pháp" });
            var shipment = Insert(new ShipmentInfor { CompanyId = company, PurchaseOrderId = po.PurchaseOrderId, NationalityId = france.NationalityId, Port = "Le Havre", Store = "ST-1", WarehouseName = "Paris DC" });
            var air = Insert(new ShipmentInfor.Detail { ShipmentInforId = shipment.ShipmentInforId, ShipmentCode = "SH-558", ShippingType = ShippingTypes.AIR });
            // Packing sets RandomId to the name's length (4, 5 and 12), distinct per packing;
            // split names main's RandomId as its parent. Shipped packings link to the shipment and
            // its air detail, the others carry 0 for both.
            PackingStyle Packing(string name, int styleId, int parent, bool breakDown, bool shipped) => Insert(new PackingStyle
            {
                CompanyId = company, PurchaseOrderId = po.PurchaseOrderId, StyleId = styleId, StyleShipping = name, RandomId = name.Length, RandomIdParent = parent, BreakDownQty = breakDown,
                ShipmentInforId = shipped ? shipment.ShipmentInforId : 0, ShipmentInforDetailId = shipped ? air.ShipmentInforDetailId : 0,
            });
            var main = Packing("Main", style.StyleId, 0, false, true);
            var split = Packing("Split", style.StyleId, main.RandomId, true, false);
            // Style -1 belongs to no style: the DataSource leaves orphan out (877), while
            // ForChangeRequest still lists it (883).
            var orphan = Packing("Orphan style", -1, 0, false, true);
            var medium = Insert(new Size { CompanyId = company, Code = "M8", Name = "Medium", SizeTypeId = letters.SizeTypeId, Stt = 1 });
            Insert(new PackingStyle.Size { CompanyId = company, PackingStyleId = main.PackingStyleId, PurchaseOrderId = po.PurchaseOrderId, StyleId = style.StyleId, SizeId = medium.SizeId, Quantity = 120 });
            Insert(new PackingStyle.Size { CompanyId = company, PackingStyleId = split.PackingStyleId, PurchaseOrderId = po.PurchaseOrderId, StyleId = style.StyleId, SizeId = medium.SizeId, Quantity = 30 });

            // Ordered by id: main, then split; split has no shipment, so its ShipmentCode is null
            // (881).
            var rows = new PackingStyle.DataSource { PurchaseOrderId = po.PurchaseOrderId, LanguageId = 1, FieldOrder = "PackingStyleId" }.PrepairAndGet();
            // ForList returns main alone, leaving out split, which has a parent and breaks its
            // quantity down, and orphan, which has no style.
            var listed = new PackingStyle.DataSource.ForList { PurchaseOrderId = po.PurchaseOrderId, LanguageId = 1 }.PrepairAndGet();
            var forChange = new PackingStyle.DataSource.ForChangeRequest { PurchaseOrderId = po.PurchaseOrderId, FieldOrder = "PackingStyleId" }.PrepairAndGet();
            var sizes = new PackingStyle.Size.DataSource { PackingStyleId = main.PackingStyleId }.PrepairAndGet();
            // GetDetails here takes the purchase order's id and returns both size rows, 30 and
            // 120.
            var orderSizes = new PackingStyle.Size().GetDetails(po.PurchaseOrderId);
            var styleSizes = new PackingStyle.Size.DataSource.ForChangeRequest { StyleId = style.StyleId }.PrepairAndGet();
            // Sent builds the statement and Exe runs it; every packing of the order, all 3 rows,
            // gets the flag and today's date (887 and 888).
            new PackingStyle.StoreSent { PurchaseOrderId = po.PurchaseOrderId }.Sent().Exe();
            var sent = SqlServerReplacement.Rows("SELECT PackingStyleId, SentToPackingAndShipping, SentDate FROM [ERP.Destinations.PackingStyles] WHERE CompanyId = @p0 ORDER BY PackingStyleId", company);
            // main's date is moved to a fixed past date; the second Sent must keep it (889), so a
            // packing already sent keeps its first date.
            SqlServerReplacement.Rows("UPDATE [ERP.Destinations.PackingStyles] SET SentDate = @p0 WHERE PackingStyleId = @p1", new DateTime(2025, 1, 2), main.PackingStyleId);
            new PackingStyle.StoreSent { PurchaseOrderId = po.PurchaseOrderId }.Sent().Exe();
            // Removing the air detail clears ShipmentInforId and ShipmentInforDetailId of main and
            // orphan; split had 0 already, so 3 rows end unlinked (890).
            new PackingStyle.StoreRemoveShipmentInfor { ShipmentInforDetailId = air.ShipmentInforDetailId }.Remove().Exe();
            var after = new PackingStyle.DataSource { PurchaseOrderId = po.PurchaseOrderId }.PrepairAndGet().Single(r => r.PackingStyleId == main.PackingStyleId);
            var unlinked = SqlServerReplacement.Rows("SELECT COUNT(*) FROM [ERP.Destinations.PackingStyles] WHERE CompanyId = @p0 AND ShipmentInforId = 0 AND ShipmentInforDetailId = 0", company);

            Assert.Equal(new[] { main.PackingStyleId, split.PackingStyleId }, rows.Select(r => r.PackingStyleId));
            var r0 = rows[0];
            Assert.Equal(("SKU-558", "Bulk", 7.5m, "Fit sample", "Shirts", "Letters", "LT8", "#ff0", "LT8 - Letters"), (r0.SkuNo, r0.WorkTypeName, r0.TargetPrice.Value, r0.ProcessTypeName, r0.StyleCategoryName, r0.SizeTypeName, r0.SizeTypeCode, r0.SizeTypeColor, r0.SizeTypeNameCode));
            Assert.Equal(("Navy", "NV8", "NV8 - Navy", "#000080", "SH-558", "AIR", "Le Havre", "ST-1", "Paris DC", "Pháp"), (r0.ColorName, r0.ColorCode, r0.ColorNameCode, r0.ColorRGB, r0.ShipmentCode, r0.ShippingTypeName, r0.Port, r0.Store, r0.WarehouseName, r0.NationName));
            Assert.Equal((string)null, rows[1].ShipmentCode);
            Assert.Equal((main.PackingStyleId, "PO-558", "C558"), (Assert.Single(listed).PackingStyleId, listed[0].POCode, listed[0].POCFC));
            Assert.Equal(new[] { main.PackingStyleId, orphan.PackingStyleId }, forChange.Select(r => r.PackingStyleId));
            Assert.Equal(("Medium", "M8", 120m), (Assert.Single(sizes).SizeName, sizes[0].SizeCode, sizes[0].Quantity.Value));
            Assert.Equal(new[] { 30m, 120m }, orderSizes.Select(z => z.Quantity.Value).OrderBy(q => q));
            Assert.Equal(2, styleSizes.Count);
            Assert.All(sent.Rows.Cast<System.Data.DataRow>(), row => Assert.Equal((true, DateTime.Today), (Convert.ToBoolean(row["SentToPackingAndShipping"]), ((DateTime)row["SentDate"]).Date)));
            Assert.Equal(3, sent.Rows.Count);
            Assert.Equal((true, new DateTime(2025, 1, 2), 0, 0), (after.SentToPackingAndShipping, after.SentDate.Value, after.ShipmentInforId, after.ShipmentInforDetailId));
            Assert.Equal(3L, Convert.ToInt64(unlinked.Rows[0][0]));
        }

        /// <summary>
        /// The timeline returns an object's entries of one type, the later-inserted first, a page
        /// at a time, and the worker queue lists only the waiting jobs of the company.
        /// </summary>
        [Fact]
        public void Timeline_gives_the_latest_entries_of_an_object_page_by_page_and_the_worker_queue_its_waiting_jobs()
        {
            const int company = 559;
            // All entries share one date, so their order comes from the ids; Time reads back as
            // the hour and minute of that date, 14:30.
            Timeline Entry(int objectId, ObjectType type, string title) => Insert(new Timeline { CompanyId = company, ObjectId = objectId, ObjectType = type, Title = title, Date = new DateTime(2025, 5, 6, 14, 30, 0), UserId = 9 });
            var created = Entry(42, ObjectType.IPO_Fabric, "Created");
            var sent = Entry(42, ObjectType.IPO_Fabric, "Sent");
            var approved = Entry(42, ObjectType.IPO_Fabric, "Approved");
            // Entries of another type and of another object, which neither page may return.
            Entry(42, ObjectType.IPO_Trim, "Other type");
            Entry(43, ObjectType.IPO_Fabric, "Other object");
            // One job per state; only the Waiting one is listed (915).
            WorkerProcess Job(WorkerProcess.Type type, WorkerProcess.State state) => Insert(new WorkerProcess { CompanyId = company, ProcessType = type, ProcessState = state, JsonData = "{\"StyleId\":5}", Date = DateTime.Now });
            var waiting = Job(WorkerProcess.Type.CostingSheet, WorkerProcess.State.Waiting);
            Job(WorkerProcess.Type.CMP, WorkerProcess.State.Completed);
            Job(WorkerProcess.Type.POM, WorkerProcess.State.Error);

            // Pages of 2, with 0 as the cursor for the first page: approved, then sent.
            var top = Timeline.Db.Get(company, 42, ObjectType.IPO_Fabric, 2, 0);
            // The last id of the first page as the cursor gives the entries older than it, here
            // only created.
            var next = Timeline.Db.Get(company, 42, ObjectType.IPO_Fabric, 2, top.Last().TimelineId);
            var jobs = new WorkerProcess.DataSource { CompanyId = company }.PrepairAndGet();

            Assert.Equal(new[] { approved.TimelineId, sent.TimelineId }, top.Select(t => t.TimelineId));
            Assert.Equal(("Approved", "14:30", 9, ObjectType.IPO_Fabric), (top[0].Title, top[0].Time, top[0].UserId, top[0].ObjectType));
            Assert.Equal(created.TimelineId, Assert.Single(next).TimelineId);
            Assert.Equal((waiting.Id, WorkerProcess.Type.CostingSheet, "{\"StyleId\":5}"), (Assert.Single(jobs).Id, jobs[0].ProcessType, jobs[0].JsonData));
        }

        /// <summary>
        /// Currencies have no company id; each test passes codes of its own.
        /// </summary>
        private static Currency NewCurrency(string code, string name)
        {
            return Insert(new Currency { Code = code, Name = name });
        }

        /// <summary>
        /// FabricOf names the fabric by its code and uses id 1 for every lookup the test doesn't
        /// read, with a weight of 160.
        /// </summary>
        private static ConfigFabric FabricOf(int company, string code)
        {
            return Insert(new ConfigFabric { CompanyId = company, Code = code, Name = code, UnitId = 1, KindOfFabricId = 1, FabricStructureId = 1, FabricCompositionId = 1, FabricYarnId = 1, Weight = 160, WeaveParameterId = 1, FabricColorId = 1 });
        }

        /// <summary>A supplier's quote of a fabric, with the fields its validation requires.</summary>
        private static ConfigFabric.FabricSupplier Quote(int company, int fabricId, int partnerId, string name)
        {
            // Nationality 1 and the fixed cut width, MOC, shrinkage and quote date fill the fields
            // the insert needs; tests that read the nation or expiry set them afterwards and call
            // Update.
            return Insert(new ConfigFabric.FabricSupplier { CompanyId = company, FabricId = fabricId, PartnerId = partnerId, Name = name, NationalityId = 1, CutWidth = 150, MOC = 300, Shrinkage = 2, PriceQuotedDate = new DateTime(2025, 1, 1) });
        }
    }
}
