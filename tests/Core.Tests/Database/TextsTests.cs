/*
 * Reads texts back through the business layer and compares them as strings. It covers the message
 * texts of a refused Size write, resolved by code through Const.Data, and company labels merged
 * over the base company's labels for one language. It also covers languages ordered by Stt, and
 * the mappers and field converters that turn stored audit-log values into names, dates and enum
 * labels. Each test inserts its own rows before reading. The Labels subclass exposes the inherited
 * cache loader so a test can load one company's labels directly. xUnit does not run tests of the
 * Database collection in parallel with each other.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Attributes.Validators;
using Core.Business;
using Core.Business.Caches;
using Core.Business.Entities;
using Core.Business.Entities.Admin;
using Core.Business.Entities.ERP.Configs;
using Core.Business.Entities.Log;
using Core.Business.Enums;
using Core.Business.Mappers;
using Core.Exceptions;
using Core.Tests.Business;
using Xunit;

namespace Core.Tests.Database
{
    /// <summary>Message texts of a refused write, labels, languages and audit-log texts, as read from the database.</summary>
    [Collection("Database")]
    public class TextsTests
    {
        /// <summary>The company whose labels are the base set (appSettings CompanyFullPermission).</summary>
        private const int FullPermission = 100;

        /// <summary>
        /// Language id the label test writes and loads under. That test also stores a label under
        /// language 902, which must not show in this language's set.
        /// </summary>
        private const int Vietnamese = 901;

        /// <summary>
        /// The labels a company's cache is loaded with. (CacheByWebCacheFactory keeps them in HttpRuntime.Cache, and
        /// under Mono a domain that has used System.Web reads no appSettings, which LoadForCache needs.)
        /// </summary>
        private sealed class Labels : CacheLabelItem
        {
            /// <summary>
            /// Exposes the inherited LoadForCache, which returns labels keyed by lexicon. The
            /// CompanyId and LanguageId set on the instance choose which labels are loaded.
            /// </summary>
            public Dictionary<string, LabelItemForCache> Load() => LoadForCache();
        }

        /// <summary>
        /// Adds one label value per pair for the given company and language. An existing Label row
        /// with the same lexicon is reused, so values of several companies hang under one lexicon.
        /// </summary>
        private static void NewLabels(int company, int language, params (string Lexicon, string Value)[] labels)
        {
            foreach (var (lexicon, value) in labels)
            {
                var label = Label.Inst.SelectToList(l => l.Lexicon == lexicon).FirstOrDefault();
                // FirstOrDefault gives null for a lexicon not seen before. A new Label row is then
                // inserted first so its LabelId can key the item.
                if (label == null)
                {
                    label = new Label { Lexicon = lexicon };
                    label.Insert();
                }

                new Label.Item { LabelId = label.LabelId, CompanyId = company, LanguageId = language, Value = value }.Insert();
            }
        }

        [Fact]
        public void A_refused_write_names_each_broken_rule_in_its_message_text_and_leaves_the_row()
        {
            // Starts from a valid stored size, so the refused Update below has a row it must leave
            // as it was.
            var size = new Size { CompanyId = 122, Code = "M", Name = "Medium", SizeTypeId = 2, Stt = 1 };
            size.Insert();

            // Breaks three rules at once: Code is 51 characters, one over the 50 in the message.
            // Name holds only whitespace, which counts as missing. SizeTypeId 0 counts as nothing
            // chosen.
            size.Code = new string('X', 51);
            size.Name = " ";
            size.SizeTypeId = 0;
            // Each error carries a message code and format arguments. The text is looked up by
            // code in Const.Data and formatted with those arguments, and the errors come in the
            // order Code, Name, SizeTypeId.
            Assert.Equal(new[] { "Size Code phải nhỏ hơn 50 ký tự", "Size Name is required", "Vui lòng chọn Size Type" },
                EntityValidator.GetErrors(size).Select(e => string.Format(Const.Data[e.Code].Value, e.Args)));
            // Update throws on a broken rule, and the exception names Code, the first of the
            // three.
            Assert.Equal("Code", Assert.Throws<ValidatorException>(() => size.Update()).PropertyName);
            // An insert with no Name is refused the same way, so no "L" row is stored.
            Assert.Throws<ValidatorException>(() => new Size { CompanyId = 122, Code = "L", SizeTypeId = 2, Stt = 1 }.Insert());

            // Reads the table with raw SQL, past the entity layer. It shows that only the first
            // row exists for company 122 and that it still holds M, Medium, 2.
            var rows = SqlServerReplacement.Rows("SELECT Code, Name, SizeTypeId FROM [ERP.Configs.Sizes] WHERE CompanyId = 122");
            Assert.Equal(new[] { "M Medium 2" }, rows.Rows.Cast<System.Data.DataRow>().Select(r => $"{r[0]} {r[1]} {r[2]}"));
        }

        [Fact]
        public void A_company_sees_the_base_labels_of_its_language_under_its_own()
        {
            // Base company 100 gives save and cancel in language 901. Company 121 overrides save
            // and adds a lexicon of its own. Company 123 overrides cancel, which no other company
            // may see.
            NewLabels(FullPermission, Vietnamese, ("eng.save", "Lưu"), ("eng.cancel", "Hủy"));
            NewLabels(FullPermission, 902, ("eng.save", "Save"));
            NewLabels(121, Vietnamese, ("eng.save", "Ghi"), ("eng.own", "Riêng"));
            NewLabels(123, Vietnamese, ("eng.cancel", "Thôi"));

            // Loads the labels of companies 121, 0 and the base company inside OwnDomain.Run. Only
            // lexicons starting with "eng." are kept, so labels written by other tests do not
            // change the result.
            var labels = OwnDomain.Run(() => new[] { 121, 0, FullPermission }
                .Select(company => string.Join(", ", new Labels { CompanyId = company, LanguageId = Vietnamese }.Load()
                    .Where(l => l.Key.StartsWith("eng.")).OrderBy(l => l.Key).Select(l => $"{l.Key}={l.Value.Value}")))
                .ToArray());

            // Company 121 gets its own save and own label plus the base cancel. Company 0 and the
            // base company both get the plain base set, so an unknown company falls back to the
            // base.
            Assert.Equal(new[]
            {
                "eng.cancel=Hủy, eng.own=Riêng, eng.save=Ghi",
                "eng.cancel=Hủy, eng.save=Lưu",
                "eng.cancel=Hủy, eng.save=Lưu",
            }, labels);
        }

        [Fact]
        public void Languages_come_in_their_display_order()
        {
            // Inserted out of Stt order, so the result shows ordering by Stt 1, 2, 3 rather than
            // by insert order or by name.
            new Language { Name = "Eng Tiếng Việt", Flag = "vn", Stt = 2 }.Insert();
            new Language { Name = "Eng English", Flag = "gb", Stt = 1 }.Insert();
            new Language { Name = "Eng Deutsch", Flag = "de", Stt = 3 }.Insert();

            Assert.Equal(new[] { "Eng English gb", "Eng Tiếng Việt vn", "Eng Deutsch de" },
                Language.GetLanguages().Where(l => l.Name.StartsWith("Eng ")).Select(l => $"{l.Name} {l.Flag}"));
        }

        [Fact]
        public void Audit_log_values_are_shown_as_names_dates_and_enum_labels()
        {
            // The company row is written with raw SQL. The mapper must then find its name by id,
            // whether the id comes as int or as string.
            SqlServerReplacement.Rows("INSERT INTO Companies (CompanyId, Name) VALUES (120, N'Engine Company 120')");
            var weak = new WeakPassword { Password = "eng_abc123" };
            weak.Insert();

            // An id of 0 and DBNull both map to an empty string.
            Assert.Equal(new[] { "Engine Company 120", "Engine Company 120", string.Empty, string.Empty },
                new object[] { 120, "120", 0, DBNull.Value }.Select(new CompanyMapper().DoMap));
            Assert.Equal(new[] { "eng_abc123", string.Empty }, new object[] { weak.WeakPasswordId, 0 }.Select(new EntityMapper<WeakPassword>().DoMap));
            // Dates show as day/month/year without the time: 5 March 2024 at 14:00 gives
            // 05/03/2024.
            Assert.Equal("05/03/2024", new DateMapper().DoMap(new DateTime(2024, 3, 5, 14, 0, 0)));
            // EnumMapper takes int and byte alike: 1 and byte 0 give their DateViewReport labels,
            // while 7 and null give empty.
            Assert.Equal(new[] { "Xem theo quý", "Xem theo tháng", string.Empty, string.Empty },
                new object[] { 1, (byte)0, 7, null }.Select(new EnumMapper<DateViewReport>().DoMap));

            var service = new MainDb.Service();
            // The default converter looks up the name of an entity of Type by id through the
            // service. An id of 0 yields empty.
            Assert.Equal("eng_abc123", new FieldConverter.Default { Type = typeof(WeakPassword) }.GetName(weak.WeakPasswordId, service));
            Assert.Equal(string.Empty, new FieldConverter.Default { Type = typeof(WeakPassword) }.GetName(0, service));
            Assert.Equal(string.Empty, new FieldConverter.Default { Type = typeof(Language) }.GetName(1, service)); // shows no name
            // Unlike EnumMapper, the enum converter returns the number as text for 7 instead of
            // empty.
            Assert.Equal(new[] { "Xem theo quý", "7" }, new[] { 1, 7 }.Select(v => new FieldConverter.Enum { Type = typeof(DateViewReport) }.GetName(v, service)));
        }
    }
}
