/*
 * Chooses which mockup sections to offer for a mockup, based on how many details it already has.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Business.Entities.Acc;
using Core.Business.Entities.ERP.Mockups;
using Core.Utility;
using Enum = System.Enum;

namespace Core.Business.Entities.ERP.Mockups;

public static class MockupSectionExtension
{
    /// <summary>
    /// This is a lazy iterator, so the detail query runs only when enumeration starts. Zero, one or
    /// two details yield one section each. Three or more yield Unknown, Printing, OutSource, EMB
    /// and Dyewash, plus CMP and POM only when no existing detail already has that section.
    /// </summary>
    public static IEnumerable<MockupSection> GetForMockup(int mockupId)
    {
        var mockupDetails = new MockupDetail.DataSource()
        {
            MockupId = mockupId
        }.PrepairAndGet();
        if (mockupDetails.Count == 0)
        {
            yield return MockupSection.OrderQuantity;
        }else if (mockupDetails.Count == 1)
        {
            yield return MockupSection.Fabric;
        }else if (mockupDetails.Count == 2)
        {
            yield return MockupSection.Trim;
        }
        else
        {
            yield return MockupSection.Unknown;
            yield return MockupSection.Printing;
            yield return MockupSection.OutSource;
            yield return MockupSection.EMB;
            yield return MockupSection.Dyewash;
            if (!mockupDetails.Any(md => md.MockupSection == MockupSection.CMP))
            {
                yield return MockupSection.CMP;
            }

            if (!mockupDetails.Any(md => md.MockupSection == MockupSection.POM))
            {
                yield return MockupSection.POM;
            }
        }
    }
}
