/*
 * Contract for pushing notification data, and for pushing a purchase-order style item to listed
 * users of one company.
 */
using Core.Business.Entities.Notification;
using static Core.Business.Entities.ERP.PO.PurchaseOrder.Style;
using System.Collections.Generic;

namespace Core.Business;

public interface IHubHelper
{
    void PushNotification(Data data);
    void PushPushPurchaseOrderStyleToBoardOnline(int companyId, List<int> userIds, ItemOnline itemOnline);
}
