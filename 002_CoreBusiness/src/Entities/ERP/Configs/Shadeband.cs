using Core.DataBase.ADOProvider.Attributes;

namespace Core.Business.Entities.ERP.Configs
{
    /// <summary>
    /// Shade band (lab-dip option) a fabric lab dip is submitted in; lists show its name as the
    /// "L/D Option" of the lab dip.
    /// </summary>
    [TableInfo(TableName = "[ERP.Configs.Shadebands]", Name = "Shadeband")]
    public class Shadeband : MainDb.Entity<Shadeband>
    {
        [FieldIdentity]
        public int ShadebandId { get; set; }

        [Field(Name = "Name")]
        public string Name { get; set; }
    }
}
