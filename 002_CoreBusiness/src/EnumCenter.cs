/*
 * Registers a fixed list of enum types in one shared registry. The constructor calls AddEnum once
 * for each enum, and each call appends that type to the Types list. Any code that holds the
 * singleton instance can then walk the list to reach every registered enum. The using-static
 * directives let the constructor name enums nested inside other classes without their containing
 * class.
 */
using static Core.Business.Entities.ERP.Configs.Unit;
using static Core.Business.Entities.ERP.Configs.UnitOfMeasurement;
using Core.Business.Entities.ERP.CuttingDockets;
//using Core.Business.Entities.ERP.IOP;
using Core.Business.Entities.ERP.IPO;
using Core.Business.Entities.ERP.Inspections;
using Core.Business.Entities.ERP.PO;
using Core.Business.Entities.ERP.TrimPO;
using static Core.Business.Entities.ERP.TrimPO.IpoTrimMasterGroupReceiving;
using Core.Business.Entities.ERP.TrimPO.Inspections;
using static Core.Business.Entities.ERP.Treatments.TreatmentStrikeOff;
using Core.Business.Enums.ERP;
using static Core.Business.Enums.ERP.ErpCommonEnum;
using Core.Utility;
using System;
using System.Collections.Generic;

namespace Core.Business
{
    public class EnumCenter : Singleton<EnumCenter>
    {
        /// <summary>
        /// The order of these calls is the order in which the types appear in Types. Inside this
        /// class, this constructor is the only caller of AddEnum.
        /// </summary>
        public EnumCenter()
        {
            AddEnum<TreatmentSection>();
            AddEnum<POStatus>();
            AddEnum<PurchaseOrder.Style.Status>();
            AddEnum<PrintType>();
            AddEnum<CuttingDocketStatus>();
            AddEnum<CuttingDocket.FlowAction>();
            AddEnum<WorkTypes>();
            AddEnum<PriceRequestStatus>();
            AddEnum<PrintingPriceTypes>();
            AddEnum<Status>();
            AddEnum<TreatmentRequestTypes>();
            AddEnum<IpoReasonType>();
            AddEnum<IpoStatus>();
            AddEnum<IpoMasterStatus>();
            AddEnum<IpoMasterStatusFlow>();
            AddEnum<IpoGreigeStatus>();
            AddEnum<IpoGreigeFlowAction>();
            AddEnum<ShippingSampleStatus>();
            AddEnum<ShippingSampleFlowAction>();
            // The full path is written out so this Type enum cannot be confused with System.Type,
            // which the System import also brings in.
            AddEnum<Entities.ERP.Configs.Unit.Type>();
            AddEnum<CutTestStatus>();
            AddEnum<CutTestFlowAction>();
            AddEnum<Number>();
            AddEnum<FabricInspectionType>();
            AddEnum<LDType>();
            AddEnum<UnitTypes>();
            AddEnum<Entities.ERP.Inspections.FabricInspectionLot.PassFail>();
            AddEnum< FabricInspectionLotStatus>();
            AddEnum< SkipShippingSampleRequestStatus>();
            AddEnum< SkipShippingSampleRequestFlowAction>();
            AddEnum< InspectionTypes>();
            AddEnum< IpoTrimStatus>();
            AddEnum< StationType>();
            AddEnum< MerStatus>();
            AddEnum< IpoTrimMasterStatus>();
            AddEnum< IpoTrimMasterStatusFlow>();
            AddEnum< StationGroup>();
            AddEnum< InspectionState>();
            AddEnum<Entities.ERP.Configs.Fabric.FabricSupplier.Detail.ShippingTypeHideOption>();
            AddEnum<ReportType>();
            AddEnum<Entities.ERP.IPO.ForUpdateFabricStockin.TypeUpdateLocation>();
        }
        /// <summary>
        /// T has no constraint, so any type can be added, not only enums. Duplicates are not
        /// checked, so adding the same T twice lists it twice.
        /// </summary>
        public void AddEnum<T>()
        {
            Types.Add(typeof(T));
        }

        /// <summary>
        /// The list is created inline, so it already exists when the constructor body runs its
        /// AddEnum calls. The private setter stops callers from replacing the list, but they can
        /// still change what it contains.
        /// </summary>
        public List<System.Type> Types { get; private set; } = new List<System.Type>();
    }
}
