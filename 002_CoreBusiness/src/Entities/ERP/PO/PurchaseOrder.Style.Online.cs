/*
 * Extends the style entity with a query type that loads styles together with their partner, color,
 * size type, category, process type, season and approver names, filtered by order and style IDs.
 * Db calls two stored procedures that set the UnInspect state of all styles of an order, one also
 * touching the board received date. ItemOnline pairs a style ID with its loaded style and board.
 */
using Core.Business.Services;

namespace Core.Business.Entities.ERP.PO
{
    public partial class PurchaseOrder
    {
        public partial class Style
        {
            public partial class Online : PurchaseOrder.Style
            {
                #region DataSource
                /// <summary>
                /// The partner join is inner, so a style whose order has no matching partner drops
                /// out; every other join is left, keeping the row with empty names. FieldSelect
                /// renames columns, e.g. Name becomes PartnerName.
                /// </summary>
                [Services.Join(JoinType = Services.JoinType.Inner, Table = "[CRM.Partners]", KeyJoin = nameof(Business.Entities.ERP.PO.PurchaseOrder.PartnerId), FieldSelect = "Name PartnerName")]
                [Services.Join(JoinType = Services.JoinType.Left, Table = "[ERP.Configs.Colors]", KeyJoin = nameof(ColorId), FieldSelect = "Name ColorName, Code ColorCode, ColorRGB, NameCode ColorNameCode")]
                [Services.Join(JoinType = Services.JoinType.Left, Table = "[ERP.Configs.SizeTypes]", KeyJoin = nameof(SizeTypeId), FieldSelect = "Name SizeTypeName, Code SizeTypeCode, Color SizeTypeColor, NameCode SizeTypeNameCode")]
                [Services.Join(JoinType = Services.JoinType.Left, Table = "[ERP.Configs.StyleCategories]", KeyJoin = nameof(StyleCategoryId), FieldSelect = "Name StyleCategoryName")]
                [Services.Join(JoinType = Services.JoinType.Left, Table = "[ERP.Configs.ProcessTypes]", KeyJoin = nameof(ProcessTypeId), FieldSelect = "Name ProcessTypeName")]
                [Services.Join(JoinType = Services.JoinType.Left, Table = "[ERP.Configs.Seasons]", KeyJoin = nameof(PurchaseOrder.SeasonId), FieldSelect = "Name SeasonName")]
                [Services.Join(JoinType = Services.JoinType.Left, Table = "[Users]", KeyJoin = nameof(PurchaseOrder.ApprovedUserId), KeyJoinRight = nameof(User.UserId), FieldSelect = "FullName ApprovedFullName")]
                public class DataSource : Services.DataSourceAuto<Style.Online>.ForCompany
                {
                    #region Properties
                    /// <summary>
                    /// from PurchaseOrderId
                    /// </summary>
                    [Where.Equal]
                    public int PurchaseOrderId { get; set; }
                    /// <summary>
                    /// from StyleId
                    /// </summary>
                    [Where.Equal]
                    public int StyleId { get; set; }
                    /// <summary>
                    /// StyleIds and OrderIds filter with an IN on the StyleId and PurchaseOrderId
                    /// columns, so several styles or orders can be loaded in one query.
                    /// </summary>
                    [Where.In(Field = nameof(StyleId))]
                    public System.Collections.Generic.List<int> StyleIds { get; set; }
                    /// <summary>
                    /// from Order
                    /// </summary>
                    [Where.In(Field = nameof(PurchaseOrderId))]
                    public System.Collections.Generic.List<int> OrderIds { get; set; }
                    #endregion

                    #region Building - Transaction Logs
                    /// <summary>
                    /// With no order given, rows flagged UnInspect are excluded, a NULL flag
                    /// counting as 0; with an order ID, all its styles are returned whatever their
                    /// flag.
                    /// </summary>
                    protected override void OnBuilding()
                    {
                        if (PurchaseOrderId == 0)
                        {
                            Sql.Wheres.Add("(e.UnInspect IS NULL OR e.UnInspect = 0)");
                        }
                    }
                    #endregion
                }
                #endregion

                #region Database
                /// <summary>
                /// Exists to reach ExeStoreNoneQuery; arguments go to the procedures in the order
                /// given, order ID first, then the flag.
                /// </summary>
                public class Db : MainDb.Entity<Style.Online.Db>
                {
                    public void UpdateUnInspectByPurchaseOrderId(int purchaseOrderId, bool unInspect)
                    {
                        ExeStoreNoneQuery("sp_ERP_PurchaseOrders_Styles_UpdateUnInspectByPurchaseOrderId", purchaseOrderId, unInspect);
                    }
                    public void UpdateUnInspectAndReceivedDateOfBoardByPurchaseOrderId(int purchaseOrderId, bool unInspect)
                    {
                        ExeStoreNoneQuery("sp_ERP_PurchaseOrders_Styles_UpdateUnInspectAndReceivedDateOfBoardByPurchaseOrderId", purchaseOrderId, unInspect);
                    }
                }
                #endregion
            }
            /// <summary>
            /// Groups a style ID with the loaded Online style and its BoardOnline, carrying no
            /// logic of its own.
            /// </summary>
            public class ItemOnline
            {
                #region Reference
                /// <summary>
                /// StyleId
                /// </summary>
                public int StyleId { get; set; }
                /// <summary>
                /// Style
                /// </summary>
                public Style.Online Style { get; set; }
                /// <summary>
                /// Board
                /// </summary>
                public Style.BoardOnline Board { get; set; }
                #endregion
            }
        }
    }
}
