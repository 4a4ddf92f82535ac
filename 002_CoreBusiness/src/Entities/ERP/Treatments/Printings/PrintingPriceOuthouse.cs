//using Core.Auth.Services;
using Core.Business.Entities.ERP.Configs;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Attributes;
using Core.Attributes.Validators;
using static Core.Business.Services.Where;
using Core.Business.Enums.ERP;

namespace Core.Business.Entities.ERP.Treatments.Printings
{
    /// <summary>
    /// Outsource price set kept in the same table as the in-house one and told apart by TableId
    /// PrintingPriceOuthouse.
    /// </summary>
    [TableInfo(TableName = "[ERP.Configs.Printing.Price]", NeedValidateDelete = true, Name = "Printing Price Outsource", TableId = TableId.PrintingPriceOuthouse)]
    public class PrintingPriceOuthouse : PrintingPrice<PrintingPriceOuthouse>
    {
        /// <summary>
        /// Overrides the inherited TreatmentTypeId to add a field label, a TypeRef to TreatmentType
        /// and the non-zero check, none of which the in-house class adds.
        /// </summary>
        [Field(Name = "Embellishment Type", TypeRef = typeof(TreatmentType))]
        [ValidatorDenyValue0]
        public override int TreatmentTypeId { get; set; }

        [PropertyInfo(Name = "Embellishment Type")]
        public override string TreatmentTypeName { get; set; }
    }
}
