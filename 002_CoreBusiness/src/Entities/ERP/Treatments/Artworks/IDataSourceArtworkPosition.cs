/*
 * Contract for a type exposing a NotTakenCutPanelId integer.
 */
namespace Core.Business.Entities.ERP.Treatments.Artworks
{
    public interface IDataSourceArtworkPosition
    {
        int NotTakenCutPanelId { get; set; }
    }
}
