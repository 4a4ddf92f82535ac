/*
 * Stores a mockup strike-off detail in [ERP.Mockups.StrikeOffDetails]. It links an artwork
 * position to a style treatment strike-off detail and keeps a flag and a remark of at most 500
 * characters.
 */
using Core.Business.Entities.ERP.Mockups;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
//using Core.Exceptions.DataBase.SqlException;
using static Core.Business.MainDb;
using Newtonsoft.Json;

namespace Core.Business.Entities.ERP.Mockups;

public class MockupStrikeOffDetail : MockupStrikeOffDetail<MockupStrikeOffDetail>, IModel<int>
{
    /// <summary>
    /// Key is MockupStrikeOffDetailId under another name. The DataSource filters on that same id,
    /// so it fetches the row with that id.
    /// </summary>
    [JsonIgnore]
    public int Key
    {
        get => MockupStrikeOffDetailId;
        set => MockupStrikeOffDetailId = value;
    }

    public class DataSource : Business.Services.DataSourceAuto<MockupStrikeOffDetail>
    {
        [Business.Services.Where.Equal]
        public int MockupStrikeOffDetailId { get; set; }
    }
}

[TableInfo(TableName = "[ERP.Mockups.StrikeOffDetails]")]
public class MockupStrikeOffDetail<T> : Entity<T> 
    where T : Core.DataBase.ADOProvider.ModelBase , new()
{
    [FieldIdentity] public int MockupStrikeOffDetailId { get; set; }
    [Field]
    public int ArtworkPositionId{get;set;}
    [Field]
    public int StyleTreatmentStrikeOffDetailId{get;set;}
    [Field(Name = "Remark")]
    [Core.Attributes.Validators.ValidatorLength(Max = 500)]
    public string Remark {get; set;}
    [Field]
    public bool HasPrintPositionFromTreatment{get;set;}
}
