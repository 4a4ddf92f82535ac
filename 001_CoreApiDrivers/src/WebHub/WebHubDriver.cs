/*
 * Client for the web hub. Its methods post notifications, purchase order style items and machine
 * client messages to fixed relative routes through ApiDriverBase.Call, and each returns null on a
 * non-success status. MachineState holds a machine code with its counter reading and reset flag.
 */
namespace Core.Api.Drivers.WebHub
{
    using Utilities;
    using Core.Api.Drivers.WebHub.Entities;
    using Core.Business.Entities.Notification;
    using Core.Extensions;
    public class MachineState
    {
        public string MachineCode { get; set; }
        public decimal? CounterValue { get; set; }
        public bool RequireReset { get; set; }
    }

    public class WebHubDriver : ApiDriverBase
    {
        public PushNotification.Response PushNotification(Data data)
        {
            // Data is turned into JSON text first, so the hub receives it as a string field inside
            // the JSON body.
            var request = new PushNotification.Request()
            {
                Data = data.ToJson2()
            };
            return Call<PushNotification.Request, PushNotification.Response>("api/PushNotification", request);
        }

        public Test.Response Test(Test.Request request)
        {
            return Call<Test.Request, Test.Response>("api/Test", request);
        }

        public PushPurchaseOrderStyleToBoardOnline.Response PushPurchaseOrderStyleToBoardOnline(PushPurchaseOrderStyleToBoardOnline.Request request)
        {
            return Call<PushPurchaseOrderStyleToBoardOnline.Request, PushPurchaseOrderStyleToBoardOnline.Response>("api/PushPurchaseOrderStyleToBoardOnline", request);
        }

        /// <summary>
        /// Only the client-side FIM messages go through this driver, and each route repeats its
        /// method name.
        /// </summary>
        public FIM.Client.Set.Response FIM_Client_Set(FIM.Client.Set.Request request)
        {
            return Call<FIM.Client.Set.Request, FIM.Client.Set.Response>("api/FIM_Client_Set", request);
        }

        public FIM.Client.ResetOk.Response FIM_Client_ResetOK(FIM.Client.ResetOk.Request request)
        {
            return Call<FIM.Client.ResetOk.Request, FIM.Client.ResetOk.Response>("api/FIM_Client_ResetOK", request);
        }

        public FIM.Client.PrintRollResult.Response FIM_Client_PrintRollResult(FIM.Client.PrintRollResult.Request request)
        {
            return Call<FIM.Client.PrintRollResult.Request, FIM.Client.PrintRollResult.Response>("api/FIM_Client_PrintRollResult", request);
        }
    }
}
