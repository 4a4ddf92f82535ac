/*
 * Defines a company-scoped catalog entry: a named inspection detail that belongs to an inspection
 * criteria (FabricInspectionId), with an optional Activated flag. FabricInspectionType is not a
 * column here. The Query joins FabricInspection as "fi" to fill it, and FabricInspectionName turns
 * it into a display name. The Query builds on the company-scoped data source and filters by
 * activation, criteria id and, on the joined row, inspection type.
 */
using Core.Attributes;
using Core.Business.Enums.ERP;
using Core.Business.Entities.ERP.ShippingSample.QALabs;
using Core.Business.Services;
using static Core.Business.Services.Where;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Attributes.Validators;
using Core.Utility;
using Core.Web.WebBase.HtmlBuilders;
using System;
using System.Linq.Expressions;

namespace Core.Business.Entities.ERP.Inspections
{
    [TableInfo(TableName = "[ERP.IPO.Fabrics.InspectionDetails]", Name = "Fabric Inspection Detail")]
    public class FabricInspectionDetail : MainDb.EntityAuthor<FabricInspectionDetail>, IModel<int>, ICompanyValidate
    {
        [FieldIdentity]
        [DataValueField0]
        public int FabricInspectionDetailId { get; set; }

        [Field(Name = "Inspection Criteria")]
        [ValidatorDenyValue0]
        public int FabricInspectionId { get; set; }

        [PropertyInfo(Name = "Inspection Type")]
        public FabricInspectionType FabricInspectionType { get; set; }

        /// <summary>
        /// For Unknown this returns an empty string. For any other value, a singleton EnumHelper
        /// reads the FieldInfo attribute on that enum member and returns its Name.
        /// </summary>
        [PropertyInfo(Name = "Inspection Type")]
        public string FabricInspectionName => FabricInspectionType == FabricInspectionType.Unknown ? string.Empty : Singleton<EnumHelper<FabricInspectionType, Core.Attributes.FieldInfoAttribute>>.Inst.GetAttribute(FabricInspectionType).Name;

        [FieldSearch(Name = "Name")]
        [DataTextField("Inspection Detail")]
        [ValidatorRequire]
        public string Name { get; set; }

        [Field(Name = "Activated")]
        public bool? Activated { get; set; }

        [Field]
        public int CompanyId { get; set; }

        public int Key { get { return FabricInspectionDetailId; } set { FabricInspectionDetailId = value; } }

        public class Query : DataSourceAuto<FabricInspectionDetail>.ForCompany
        {
            [Where.Equal]
            public bool? Activated { get; set; }

            [Where.Equal]
            public int FabricInspectionId { get; set; }

            /// <summary>
            /// The alias "fi" makes this filter compare against the joined FabricInspection row,
            /// because this table has no type column.
            /// </summary>
            [Where.Equal(Alias = "fi")]
            public FabricInspectionType FabricInspectionType { get; set; }

            protected override void OnBuilding()
            {
                // This join fills FabricInspectionType from the criteria row, and the "fi" filter
                // above needs it.
                Join<FabricInspection>("fi").Gets(f => f.FabricInspectionType);
            }
        }
    }
}
