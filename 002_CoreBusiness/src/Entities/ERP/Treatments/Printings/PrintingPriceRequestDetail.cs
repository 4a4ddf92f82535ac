//using Core.Auth.Services;
using Core.Business.Entities.ERP.Configs;
using Core.Business.Entities.ERP.Treatments.Artworks;
//using Core.Business.Entities.ERP.UserAccounts;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Business.Enums.ERP;
using Newtonsoft.Json;
using System.Collections.Generic;
using Core.Attributes.Validators;
using Core.Business.Services;
using static Core.Business.Services.Where;

namespace Core.Business.Entities.ERP.Treatments.Printings
{
    /// <summary>
    /// One line of a printing price request. It carries the inherited price tier plus approval,
    /// adjustment and resend flags and a finance remark.
    /// </summary>
    [TableInfo(TableName = "[ERP.Configs.Printing.Price.Requests.Details]", Name = "Price Request Detail", NeedValidateDelete = true)]
    public class PrintingPriceRequestDetail : PrintingPriceDetail<PrintingPriceRequestDetail>, IModel<int>, IModelForeign<int, PrintingPriceRequestDetail>
    {
        [FieldIdentity]
        public int PrintingPriceRequestDetailId { get; set; }

        [Field]
        public int PrintingPriceRequestId { get; set; }

        [Field]
        public int PrintingPriceDetailId { get; set; }

        [Field]
        public bool IsApproved { get; set; }

        [Field]
        public bool Adjusted { get; set; }

        [Field]
        public bool IsSendAgain { get; set; }

        [JsonIgnore]
        public int Key { get => PrintingPriceRequestDetailId; set => PrintingPriceRequestDetailId = value; }

        /// <summary>
        /// KeyForeign maps to PrintingPriceRequestId, the owning request's id, for IModelForeign
        /// code.
        /// </summary>
        [JsonIgnore]
        public int KeyForeign { get => PrintingPriceRequestId; set => PrintingPriceRequestId = value; }

        public bool Editted { get; set; }

        [Field(Name = "Remark Of Finance")]
        [ValidatorLength(Max = 500)]
        public string RemarkOfFinance { get; set; }

        /// <summary>
        /// Loads the lines of the request whose id is key, using the DataSource filter on
        /// PrintingPriceRequestId.
        /// </summary>
        public List<PrintingPriceRequestDetail> GetDetails(int key)
        {
            return new DataSource()
            {
                PrintingPriceRequestId = key
            }.PrepairAndGet();
        }

        public class DataSource : DataSourceAuto<PrintingPriceRequestDetail>
        {
            [Equal]
            public int PrintingPriceRequestId { get; set; }

            /// <summary>
            /// The Size join is built from SizeArea's SizeId, so the SizeArea join, aliased sa, is
            /// added first. All three joins are left joins, so a line with no matching size or
            /// category is still returned, with SizeCode or StyleCategoryName null.
            /// </summary>
            protected override void OnBuilding()
            {
                JoinLeft<SizeArea>("sa");
                JoinLeft<Size, SizeArea>((sa) => sa.SizeId)
                    .Get((f) => f.Code, (e) => e.SizeCode, false);
                // Fills StyleCategoryName from the matched category's Name.
                JoinLeft<StyleCategory>()
                    .Get((f) => f.Name, (e) => e.StyleCategoryName, false);
            }
        }
    }
}
