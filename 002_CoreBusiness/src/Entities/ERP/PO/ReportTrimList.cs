/*
 * Builds a purchase-order trim-list report. The nested DataSource turns its filter properties into
 * WHERE conditions and its joins into extra columns, and returns flat Item rows. Because the size
 * and rating-detail joins are one-to-many, the same style trim repeats across rows. Data.Format
 * then regroups those rows into distinct colors, styles with their sizes, a size lookup,
 * comma-joined season, job and merchandiser strings, and trim suppliers with per-color item codes.
 * Format leaves every Col and Summary value at its default.
 */
using Core.Attributes;
using Core.Business.Entities.ERP.Configs;
using Core.Business.Services;
using Core.DataBase.ADOProvider.Attributes;
using Core.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Core.Business.Entities.ERP.PO
{
    public class ReportTrimList
    {
        /// <summary>
        /// Properties marked Field are columns of the style-trim table named by this attribute.
        /// Most unmarked ones get their values from the Get/Gets calls in DataSource.OnBuilding.
        /// </summary>
        [PurchaseOrder.Style.Trim.Table]
        public class Item : MainDb.Entity<Item>
        {
            #region Properties
            /// <summary>
            /// Bảng trim
            /// </summary>
            [FieldIdentity]
            public int StyleTrimId { get; set; }
            [Field]
            public int TrimSupplierId { get; set; }
            /// <summary>
            /// Bảng TrimTechnicalRating
            /// </summary>
            [Field]
            public int TrimTechnicalRatingId { get; set; }
            public string TrimCode { get; set; }
            public string KindOfTrimName { get; set; }
            public string TypeOfTrimName { get; set; }
            public bool IsComsumption { get; set; }
            public bool IsTrimList { get; set; }
            /// <summary>
            /// Gắn vào bảng TrimSupplier
            /// </summary>
            [Field]
            public string ItemCode { get; set; }
            public int StyleId { get; set; }
            public string SkuNo { get; set; }
            public string StyleNoInternal { get; set; }
            public string StyleName { get; set; }
            public decimal? Total { get; set; }
            public decimal? TotalExtra { get; set; }
            public string Avatars { get; set; }
            public string StyleCategoryName { get; set; }
            public int StyleColorId { get; set; }
            public string StyleColor { get; set; }
            public string SeasonCode { get; set; }
            public int SeasonId { get; set; }
            public string JobNumber { get; set; }
            public string MerUserName { get; set; }
            public string ApprovedUserId { get; set; }
            /// <summary>
            /// These size fields come from the one-to-many size join, so a single style trim yields
            /// one row per style size. Format deduplicates them by grouping.
            /// </summary>
            public int StyleSizeId { get; set; }
            public decimal? SizeQuantity { get; set; }
            public decimal? SizeExtra { get; set; }
            public string SizeCode { get; set; }
            public int SizeId { get; set; }
            /// <summary>
            /// RatingValue and RatingSizeId come from the left-joined rating details, so they can
            /// differ between rows of the same trim.
            /// </summary>
            public decimal? RatingValue { get; set; }
            public int RatingSizeId { get; set; }
            #endregion


            /// <summary>
            /// Each filter property is bound by its Where attribute to a column of the join alias
            /// it names: po for the purchase order, st for the style.
            /// </summary>
            public class DataSource : DataSourceAuto<Item>.ForCompany
            {
                [PropertyInfo(Name = "Order# (Internal)")]
                [Where.Equal(Field = "PurchaseOrderId", Alias = "po")]
                public int PurchaseOrderIdInternal { get; set; }

                [PropertyInfo(Name = "Order# (External)")]
                [Where.Like(Field = "CFC", Alias = "po")]
                public string PurchaseOrderExternal { get; set; }

                [PropertyInfo(Name = "Customer")]
                [Where.Equal(Alias = "po")]
                public int PartnerId { get; set; }

                [PropertyInfo(Name = "Season")]
                [Where.Equal(Alias = "st")]
                public int SeasonId { get; set; }

                [PropertyInfo(Name = "Drop")]
                [Where.Equal(Alias = "st")]
                public int DropId { get; set; }

                [PropertyInfo(Name = "Work Type")]
                [Where.Equal(Alias = "st")]
                public WorkTypes WorkType { get; set; }

                /// <summary>
                /// FromDate and ToDate are both inclusive bounds on the purchase order's
                /// CreatedDate.
                /// </summary>
                [Where.GreaterOrEqual(Field = "CreatedDate", Alias = "po")]
                public DateTime? FromDate { get; set; }
                [Where.LesserOrEqual(Field = "CreatedDate", Alias = "po")]
                public DateTime? ToDate { get; set; }

                /// <summary>
                /// Orders whose State is in this list are left out of the result.
                /// </summary>
                [Where.NotIn(Field = "State", Alias = "po")]
                public List<POStatus> ExcludeStatus { get; set; }

                /// <summary>
                /// The private setter and the default of true mean callers cannot switch off this
                /// condition, so every query built here requires SentToBOM to be true.
                /// </summary>
                [Where.Equal]
                public bool SentToBOM { get; private set; } = true;

                /// <summary>
                /// The joins chain on one another. Purchase order, season, size and category key on
                /// columns of the st join, Configs.Size keys on ss.SizeId, and kind/type of trim
                /// key on the tr join.
                /// </summary>
                protected override void OnBuilding()
                {
                    Join<PurchaseOrder.Style>("st")
                        .Get(f => f.ColorId, e => e.StyleColorId)
                        .Gets(st => st.SkuNo, st => st.StyleNoInternal, st => st.StyleName, st => st.Total, st => st.TotalExtra, st => st.Avatars,
                        st => st.SeasonId);
                    Join<PurchaseOrder, PurchaseOrder.Style>("po", st => st.PurchaseOrderId)
                        .Gets(f => f.JobNumber, f => f.ApprovedUserId);
                    Join<Season, PurchaseOrder.Style>(st => st.SeasonId)
                        .Get(f => f.Code, e => e.SeasonCode);

                    // A style has several size rows, so this inner join multiplies the result by
                    // the number of sizes. Styles without sizes drop out entirely.
                    Join<PurchaseOrder.Style.Size, PurchaseOrder.Style>("ss", st => st.StyleId)
                        .KeyE(f => f.StyleId)
                        .Get(f => f.StyleSizeId)
                        .Get(f => f.SizeId)
                        .Get(f => f.Quantity, e => e.SizeQuantity)
                        .Get(f => f.Extra, e => e.SizeExtra);
                    Join<Core.Business.Entities.ERP.Configs.Size, PurchaseOrder.Style.Size>(ss => ss.SizeId)
                        .KeyE(f => f.SizeId)
                        .Get(f => f.Code, e => e.SizeCode);
                    // This and the following left joins keep a row even when the trim, its kind or
                    // type, rating detail, category, color or approving user has no match.
                    JoinLeft<Trim>("tr")
                        .Get(f => f.Code, f => f.TrimCode);
                    JoinLeft<Trim.KindOfTrim, Trim>(tr => tr.KindOfTrimId)
                        .Get(f => f.Name, e => e.KindOfTrimName)
                        .Gets(f => f.IsComsumption, f => f.IsTrimList);
                    JoinLeft<Trim.TypeOfTrim, Trim>(tr => tr.TypeOfTrimId)
                        .Get(f => f.Name, e => e.TypeOfTrimName);

                    // Rating details are matched by the item's TrimTechnicalRatingId. Each detail
                    // adds a row and carries its own SizeId as RatingSizeId.
                    JoinLeft<TrimTechnicalRating.Detail>("ttr", f => f.TrimTechnicalRatingId)
                        .KeyE(f => f.TrimTechnicalRatingId)
                        .Get(f => f.RatingValue)
                        .Get(f => f.SizeId, e => e.RatingSizeId);
                    JoinLeft<StyleCategory, PurchaseOrder.Style>(st => st.StyleCategoryId)
                        .KeyE(f => f.StyleCategoryId)
                        .Get(f => f.Name, e => e.StyleCategoryName);
                    JoinLeft<Core.Business.Entities.ERP.Configs.Color, PurchaseOrder.Style>(st => st.ColorId)
                        .KeyE(f => f.ColorId)
                        .Get(f => f.Code, e => e.StyleColor);
                    // The approving user's name on the purchase order is what fills MerUserName.
                    JoinLeft<User, PurchaseOrder>(po => po.ApprovedUserId)
                    .KeyE(f => f.UserId)
                    .Get(f => f.UserName, e => e.MerUserName);
                }
            }
        }
        public class Data
        {
            public List<Style> Styles { get; set; }
            public List<TrimSupplier> TrimSuppliers { get; set; }
            public List<Item> Colors { get; set; }
            public Dictionary<int, Size> Sizes { get; set; }
            public string Season { get; set; }
            public string JobNumber { get; set; }
            public string MerUserName { get; set; }

            /// <summary>
            /// Colors keeps the first row per StyleColorId. Styles first keeps one row per
            /// StyleSizeId and then groups by StyleId. For example, style 7 with sizes S and M
            /// under three trims gives six rows, which become two after deduplication, giving one
            /// Style with two Sizes. Sizes is keyed by SizeId, and grouping beforehand keeps its
            /// keys unique.
            /// </summary>
            public static Data Format(List<Item> Items)
            {
                Data data = new Data()
                {
                    Colors = Items.GroupBy(t => t.StyleColorId).Select(g => g.First()).ToList(),
                    Styles = Items.GroupBy(t => t.StyleSizeId).Select(g => g.First()).GroupBy(t => t.StyleId).Select(g => new Style
                    {
                        Item = g.First(),
                        Sizes = g.ToList()
                    }).ToList(),
                    Sizes = Items.GroupBy(t => t.SizeId).Select(g => g.First()).ToDictionary(s => s.SizeId, s => new Size { Item = s }),
                    Season = Items.GroupBy(t => t.SeasonId).Select(g => g.First().SeasonCode).Distinct().JoinString(","),
                    JobNumber = Items.Select(t => t.JobNumber).Distinct().JoinString(","),
                    MerUserName = Items.Select(t => t.MerUserName).Distinct().JoinString(",")
                };

                // This is assigned outside the initializer because the lambda below reads
                // data.Colors, which must already be set.
                data.TrimSuppliers = Items.GroupBy(t => t.TrimSupplierId)
                    .Select(g =>
                    {
                        TrimSupplier ts = new TrimSupplier
                        {
                            Item = g.First(),
                            Rating = g.OrderByDescending(gi => gi.RatingValue).First()
                        };
                        // The flags are read from the group's first row only.
                        ts.HasColor = ts.Item.IsComsumption || ts.Item.IsTrimList;
                        if (ts.HasColor)
                        {
                            // The dictionary covers every color in the report, not only colors
                            // this supplier's rows mention. Each entry's ItemCode joins the
                            // distinct item codes of this group's rows with that color.
                            ts.Colors = data.Colors.ToDictionary(
                            c => c.StyleColorId,
                            c =>
                            {
                                return new Color() { Item = c, ItemCode = g.Where(gi => gi.StyleColorId == c.StyleColorId).Select(gi => gi.ItemCode).Distinct().JoinString(",") };
                            }
                            );
                        }

                        return ts;
                    }).OrderByDescending(ts => ts.HasColor)
                    .ToList();
                return data;
            }

            /// <summary>
            /// Item is the style's first row. Sizes holds one row per StyleSizeId for that style.
            /// </summary>
            public class Style
            {
                public Item Item { get; set; }
                public List<Item> Sizes { get; set; }
            }
            public class TrimSupplier
            {
                public Item Item { get; set; }
                /// <summary>
                /// Rating is the group row with the highest RatingValue, chosen in Format.
                /// </summary>
                public Item Rating { get; set; }

                /// <summary>
                /// Bảng Color
                /// </summary>
                public Dictionary<int,Color> Colors { get; set; }

                /// <summary>
                /// HasColor is true when the trim kind is marked for consumption or trim list.
                /// Colors is filled only in that case.
                /// </summary>
                public bool HasColor { get; set; }
                /// <summary>
                /// Format does not set Col.
                /// </summary>
                public int Col { get; set; }

                /// <summary>
                /// Tổng thể
                /// </summary>
                public Summary Summary { get; set; } = new Summary();
            }
            /// <summary>
            /// ItemCode may contain several comma-joined codes when one color has more than one
            /// item code for the supplier.
            /// </summary>
            public class Color
            {
                public Item Item { get; set; }
                public int Col { get; set; }
                public string ItemCode { get; set; }

                /// <summary>
                /// Của từng color Đó
                /// </summary>
                public Summary Summary { get; set; } = new Summary();
            }
            public class Size
            {
                public Item Item { get; set; }
                public int Col { get; set; }
            }
            /// <summary>
            /// Format sets no field here, so numbers start at zero and PO_Number and OrderDate at
            /// null.
            /// </summary>
            public class Summary
            {
                /// <summary>
                /// Total Quantity
                /// </summary>
                public decimal TotalQuantity { get; set; }
                /// <summary>
                /// TotalExtra
                /// </summary>
                public decimal TotalExtra { get; set; }
                public decimal QuantityNeed { get; set; }
                public decimal Stock { get; set; }
                /// <summary>
                /// => Column Qty Order
                /// </summary>
                public decimal QtyOrder { get; set; }
                public string PO_Number { get; set; }
                public DateTime? OrderDate { get; set; }
            }
        }
    }

}
