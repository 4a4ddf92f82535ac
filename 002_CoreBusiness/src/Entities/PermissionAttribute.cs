using System;

namespace Core.Business.Entities
{
    /// <summary>
    /// Marks a Per constant as a right: Name is its label, PermissionId is filled from the
    /// constant's value by Per.GetPermissions.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class PermissionAttribute : Attribute
    {
        public string Name { get; set; }

        public int PermissionId { get; set; }

        /// <summary>
        /// The session type the right belongs to (Per.Get(SessionType)).
        /// </summary>
        public SessionType SessionType { get; set; }
    }
}
