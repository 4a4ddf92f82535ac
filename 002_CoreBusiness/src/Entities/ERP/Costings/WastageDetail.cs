/*
 * Child rows of a wastage, stored in the details table. Each row is tied to its parent through
 * WastageId, which also serves as KeyForeign. A row holds an optional number range, exposed as
 * From and To for range handling, together with a shrinkage rate and a wastage defect. IsEmpty
 * decides when a row counts as blank, and GetDetails loads every row belonging to one parent key.
 */
using System.Collections.Generic;
using Core.Business.Services;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Utility;
using Core.Web.WebBase.HtmlBuilders;
using Newtonsoft.Json;

namespace Core.Business.Entities.ERP.Costings
{
    public partial class Wastage
    {
        /// <summary>
        /// Chi tiết Giảm Hao
        /// </summary>
        [TableInfo(TableName = "[ERP.Costing.Wastages.Details]", NeedValidateDelete = true, Name = "Detail")]
        public class Detail : MainDb.Entity<Wastage.Detail>, IModel<int>, IEmpty, IModelForeign<int,Wastage.Detail>, IRange<int>
        {
            #region Properties

            [FieldIdentity, DataValueField(0)]
            public int WastageDetailId { get; set; }

            [Field]
            public int WastageId { get; set; }

            [Field]
            public int? FromNumber { get; set; }

            [Field]
            public int? ToNumber { get; set; }

            [Field]
            public decimal? ShrinkageRate { get; set; }

            [Field]
            public decimal? WastageDefect { get; set; }

            #endregion
            
            #region IModel Implements
            [JsonIgnore]
            public int Key { get => WastageDetailId; set => WastageDetailId = value; }
            #endregion

            #region IEmpty Implements
            [JsonIgnore]
            public bool IsEmpty => ShrinkageRate == null && WastageDefect == null && (FromNumber == null || ToNumber == null);
            #endregion

            #region IModelForeign Implements
            [JsonIgnore]
            public int KeyForeign { get => WastageId; set => WastageId = value; }
            #endregion

            #region Property Edtter
            /// <summary>
            /// Stt and Editted have no Field attribute, so they only carry row number and edit
            /// state in memory.
            /// </summary>
            public int Stt { get; set; } 
            public bool Editted { get; set; } 
            #endregion

            #region IRange Implements
            [JsonIgnore]
            public int? From => FromNumber;
            [JsonIgnore]
            public int? To => ToNumber; 
            #endregion
            #region Methods

            /// <summary>
            /// The result depends only on key, not on this instance. It builds a DataSource
            /// filtered by WastageId = key and runs it.
            /// </summary>
            public List<Business.Entities.ERP.Costings.Wastage.Detail> GetDetails(int key)
            {
                return new Wastage.Detail.DataSource() { WastageId = key, }.PrepairAndGet();
            }
            #endregion
            #region Data Source

            /// <summary>
            /// Unlike the parent's DataSource, this one adds no company filter; rows are selected
            /// only by WastageId.
            /// </summary>
            public class DataSource : DataSourceAuto<Detail>
            {
                [Where.Equal]
                public int WastageId { get; set; }
            }

            #endregion
        }
    }
}
