/*
 * Closes the generic size entity over itself and adds the key plumbing and lookup that the ADO
 * provider interfaces require. Key exposes the identity column and KeyForeign the parent
 * strike-off detail id. GetDetails loads every size row for one detail.
 */
using System.Collections.Generic;

namespace Core.Business.Entities.ERP.Mockups
{
    public class MockupStrikeOffDetailArtworkSize : MockupStrikeOffDetailArtworkSize<MockupStrikeOffDetailArtworkSize>, DataBase.ADOProvider.IModel<int>, DataBase.ADOProvider.IModelForeign<int, MockupStrikeOffDetailArtworkSize>, DataBase.ADOProvider.IModelForeign<int>, DataBase.ADOProvider.IEmpty
    {
        [Newtonsoft.Json.JsonIgnore()]
        public int Key { get => this.MockupStrikeOffDetailArtworkSizeId; set => this.MockupStrikeOffDetailArtworkSizeId = value; }
        [Newtonsoft.Json.JsonIgnore()]
        public int KeyForeign { get => this.MockupStrikeOffDetailId; set => this.MockupStrikeOffDetailId = value; }
        public int Stt { get; set; }
        public bool Editted { get; set; }
        [Newtonsoft.Json.JsonIgnore()]
        public bool IsEmpty => false;

        public List<MockupStrikeOffDetailArtworkSize> GetDetails(int key) => new DataSource() { MockupStrikeOffDetailId = key }.PrepairAndGet();

        public class DataSource : Business.Services.DataSourceAuto<MockupStrikeOffDetailArtworkSize>
        {
            [Business.Services.Where.Equal]
            public int MockupStrikeOffDetailId { get; set; }
        }
    }
}
