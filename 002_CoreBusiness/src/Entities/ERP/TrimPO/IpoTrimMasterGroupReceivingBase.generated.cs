/*
 * Builds the query for trim receiving records and defines the filters callers can set on it.
 * Filter properties carry attributes that choose equality or list matching, and some point at
 * joined tables by alias. OnBuilding chains left joins out from each receiving row to its master
 * group, then to the master, the partners, size, unit and trim kind and type, and copies the
 * chosen columns onto the entity. Any join keyed on another join's columns is declared after that
 * join.
 */
using Core.Business.Entities.ERP.TrimPO;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Web;
using Core.Business.Services;
using static Core.Business.Services.Where;
namespace Core.Business.Entities.ERP.TrimPO {
    /// <summary>
    /// The constraint ties T to the receiving entity type whose members the Get selectors below
    /// fill, such as e.SupplierPartnerName.
    /// </summary>
    public class DataSourceBase<T>:DataSourceAuto<T>.ForCompany where T: IpoTrimMasterGroupReceivingBase<T>, new() {
    
        /// <summary>
        /// Field names the single column that this plural list property is matched against.
        /// </summary>
        [InAttribute(Field="IPOTrimMasterGroupReceivingId")]
        public List<System.Int32> IPOTrimMasterGroupReceivingIds { get; set; }

        [EqualAttribute]
        public System.Int32 IPOTrimMasterGroupReceivingId { get; set; }

        [EqualAttribute]
        public System.Boolean? PhysicalInspection { get; set; }

        [EqualAttribute]
        public System.Boolean? MetaDetection { get; set; }

        [EqualAttribute]
        public System.Boolean? TestingForStockin { get; set; }

        /// <summary>
        /// The alias "itmg" is the one given to the IpoTrimMasterGroup join in OnBuilding, so this
        /// value is matched against that joined table rather than the receiving row. The "itm"
        /// properties below refer to the IpoTrimMaster join in the same way.
        /// </summary>
        [EqualAttribute(Alias="itmg")]
        public System.Int32 CustomerPartnerId { get; set; }

        [EqualAttribute(Alias="itmg")]
        public System.Int32 IPOTrimMasterId { get; set; }

        [EqualAttribute(Alias="itmg")]
        public System.Int32 IPOTrimMasterGroupId { get; set; }

        [EqualAttribute(Alias="itmg")]
        public System.Int32 TrimSupplierId { get; set; }

        [EqualAttribute(Alias="itm")]
        public System.Int32 KindOfTrimId { get; set; }

        [EqualAttribute(Alias="itm")]
        public System.Int32 TypeOfTrimId { get; set; }
        /// <summary>
        /// Unlike the id list above, these three state lists give no Field. There is one list for
        /// each inspection kind, alongside the nullable Boolean flag of the same kind.
        /// </summary>
        [InAttribute]
        public List<IpoTrimMasterGroupReceiving.InspectionState> TestingForStockin_State {get;set;}
        [InAttribute]
        public List<IpoTrimMasterGroupReceiving.InspectionState> PhysicalInspection_State {get;set;}
        [InAttribute]
        public List<IpoTrimMasterGroupReceiving.InspectionState> MetaDetection_State {get;set;}
        protected override void OnBuilding ()
        {
            // One left join to IpoTrimMasterGroup gives every group column. Receiving rows with no
            // group still come back, with these columns left empty.
            this.JoinLeft<IpoTrimMasterGroup>("itmg").Get(itmg=>itmg.IPOTrimItemCodeCombined, e=>e.IPOTrimItemCodeCombined)
                .Get(itmg=>itmg.CustomerPartnerId, e=>(System.Object)e.CustomerPartnerId)
                .Get(itmg=>itmg.SupplierPartnerId, e=>(System.Object)e.SupplierPartnerId)
                .Get(itmg=>itmg.IPOTrimMasterGroupCode, e=>e.IPOTrimMasterGroupCode)
                .Get(itmg=>itmg.Pantone, e=>e.Pantone)
                .Get(itmg=>itmg.ItemCode, e=>e.ItemCode)
                .Get(itmg=>itmg.SizeId, e=>(System.Object)e.SizeId)
                .Get(itmg=>itmg.DimensionOfTechnical, e=>e.DimensionOfTechnical)
                .Get(itmg=>itmg.Logo, e=>(System.Object)e.Logo)
                .Get(itmg=>itmg.TrimSupplierCode, e=>e.TrimSupplierCode)
                .Get(itmg=>itmg.TrimSupplierName, e=>e.TrimSupplierName)
                .Get(itmg=>itmg.DimensionOfTrim, e=>e.DimensionOfTrim)
                .Get(itmg=>itmg.UnitId, e=>(System.Object)e.UnitId)
                .Get(itmg=>itmg.PurRemark, e=>e.PurRemark)
                .Get(itmg=>itmg.MerRemark, e=>e.MerRemark)
                .Get(itmg=>itmg.TotalOrderQty, e=>(System.Object)e.TotalOrderQty)
                .Get(itmg=>itmg.BuyQty, e=>(System.Object)e.BuyQty)
                .Get(itmg=>itmg.TrimInspectionMatrixId, e=>(System.Object)e.TrimInspectionMatrixId)
                .Get(itmg=>itmg.TrimSupplierId, e=>(System.Object)e.TrimSupplierId).Gets(itmg=>itmg.Physical_AQLDetailId
            , itmg=>itmg.Physical_SampleSizeDetailId
            , itmg=>itmg.Physical_Standard
            , itmg=>itmg.Metal_AQLDetailId
            , itmg=>itmg.Metal_SampleSizeDetailId
            , itmg=>itmg.Metal_Standard
            , itmg=>itmg.Testing_AQLDetailId
            , itmg=>itmg.Testing_SampleSizeDetailId
            , itmg=>itmg.Testing_Standard
            , itmg=>itmg.WorkType);
            // The master is reached through the group. The second type argument and the selector
            // take the join key from the itmg columns, and KeyE names the matching master column,
            // so this join has to follow the itmg join. For example, a group row with
            // IPOTrimMasterId 7 pairs with the master whose IPOTrimMasterId is 7.
            this.JoinLeft<IpoTrimMaster, IpoTrimMasterGroup>("itm", itmg=>itmg.IPOTrimMasterId).KeyE(itm=>itm.IPOTrimMasterId).Get(itm=>itm.IPOTrimMasterCode, e=>e.IPOTrimMasterCode)
                .Get(itm=>itm.TypeOfTrimId, e=>(System.Object)e.TypeOfTrimId)
                .Get(itm=>itm.KindOfTrimId, e=>(System.Object)e.KindOfTrimId)
                .Get(itm=>itm.PurchaseOrderCreatedDate, e=>(System.Object)e.PurchaseOrderCreatedDate);
            // Partner is joined twice, once from the group's supplier id and once from its
            // customer id. Each join needs its own alias (ps, pc) to keep the two Name columns
            // apart, and they land in SupplierPartnerName and CustomerPartnerName.
            this.JoinLeft<Core.Business.Entities.CRM.Partner, IpoTrimMasterGroup>("ps", itmg=>itmg.SupplierPartnerId).Get(ps=>ps.Name, e=>e.SupplierPartnerName);
            this.JoinLeft<Core.Business.Entities.CRM.Partner, IpoTrimMasterGroup>("pc", itmg=>itmg.CustomerPartnerId).Get(pc=>pc.Name, e=>e.CustomerPartnerName);
            // Size and unit codes come from the group's SizeId and UnitId. Because these are left
            // joins, a missing size or unit leaves only its code empty.
            this.JoinLeft<Core.Business.Entities.ERP.Configs.Size, IpoTrimMasterGroup>("sz", itmg=>itmg.SizeId).KeyE(sz=>sz.SizeId).Get(sz=>sz.Code, e=>e.SizeCode);
            this.JoinLeft<Core.Business.Entities.ERP.Configs.Unit, IpoTrimMasterGroup>("u", itmg=>itmg.UnitId).KeyE(u=>u.UnitId).Get(u=>u.Code, e=>e.UnitCode);
            // The kind and type names come through the IpoTrimMaster join rather than the group,
            // so they depend on the itm join. If a group has no master, both names stay empty as
            // well.
            this.JoinLeft<Core.Business.Entities.ERP.Configs.Trim.KindOfTrim, IpoTrimMaster>("k", itm=>itm.KindOfTrimId).KeyE(k=>k.KindOfTrimId).Get(k=>k.Name, e=>e.KindOfTrimName);
            this.JoinLeft<Core.Business.Entities.ERP.Configs.Trim.TypeOfTrim, IpoTrimMaster>("t", itm=>itm.TypeOfTrimId).KeyE(t=>t.TypeOfTrimId).Get(t=>t.Name, e=>e.TypeOfTrimName);
		}
    }

}
