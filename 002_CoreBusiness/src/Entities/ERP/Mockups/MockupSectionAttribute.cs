/*
 * Marks a mockup section with display and form data. With Module set to Print, the JSON key Module
 * carries FormEditMockupDetailComponent_Print, and both form names append the field name.
 */
using Core.Attributes;
using Core.Business.Entities.ERP.Mockups;
using Newtonsoft.Json;

namespace Core.Business.Entities.ERP.Mockups;

public class MockupSectionAttribute : FieldInfoAttribute
{
    public string BgColor { get; set; }
    
    [JsonIgnore]
    public string Module {get; set;}

    [JsonProperty("Module")]
    public string ModuleComponent => "FormEditMockupDetailComponent_" + this.Module;
    public string FormOutput => "FormMockupRequestOutput_" + this.FieldInfo.Name;
    public string FormInput => "FormMockupRequestInput_" + this.FieldInfo.Name;
    public string DialogSize { get; set; }
}
