/*
 * Provides the partner list queries in two styles. DataSourceOf pages through Db.GetData and
 * Db.GetDataCount, passes every filter positionally and resolves whose partners to show, and
 * Partner.DataSource reuses those same filters to fetch pick-list items. BaseDataSourcePartner
 * instead builds an automatic per-company query that joins creator and updater names and can be
 * limited to activated rows. DataSourceBase only binds a partner type to the DataSource module
 * base.
 */
using Core.Business.Entities.ST.Configs;
using Core.Business.Services;
using Core.Utility;
using Core.Web.WebBase.HtmlBuilders;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using static Core.Business.Entities.CRM.Partner;
using Core.Extensions;

namespace Core.Business.Entities.CRM
{
    public partial class Partner
    {
        public class DataSource : DataSourceOf<Partner>
        {
            /// <summary>
            /// GetForInput uses the same filters, paging and sort as GetEntities but maps the rows
            /// to PartnerInputItem for pick lists.
            /// </summary>
            public List<PartnerInputItem> GetForInput() => Db.GetData<PartnerInputItem>(CompanyId, Name, UserIdForFind, PartnerUserType, SourceId, GroupId, TypeId, IsCustomer.ToBool(), IsSupplier.ToBool(), NationalityId, LanguageId, QualityAgreementId, EnterpriseSizeId, Start, Length, FieldOrder, Dir, Activated);
        }

        public abstract class DataSourceBase<TPartner> : DataSource<TPartner>.Module
            where TPartner : BasePartner<TPartner>, new()
        {

        }

        /// <summary>
        /// Implements ICompanyValidate through CompanyId. Start, Length, FieldOrder and Dir are
        /// inherited from the module base.
        /// </summary>
        public abstract class DataSourceOf<TPartner> : DataSourceBase<TPartner>, ICompanyValidate
            where TPartner : BasePartner<TPartner>, new()
        {
            public int CompanyId { get; set; }
            public string Name { get; set; }
            public User.Type PartnerUserType { get; set; }
            public int? UserId { get; set; }
            public int SourceId { get; set; }
            public int GroupId { get; set; }
            public int TypeId { get; set; }
            public bool CanViewAll { get; set; }
            public int CurrentUserId { get; set; }
            /// <summary>
            /// IsCustomer and IsSupplier are Bool values that are converted with ToBool into the
            /// nullable flags GetData and GetDataCount accept.
            /// </summary>
            public Bool IsCustomer { get; set; }
            public Bool IsSupplier { get; set; }
            public int NationalityId { get; set; }
            public int QualityAgreementId { get; set; }
            public int EnterpriseSizeId { get; set; }
            public int LanguageId { get; set; }
            public bool Activated { get; set; }

            /// <summary>
            /// UserIdForFind checks three cases in order: an explicit non-zero UserId wins, then
            /// the current user when CanViewAll is false, else 0. For example, UserId 3 gives 3;
            /// UserId null with CanViewAll false and CurrentUserId 7 gives 7; and UserId 0 with
            /// CanViewAll true gives 0.
            /// </summary>
            protected int UserIdForFind
            {
                get
                {
                    if (UserId != null && UserId != 0) return UserId.Value;
                    if (!CanViewAll) return CurrentUserId;
                    return 0;
                }
            }

            /// <summary>
            /// GetEntities passes the filters in the exact positional order that GetData declares,
            /// so adding a filter means changing both places together.
            /// </summary>
            protected override List<TPartner> GetEntities()
            {
                return Db.GetData<TPartner>(CompanyId, Name, UserIdForFind, PartnerUserType, SourceId, GroupId, TypeId, IsCustomer.ToBool(), IsSupplier.ToBool(), NationalityId, LanguageId, QualityAgreementId, EnterpriseSizeId, Start, Length, FieldOrder, Dir, Activated);
            }

            /// <summary>
            /// GetTotal uses the same filters minus language and paging, so it counts all matching
            /// rows for the pager rather than the current page.
            /// </summary>
            protected override int GetTotal()
            {
                return Db.GetDataCount(CompanyId, Name, UserIdForFind, PartnerUserType, SourceId, GroupId, TypeId, IsCustomer.ToBool(), IsSupplier.ToBool(), NationalityId, QualityAgreementId, EnterpriseSizeId, Activated);
            }
        }

        /// <summary>
        /// Unlike DataSourceOf, this builds an automatic query scoped per company. In the code
        /// shown, only the IsCustomer and IsSupplier equality filters and the Activated flag change
        /// that query.
        /// </summary>
        public abstract class BaseDataSourcePartner<TPartner> : DataSourceAuto<TPartner>.ForCompany
            where TPartner : BasePartner<TPartner>, new()
        {
            public string Name { get; set; }
            public int SourceId { get; set; }
            public int GroupId { get; set; }
            public int TypeId { get; set; }
            public bool CanViewAll { get; set; }
            public int CurrentUserId { get; set; }
            public int NationalityId { get; set; }
            public int QualityAgreementId { get; set; }
            public int EnterpriseSizeId { get; set; }
            public int LanguageId { get; set; }
            /// <summary>
            /// The filters are virtual so Customer and Supplier data sources can override them with
            /// a default of Bool.True.
            /// </summary>
            [Where.Equal]
            public virtual Bool IsCustomer { get; set; }
            [Where.Equal]
            public virtual Bool IsSupplier { get; set; }
            public bool Activated { get; set; }
            public int? UserId { get; set; }

            /// <summary>
            /// Uses the same three-step resolution as DataSourceOf: an explicit non-zero UserId,
            /// else CurrentUserId when CanViewAll is false, else 0.
            /// </summary>
            protected int UserIdForFind
            {
                get
                {
                    if (UserId != null && UserId != 0) return UserId.Value;
                    if (!CanViewAll) return CurrentUserId;
                    return 0;
                }
            }

            protected override void OnBuilding()
            {
                // The users table is joined twice, as u1 on CreatedByUserId and as u2 on
                // UpdatedByUserId. The two aliases must differ so that creator and updater names
                // come from separate rows.
                JoinLeft<Entities.User>("u1", e => e.CreatedByUserId)
                    .KeyE(u1 => u1.UserId)
                    .Get(u1 => u1.UserName, e => e.CreatedByUserName, false);

                JoinLeft<Entities.User>("u2", e => e.UpdatedByUserId)
                    .KeyE(u2 => u2.UserId)
                    .Get(u2 => u2.UserName, e => e.UpdatedByUserName, false);

                // When Activated is true, a raw SQL condition on the alias e is added. When it is
                // false, nothing is added, so active and inactive rows both come back.
                if (Activated) Where("e.Activated = 1");
            }
        }
    }
}
