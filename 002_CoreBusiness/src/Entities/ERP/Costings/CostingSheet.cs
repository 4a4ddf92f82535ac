using Core.Attributes;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using static Core.Business.MainDb;
using Newtonsoft.Json;
using System;

namespace Core.Business.Entities.ERP.Costings
{
    /// <summary>
    /// Costing sheet of a style: the header row its trim, treatment and exchange rate lines point
    /// to through CostingSheetId. It carries the quoted figures (after margin and FOB), the
    /// quantity the quotation is priced on, the status and the approval dates.
    /// </summary>
    [TableInfo(TableName = "[ERP.Costing.Sheet]", Name = "CostingSheet")]
    public class CostingSheet : EntityAuthor<CostingSheet>, IModel<int>
    {
        [FieldIdentity]
        public int CostingSheetId { get; set; }

        [Field(Name = "Style")]
        public int StyleId { get; set; }

        [Field(Name = "Costing Name")]
        public string Name { get; set; }

        /// <summary>
        /// When set, the quotation is priced on StandardQty instead of the style's ordered total.
        /// </summary>
        [Field(Name = "By Standard Qty")]
        public bool ByStandardQty { get; set; }

        [Field(Name = "Standard Qty")]
        public decimal? StandardQty { get; set; }

        [Field(Name = "After Margin ($)")]
        public decimal? TotalAfterMargin { get; set; }

        [Field(Name = "FOB ($)")]
        public decimal? FOB { get; set; }

        [Field(Name = "Remark")]
        public string Remark { get; set; }

        [Field(Name = "Status")]
        public CostingStatuses Status { get; set; }

        [Field(Name = "Customer Approved Date")]
        public DateTime? CustomerApprovedDate { get; set; }

        [Field(Name = "Finance Approved Date")]
        public DateTime? FinanceApprovedDate { get; set; }

        [JsonIgnore]
        public int Key { get => CostingSheetId; set => CostingSheetId = value; }

        /// <summary>
        /// The quotation made from costing sheets; its lines are the details sent to the PDF
        /// quotation request.
        /// </summary>
        public class Quotation
        {
            public class Detail
            {
            }
        }
    }
}
