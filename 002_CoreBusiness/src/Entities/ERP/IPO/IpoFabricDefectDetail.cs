/*
 * Maps fabric defect detail rows, each tied to a defect type through FabricDefectTypeId, which
 * also serves as the foreign key for the master-detail contract. DataSource loads the details of
 * one type, with the type's name and activation joined in. GetDetails uses it to fill a type's
 * detail list, and UpdateDeactivated builds an update that turns off every detail of that type.
 * The nested Item class is a lighter read model whose Query by default returns only activated
 * details under activated types.
 */
using Core.Attributes.Validators;
using Core.Business.Entities.ERP.IPO;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Utility;
using static Core.Business.MainDb;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using Core.Attributes;
using Core.Business.Services;

namespace Core.Business.Entities.ERP.IPO
{
    [TableInfo(TableName = "[ERP.IPO.Fabrics.DefectDetails]", Name = "PO Fabric Defect Detail")]
    public class IpoFabricDefectDetail : EntityAuthor<IpoFabricDefectDetail>, IModel<int>, IVersion, ICompanyValidate,
        IModelForeign<int, IpoFabricDefectDetail>, IModelForeign<int>
    {
        #region ------------------ COLUMN ------------------------
        [FieldIdentity]
        public int FabricDefectDetailId { get; set; }

        /// <summary>
        /// A detail must name a type, so the zero default is rejected; this also keeps KeyForeign
        /// pointing at a real parent.
        /// </summary>
        [Field(Name = "Defect Type")]
        [ValidatorDenyValue0]
        public int FabricDefectTypeId { get; set; }

        /// <summary>
        /// Not a stored column. It is filled by the defect type join in DataSource.OnBuilding.
        /// </summary>
        [PropertyInfo(Name = "Defect Type")]
        public string FabricDefectTypeName { get; set; }

        [FieldSearch(Name = "Defect Code")]
        public string Code { get; set; }

        [FieldSearch(Name = "Description Name")]
        [ValidatorLength(Max = 300)]
        public string Name { get; set; }

        [FieldSearch(Name = "Description")]
        [ValidatorRequire]
        [ValidatorLength(Max = 300)]
        public string Description { get; set; }

        [Field(Name = "Activated")]
        public bool? Activated { get; set; }

        #endregion ------------------ END COLUMN ------------------------

        #region ------------------ PROPERTY ------------------------
        /// <summary>
        /// True when the parent type is active or the detail is new (id 0). For example, an
        /// existing detail with id 7 under a deactivated type gives false.
        /// FabricDefectTypeActivated is filled only when loaded through DataSource, so an object
        /// built any other way is editable only while its id is 0.
        /// </summary>
        public bool CanEdit { get { return FabricDefectTypeActivated || FabricDefectDetailId == 0; } }

        public bool FabricDefectTypeActivated { get; set; }

        [JsonIgnore]
        public int Key { get { return FabricDefectDetailId; } set { FabricDefectDetailId = value; } }

        [Field]
        public int Version { get; set; }

        [Field]
        public int CompanyId { get; set; }

        /// <summary>
        /// The foreign key is the defect type, so setting KeyForeign re-parents the detail.
        /// </summary>
        [JsonIgnore]
        public int KeyForeign { get { return FabricDefectTypeId; } set { FabricDefectTypeId = value; } }

        public int Stt { get; set; }

        public bool Editted { get; set; }

        /// <summary>
        /// Ignores the instance and loads all details whose FabricDefectTypeId equals key, with the
        /// joined type fields. Key 0 is not special-cased and still runs the query.
        /// </summary>
        public List<IpoFabricDefectDetail> GetDetails(int key)
        {
            return new IpoFabricDefectDetail.DataSource
            { FabricDefectTypeId = key }.PrepairAndGet();
        }
        #endregion ------------------ END PROPERTY ------------------------


        #region ------------------ DATASOURCE ------------------------

        public class DataSource : DataSourceAuto<IpoFabricDefectDetail>
        {
            [Where.Equal]
            public int FabricDefectTypeId { get; set; }

            protected override void OnBuilding()
            {
                // Activated is copied into FabricDefectTypeActivated, which CanEdit reads.
                JoinLeft<IpoFabricDefectType>()
                    .Gets(f => f.FabricDefectTypeName)
                    .Get(f => f.Activated, e => e.FabricDefectTypeActivated, false)
                    ;
            }

            /// <summary>
            /// The Where.Equal filter on FabricDefectTypeId scopes the updater to that one type's
            /// details.
            /// </summary>
            private static ISourceUpdate<IpoFabricDefectDetail> GetUpdaterByFabricDefectType(int fabricDefectTypeId)
            {
                return new DataSource { FabricDefectTypeId = fabricDefectTypeId }.GetUpdater();
            }

            /// <summary>
            /// Only builds the update that sets Activated to false on all of the type's details;
            /// nothing in this method executes it.
            /// </summary>
            public static ISourceUpdate UpdateDeactivated(IpoFabricDefectType fdt)
            {
                return GetUpdaterByFabricDefectType(fdt.FabricDefectTypeId)
                    .Set(f => f.Activated, false);
            }
        }
        #endregion ------------------ END DATASOURCE ------------------------


        #region ------------------ CLASS ------------------------
        /// <summary>
        /// Maps the same table as the outer class but exposes only identity, type link, code, name
        /// and description, plus the type's name and code.
        /// </summary>
        [TableInfo(TableName = "[ERP.IPO.Fabrics.DefectDetails]")]
        public class Item : Entity<Item>
        {
            [FieldIdentity]
            public int FabricDefectDetailId { get; set; }

            [Field]
            public int FabricDefectTypeId { get; set; }
            public string FabricDefectTypeName { get; set; }
            public string FabricDefectTypeCode { get; set; }

            [Field]
            public string Code { get; set; }

            [Field]
            public string Name { get; set; }

            [Field]
            public string Description { get; set; }
            #region CLASS Query
            public class Query : DataSourceAuto<Item>.ForCompany
            {
                /// <summary>
                /// The type is joined as alias dt. DtActivated's Where.Equal refers to this alias,
                /// so both the alias and this join must stay in step with it.
                /// </summary>
                protected override void OnBuilding()
                {
                    //dt
                    JoinLeft<IpoFabricDefectType>("dt").Gets(f => f.FabricDefectTypeName, f => f.FabricDefectTypeCode);
                }

                /// <summary>
                /// Activated mặc định là true
                /// </summary>
                [Where.Equal]
                public bool Activated { get; set; } = true;

                /// <summary>
                /// Activated mặc định là true
                /// </summary>
                [Where.Equal(Alias = "dt", Field = "Activated")]
                public bool DtActivated { get; set; } = true;
            }
            #endregion Class Query
        }
        #endregion ------------------ END CLASS ------------------------
    }
}
