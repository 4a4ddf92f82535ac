/*
 * A child record of a style trim's development work, keyed by style. KeyForeign maps to StyleId
 * and Key maps to StyleTrimDevelopmentId. GetDetails uses that style id to load every matching row
 * through DataSource, whose joins add trim and supplier columns.
 */
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
//using Core.DataBase.ADOProvider.Orm;
using Core.Utility;
using System.Collections.Generic;
using Newtonsoft.Json;
using Core.Business.Services;
using Core.Extensions;

namespace Core.Business.Entities.ERP.PO
{
    public partial class PurchaseOrder
    {
        public partial class Style
        {
            public partial class Trim
            {
                public partial class Development : MainDb.EntityAuthor<Development>, IModel<int>, IEntityForLogShowName, IVersion, IStyleId, IPurchaseOrderId, IOriginalId, ICustomerAuditable
                {
                    public partial class ForStyle : MainDb.EntityAuthor<ForStyle>, IModelForeign<int, ForStyle>
                    {
                        /// <summary>
                        /// Reading or writing KeyForeign goes straight to StyleId. JsonIgnore keeps
                        /// the alias out of JSON, so the style id is serialized only once.
                        /// </summary>
                        [JsonIgnore]
                        public int KeyForeign
                        {
                            get
                            {
                                return StyleId;
                            }
                            set
                            {
                                StyleId = value;
                            }
                        }

                        public bool Editted { get; set; }

                        [JsonIgnore]
                        public int Key { get => StyleTrimDevelopmentId; set => StyleTrimDevelopmentId = value; }

                        /// <summary>
                        /// IsEmpty is true only when both dates are null. A row with just one of
                        /// them set is not empty.
                        /// </summary>
                        [JsonIgnore]
                        public bool IsEmpty => !SentPurDate.HasValue && !ExpectReceiveDate.HasValue;

                        public List<ForStyle> GetDetails(int key)
                        {
                            // Only StyleId is set on the source. The filtered rows come back as a
                            // new list.
                            return new DataSource { StyleId = key }.PrepairAndGet();
                        }

                        /// <summary>
                        /// The left join keeps rows that have no recommended supplier. It selects
                        /// the supplier's TrimCodeBySupplier under the alias
                        /// RecommendationTrimOfSupplier. The inner join below drops any row whose
                        /// StyleTrimId has no trim.
                        /// </summary>
                        [Join(Table = "[ERP.Configs.Trims.Suppliers]", JoinType = JoinType.Left, KeyJoin = "RecommendationTrimSupplierId",
                       KeyJoinRight = "TrimSupplierId", FieldSelect = "TrimCodeBySupplier RecommendationTrimOfSupplier")]

                        [Join(Table = "[ERP.PurchaseOrders.Styles.Trims]", JoinType = JoinType.Inner, KeyJoin = "StyleTrimId", FieldSelect = "Name, DimensionExt, ColorExt, PantoneExt, NominationId, TrimGroupId")]
                        public class DataSource : DataSourceAuto<ForStyle>
                        {
                            /// <summary>
                            /// Each property marked Where.Equal becomes an equality filter on the
                            /// column of the same name.
                            /// </summary>
                            [Where.Equal]
                            public int StyleId { get; set; }
                            [Where.Equal]
                            public int StyleTrimId { get; set; }
                        }
                    }
                }
            }
        }
    }
}
