/*
 * Records a treatment chosen for a mockup by linking the mockup, treatment and style ids in
 * [ERP.Mockups.SelectedTreatments].
 */
using Core.Business.Entities.ERP.Mockups;
using Core.DataBase.ADOProvider.Attributes;
using static Core.Business.MainDb;

namespace Core.Business.Entities.ERP.Mockups;

public class MockupSelectedTreatment : MockupSelectedTreatment<MockupSelectedTreatment>
{
    
    /// <summary>
    /// Setting MockupId to a mockup's id returns only that mockup's selected treatments.
    /// </summary>
    public class DataSource : Business.Services.DataSourceAuto<MockupSelectedTreatment>
    {
        [Business.Services.Where.Equal]
        public int MockupId{get;set;}
    }
}

[TableInfo(TableName = "[ERP.Mockups.SelectedTreatments]")]
public class MockupSelectedTreatment<TMockupSelectedTreatment> : Entity<TMockupSelectedTreatment>
    where TMockupSelectedTreatment : Core.DataBase.ADOProvider.ModelBase, new()
{
    [FieldIdentity]
    public int MockupSelectedTreatmentId { get; set; }
    [Field]
    public int MockupId { get; set; }
    [Field]
    public int MockupTreatmentId { get; set; }
    [Field]
    public int StyleId { get; set; }
}
