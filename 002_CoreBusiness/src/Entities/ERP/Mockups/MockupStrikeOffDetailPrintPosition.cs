/*
 * Reuses the treatment strike-off print position columns for mockup strike-off details, stored in
 * their own table with their own identity and parent id. Key and KeyForeign expose those two ids
 * to the ADO provider interfaces. GetDetails returns one detail's print positions by running the
 * nested query with an equality filter on the parent id.
 */
using System.Collections.Generic;
using static Core.Business.Services.Where;

namespace Core.Business.Entities.ERP.Mockups
{
    [DataBase.ADOProvider.Attributes.TableInfo(TableName = "[ERP.Mockups.StrikeOffDetails.PrintPositions]", Name = "Print Position")]
    public class MockupStrikeOffDetailPrintPosition : Treatments.TreatmentStrikeOff.Detail.PrintPosition<MockupStrikeOffDetailPrintPosition>, DataBase.ADOProvider.IModel<int>, DataBase.ADOProvider.IModelForeign<int, MockupStrikeOffDetailPrintPosition>, DataBase.ADOProvider.IModelForeign<int>
    {
        [DataBase.ADOProvider.Attributes.FieldIdentity]
        public int MockupStrikeOffDetailPrintPositionId { get; set; }
        [DataBase.ADOProvider.Attributes.Field]
        public int MockupStrikeOffDetailId { get; set; }
        [Newtonsoft.Json.JsonIgnore()]
        public int Key { get => this.MockupStrikeOffDetailPrintPositionId; set => this.MockupStrikeOffDetailPrintPositionId = value; }
        [Newtonsoft.Json.JsonIgnore()]
        public int KeyForeign { get => this.MockupStrikeOffDetailId; set => this.MockupStrikeOffDetailId = value; }

        public List<MockupStrikeOffDetailPrintPosition> GetDetails(int key) => new DataSource() { MockupStrikeOffDetailId = key }.PrepairAndGet();

        /// <summary>
        /// Derives from the base print position query, so that query's behaviour is kept and only
        /// the parent id filter is added.
        /// </summary>
        public class DataSource : Treatments.TreatmentStrikeOff.Detail.PrintPosition<MockupStrikeOffDetailPrintPosition>.Query
        {
            [Equal]
            public int MockupStrikeOffDetailId { get; set; }
        }
    }
}
