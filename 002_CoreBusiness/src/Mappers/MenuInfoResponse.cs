/*
 * Builds per-user copies of a menu tree (menu, group, item) whose leaves are permissions.
 * GetMenuInfoDataBase walks MenuInfoDataBase and creates new objects at every level, marking each
 * permission as held or not and prefixing its name with a checked or empty box. An item left with
 * no permissions, a group with no items, or a menu with no groups is dropped, so every branch of
 * the result ends in at least one permission. MenuInfoDataBase is read but not changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Core.Business.Mappers
{
	/// <summary>
	/// Groups, and the lists below it, must be non-null when GetMenuInfoDataBase runs, since it
	/// iterates them without checks.
	/// </summary>
	public class MenuInfoData
	{
        public string Name { get; set; }
		public List<MenuGroup> Groups { get; set; }

        public class MenuGroup
        {
            public string Name { get; set; }
            public List<MenuItem> Items { get; set; }

            public class MenuItem
            {
                public string Name { get; set; }
                public List<Permission> Pers { get; set; }

                public class Permission
                {
                    public int PermissionId { get; set; }
                    public string Name { get; set; }
                    /// <summary>
                    /// When built by GetMenuInfoDataBase, this is Name prefixed with "☑ " if Has is
                    /// true or "☐ " if false.
                    /// </summary>
                    public string NameWithCheckBox { get; set; }
                    public bool Has { get; set; }
                }
            }
        }
	}

	public class MenuInfoResponse
	{
		/// <summary>
		/// Must be set before GetMenuInfoDataBase, which reads its Count first.
		/// </summary>
		public List<MenuInfoData> MenuInfoDataBase { get; set; }

        /// <summary>
        /// Pers is read only when isAdmin is false; showAllPer keeps permissions the user lacks,
        /// with Has false. Example: an item with permissions 5 and 7 and Pers [7] gives a non-admin
        /// only 7 as "☑ …"; with showAllPer it gives both, with 5 as "☐ …"; if the user holds
        /// neither and showAllPer is false, the item is dropped.
        /// </summary>
        public List<MenuInfoData> GetMenuInfoDataBase(List<int> Pers, bool isAdmin, bool showAllPer)
        {
            List<MenuInfoData> Clone()
            {
                // The capacity is the source menu count, the most the result can hold.
                var lstResult = new List<MenuInfoData>(MenuInfoDataBase.Count);
                foreach (var item in MenuInfoDataBase)
                {
                    var menu = new MenuInfoData()
                    {
                        Name = item.Name,
                        Groups = new List<MenuInfoData.MenuGroup>()
                    };
                    foreach (var group in item.Groups)
                    {
                        var menuGroup = new MenuInfoData.MenuGroup()
                        {
                            Name = group.Name,
                            Items = new List<MenuInfoData.MenuGroup.MenuItem>()
                        };
                        foreach (var menuInfo in group.Items)
                        {
                            var menuItem = new MenuInfoData.MenuGroup.MenuItem()
                            {
                                Name = menuInfo.Name,
                                Pers = new List<MenuInfoData.MenuGroup.MenuItem.Permission>()
                            };
                            foreach (var permission in menuInfo.Pers)
                            {
                                //Xét nếu là Admin
                                if (isAdmin)
                                {
                                    // Admins get every permission marked held, whatever Pers
                                    // contains.
                                    menuItem.Pers.Add(new MenuInfoData.MenuGroup.MenuItem.Permission()
                                    {
                                        Has = true,
                                        Name = permission.Name,
                                        PermissionId = permission.PermissionId,
                                        NameWithCheckBox = $"☑ {permission.Name}"
                                    });
                                }
                                else if (Pers.Contains(permission.PermissionId))
                                {
                                    menuItem.Pers.Add(new MenuInfoData.MenuGroup.MenuItem.Permission()
                                    {
                                        Has = true,
                                        Name = permission.Name,
                                        PermissionId = permission.PermissionId,
                                        NameWithCheckBox = $"☑ {permission.Name}"
                                    });
                                }
                                else if (showAllPer)
                                {
                                    // Only this branch keeps a permission the user lacks; without
                                    // showAllPer it is skipped.
                                    menuItem.Pers.Add(new MenuInfoData.MenuGroup.MenuItem.Permission()
                                    {
                                        Has = false,
                                        Name = permission.Name,
                                        PermissionId = permission.PermissionId,
                                        NameWithCheckBox = $"☐ {permission.Name}"
                                    });
                                }
                            }
                            // Pruning runs bottom-up: dropping an empty item here can leave its
                            // group empty, which the next check catches.
                            if (menuItem.Pers.Count > 0)
                            {
                                menuGroup.Items.Add(menuItem);
                            }
                        }
                        if (menuGroup.Items.Count > 0)
                        {
                            menu.Groups.Add(menuGroup);
                        }
                    }
                    // A menu survives only if at least one group survived.
                    if (menu.Groups.Count > 0)
                    {
                        lstResult.Add(menu);
                    }
                }
                return lstResult;
            }
            return Clone();
        }
    }
}
