using Core.Extensions;
using Core.Settings;
using System.Collections.Generic;
using System.Linq;

namespace Core.Business.Entities
{
    /// <summary>
    /// Setting aplly for company (compnayId = user.CompanyId)
    /// </summary>
    public class CompanySetting
    {
        /// <summary>
        /// Config by Administartor, applied for the company of the user
        /// </summary>
        public CompanyConfig ConfigByAdmin { get; set; }

        /// <summary>
        /// Config by company administrator, applied for the company of the user or its switch companies
        /// </summary>
        public Entities.Company.Config.Item ConfigByCompany { get; set; }

        /// <summary>
        /// Permission of user active (user logined now), with CompanyId is current company of user
        /// </summary>
        public List<int> Permissions { get; set; }

        /// <summary>
        /// Per-user info keyed by user id; HasPermission(int, ...) looks users up here.
        /// </summary>
        public Dictionary<int, UserInfo> Users { get; set; }

        public class UserInfo
        {
            /// <summary>
            /// User position permissions, UserId = user need and ResourceId = permission
            /// </summary>
            public List<int> Permissions { get; set; }

            /// <summary>
            /// For manager user infomation of company
            /// </summary>
            public User.ForServer Data { get; set; }

            /// <summary>
            /// Have permission or userId default = user logined
            /// </summary>
            public bool HasPermission(bool coverAllPermission, params int[] permissions)
            {
                // Admins pass before the null check, so an admin with no permission list still
                // passes.
                if (Data.IsAdmin) return true;

                if (Permissions == null) return false;

                // Counts requested ids found in the list. Example: list {1,2,3} and requested
                // {2,3} give 2 matches, equal to the length, so covering all succeeds. With no ids
                // requested, covering all is true and any is false.
                var r = from pc in Permissions
                        join p in permissions on pc equals p
                        select true;

                return coverAllPermission ? r.Count() == permissions.Length : r.Any();
            }
        }

        /// <summary>
        /// Kiểm tra quyền có quyền hay không, permmiissions có từ token khi mới đăng nhập hệ thống
        /// </summary>
        public bool HasPermission(UserInfo user, bool coverAllPermission, params int[] permissions)
        {
            //Nếu user đăng nhập là tk admin thì nhảy qua
            if (user.Data.UserId == BackendSetting.UserIdAdmin) return true;

            if (user.Data.IsAdmin) return true;

            if (Permissions == null) return false;

            var r = from pc in Permissions
                    join p in permissions on pc equals p
                    select true;

            var rs = coverAllPermission ? r.Count() == permissions.Length : r.Any();

            if (rs) return true;

            // Company-level permissions did not grant, so the user's own position permissions
            // decide.
            return user.HasPermission(coverAllPermission, permissions);
        }

        /// <summary>
        /// Kiểm tra quyền có quyền hay không, permissions có từ token khi mới đăng nhập hệ thống
        /// </summary>
        public bool HasPermission(int userId, bool coverAllPermission, params int[] permissions)
        {
            UserInfo user;
            if (!Users.TryGetValue(userId, out user)) return false;
            return HasPermission(user, coverAllPermission, permissions);
        }
    }
}
