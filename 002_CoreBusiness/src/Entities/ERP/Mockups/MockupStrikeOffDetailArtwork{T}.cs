/*
 * Maps one row of the [ERP.Mockups.StrikeOffDetails.Artworks] table as a generic entity base, with
 * the concrete model passed as T. It links an artwork to a mockup strike-off detail and to a style
 * treatment strike-off artwork, and holds that artwork's print settings.
 */
namespace Core.Business.Entities.ERP.Mockups
{
    [DataBase.ADOProvider.Attributes.TableInfo(TableName = "[ERP.Mockups.StrikeOffDetails.Artworks]")]
    public class MockupStrikeOffDetailArtwork<T> : MainDb.Entity<T>
        where T : DataBase.ADOProvider.ModelBase, new()
    {
        [DataBase.ADOProvider.Attributes.FieldIdentity]
        public int MockupStrikeOffDetailArtworkId { get; set; }
        [DataBase.ADOProvider.Attributes.Field]
        public int MockupStrikeOffDetailId { get; set; }
        [DataBase.ADOProvider.Attributes.Field]
        public int StyleTreatmentStrikeOffDetailArtWorkId { get; set; }
        [DataBase.ADOProvider.Attributes.Field]
        public string PrintDescription { get; set; }
        [DataBase.ADOProvider.Attributes.Field]
        public Treatments.TreatmentStrikeOff.PrintType ArtworkPrintType { get; set; }
        /// <summary>
        /// Nullable, unlike PrintUnitId, so the size can be left unset.
        /// </summary>
        [DataBase.ADOProvider.Attributes.Field]
        public decimal? PrintSize { get; set; }
        [DataBase.ADOProvider.Attributes.Field]
        public int PrintUnitId { get; set; }
        [DataBase.ADOProvider.Attributes.Field]
        public int RandomId { get; set; }
    }
}
