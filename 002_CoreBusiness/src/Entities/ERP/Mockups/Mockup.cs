/*
 * Makes the generic mockup base usable as a keyed model: Key reads and writes MockupId, and Name
 * returns MockupName, both left out of JSON.
 */
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Utility;
using Newtonsoft.Json;

namespace Core.Business.Entities.ERP.Mockups
{
    public class Mockup : BaseMockup<Mockup>, IModel<int>, IEntityForLogShowName, IVersion, ICompanyValidate
    {
        [JsonIgnore]
        public int Key { get => MockupId; set => MockupId = value; }

        [JsonIgnore]
        public string Name => MockupName;
    }
}
