/*
 * Drives the ServerDriver, WebDriver and WebHubDriver calls against the shared ErpServer fixture.
 * Each test checks both the typed answer a call returns and the JSON body the fixture recorded
 * under the call's path. Control sends the fixture an instruction (clear, menu, reset, fail), and
 * Received returns the bodies recorded for a path as JSON tokens, earliest first. Token and FIM
 * client requests are checked without the fixture, the token round trip inside OwnDomain.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Reflection;
using Core.Api.Drivers.App;
using Core.Api.Drivers.Server;
using Core.Api.Drivers.Server.Entities;
using Core.Api.Drivers.Web;
using Core.Api.Drivers.Web.Entities;
using Core.Api.Drivers.WebHub;
using Core.Api.Drivers.WebHub.Entities;
using Core.Business.Entities.ERP.IPO;
using static Core.Business.Entities.Label;
using Core.Business.Mappers;
using Core.Extensions;
using Newtonsoft.Json.Linq;
using Xunit;
using ItemOnline = Core.Business.Entities.ERP.PO.PurchaseOrder.Style.ItemOnline;

namespace Core.Tests.ApiDrivers
{
    /// <summary>
    /// Each driver call, as a caller makes it, against the stand-in of the ERP's servers.
    /// </summary>
    public sealed class ApiDriverTests : IClassFixture<ErpServer>
    {
        private readonly ErpServer server;

        /// <summary>
        /// xUnit builds this class anew for each test but shares one ErpServer, so the clear sent
        /// here runs before every test, and the Received indexes below count from that test's own
        /// first call.
        /// </summary>
        public ApiDriverTests(ErpServer server)
        {
            this.server = server;
            server.Control("clear", new { });
        }

        [Fact]
        public void ServerDriver_EachCallReachesItsPath_AndTheAnswerComesBackTyped()
        {
            var driver = new ServerDriver { BaseUrl = server.BaseUrl };

            // Each request fills a different CompanyId or UserId, so the checks below show that
            // each value arrived at its own path and not at a neighbour's.
            Assert.True(driver.ResetConfigByCompany(new ResetConfigByCompany.Request { CompanyId = 3 }).Ok);
            Assert.True(driver.ResetConfigByCore(new ResetConfigByCore.Request { CompanyId = 4 }).Ok);
            Assert.True(driver.SendNewLabel(new SendNewLabel.Request { Items = new List<QueueItem> { new QueueItem { Lexicon = "MS1", Value = "Xin chào" } } }).Ok);
            // The driver method keeps the spelling ResetGlocalConfig, yet its request is expected
            // under api/ResetGlobalConfig, and its answer is checked by Msg rather than Ok.
            Assert.Equal("ResetGlobalConfig received", driver.ResetGlocalConfig(new ResetGlocalConfig.Request()).Msg);
            Assert.True(driver.ReloadUser(new ReloadUser.Request { CompanyId = 5, UserId = 6 }).Ok);
            Assert.True(driver.ReloadPermissionOfUser(new ReloadPermissionOfUser.Request { CompanyId = 7, UserId = 8 }).Ok);
            Assert.True(driver.ReloadPermisionsOfCompany(new ReloadPermisionsOfCompany.Request { CompanyId = 9 }).Ok);
            Assert.True(driver.SendNotificationByPermissions(new SendNotificationByPermissions.Request { CompanyId = 10, Permissions = new List<int> { 1, 2 }, Title = "T" }).Ok);

            Assert.Equal(3, (int)server.Received("api/ResetConfigByCompany")[0]["CompanyId"]);
            Assert.Equal(4, (int)server.Received("api/ResetConfigByCore")[0]["CompanyId"]);
            // Non-ASCII text inside a nested list item is expected back unchanged in the recorded
            // body.
            Assert.Equal("Xin chào", (string)server.Received("api/SendNewLabel")[0]["Items"][0]["Value"]);
            Assert.Single(server.Received("api/ResetGlobalConfig"));
            Assert.Equal(6, (int)server.Received("api/ReloadUser")[0]["UserId"]);
            Assert.Equal(8, (int)server.Received("api/ReloadPermissionOfUser")[0]["UserId"]);
            Assert.Equal(9, (int)server.Received("api/ReloadPermisionsOfCompany")[0]["CompanyId"]);
            Assert.Equal(new[] { 1, 2 }, server.Received("api/SendNotificationByPermissions")[0]["Permissions"].ToObject<int[]>());
        }

        [Fact]
        public void WebDriver_GetMenuConfig_GivesTheMenuAndMaxPerInLine()
        {
            // Gives the fixture the menu it is to answer for CompanyId 2; MaxPerInLine 3 and the
            // single top entry ERP are what the typed response must carry back.
            server.Control("menu", new { CompanyId = 2, MaxPerInLine = 3, MenuInfo = new { MenuInfoDataBase = new[] { new { Name = "ERP", Groups = new object[0] } } } });

            var response = new WebDriver { BaseUrl = server.BaseUrl }.GetMenuConfig(new GetMenuConfig.Request { CompanyId = 2 });

            Assert.Equal(3, response.MaxPerInLine);
            Assert.Equal("ERP", Assert.Single(response.MenuInfo.MenuInfoDataBase).Name);
        }

        [Fact]
        public void WebHubDriver_EachCallReachesItsPath()
        {
            var driver = new WebHubDriver { BaseUrl = server.BaseUrl };

            // PushNotification carries the notification as a string field Data holding JSON, which
            // is why the check below parses that string again to read Title.
            Assert.True(driver.PushNotification(new Core.Business.Entities.Notification.Data { Title = "Đơn mới", UserIds = new List<int> { 4 } }).Ok);
            Assert.True(driver.Test(new Test.Request { Abc = "x" }).Ok);
            Assert.True(driver.PushPurchaseOrderStyleToBoardOnline(new PushPurchaseOrderStyleToBoardOnline.Request { CompanyId = 1, ItemOnline = new ItemOnline { StyleId = 12 } }).Ok);
            // RequireReset stays false until the fixture is told to reset machine M1; the next Set
            // for M1 then reports true.
            Assert.False(driver.FIM_Client_Set(new FIM.Client.Set.Request { MachineCode = "M1", Value = 5 }).RequireReset);
            server.Control("reset", new { MachineCode = "M1" });
            Assert.True(driver.FIM_Client_Set(new FIM.Client.Set.Request { MachineCode = "M1", Value = 6 }).RequireReset);
            Assert.True(driver.FIM_Client_ResetOK(new FIM.Client.ResetOk.Request { MachineCode = "M1" }).Ok);
            var roll = new IpoFabricMasterGroupInspectionRequestAppearanceTesting.ForPrintRoll { RollNo = "R7" };
            Assert.True(driver.FIM_Client_PrintRollResult(new FIM.Client.PrintRollResult.Request { MachineCode = "M1", Roll = roll, Ok = false, ErrorMessage = "no template" }).Ok);

            var data = (string)server.Received("api/PushNotification")[0]["Data"];
            Assert.Equal("Đơn mới", (string)JObject.Parse(data)["Title"]);
            Assert.Equal("x", (string)server.Received("api/Test")[0]["Abc"]);
            Assert.Equal(12, (int)server.Received("api/PushPurchaseOrderStyleToBoardOnline")[0]["ItemOnline"]["StyleId"]);
            // Index 1 is the second FIM_Client_Set of this test, the one with Value 6, read as a
            // decimal.
            Assert.Equal(6m, (decimal)server.Received("api/FIM_Client_Set")[1]["Value"]);
            Assert.Equal("R7", (string)server.Received("api/FIM_Client_PrintRollResult")[0]["Roll"]["RollNo"]);
            Assert.Equal("no template", (string)server.Received("api/FIM_Client_PrintRollResult")[0]["ErrorMessage"]);
        }

        [Fact]
        public void AFailingServer_GivesNoResponse_AndAnUnsetBaseUrlNoBaseAddress()
        {
            // The fixture fails api/Test with status 500 once: the first call must give null
            // rather than throw, and the second, past that count, a response again.
            server.Control("fail", new { path = "api/Test", status = 500, count = 1 });
            var driver = new WebHubDriver { BaseUrl = server.BaseUrl };
            Assert.Null(driver.Test(new Test.Request()));
            Assert.NotNull(driver.Test(new Test.Request()));

            var unset = new WebHubDriver { BaseUrl = null };
            // Client is a non-public instance property, read through reflection; with BaseUrl null
            // its HttpClient is expected to have no BaseAddress.
            var client = (HttpClient)typeof(WebHubDriver).GetProperty("Client", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(unset);
            Assert.Null(client.BaseAddress);
        }

        [Fact]
        public void Token_RoundTrips_AndABadTokenIsEmpty()
        {
            // HttpUtility under Mono turns the domain's configuration into a web site's: in a domain of its own.
            var ids = Core.Tests.Business.OwnDomain.Run(() =>
            {
                var decrypted = Token.Decrypt(new Token { UserId = 15, CompanyId = 4 }.Encrypt());
                var bad = Token.Decrypt("not-a-token");
                return new[] { decrypted.UserId, decrypted.CompanyId, bad.UserId, bad.CompanyId };
            });
            // A token that cannot be decrypted yields a Token whose UserId and CompanyId are 0,
            // not an exception.
            Assert.Equal(new[] { 15, 4, 0, 0 }, ids);
        }

        [Fact]
        public void FimClientRequest_ReadsCompanyAndUserFromTheUserKey()
        {
            // UserKey is the text company_user encrypted with the Core.Extensions Encrypt; Key is
            // expected to join that text with MachineCode as 4_15_M1, and GetInfo to read 4 as
            // CompanyId and 15 as UserId.
            var request = new FIM.Client.Set.Request { UserKey = "4_15".Encrypt(), MachineCode = "M1" };

            Assert.Equal("4_15_M1", request.Key);
            var info = request.GetInfo();
            Assert.Equal(4, info.CompanyId);
            Assert.Equal(15, info.UserId);
        }
    }
}
