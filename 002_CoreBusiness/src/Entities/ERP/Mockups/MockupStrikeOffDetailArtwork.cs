/*
 * Represents an artwork under a mockup strike-off detail. The stored columns come from the generic
 * base, while the extra properties here are display values. The nested DataSource fills them by
 * joining the treatment strike-off artwork, its treatment type and the print unit. GetDetails
 * loads every artwork of one detail through that DataSource.
 */
using System.Collections.Generic;
using Core.Business.Entities.ERP.Mockups;
using static Core.Business.Entities.ERP.Treatments.TreatmentStrikeOff;
using Core.Business.Services;
using Core.DataBase.ADOProvider;
using Core.Utility;
using Newtonsoft.Json;

namespace Core.Business.Entities.ERP.Mockups;

public class MockupStrikeOffDetailArtwork : MockupStrikeOffDetailArtwork<MockupStrikeOffDetailArtwork>, IModel<int>, IModelForeign<int, MockupStrikeOffDetailArtwork>, IModelForeign<int>, IEmpty
{
    public int TreatmentTypeId{get;set;}
    public string TreatmentTypeName{get;set;}
    public string TreatmentTypeCode{get;set;}
    public string Code{get;set;}
    public string PrtUACode { get; set; }
    public decimal? Length {get;set;}
    public decimal? Width {get;set;}
    public decimal? Height {get;set;}
    public decimal? NumberOfColor{get;set;}
    public string Remark{get;set;}
    /// <summary>
    /// Looks up the FieldInfoAttribute on ArtworkPrintType through a shared EnumHelper and returns
    /// its Name.
    /// </summary>
    public string ArtworkPrintTypeName => Singleton<EnumHelper<PrintType, Attributes.FieldInfoAttribute>>.Inst.GetAttribute(ArtworkPrintType).Name;
    public string PrintUnitCode {get;set;}

    [JsonIgnore]
    public int Key
    {
        get => MockupStrikeOffDetailArtworkId;
        set => MockupStrikeOffDetailArtworkId = value;
    }
    /// <summary>
    /// KeyForeign exposes the parent MockupStrikeOffDetailId, which is the same id that GetDetails
    /// filters on.
    /// </summary>
    [JsonIgnore]
    public int KeyForeign
    {
        get => MockupStrikeOffDetailId;
        set => MockupStrikeOffDetailId = value;
    }

    public int Stt { get; set; }
    public bool Editted{get;set;}
    /// <summary>
    /// Always false, so IEmpty checks never treat an artwork as empty.
    /// </summary>
    [JsonIgnore]
    public bool IsEmpty => false;

    /// <summary>
    /// Uses only the key argument and none of this instance's fields.
    /// </summary>
    public List<MockupStrikeOffDetailArtwork> GetDetails(int key)
    {
        return new MockupStrikeOffDetailArtwork.DataSource()
        {
            MockupStrikeOffDetailId = key
        }.PrepairAndGet();
    }

    public class DataSource : DataSourceAuto<MockupStrikeOffDetailArtwork>
    {
        [Where.Equal]
        public int MockupStrikeOffDetailId { get; set; }

        protected override void OnBuilding()
        {
            // Joins the strike-off artwork under the alias msoda, and Gets copies each of the
            // listed columns from it.
            Join<Entities.ERP.Treatments.TreatmentStrikeOffDetailArtWork>("msoda")
                .Gets
                (
                    f => f.TreatmentTypeId,
                    f => f.PrtUACode,
                    f => f.Length,
                    f => f.Width,
                    f => f.Height,
                    f=> f.NumberOfColor,
                    f=> f.Remark,
                    f=> f.StyleTreatmentStrikeOffDetailArtWorkId,
                    f=> f.Code
                );
            // The second type argument makes the treatment type join key on the joined artwork's
            // TreatmentTypeId rather than on this entity, and fills TreatmentTypeCode and
            // TreatmentTypeName.
            JoinLeft<Business.Entities.ERP.Treatments.TreatmentType, Entities.ERP.Treatments.TreatmentStrikeOffDetailArtWork>(msoda => msoda.TreatmentTypeId)
                .Get(f => f.Code, e=> e.TreatmentTypeCode)
                .Get(f => f.Name, e=> e.TreatmentTypeName)
                ;
            
            // Joins the print unit on this entity's PrintUnitId to supply PrintUnitCode.
            JoinLeft<Business.Entities.ERP.Configs.Unit>(f => f.PrintUnitId)
                .Get(f=> f.Code, f=>f.PrintUnitCode);
        }
    }
}
