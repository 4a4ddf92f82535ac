using Core.DataBase.ADOProvider.Attributes;

namespace Core.Business.Entities.ERP.Configs
{
    /// <summary>
    /// Process (sample) type of a style. Styles, IPO items and mockups keep its id in ProcessTypeId
    /// and join this table for the name.
    /// </summary>
    [TableInfo(TableName = "[ERP.Configs.ProcessTypes]", Name = "Process Type")]
    public class ProcessType : MainDb.Entity<ProcessType>
    {
        [FieldIdentity]
        public int ProcessTypeId { get; set; }

        [Field(Name = "Name")]
        public string Name { get; set; }
    }
}
