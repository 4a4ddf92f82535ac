/*
 * Records one state change of a Fabric PO or Trim PO: which object changed, when, by which user,
 * the old and new state bytes, and an action type. The display properties turn ObjectTypeId and
 * the state bytes into readable text, choosing the status enum by object type. The nested
 * DataSource lists history for one object, with the acting user's name joined in.
 */
namespace Core.Business.Entities.ERP.IPO
{
    using Acc;
    using Attributes;
    using Business.Entities.Acc.Enum;
    using Business.Entities.ERP.TrimPO;
    using Business.Services;
    using static Business.Services.Where;
    using System;
    using Utility;

    using Core.DataBase.ADOProvider.Attributes;
    using Core.Utility;
    using Entity = Business.MainDb.Entity<IpoStateHistory>;

    [TableInfo(TableName = "[ERP.IPO.StateHistories]", Name = "IpoStateHistory")]
    public class IpoStateHistory : Entity, ICompanyValidate
    {
        [FieldIdentity]
        [Web.WebBase.HtmlBuilders.DataValueField(0)]
        public int IPOStateHistoryId { get; set; }

        [Field]
        public ObjectType ObjectTypeId { get; set; }

        [Field]
        public int ObjectId { get; set; }

        [Field(Name = "DateTime")]
        public DateTime DateTime { get; set; }

        /// <summary>
        /// Stored as a raw byte whose meaning depends on ObjectTypeId: it is read as IpoStatus for
        /// fabric and IpoTrimStatus for trim.
        /// </summary>
        [Field]
        public byte OldState { get; set; }

        [Field]
        public byte NewState { get; set; }

        [Field]
        public int UserId { get; set; }

        [Field]
        public int CompanyId { get; set; }

        [Field]
        public byte ActionType { get; set; }

        [PropertyInfo(Name = "Username")]
        public string UserName { get; set; }

        /// <summary>
        /// Computed on each read from ObjectTypeId and OldState, so it follows any change to
        /// either.
        /// </summary>
        [PropertyInfo(Name = "Old Status")]
        public string OldStatus
        {
            get
            {
                return GetStatusName(this.ObjectTypeId, this.OldState);
            }
        }

        [PropertyInfo(Name = "New Status")]
        public string NewStatus
        {
            get
            {
                return GetStatusName(this.ObjectTypeId, this.NewState);
            }
        }

        [PropertyInfo(Name = "Object Name")]
        public string ObjectName
        {
            get
            {
                return GetObjectName(ObjectTypeId);
            }
        }  

        /// <summary>
        /// Not mapped to a column, and nothing in this class assigns it.
        /// </summary>
        [PropertyInfo(Name = "Stt")]
        public int Row { get; set; }

        #region FUNC
        /// <summary>
        /// Object types other than fabric and trim give an empty name.
        /// </summary>
        private string GetObjectName(ObjectType objTypeId)
        {
            switch (objTypeId)
            {
                case ObjectType.IPO_Fabric:
                    return "Fabric PO";
                case ObjectType.IPO_Trim:
                    return "Trim PO";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Casts the byte to the enum for the object type and reads the Name of its
        /// FieldInfoAttribute. For example, fabric with state 4 gives Combined. Fabric with state 0
        /// gives an empty string instead of the Unknown member's placeholder text. If the helper
        /// returns no attribute, the null-conditional yields null rather than throwing.
        /// </summary>
        private string GetStatusName(ObjectType objTypeId, byte state)
        {
            switch (objTypeId)
            {
                case ObjectType.IPO_Fabric:
                    var status = (IpoStatus)state;

                    return status == 0
                    ? string.Empty
                    : Singleton<EnumHelper<IpoStatus, FieldInfoAttribute>>.Inst.GetAttribute(status)?.Name;

                case ObjectType.IPO_Trim:
                    var statusTrim = (IpoTrimStatus)state;

                    return statusTrim == 0
                    ? string.Empty
                    : Singleton<EnumHelper<IpoTrimStatus, FieldInfoAttribute>>.Inst.GetAttribute(statusTrim)?.Name;

                default:
                    return string.Empty;
            }
        }
        #endregion
        #region DataSource
        /// <summary>
        /// Filters are exact matches on object type and object id, inside the company scope that
        /// ForCompany adds.
        /// </summary>
        public class DataSource : DataSourceAuto<IpoStateHistory>.ForCompany
        {
            [Where.Equal]
            public ObjectType ObjectTypeId { get; set; }

            [Where.Equal]
            public int ObjectId { get; set; }

            protected override void OnBuilding()
            {
                // UserName comes from a left join on UserId, so history rows remain even when the
                // user row is missing.
                this.JoinLeft<User>(f => f.UserId)
                    .Get(fc => fc.UserName, e => e.UserName);
            }
        }

        #endregion
    }
}
