/*
 * Maps the treatments attached to a cutting docket to [ERP.CuttingDocket.Treatments]. Each row
 * ties a style to an artwork position, a strike-off detail and a size type, with a commercial
 * remark. The nested PrintPosition reuses the generic strike-off print position base and keeps its
 * rows in their own table, linked to the docket and to a strike-off detail. Both GetDetails
 * methods set only CuttingDocketId on their DataSource and return the matching rows.
 */
using Core.Attributes;
using Core.Attributes.Validators;
using Core.Business.Enums;
using Core.Business.Services;
using static Core.Business.Services.Where;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Extensions;
using Core.Web.WebBase.HtmlBuilders;
using static Core.Business.MainDb;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Core.Business.Entities.ERP.CuttingDockets
{
    public partial class CuttingDocket
    {
        [TableInfo(TableName = "[ERP.CuttingDocket.Treatments]", NeedValidateDelete = false, Name = "Treatment")]
        public class Treatment : EntityAuthor<Treatment>, IModel<int>, IModelForeign<int, Treatment>, IEmpty
        {
            /// <summary>
            /// Has two equality filters, StyleId and CuttingDocketId. GetDetails sets only the
            /// docket id.
            /// </summary>
            public class DataSource : DataSourceAuto<Treatment>
            {
                [Equal]
                public int StyleId { get; set; }

                [Equal]
                public int CuttingDocketId { get; set; }
            }

            [TableInfo(TableName = "[ERP.CuttingDocket.Treatments.PrintPositions]", Name = "Print Position")]
            public class PrintPosition : ERP.Treatments.TreatmentStrikeOff.Detail.PrintPosition<PrintPosition>, IModel<int>, IModelForeign<int, PrintPosition>
            {
                /// <summary>
                /// Derives from Query, a type reached through the PrintPosition base class, and
                /// adds the docket filter.
                /// </summary>
                public class DataSource : Query
                {
                    [Equal]
                    public int CuttingDocketId { get; set; }
                }

                [FieldIdentity]
                public int CuttingDocketTreatmentDetailId { get; set; }

                [Field]
                public int CuttingDocketId { get; set; }

                /// <summary>
                /// The same column exists on Treatment. A print position row carries no treatment
                /// id, only this value and the docket id.
                /// </summary>
                [Field]
                public int StyleTreatmentStrikeOffDetailId { get; set; }

                [JsonIgnore]
                public int Key { get => CuttingDocketTreatmentDetailId; set => CuttingDocketTreatmentDetailId = value; }

                [JsonIgnore]
                public int KeyForeign { get => CuttingDocketId; set => CuttingDocketId = value; }

                public List<PrintPosition> GetDetails(int key) => new PrintPosition.DataSource { CuttingDocketId = key }.PrepairAndGet();
            }

            #region Props

            [FieldIdentity]
            [DataValueField0]
            public int CuttingDocketTreatmentId { get; set; }

            [Field]
            public int CuttingDocketId { get; set; }

            [Field]
            public int StyleId { get; set; }

            [Field]
            public int ArtworkPositionId { get; set; }

            [Field]
            public string ArtworkPositionMerch { get; set; }

            [Field]
            public int StyleTreatmentStrikeOffDetailId { get; set; }

            [Field]
            public int SizeTypeId { get; set; }

            [Field]
            public bool HasPrintPositionFromTreatment { get; set; }

            [Field(Name = "Commercial Remark")]
            [ValidatorLength(Max = 500)]
            public string RemarkMerch { get; set; }

            /// <summary>
            /// Unlike the other keys in these types, Key has no [JsonIgnore], so Newtonsoft.Json
            /// writes it out when a Treatment is serialized.
            /// </summary>
            public int Key { get => CuttingDocketTreatmentId; set => CuttingDocketTreatmentId = value; }

            [JsonIgnore]
            public int KeyForeign { get => CuttingDocketId; set => CuttingDocketId = value; }

            /// <summary>
            /// Stt is a stored column here.
            /// </summary>
            [Field]
            public int Stt { get; set; }

            public bool Editted { get; set; }

            public bool IsEmpty => false;
            public List<Treatment> GetDetails(int key) => new Treatment.DataSource { CuttingDocketId = key }.PrepairAndGet();

            #endregion
        }
    }
}
