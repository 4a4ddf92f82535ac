/*
 * Checks that ReportTrimList.Data.Format turns a flat list of trim-list rows into grouped report
 * data. It uses seven rows built by Row, spread over two styles, two colours and three suppliers,
 * and compares the groups with the rows expected in each place. It then checks that an empty list
 * yields empty collections and an empty season text.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Business.Entities.ERP.PO;
using Xunit;
using Item = Core.Business.Entities.ERP.PO.ReportTrimList.Item;

namespace Core.Tests.Erp
{
    public class ReportTrimListFormatTests
    {
        /// <summary>
        /// The flat trim-list rows split into colours, styles with their sizes, sizes, the season, job and
        /// merchandiser texts, and suppliers (highest rating row; per-colour item codes for consumption and
        /// trim-list kinds, which come first).
        /// </summary>
        [Fact]
        public void Format_groups_rows_into_styles_sizes_colours_and_suppliers()
        {
            // r1 and r2 are supplier 70, style 1 and colour 5 with sizes 100 and 101. r2 has the
            // higher rating (3 against 1.5), so the test expects r2 as supplier 70's Rating row.
            var r1 = Row(70, style: 1, styleSize: 11, size: 100, color: 5, rating: 1.5m, season: 1, seasonCode: "SS26", job: "J1", mer: "ann");
            var r2 = Row(70, style: 1, styleSize: 12, size: 101, color: 5, rating: 3m, season: 1, seasonCode: "SS26", job: "J1", mer: "ann");
            // r3 to r5 are supplier 80 trim-list rows. r3 and r4 both carry X1 on colour 5, so the
            // expected text "X1,X2" lists each code once, in the order it first appears.
            var r3 = Row(80, style: 1, styleSize: 11, size: 100, color: 5, itemCode: "X1", trimList: true);
            var r4 = Row(80, style: 1, styleSize: 12, size: 101, color: 5, itemCode: "X1", trimList: true);
            var r5 = Row(80, style: 1, styleSize: 11, size: 100, color: 5, itemCode: "X2", trimList: true);
            // r6 opens style 2 and colour 6 with its own season, job and merchandiser values,
            // which the test expects joined with commas after style 1's values.
            var r6 = Row(70, style: 2, styleSize: 21, size: 100, color: 6, season: 2, seasonCode: "AW26", job: "J2", mer: "bob");
            var r7 = Row(90, style: 2, styleSize: 21, size: 100, color: 6, itemCode: "Z9", consumption: true);

            var data = ReportTrimList.Data.Format(new List<Item> { r1, r2, r3, r4, r5, r6, r7 });

            // Each colour and each style is expected to be represented by its first row, in input
            // order.
            Assert.Equal(new[] { r1, r6 }, data.Colors);
            Assert.Equal(new[] { r1, r6 }, data.Styles.Select(s => s.Item));
            Assert.Equal(new[] { r1, r2 }, data.Styles[0].Sizes);
            Assert.Equal(new[] { r6 }, data.Styles[1].Sizes);
            // The keys are sorted here because the dictionary's order is not part of the
            // expectation.
            Assert.Equal(new[] { 100, 101 }, data.Sizes.Keys.OrderBy(k => k));
            // Size 101 occurs in r2 and r4, and the first of them, r2, is the expected item.
            Assert.Same(r2, data.Sizes[101].Item);
            Assert.Equal("SS26,AW26", data.Season);
            Assert.Equal("J1,J2", data.JobNumber);
            Assert.Equal("ann,bob", data.MerUserName);

            // Expected order 80, 90, 70: the trim-list and consumption suppliers come ahead of the
            // plain supplier, and among themselves keep input order.
            Assert.Equal(new[] { 80, 90, 70 }, data.TrimSuppliers.Select(t => t.Item.TrimSupplierId));
            var byColour = data.TrimSuppliers[0];
            Assert.True(byColour.HasColor);
            Assert.Same(r3, byColour.Item);
            Assert.Equal("X1,X2", byColour.Colors[5].ItemCode);
            // Supplier 80 has no row on colour 6, yet it still has an entry for that colour, with
            // an empty item code.
            Assert.Equal(string.Empty, byColour.Colors[6].ItemCode);
            // The colour entry's Item is the colour's first row, r1, not a supplier-80 row.
            Assert.Same(r1, byColour.Colors[5].Item);
            Assert.Equal("Z9", data.TrimSuppliers[1].Colors[6].ItemCode);
            var plain = data.TrimSuppliers[2];
            Assert.False(plain.HasColor);
            Assert.Null(plain.Colors);
            Assert.Same(r1, plain.Item);
            Assert.Same(r2, plain.Rating);

            var empty = ReportTrimList.Data.Format(new List<Item>());
            Assert.Empty(empty.Colors);
            Assert.Empty(empty.Styles);
            Assert.Empty(empty.Sizes);
            Assert.Empty(empty.TrimSuppliers);
            Assert.Equal(string.Empty, empty.Season);
        }

        /// <summary>
        /// The season, job and merchandiser defaults repeat r1's values, so rows built without them
        /// add nothing new to the joined texts. r7 is such a row: it keeps season 1, and Season
        /// stays "SS26,AW26".
        /// </summary>
        private static Item Row(int supplier, int style, int styleSize, int size, int color, string itemCode = null, decimal? rating = null,
            bool trimList = false, bool consumption = false, int season = 1, string seasonCode = "SS26", string job = "J1", string mer = "ann")
        {
            return new Item
            {
                TrimSupplierId = supplier, StyleId = style, StyleSizeId = styleSize, SizeId = size, StyleColorId = color, ItemCode = itemCode,
                RatingValue = rating, IsTrimList = trimList, IsComsumption = consumption, SeasonId = season, SeasonCode = seasonCode,
                JobNumber = job, MerUserName = mer,
            };
        }
    }
}
