/*
 * Maps one row of the [ERP.Mockups.StrikeOffDetails.Artworks.Sizes] table as a generic entity
 * base. T is the concrete model, so a closed subclass adds keys and queries on top of these
 * columns.
 */
namespace Core.Business.Entities.ERP.Mockups
{
    [DataBase.ADOProvider.Attributes.TableInfo(TableName = "[ERP.Mockups.StrikeOffDetails.Artworks.Sizes]")]
    public class MockupStrikeOffDetailArtworkSize<T> : MainDb.Entity<T>
        where T : DataBase.ADOProvider.ModelBase, new()
    {
        [DataBase.ADOProvider.Attributes.FieldIdentity]
        public int MockupStrikeOffDetailArtworkSizeId { get; set; }
        [DataBase.ADOProvider.Attributes.Field]
        public int MockupStrikeOffDetailId { get; set; }
        [DataBase.ADOProvider.Attributes.Field]
        public int MockupStrikeOffDetailArtworkId { get; set; }
        [DataBase.ADOProvider.Attributes.Field]
        public int SizeId { get; set; }
        [DataBase.ADOProvider.Attributes.Field]
        public decimal? PrintSize { get; set; }
        [DataBase.ADOProvider.Attributes.Field]
        public int ArtworkRandomId { get; set; }
    }
}
