/*
 * Client for the server's maintenance endpoints. Each method POSTs its request as JSON to a fixed
 * relative route through ApiDriverBase.Call. It returns the typed reply, or null when the status
 * is not a success. BaseUrl must be set first so the relative routes resolve.
 */
namespace Core.Api.Drivers.Server
{
    using Core.Api.Drivers.Server.Entities;
    using Core.Api.Drivers.Utilities;

    public class ServerDriver:ApiDriverBase
    {
        const string ApiResetConfigByCompany = "api/ResetConfigByCompany";
        const string ApiResetConfigByCore = "api/ResetConfigByCore";
        const string ApiSendNewLabel = "api/SendNewLabel";
        /// <summary>
        /// This path is spelled differently from the ResetGlocalConfig type names; renaming the
        /// types leaves the posted path unchanged.
        /// </summary>
        const string ApiResetGlobalConfig = "api/ResetGlobalConfig";
        const string ApiReloadUser = "api/ReloadUser";
        const string ApiReloadPermissionOfUser = "api/ReloadPermissionOfUser";
        const string ApiReloadPermisionsOfCompany = "api/ReloadPermisionsOfCompany";
        const string ApiSendNotificationByPermissions = "api/SendNotificationByPermissions";

        public ResetConfigByCompany.Response ResetConfigByCompany(ResetConfigByCompany.Request request)
        {
            return Call<ResetConfigByCompany.Request, ResetConfigByCompany.Response>(ApiResetConfigByCompany, request);
        }

        public ResetConfigByCore.Response ResetConfigByCore(ResetConfigByCore.Request request)
        {
            return Call<ResetConfigByCore.Request, ResetConfigByCore.Response>(ApiResetConfigByCore, request);
        }

        /// <summary>
        /// Sends the whole queue item list in a single POST.
        /// </summary>
        public SendNewLabel.Response SendNewLabel(SendNewLabel.Request request)
        {
            return Call<SendNewLabel.Request, SendNewLabel.Response>(ApiSendNewLabel, request);
        }

        public ResetGlocalConfig.Response ResetGlocalConfig(ResetGlocalConfig.Request request)
        {
            // Posts to the ResetGlobalConfig path even though the request and reply types are
            // named ResetGlocalConfig.
            return Call<ResetGlocalConfig.Request, ResetGlocalConfig.Response>(ApiResetGlobalConfig, request);
        }

        public ReloadUser.Response ReloadUser(ReloadUser.Request request)
        {
            return Call<ReloadUser.Request, ReloadUser.Response>(ApiReloadUser, request);
        }

        public ReloadPermissionOfUser.Response ReloadPermissionOfUser(ReloadPermissionOfUser.Request request)
        {
            return Call<ReloadPermissionOfUser.Request, ReloadPermissionOfUser.Response>(ApiReloadPermissionOfUser, request);
        }

        public ReloadPermisionsOfCompany.Response ReloadPermisionsOfCompany(ReloadPermisionsOfCompany.Request request)
        {
            return Call<ReloadPermisionsOfCompany.Request, ReloadPermisionsOfCompany.Response>(ApiReloadPermisionsOfCompany, request);
        }

        /// <summary>
        /// Passes the request through unchanged; no field is checked before sending.
        /// </summary>
        public SendNotificationByPermissions.Response SendNotificationByPermissions(SendNotificationByPermissions.Request request)
        {
            return Call<SendNotificationByPermissions.Request, SendNotificationByPermissions.Response>(ApiSendNotificationByPermissions, request);
        }
    }
}
