/*
 * Holds the main partner entity on [CRM.Partners] with its child records and query helpers.
 * Partner adds display names and a Version column to BasePartner. ClientTeam links users to a
 * partner and loads them per partner with the user name joined in. Contact stores validated
 * contact details and splits its comma-separated Phones into PhoneNumberEntity items.
 * DataSourceNew extends the shared partner query with the owning company's name, and Query narrows
 * a company's partners to a list of ids.
 */
using Core.Attributes;
using Core.Attributes.Validators;
using Core.Business.Entities;
using Core.Business.Entities.ST.Configs;
using Core.Business.Enums;
using Core.Business.Services;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Extensions;
//using Core.Services;
using Core.Utility;
using Core.Utility.Json;
using Core.Web.WebBase.HtmlBuilders;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Core.Business.Entities.CRM
{
    /// <summary>
    /// 1. Khách hàng: IsCustomer = 1
    /// 2. Nhà cung cấp: IsSupplier = 1
    /// </summary>
    [TableInfo(TableName = "[CRM.Partners]", Name = "Partner", NeedValidateDelete = true)]
    public partial class Partner : BasePartner<Partner>
    {
        /// <summary>
        /// These four names are marked PropertyInfo rather than Field, like the other join-filled
        /// display values in these types. CompanyName2 in particular is filled by DataSourceNew
        /// below.
        /// </summary>
        [PropertyInfo(Name = "Nguồn")]
        public string SourcetName { get; set; }

        [PropertyInfo(Name = "Nhóm")]
        public string GrouptName { get; set; }

        [PropertyInfo(Name = "Loại")]
        public string TypeName { get; set; }

        [PropertyInfo(Name = "Thuộc Công ty")]
        public string CompanyName2 { get; set; }

        [Field]
        public int Version { get; set; }

        /// <summary>
        /// Phụ trách
        /// </summary>
        [TableInfo(TableName = "[CRM.Partners.ClientTeams]", Name = "Client Team")]
        public class ClientTeam : MainDb.Entity<ClientTeam>, IModel<int>, ICompanyValidate, IEmpty, IModelForeign<int, ClientTeam>, IModelForeign<int>
        {
            /// <summary>
            /// ClientTeamId is the identity key and also the value field of pick lists.
            /// </summary>
            [FieldIdentity]
            [DataValueField0]
            public int ClientTeamId { get; set; }
            /// <summary>
            /// CompanyId, PartnerId and UserId are the stored columns. UserName is display-only and
            /// is filled by the join in DataSource.
            /// </summary>
            [Field] public int CompanyId { get; set; }
            [Field] public int PartnerId { get; set; }
            [Field] public int UserId { get; set; }
            [PropertyInfo(Name = "UserName")]
            public string UserName { get; set; }

            /// <summary>
            /// Key is the row id. KeyForeign is the parent partner id required by IModelForeign, so
            /// setting KeyForeign moves the row to another partner.
            /// </summary>
            [JsonIgnore]
            public int Key { get => ClientTeamId; set => ClientTeamId = value; }
            public int KeyForeign { get => PartnerId; set => PartnerId = value; }
            /// <summary>
            /// Stt and Editted have no Field attribute, so they are not mapped to columns of the
            /// team table.
            /// </summary>
            public int Stt { get; set; }
            public bool Editted { get; set; }
            /// <summary>
            /// Any row whose UserId is 0 reports IsEmpty, whatever its other values are.
            /// </summary>
            public bool IsEmpty => UserId == 0;
            /// <summary>
            /// GetDetails builds a DataSource filtered on PartnerId == key and returns
            /// PrepairAndGet's rows, so each team member arrives with its UserName already joined
            /// in.
            /// </summary>
            public List<ClientTeam> GetDetails(int key) => new DataSource
            {
                PartnerId = key
            }.PrepairAndGet();

            public class DataSource : DataSourceAuto<ClientTeam>
            {
                /// <summary>
                /// Where.Equal turns this property into an equality filter on the team table's
                /// PartnerId.
                /// </summary>
                [Where.Equal]
                public int PartnerId { get; set; }

                protected override void OnBuilding()
                {

                    // A left join on users by UserId copies u.UserName into UserName. Team rows
                    // whose user is missing are still returned, with a null UserName.
                    JoinLeft<Entities.User>()
                        .KeyE(e => e.UserId)
                        .Get(u => u.UserName, e => e.UserName);
                }
            }
        }

        /// <summary>
        /// Người liên hệ
        /// </summary>
        [TableInfo(TableName = "[CRM.Partners.Contacts]", Name = "Contact")]
        public class Contact : MainDb.EntityAuthor<Contact>, IModel<int>, ICompanyValidate, IEntityForLogShowName, IVersion
        {
            /// <summary>
            /// ContactId is the identity key and the pick-list value. The text shown in lists comes
            /// from ContactCode.
            /// </summary>
            [Field(IsKey = true, IsIdentity = true)]
            [DataValueField0]
            public int ContactId { get; set; }
            [Field(Name = "Company")] public int CompanyId { get; set; }
            /// <summary>
            /// ValidatorDenyValue0 rejects a contact saved without a partner, that is, with
            /// PartnerId 0.
            /// </summary>
            [Field(Name = "Partner", TypeRef = typeof(Partner))]
            [ValidatorDenyValue0]
            public int PartnerId { get; set; }
            [Field(Name = "Gender", Description = "Giới tính")]
            public Gender Gender { get; set; }
            /// <summary>
            /// Each phone field is limited by length and checked by ValidatorPhoneNumber. Hotline
            /// allows 50 characters, while the two spare numbers allow 30.
            /// </summary>
            [FieldSearch(Name = "Hotline", Description = "Số Hotline liên hệ")]
            [ValidatorLength(Max = 50, Stt = 1)]
            [ValidatorPhoneNumber]
            public string Phone1 { get; set; }
            [FieldSearch(Name = "Phone Number 1", Description = "Số hotline liên hệ dự phòng 1")]
            [ValidatorLength(Max = 30, Stt = 1)]
            [ValidatorPhoneNumber]
            public string Phone2 { get; set; }
            [FieldSearch(Name = "Phone Number 2", Description = "Số hotline liên hệ dự phòng 2")]
            [ValidatorLength(Max = 30, Stt = 1)]
            [ValidatorPhoneNumber]
            public string Phone3 { get; set; }
            [FieldSearch(Name = "Email", Description = "Email liên hệ")]
            [ValidatorLength(Max = 100, Stt = 1)]
            [ValidatorEmail]
            public string Email { get; set; }
            [FieldSearch(Name = "Facebook", Description = "Facebook liên hệ")]
            [ValidatorLength(Max = 100, Stt = 1)]
            public string Facebook { get; set; }
            [FieldSearch(Name = "Skype", Description = "Skype liên hệ")]
            [ValidatorLength(Max = 50, Stt = 1)]
            public string Skype { get; set; }
            [Field(Name = "Date Of Birth", Description = "Ngày sinh người liên hệ")]
            public DateTime? Birthday { get; set; }
            [Field(Name = "Salutation", Description = "Xưng danh người liên hệ")]
            public Salutation Salutation { get; set; }
            /// <summary>
            /// Phones holds several numbers as one comma-separated string of up to 500 characters;
            /// PhoneNumbers below splits it.
            /// </summary>
            [Field(Name = "Phone")]
            [ValidatorLength(Max = 500)]
            public string Phones { get; set; }
            [PropertyInfo]
            public List<PhoneNumberEntity> PhoneNumbers
            {
                get
                {
                    // PhoneNumbers is rebuilt on every read. If Phones.IsNull() reports no value,
                    // the result is an empty list. Otherwise "a, b" gives entries "a" and "b",
                    // trimmed, and "a,,b" yields an empty middle entry. Changes made to the
                    // returned list are not written back to Phones.
                    if (!Phones.IsNull())
                    {
                        return Phones.Split(',')
                            .Select(phone => new PhoneNumberEntity { Phone = phone.Trim() })
                            .ToList();
                    }
                    return new List<PhoneNumberEntity>();
                }
            }
            /// <summary>
            /// Location and StartDate are required. FinishDate stays optional but is checked
            /// against StartDate by ValidatorDateGreater.
            /// </summary>
            [Field(Name = "Location")]
            [ValidatorRequire]
            [ValidatorLength(Max = 250)]
            public string Location { get; set; }
            [Field(Name = "Start Date")]
            [ValidatorRequire]
            public DateTime? StartDate { get; set; }
            [Field(Name = "Finish Date")]
            [ValidatorDateGreater(nameof(StartDate))]
            public DateTime? FinishDate { get; set; }
            [FieldSearch(Name = "Contact Name")]
            [ValidatorRequire]
            [ValidatorLength(Max = 300)]
            public string ContactName { get; set; }
            [Field(Name = "Contact Position")]
            [ValidatorLength(Max = 300)]
            public string ContactPosition { get; set; }
            /// <summary>
            /// ContactInChargeId refers to a ContactInCharge record, and ContactInChargeName
            /// carries its display text.
            /// </summary>
            [Field(Name = "InCharge", TypeRef = typeof(ContactInCharge))]
            public int ContactInChargeId { get; set; }
            [PropertyInfo(Name = "InCharge")]
            public string ContactInChargeName { get; set; }
            [Field(Name = "Address")]
            [ValidatorLength(Max = 500)]
            public string Address { get; set; }
            /// <summary>
            /// A country is mandatory: NationalityId 0 is rejected, and NationalityName holds the
            /// display name.
            /// </summary>
            [Field(Name = "Country", TypeRef = typeof(Nationality))]
            [ValidatorDenyValue0]
            public int NationalityId { get; set; }
            [PropertyInfo(Name = "Country")]
            public string NationalityName { get; set; }
            [FieldSearch(Name = "Contact#")]
            [ValidatorLength(Max = 100)]
            [DataTextField("Contact#")]
            public string ContactCode { get; set; }

            /// <summary>
            /// Key and Name adapt the contact to IModel&lt;int&gt; and IEntityForLogShowName, so
            /// logs show the contact name. JsonIgnore keeps both out of JSON output.
            /// </summary>
            [JsonIgnore]
            public int Key { get => ContactId; set => ContactId = value; }
            [JsonIgnore]
            public string Name => ContactName;
            [PropertyInfo(Name = "Partner")]
            public string PartnerName { get; set; }
            /// <summary>
            /// GenderName and SalutationName look up the FieldInfo Name of the current enum value
            /// through a shared EnumHelper singleton on every read.
            /// </summary>
            [PropertyInfo(Name = "Gender")]
            public string GenderName => Singleton<EnumHelper<Gender, FieldInfoAttribute>>.Inst.GetAttribute(Gender).Name;
            [PropertyInfo(Name = "Salutation")]
            public string SalutationName => Singleton<EnumHelper<Salutation, FieldInfoAttribute>>.Inst.GetAttribute(Salutation).Name;

            [Field]
            public int Version { get; set; }
        }
        /// <summary>
        /// PhoneNumberEntity is not mapped to a table. It only wraps one entry of Contact.Phones
        /// and limits each entry to 20 characters.
        /// </summary>
        public class PhoneNumberEntity
        {
            [PropertyInfo(Name = "Phone")]
            [ValidatorLength(Max = 20)]
            public string Phone { get; set; }
        }

        //Để tương thích với code cũ
        public class DataSourceNew : BaseDataSourcePartner<Partner>
        {
            /// <summary>
            /// base.OnBuilding runs first so the creator and updater joins and the Activated filter
            /// still apply. Then Company is joined under the alias co, and its Name is copied into
            /// CompanyName2.
            /// </summary>
            protected override void OnBuilding()
            {
                base.OnBuilding();

                Join<Company>("co")
                    .Get(co => co.Name, e => e.CompanyName2);
            }
        }
        /// <summary>
        /// Query is scoped per company through ForCompany, and Where.In limits the results to the
        /// PartnerId values listed in PartnerIds.
        /// </summary>
        public class Query : DataSourceAuto<Partner>.ForCompany
        {
            [Where.In(Field = "PartnerId")]
            public List<int> PartnerIds { get; set; }
        }
    }
}
