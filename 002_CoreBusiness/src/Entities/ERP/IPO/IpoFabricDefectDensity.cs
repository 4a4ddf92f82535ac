/*
 * Maps the density kind of fabric defect lookup rows. It inherits the id, kind, code, activation
 * and company columns from the generic IpoFabricDefectPosition base and adds only a required Name.
 */
using Core.Attributes.Validators;
using Core.Business.Entities.ERP.IPO;
using Core.DataBase.ADOProvider.Attributes;
using Core.Web.WebBase.HtmlBuilders;

namespace Core.Business.Entities.ERP.IPO
{
    /// <summary>
    /// Uses the same table as IpoFabricDefectPosition. Nothing in this class sets KindOfDefect, so
    /// narrowing reads to density rows depends on the caller's Query filter.
    /// </summary>
    [TableInfo(TableName = "[ERP.IPO.Fabrics.DefectPositions]", Name = "PO Fabric Defect Density")]
    public class IpoFabricDefectDensity : IpoFabricDefectPosition<IpoFabricDefectDensity>
    {
        #region ------------------ COLUMN ------------------------

        [FieldSearch(Name = "Defect Density")]
        [ValidatorRequire]
        [ValidatorLength(Max = 250)]
        [DataTextField("Fabric Defect Density")]
        public string Name { get; set; }
        #endregion ------------------ END COLUMN ------------------------
    }
}
