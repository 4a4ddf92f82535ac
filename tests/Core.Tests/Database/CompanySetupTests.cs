using System;
using System.Linq;
using Core.Business.Entities;
using Xunit;

namespace Core.Tests.Database
{
    /// <summary>Jobs 18–23: a company's set-up, through MainDb against the SQL Server replacement.</summary>
    [Collection("Database")]
    public class CompanySetupTests
    {
        [Fact]
        public void Holidays_of_a_month_are_listed_for_the_company()
        {
            foreach (var (company, day) in new[] { (18, 10), (18, 20), (18, 40), (19, 11) })
            {
                new Holiday { CompanyId = company, Name = "Day " + day, Date = new DateTime(2025, 1, 1).AddDays(day), Year = 2025, Month = day < 31 ? 1 : 2 }.Insert();
            }

            var holidays = new Holiday.DataSource { CompanyId = 18, Year = 2025, Month = 1, FieldOrder = "Date", Dir = "desc" };
            var list = holidays.PrepairAndGet();

            Assert.Equal(new[] { "Day 20", "Day 10" }, list.Select(h => h.Name));
            Assert.Equal(2, holidays.Total);
            Assert.Contains("e.Year = 2025 AND e.Month = 1", holidays.SqlQuery);
        }
    }
}
