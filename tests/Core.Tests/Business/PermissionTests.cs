/*
 * Checks who CompanySetting.HasPermission lets through: the system administrator, a company admin,
 * then the company's list and the user's position list, with the second argument choosing all
 * rather than any. It also checks that Per.List matches the Per constants one for one with their
 * labels. Finally, GetMenuInfoDataBase must filter a menu per user on copies and leave the shared
 * menu unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Business;
using Core.Business.Entities;
using Core.Business.Mappers;
using Xunit;
using MenuItem = Core.Business.Mappers.MenuInfoData.MenuGroup.MenuItem;
using Permission = Core.Business.Mappers.MenuInfoData.MenuGroup.MenuItem.Permission;

namespace Core.Tests.Business
{
    /// <summary>
    /// Who passes a permission check, the catalogue of rights and which of them the menu shows a user.
    /// </summary>
    public class PermissionTests
    {
        /// <summary>
        /// The system administrator's id, as the test configuration gives it (appSettings "UserIdAdmin").
        /// </summary>
        private const int UserIdAdmin = 1;

        /// <summary>
        /// Builds a company user whose positions grant positionPermissions; isAdmin makes the user
        /// an admin of the company.
        /// </summary>
        private static CompanySetting.UserInfo User(int userId, bool isAdmin = false, params int[] positionPermissions)
        {
            return new CompanySetting.UserInfo
            {
                Data = new User.ForServer { UserId = userId, IsAdmin = isAdmin },
                Permissions = positionPermissions.ToList(),
            };
        }

        [Fact]
        public void HasPermission_PassesAdmins_ThenTheCompanyList_ThenThePositionList()
        {
            // Run in OwnDomain, where the appSettings giving UserIdAdmin are read afresh for the
            // system administrator check.
            var answers = OwnDomain.Run(() =>
            {
                var setting = new CompanySetting
                {
                    Permissions = new List<int> { 1, 2, 3 },
                    Users = new Dictionary<int, CompanySetting.UserInfo> { [7] = User(7, false, 10, 11), [8] = User(8, true) },
                };
                // User 7 holds positions 10 and 11 and the company list is 1 to 3, so 2 and 3 pass
                // with all, 3 or 99 with any, 10 and 11 through positions alone, and 99 fails;
                // user 9 is absent from Users.
                var withList = new[]
                {
                    setting.HasPermission(User(UserIdAdmin), true, 99), // the system administrator
                    setting.HasPermission(8, true, 99),                 // an admin of the company
                    setting.HasPermission(7, true, 2, 3),               // all in the company list
                    setting.HasPermission(7, false, 3, 99),             // any in the company list
                    setting.HasPermission(7, true, 10, 11),             // all in the position list
                    setting.HasPermission(7, false, 99),                // in neither list
                    setting.HasPermission(9, false, 1),                 // a user the company does not hold
                };
                // With the company list gone, admin 8 still passes for 10, a right no list holds.
                setting.Permissions = null;
                return withList.Concat(new[] { setting.HasPermission(8, false, 10) }).ToArray(); // an admin needs no list
            });

            Assert.Equal(new[] { true, true, true, true, true, false, false, true }, answers);
        }

        [Fact]
        public void PerList_HoldsEachRightOnceWithItsLabel_AndGetGivesThoseOfASessionType()
        {
            // Every literal field of Per is read as an int id; equal values would show as a
            // smaller distinct count.
            var constants = typeof(Per).GetFields().Where(f => f.IsLiteral).Select(f => (int)f.GetValue(null)).ToList();

            Assert.Equal(constants.Count, constants.Distinct().Count());
            Assert.Equal(constants.OrderBy(id => id), Per.List.Select(p => p.PermissionId).OrderBy(id => id));
            Assert.Equal(new[] { "Xem", "Fabric Master Price", "Cập nhật Label" },
                new[] { Per.P_1, Per.P_1003001, Per.P_1392 }.Select(id => Per.List.Single(p => p.PermissionId == id).Name));

            // For the default session type Get gives a list equal to Per.List but a separate
            // instance, so a caller changing it leaves Per.List intact; session type 1 gets none.
            var session = Per.Get(default(SessionType));
            Assert.Equal(Per.List, session);
            Assert.NotSame(Per.List, session);
            Assert.Empty(Per.Get((SessionType)1));
        }

        [Fact]
        public void GetMenuInfoDataBase_ShowsAdminsAll_OthersTheirOwnOrAllUnticked_AndDropsEmptyBranches()
        {
            Permission Per(int id, string name) => new Permission { PermissionId = id, Name = name };
            MenuItem Item(string name, params Permission[] pers) => new MenuItem { Name = name, Pers = pers.ToList() };
            MenuInfoData Top(string name, string group, params MenuItem[] items) => new MenuInfoData
            {
                Name = name,
                Groups = new List<MenuInfoData.MenuGroup> { new MenuInfoData.MenuGroup { Name = group, Items = items.ToList() } },
            };
            var menu = new MenuInfoResponse
            {
                MenuInfoDataBase = new List<MenuInfoData>
                {
                    Top("ERP", "PO", Item("Orders", Per(1, "View"), Per(2, "Edit")), Item("Styles", Per(3, "View"))),
                    Top("CRM", "Partners", Item("List", Per(4, "View"))),
                },
            };

            // Flattens each top/group/item with each permission's id, NameWithCheckBox and Has, so
            // one string shows what a call kept and how it marked it.
            string Show(List<MenuInfoData> tops) => string.Join(" | ", tops.SelectMany(t => t.Groups.SelectMany(g => g.Items
                .Select(i => $"{t.Name}/{g.Name}/{i.Name}: " + string.Join(", ", i.Pers.Select(p => $"{p.PermissionId} {p.NameWithCheckBox} {p.Has}"))))));

            // An admin sees every permission ticked, even with an empty id list.
            Assert.Equal("ERP/PO/Orders: 1 ☑ View True, 2 ☑ Edit True | ERP/PO/Styles: 3 ☑ View True | CRM/Partners/List: 4 ☑ View True",
                Show(menu.GetMenuInfoDataBase(new List<int>(), true, false)));
            // Holding only 2, the user keeps Orders with just Edit; Styles and the CRM top, left
            // with nothing, are dropped.
            Assert.Equal("ERP/PO/Orders: 2 ☑ Edit True",
                Show(menu.GetMenuInfoDataBase(new List<int> { 2 }, false, false)));
            // With the third argument true the user's missing rights stay in the menu, unticked
            // and with Has false.
            Assert.Equal("ERP/PO/Orders: 1 ☐ View False, 2 ☑ Edit True | ERP/PO/Styles: 3 ☐ View False | CRM/Partners/List: 4 ☐ View False",
                Show(menu.GetMenuInfoDataBase(new List<int> { 2 }, false, true)));
            // An id found nowhere in the menu leaves every branch empty, so nothing is returned.
            Assert.Empty(menu.GetMenuInfoDataBase(new List<int> { 99 }, false, false));

            // The shared menu is left as it was.
            Assert.Equal(new[] { "View", "Edit" }, menu.MenuInfoDataBase[0].Groups[0].Items[0].Pers.Select(p => p.Name));
            // NameWithCheckBox is set only on the returned copies; the source permissions keep it
            // null.
            Assert.All(menu.MenuInfoDataBase.SelectMany(t => t.Groups).SelectMany(g => g.Items).SelectMany(i => i.Pers),
                p => Assert.Null(p.NameWithCheckBox));
        }
    }
}
