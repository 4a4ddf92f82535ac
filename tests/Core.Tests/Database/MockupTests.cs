using System;
using System.Linq;
using Core.Exceptions;
using Core.Business.Entities.CRM;
using Core.Business.Entities.ERP.Configs;
using Core.Business.Entities.ERP.Mockups;
using Core.Business.Entities.ERP.Treatments.Mockup;
using Core.Business.Entities.ERP.Treatments.Mockups;
using Xunit;

namespace Core.Tests.Database
{
    /// <summary>Jobs 69–72: mockups, treatment strike-offs, artwork reuse and printing prices, through MainDb against the SQL Server replacement.</summary>
    [Collection("Database")]
    public class MockupTests
    {
        [Fact]
        public void Mockup_requests_of_a_section_are_listed_with_their_names_in_order()
        {
            var kind = new MockupKind { CompanyId = 800, Code = "K1", Name = "Kind 1" };
            kind.Insert();
            var type = new MockupType { CompanyId = 800, Code = "T1", Name = "Type 1" };
            type.Insert();
            var size = new Size { CompanyId = 800, Code = "M", Name = "Medium", SizeTypeId = 1, Stt = 1 };
            size.Insert();
            var partner = new Partner { CompanyId = 800, Code = "C800", Name = "Customer 800" };
            partner.Insert();
            var color = new Color { CompanyId = 800, Code = "RD", Name = "Red" };
            color.Insert();
            var mockup = NewMockup(800, kind.MockupKindId, type.MockupTypeId, "Mockup A");

            MockupRequest.Printing Request(string code, int stt, int day, int colorId = 0, int kindId = 0, MockupSection section = MockupSection.Printing, int company = 800)
            {
                var request = new MockupRequest.Printing
                {
                    CompanyId = company, RequestCode = code, Stt = stt, Date = new DateTime(2025, 3, day), MockupSection = section,
                    MockupId = mockup.MockupId, MockupKindId = kindId == 0 ? kind.MockupKindId : kindId, MockupTypeId = type.MockupTypeId,
                    SizeId = size.SizeId, PartnerId = partner.PartnerId, ColorId = colorId,
                };
                request.Insert();
                return request;
            }

            Request("PR-1", 1, 2, color.ColorId);
            Request("PR-2", 2, 10);
            Request("PR-3", 3, 11, kindId: 999999);
            Request("PR-4", 4, 12, section: MockupSection.EMB);
            Request("PR-5", 5, 13, company: 801);
            Request("PR-6", 6, 28);

            var source = new MockupRequest.Printing.DataSource
            {
                CompanyId = 800, MockupSection = MockupSection.Printing, FromDate = new DateTime(2025, 3, 1), ToDate = new DateTime(2025, 3, 20), FieldOrder = "Stt",
            };
            var list = source.PrepairAndGet();

            // PR-3 names a kind that does not exist and drops out of the inner join; PR-2 has no color (a left join).
            Assert.Equal(new[] { "PR-1", "PR-2" }, list.Select(r => r.RequestCode));
            Assert.Equal(2, source.Total);
            Assert.Equal(("Kind 1", "Type 1", "M", "Customer 800", "Red", "Mockup A"),
                (list[0].MockupKindName, list[0].MockupTypeName, list[0].SizeCode, list[0].PartnerName, list[0].ColorName, list[0].MockupName));
            Assert.Null(list[1].ColorName);

            // Previous and Next step by Stt, the row given never among them.
            Assert.Equal(new[] { "PR-1" }, new MockupRequest.Printing.DataSource.Previous { CompanyId = 800, MockupSection = MockupSection.Printing, Stt = 2 }
                .PrepairAndGet().Select(r => r.RequestCode));
            Assert.Equal(new[] { "PR-6", "PR-2" }, new MockupRequest.Printing.DataSource.Next { CompanyId = 800, MockupSection = MockupSection.Printing, Stt = 1 }
                .PrepairAndGet().Select(r => r.RequestCode));

            // A request without its code is refused before it is written.
            Assert.Throws<ValidatorException>(() => new MockupRequest.Printing { CompanyId = 800, RequestCode = "" }.Insert());
        }

        [Fact]
        public void Sections_offered_for_a_mockup_follow_the_details_it_has()
        {
            var open = new[] { MockupSection.Unknown, MockupSection.Printing, MockupSection.OutSource, MockupSection.EMB, MockupSection.Dyewash };
            Assert.Equal(new[] { MockupSection.OrderQuantity }, Offered());
            Assert.Equal(new[] { MockupSection.Fabric }, Offered(MockupSection.OrderQuantity));
            Assert.Equal(new[] { MockupSection.Trim }, Offered(MockupSection.OrderQuantity, MockupSection.Fabric));
            Assert.Equal(open.Concat(new[] { MockupSection.CMP, MockupSection.POM }).ToArray(),
                Offered(MockupSection.OrderQuantity, MockupSection.Fabric, MockupSection.Trim));
            // CMP and POM can each be added once only.
            Assert.Equal(open.Concat(new[] { MockupSection.POM }).ToArray(),
                Offered(MockupSection.OrderQuantity, MockupSection.Fabric, MockupSection.Trim, MockupSection.CMP));
            Assert.Equal(open, Offered(MockupSection.OrderQuantity, MockupSection.Fabric, MockupSection.Trim, MockupSection.POM, MockupSection.CMP));
        }

        private static MockupSection[] Offered(params MockupSection[] details)
        {
            var mockup = NewMockup(800, 1, 1, "Sections");
            foreach (var section in details)
            {
                new MockupDetail { MockupId = mockup.MockupId, MockupSection = section }.Insert();
            }

            return MockupSectionExtension.GetForMockup(mockup.MockupId).ToArray();
        }

        private static Mockup NewMockup(int company, int kindId, int typeId, string name)
        {
            var mockup = new Mockup { CompanyId = company, MockupName = name, MockupKindId = kindId, MockupTypeId = typeId };
            mockup.Insert();
            return mockup;
        }
    }
}
