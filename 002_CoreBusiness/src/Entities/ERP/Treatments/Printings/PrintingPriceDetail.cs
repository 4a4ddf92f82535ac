/*
 * Maps the detail rows of a printing price, where each row belongs to one parent price through
 * PrintingPriceId, which doubles as KeyForeign. GetDetails builds a DataSource filtered by that
 * parent id and returns its rows. DataSource left-joins size area, size and style category to fill
 * SizeCode and StyleCategoryName. Query filters by detail id or parent id without those joins.
 */
using Core.Attributes;
using Core.Business.Entities.ERP.Configs;
using Core.Business.Services;
using static Core.Business.Services.Where;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Web.WebBase.HtmlBuilders;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Core.Business.Entities.ERP.Treatments.Printings
{
    [TableInfo(TableName = "[ERP.Configs.Printing.Price.Detail]", NeedValidateDelete = true, Name = "PrintingPriceDetail")]
    public class PrintingPriceDetail : PrintingPriceDetail<PrintingPriceDetail>, IModel<int>, IModelForeign<int, PrintingPriceDetail>
    {
        [FieldIdentity, DataValueField0]
        public int PrintingPriceDetailId { get; set; }

        [JsonIgnore]
        public int Key { get => PrintingPriceDetailId; set => PrintingPriceDetailId = value; }

        [JsonIgnore]
        public int KeyForeign { get => PrintingPriceId; set => PrintingPriceId = value; }

        [PropertyInfo]
        public bool IsApproved { get; set; }

        public bool Editted { get; set; }


        public List<PrintingPriceDetail> GetDetails(int key)
        {
            // Returns every detail row of the price whose id is key.
            return new DataSource() { PrintingPriceId = key }.PrepairAndGet();
        }

        public class DataSource : DataSourceAuto<PrintingPriceDetail>
        {
            [Where.Equal]
            public int PrintingPriceId { get; set; }

            protected override void OnBuilding()
            {
                // SizeArea gets the alias "sa" so that the following Size join can reach it
                // through SizeId.
                this.JoinLeft<SizeArea>("sa");
                this.JoinLeft<Size, SizeArea>(sa => sa.SizeId).Get(f => f.Code, e => e.SizeCode, false);
                this.JoinLeft<StyleCategory>().Get(f => f.Name, e => e.StyleCategoryName, false);
            }
        }

        public class Query : DataSourceAuto<PrintingPriceDetail>
        {
            [Where.Equal]
            public int PrintingPriceDetailId { get; set; }

            [Where.Equal]
            public int PrintingPriceId { get; set; }
        }
    }
}
