/*
 * Maps trims recorded against a mockup detail. Each row points at a style trim and holds rating,
 * net, defect and release quantities and a remark. MockupDetailId serves as the foreign key, and
 * GetDetails loads a detail's trims through DataSource. DataSourceDetail reads trims already saved
 * for a mockup detail by joining these rows as alias mt. DataSourceForPopup reads candidate style
 * trims by id without any mockup values. Both fill the style-trim-based Detail model with trim,
 * group, nomination, partner, supplier, unit and color names.
 */
using Core.Attributes;
using Core.Attributes.Validators;
using Core.Business.Entities.CRM;
using Core.Business.Entities.ERP.Configs;
using static Core.Business.Entities.ERP.Configs.Trim;
using static Core.Business.Entities.ERP.PO.PurchaseOrder;
using Core.Business.Services;
using static Core.Business.Services.Where;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Utility;
using Core.Web.WebBase.HtmlBuilders;
using static Core.Business.MainDb;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Core.Business.Entities.ERP.Mockups
{
    [TableInfo(TableName = "[ERP.Mockups.Trims]", Name = "Mockup Trims")]
    public class MockupTrim : Entity<MockupTrim>, IModel<int>, IModelForeign<int, MockupTrim>, IModelForeign<int>, IEmpty
    {
        #region COLUMN PROPERTY ---------------------------------

        [FieldIdentity]
        public int MockupTrimId { get; set; }

        [Field]
        public int MockupDetailId { get; set; }

        [Field]
        public int StyleTrimId { get; set; }

        [Field]
        public int PurchaseOrderId { get; set; }

        [Field]
        public int StyleId { get; set; }
        
        [Field]
        public decimal? RatingValue { get; set; }

        [Field]
        public decimal? NetQty { get; set; }

        [Field]
        public decimal? DefectQty { get; set; }

        /// <summary>
        /// Marked as a property rather than a field, so it is not stored by this entity.
        /// </summary>
        [Core.Attributes.PropertyInfo]
        public string TrimCodeBySupplier { get; set; }

        [Field]
        public decimal? QtyToRelease { get; set; }

        [Field]
        public string RemarkMockup { get; set; }
        #endregion - COLUMN PROPERTY ---------------------------------

        #region PROPERTY Related with COLUMN

        public int Key
        {
            get { return MockupTrimId; }
            set { MockupTrimId = value; }
        }

        /// <summary>
        /// The parent is the mockup detail, so setting KeyForeign moves the trim to another mockup
        /// detail.
        /// </summary>
        public int KeyForeign
        {
            get { return MockupDetailId; }
            set { MockupDetailId = value; }
        }

        public int Stt { get; set; }
        

        #endregion - PROPERTY for COLUMN

        #region PROPERTY Manual

        public bool Editted { get; set; }

        /// <summary>
        /// A key of 0 returns a new empty list without querying. Any other key loads every trim
        /// with that MockupDetailId.
        /// </summary>
        public List<MockupTrim> GetDetails(int key)
        {
            return key == 0 ?
                                        new List<MockupTrim>() :
                                        new MockupTrim.DataSource() { MockupDetailId = key }.PrepairAndGet();
        }

        /// <summary>
        /// Emptiness depends only on StyleTrimId. A row with NetQty 5 but StyleTrimId 0 still
        /// counts as empty.
        /// </summary>
        public bool IsEmpty
        {
            get { return this.StyleTrimId == 0; }
        }
        #endregion - PROPERTY Manual

        #region CLASS ----------------------------------

        public class DataSource : DataSourceAuto<MockupTrim>
        {
            /// <summary>
            /// Where Equal
            /// </summary>
            [Where.Equal]
            public int MockupDetailId { get; set; }
        }

        /// <summary>
        /// The filter is bound to alias mt, so it applies to the joined mockup trim rows and
        /// depends on the mt join declared in OnBuilding.
        /// </summary>
        public class DataSourceDetail : DataSourceAuto<Detail>
        {
            /// <summary>
            /// Where Equal
            /// </summary>
            [Where.Equal(Alias = "mt")]
            public int MockupDetailId { get; set; }

            /// <summary>
            /// Here tr, st and mt use Join where DataSourceForPopup uses JoinLeft for tr and has no
            /// mt. The mt join matches on StyleTrimId and supplies the mockup id, quantities and
            /// remark.
            /// </summary>
            protected override void OnBuilding()
            {
                //tr
                Join<Trim>("tr")
                    .Get(tr => tr.Code, e => e.TrimCode, false)
                    .Gets(tr => tr.TrimCompositionId, tr => tr.KindOfTrimId, tr => tr.TypeOfTrimId);
                JoinLeft<Trim.Group>().Get(f => f.Name, e => e.TrimGroupName, false);
                // Nomination is joined through the explicit NominationId key.
                JoinLeft<Trim.Nomination>(e => e.NominationId).Get(f => f.Name, e => e.NominationName, false);
                JoinLeft<Partner>().Get(f => f.Code, e => e.PartnerCode, false).Get(f => f.Name, e => e.PartnerName, false);
                
                //st
                Join<PO.PurchaseOrder.Style>("st").Get(st => st.StyleNoInternal, e => e.StyleNoInternal_Ref, false);

                //mt
                Join<MockupTrim>("mt", e => e.StyleTrimId).KeyE(mt => mt.StyleTrimId)
                    .Gets(mt => mt.MockupTrimId
                        , mt => mt.MockupDetailId
                        , mt => mt.NetQty
                        , mt => mt.DefectQty
                        , mt => mt.QtyToRelease
                        , mt => mt.RemarkMockup
                        , mt => mt.RatingValue);
                //tc
                JoinLeft<Trim.TrimComposition, Trim>("tc", tr => tr.TrimCompositionId).Get(tc => tc.Name, e => e.TrimCompositionName, false);
                //tk
                JoinLeft<Trim.KindOfTrim, Trim>("tk", tr => tr.KindOfTrimId).Get(tk => tk.Name, e => e.KindOfTrimName, false);
                //tt
                JoinLeft<Trim.TypeOfTrim, Trim>("tt", tr => tr.TypeOfTrimId).Get(tt => tt.Name, e => e.TypeOfTrimName, false);
                //ts, tsr
                JoinLeft<Trim.TrimSupplier>("ts");
                // tsr joins on ts.LastApprovedRequestId, so TrimNameOfSupplier comes from the
                // supplier's last approved request. It depends on the ts alias declared just
                // before.
                JoinLeft<Trim.TrimSupplierRequest, Trim.TrimSupplier>("tsr", ts => ts.LastApprovedRequestId).Get(tsr => tsr.Name, e => e.TrimNameOfSupplier, false);

                //u1
                JoinLeft<Unit, Trim>("u1", tr => tr.UnitId).Get(u1 => u1.Code, e => e.UnitCode, false);
                //cl
                JoinLeft<Color, Trim>("cl", tr => tr.ColorId).Get(cl => cl.Name, e => e.ColorName, false);
            }
        }

        /// <summary>
        /// Without the mt join, MockupTrimId, MockupDetailId, quantities and remark stay at their
        /// defaults, which suits picking new trims to attach.
        /// </summary>
        public class DataSourceForPopup : DataSourceAuto<Detail>
        {
            /// <summary>
            /// Maps the list property onto the StyleTrimId column, so only the given style trims
            /// are returned.
            /// </summary>
            [Where.In(Field = "StyleTrimId")]
            public List<int> StyleTrimIds { get; set; }

            protected override void OnBuilding()
            {
                //tr
                JoinLeft<Trim>("tr")
                    .Get(tr => tr.Code, e => e.TrimCode, false)
                    .Gets(tr => tr.TrimCompositionId, tr => tr.KindOfTrimId, tr => tr.TypeOfTrimId);
                JoinLeft<Trim.Group>().Get(f => f.Name, e => e.TrimGroupName, false);
                JoinLeft<Trim.Nomination>(e => e.NominationId).Get(f => f.Name, e => e.NominationName, false);
                JoinLeft<Partner>().Get(f => f.Code, e => e.PartnerCode, false).Get(f => f.Name, e => e.PartnerName, false);
                
                //st
                Join<PO.PurchaseOrder.Style>("st").Get(st => st.StyleNoInternal, e => e.StyleNoInternal_Ref, false);

                //tc
                JoinLeft<Trim.TrimComposition, Trim>("tc", tr => tr.TrimCompositionId).Get(tc => tc.Name, e => e.TrimCompositionName, false);
                //tk
                JoinLeft<Trim.KindOfTrim, Trim>("tk", tr => tr.KindOfTrimId).Get(tk => tk.Name, e => e.KindOfTrimName, false);
                //tt
                JoinLeft<Trim.TypeOfTrim, Trim>("tt", tr => tr.TypeOfTrimId).Get(tt => tt.Name, e => e.TypeOfTrimName, false);
                //ts, tsr
                JoinLeft<Trim.TrimSupplier>("ts");
                // Same supplier-request lookup as in DataSourceDetail, so the two trim names
                // agree.
                JoinLeft<Trim.TrimSupplierRequest, Trim.TrimSupplier>("tsr", ts => ts.LastApprovedRequestId).Get(tsr => tsr.Name, e => e.TrimNameOfSupplier, false);

                //u1
                JoinLeft<Unit, Trim>("u1", tr => tr.UnitId).Get(u1 => u1.Code, e => e.UnitCode, false);
                //cl
                JoinLeft<Color, Trim>("cl", tr => tr.ColorId).Get(cl => cl.Name, e => e.ColorName, false);
            }
        }

        /// <summary>
        /// Adds the mockup values to the BOM trim row. They are filled only by DataSourceDetail's
        /// mt join, while ColorName comes from the cl join in both sources.
        /// </summary>
        public class Detail : PO.PurchaseOrder.Style.Trim.ForBOM
        {
            public int MockupTrimId { get; set; }
            public int MockupDetailId { get; set; }
            public decimal? NetQty { get; set; }
            public decimal? DefectQty { get; set; }
            public decimal? QtyToRelease { get; set; }
            public string RemarkMockup { get; set; }

            #region Related
            public string ColorName { get; set; }
            #endregion
        }
        #endregion - CLASS ----------------------------------
    }
}
