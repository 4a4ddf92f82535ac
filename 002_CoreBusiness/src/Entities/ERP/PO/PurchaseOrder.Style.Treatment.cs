/*
 * Maps one treatment row of a purchase-order style, holding the original and replacement treatment
 * name and type as text. KeyForeign links rows to the purchase order, and GetDetails loads them by
 * PurchaseOrderId. The nested ForStyle subtype only re-points KeyForeign at StyleId.
 */
using Core.Business.Services;
using static Core.Business.Services.Where;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Extensions;
using static Core.Business.MainDb;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Core.Business.Entities.ERP.PO
{
    public partial class PurchaseOrder
    {
        public partial class Style
        {
            [TableInfo(TableName = "[ERP.PurchaseOrders.Styles.Treatments]", Name = "Treatment")]
            public partial class Treatment : MainDb.Entity<Treatment>, IModel<int>, IEntityForLogShowNameByRef, IEmpty, IModelForeign<int, Treatment>
            {

                [FieldIdentity]
                public int StyleTreatmentId { get; set; }

                [Field]
                public int StyleId { get; set; }


                [Field]
                public int PurchaseOrderId { get; set; }

                [Field(Name = "Name")]
                public string Name { get; set; }

                [Field(Name = "TreatmentType")]
                public string TreatmentType { get; set; }

                [Field(Name = "ReplaceTreatment")]
                public string ReplaceTreatment { get; set; }

                [Field(Name = "ReplaceTreatmentType")]
                public string ReplaceTreatmentType { get; set; }

                [Field]
                public int StyleRandomId { get; set; }

                #region OTHER

                [JsonIgnore]
                public int Key
                {
                    set { StyleTreatmentId = value; }
                    get { return StyleTreatmentId; }
                }

                /// <summary>
                /// NameKey and TypeNameKey point the log display name at the parent Style, not at
                /// this row.
                /// </summary>
                [JsonIgnore]
                public int NameKey { get { return StyleId; } }

                [JsonIgnore]
                public Type TypeNameKey { get { return typeof(Style); } }

                /// <summary>
                /// A row is empty only when IsNull holds for all four text fields; StyleId,
                /// PurchaseOrderId and StyleRandomId are not checked.
                /// </summary>
                [JsonIgnore]
                public bool IsEmpty { get { return Name.IsNull() && TreatmentType.IsNull() && ReplaceTreatment.IsNull() && ReplaceTreatmentType.IsNull(); } }


                #endregion

                /// <summary>
                /// Virtual so that ForStyle can re-point the link from the purchase order to the
                /// style.
                /// </summary>
                [JsonIgnore]
                public virtual int KeyForeign
                {
                    set { PurchaseOrderId = value; }
                    get { return PurchaseOrderId; }
                }

                public int Stt { get; set; }
                public bool Editted { get; set; }

                /// <summary>
                /// Filters by PurchaseOrderId. ForStyle inherits this unchanged, so it also loads
                /// every treatment of a purchase order and returns Treatment instances, not
                /// ForStyle instances.
                /// </summary>
                public List<Treatment> GetDetails(int key)
                {
                    return new DataSource
                    {
                        PurchaseOrderId = key
                    }.PrepairAndGet();
                }

                public class DataSource : DataSourceAuto<Treatment>
                {
                    [Where.Equal]
                    public int PurchaseOrderId { get; set; }
                }

                public partial class ForStyle : Treatment, IModelForeign<int, ForStyle>
                {

                    [JsonIgnore]
                    public override int KeyForeign
                    {
                        set { StyleId = value; }
                        get { return StyleId; }
                    }
                }
            }
        }
    }
}
