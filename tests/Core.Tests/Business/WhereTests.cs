/*
 * Builds data sources whose filter properties carry [Where.*] attributes, calls Prepair on each
 * and compares the Sql.Wheres list it fills with the expected SQL fragments. The three filter
 * classes cover three groups: equality; comparison operators; and list, LIKE, function and
 * company-tree filters. Each test first shows which unset values add nothing, then sets every
 * property to show the fragment and literal format each type gets. Fragments come out in the order
 * the properties are declared.
 */
using System;
using System.Collections.Generic;
using Core.Business.Entities;
using Core.Business.Services;
using Xunit;

namespace Core.Tests.Business
{
    /// <summary>
    /// The WHERE fragments the [Where.*] attributes of a data source's filter properties add when it is prepared.
    /// </summary>
    public class WhereTests
    {
        /// <summary>
        /// A byte-backed enum is written as its number, so Open gives e.State = 2.
        /// </summary>
        public enum State : byte { None = 0, Open = 2 }

        public enum Kind { None = 0, Fabric = 3, Trim = 4 }

        /// <summary>
        /// Properties without AllowDefault are skipped at their default (0, None, DateTime.MinValue
        /// or null), but the bool Activated is written even as false, as e.Activated = 0.
        /// </summary>
        public class EqualFilters : DataSourceAuto<Holiday>
        {
            [Where.Equal] public int Year { get; set; }
            [Where.Equal] public decimal Rate { get; set; }
            [Where.Equal] public byte Level { get; set; }
            [Where.Equal] public State State { get; set; }
            [Where.Equal] public Kind Kind { get; set; }
            [Where.Equal] public DateTime Date { get; set; }
            [Where.Equal] public DateTime? Until { get; set; }
            [Where.Equal] public int? ParentId { get; set; }
            [Where.Equal] public bool Activated { get; set; }
            [Where.Equal] public string Name { get; set; }
            /// <summary>
            /// The first argument replaces the e alias and Field replaces the column, giving p.Code
            /// = N'P1' instead of e.PartnerCode.
            /// </summary>
            [Where.Equal("p", Field = "Code")] public string PartnerCode { get; set; }
            [Where.Equal(AllowDefault = true)] public int Month { get; set; }
            [Where.Equal(AllowDefault = true)] public Kind KindOrNone { get; set; }
            /// <summary>
            /// With AllowDefault an empty string is compared as IS NULL instead of being skipped.
            /// </summary>
            [Where.Equal(AllowDefault = true)] public string Note { get; set; }
        }

        public class ComparisonFilters : DataSourceAuto<Holiday>
        {
            [Where.NotEqual(Field = "Year")] public int NotYear { get; set; }
            [Where.Greater(Field = "Year")] public int AfterYear { get; set; }
            [Where.GreaterOrEqual(Field = "Date")] public DateTime From { get; set; }
            [Where.Lesser(Field = "Month")] public int BeforeMonth { get; set; }
            [Where.LesserOrEqual(Field = "Date")] public DateTime To { get; set; }
            /// <summary>
            /// With AllowDefault an empty string becomes IS NOT NULL, the NotEqual counterpart of
            /// Equal's IS NULL.
            /// </summary>
            [Where.NotEqual(AllowDefault = true)] public string BorderColor { get; set; }
        }

        public class ListFilters : DataSourceAuto<Holiday>
        {
            [Where.In(Field = "HolidayId")] public List<int> Ids { get; set; }
            [Where.In(Field = "Year")] public List<int> Years { get; set; }
            [Where.In(Field = "Name")] public List<string> Names { get; set; }
            [Where.In(Field = "Kind")] public List<Kind> Kinds { get; set; }
            [Where.In(Field = "Month")] public List<int> Months { get; set; }
            [Where.NotIn(Field = "Month")] public List<int> NotMonth { get; set; }
            [Where.NotIn(Field = "Year")] public List<int> NotYears { get; set; }
            [Where.Like] public string Name { get; set; }
            [Where.Like(Field = "BorderColor")] public string Border { get; set; }
            /// <summary>
            /// Func's text follows the column, with {0} replaced by the value, so Kind.Fabric gives
            /// HolidayId IN (SELECT ... f_Holidays_OfKind(3)); Kind.None adds nothing.
            /// </summary>
            [Where.Func(Field = "HolidayId", Func = "IN (SELECT HolidayId FROM dbo.f_Holidays_OfKind({0}))")] public Kind OfKind { get; set; }
            [Where.Func(Field = "Year", Func = "= dbo.f_Year({0})")] public int OfYear { get; set; }
            /// <summary>
            /// The value goes into a fixed subquery over dbo.f_GetCompanyId_InParent, so 7 gives
            /// CompanyId IN (SELECT CompanyId FROM dbo.f_GetCompanyId_InParent(7)).
            /// </summary>
            [Where.InTreeCompany(Field = "CompanyId")] public int InCompany { get; set; }
        }

        /// <summary>
        /// Prepair is what fills source.Sql.Wheres, so it must run before the list is read.
        /// </summary>
        private static List<string> Wheres(DataSourceAuto<Holiday> source)
        {
            source.Prepair();
            return source.Sql.Wheres;
        }

        [Fact]
        public void Equal_FiltersOnNumbersEnumsAndDatesOnlyWhenSet_AndWritesEachTypeAsSql()
        {
            Assert.Equal(new[] { "e.Activated = 0", "e.Month = 0", "e.KindOrNone = 0", "e.Note IS NULL" },
                Wheres(new EqualFilters { Note = string.Empty }));

            // Dates are written as quoted yyyy-MM-dd HH:mm:ss, decimals without trailing zeros
            // (12m as 12) and bools as 1 or 0. Strings are written as N'…' with a single quote
            // doubled. A nullable int set to 0 is written, unlike a plain int at 0.
            Assert.Equal(new[]
            {
                "e.Year = 2024", "e.Rate = 12", "e.Level = 3", "e.State = 2", "e.Kind = 3",
                "e.Date = '2024-02-10 08:05:09'", "e.Until = '2024-12-31 23:59:00'", "e.ParentId = 0",
                "e.Activated = 1", "e.Name = N'Tết O''Neil'", "p.Code = N'P1'",
                "e.Month = 2", "e.KindOrNone = 4", "e.Note = N'x'",
            }, Wheres(new EqualFilters
            {
                Year = 2024, Rate = 12m, Level = 3, State = State.Open, Kind = Kind.Fabric,
                Date = new DateTime(2024, 2, 10, 8, 5, 9), Until = new DateTime(2024, 12, 31, 23, 59, 0), ParentId = 0,
                Activated = true, Name = "Tết O'Neil", PartnerCode = "P1",
                Month = 2, KindOrNone = Kind.Trim, Note = "x",
            }));
        }

        [Fact]
        public void Comparisons_UseTheirOperator_AndSkipUnsetValuesLikeEqual()
        {
            Assert.Equal(new[] { "e.BorderColor IS NOT NULL" }, Wheres(new ComparisonFilters { BorderColor = string.Empty }));

            Assert.Equal(new[]
            {
                "e.Year <> 2023", "e.Year > 2020", "e.Date >= '2024-01-01 00:00:00'", "e.Month < 7",
                "e.Date <= '2024-06-30 00:00:00'", "e.BorderColor <> N'red'",
            }, Wheres(new ComparisonFilters
            {
                NotYear = 2023, AfterYear = 2020, From = new DateTime(2024, 1, 1), BeforeMonth = 7,
                To = new DateTime(2024, 6, 30), BorderColor = "red",
            }));
        }

        [Fact]
        public void InLikeFuncAndCompanyTree_WriteTheirFragments_AndSkipEmptyValues()
        {
            // None of these adds a fragment: an empty list, an empty LIKE text or a None enum for
            // Func. Every other property stays at its default.
            Assert.Empty(Wheres(new ListFilters { Ids = new List<int>(), Name = string.Empty, OfKind = Kind.None }));

            // A one-item list collapses to = for In and <> for NotIn, as Months {1} and NotMonth
            // {2} show. Longer lists become IN or NOT IN with comma-separated literals, and LIKE
            // wraps the text in % on both sides.
            Assert.Equal(new[]
            {
                "e.HolidayId = 5", "e.Year IN (2023,2024)", "e.Name IN (N'O''Neil',N'Tết')", "e.Kind IN (3,4)",
                "e.Month = 1", "e.Month <> 2", "e.Year NOT IN (2020,2021)",
                "e.Name LIKE N'%O''Ne%'", "e.BorderColor LIKE N'%#f0%'",
                "e.HolidayId IN (SELECT HolidayId FROM dbo.f_Holidays_OfKind(3))", "e.Year = dbo.f_Year(2024)",
                "e.CompanyId IN (SELECT CompanyId FROM dbo.f_GetCompanyId_InParent(7))",
            }, Wheres(new ListFilters
            {
                Ids = new List<int> { 5 }, Years = new List<int> { 2023, 2024 }, Names = new List<string> { "O'Neil", "Tết" },
                Kinds = new List<Kind> { Kind.Fabric, Kind.Trim }, Months = new List<int> { 1 }, NotMonth = new List<int> { 2 },
                NotYears = new List<int> { 2020, 2021 }, Name = "O'Ne", Border = "#f0", OfKind = Kind.Fabric, OfYear = 2024,
                InCompany = 7,
            }));
        }
    }
}
