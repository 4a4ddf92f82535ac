/*
 * Defines the shared shape of a business partner record, usable as customer, supplier or both,
 * which concrete partner classes inherit by passing themselves as TPartner. Each property carries
 * field, search and validator attributes, so one set of declarations feeds column mapping, search
 * labels, length and format checks and list display. One record is loaded through ExeByKey, which
 * calls a stored procedure with PartnerId. Key and CodeAndName expose the id and a display text to
 * generic model and dropdown code.
 */
using Core.Attributes;
using Core.Attributes.Validators;
using Core.Business.Entities.ERP;
using Core.Business.Services;
using static Core.Business.Services.Where;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
//using Core.Ultities;
using Core.Utility;
//using Core.Utility.Builders;
using Core.Web.WebBase.HtmlBuilders;
using Newtonsoft.Json;
using System;
using System.Data;

namespace Core.Business.Entities.CRM
{
    /// <summary>
    /// TPartner is the concrete subclass; the ModelBase and new() constraints let the inherited
    /// session-aware entity base create and return instances of it. IsCustomer and IsSupplier are
    /// independent flags, so one partner can carry both.
    /// </summary>
    public class BasePartner<TPartner> : MainDb.EntityAuthorBySession<TPartner>, Core.DataBase.ADOProvider.IModelCode<int>, Core.DataBase.ADOProvider.IModel<int>, Core.Business.Entities.ICompanyValidate, Core.DataBase.ADOProvider.Attributes.IEntityForLogShowName where TPartner : Core.DataBase.ADOProvider.ModelBase, new()
    {
        /// <summary>
        /// PartnerId is the identity key, so the database sets it on insert; Key and ExeByKey both
        /// read it.
        /// </summary>
        [Core.DataBase.ADOProvider.Attributes.FieldAttribute(IsKey = true, IsIdentity = true), Core.Web.WebBase.HtmlBuilders.DataValueField0Attribute()]
        public int PartnerId { get; set; }

        /// <summary>
        /// CompanyId carries the Company label and backs the ICompanyValidate contract the class
        /// implements.
        /// </summary>
        [Core.DataBase.ADOProvider.Attributes.FieldAttribute(Name = "Company")]
        public int CompanyId { get; set; }

        [Core.DataBase.ADOProvider.Attributes.FieldSearch(Name = "Code"), Core.Attributes.Validators.ValidatorLength(Max = 20)]
        public string Code { get; set; }


        /// <summary>
        /// Name is the only required string in this class; like most of the validated strings, its
        /// length rule is given Stt = 1.
        /// </summary>
        [Core.DataBase.ADOProvider.Attributes.FieldSearch(Name = "Full Name"), Core.Attributes.Validators.ValidatorRequire(), Core.Attributes.Validators.ValidatorLength(Max = 300, Stt = 1)]
        public string Name { get; set; }



        [Core.DataBase.ADOProvider.Attributes.FieldAttribute(Name = "Address")]
        [Core.Attributes.Validators.ValidatorLength(Max = 300, Stt = 1)]
        public string Address { get; set; }

        /// <summary>
        /// Phone gets a length check with Stt = 1 and a phone format check with Stt = 2;
        /// ContactPhone below has only a 15 character limit and no format check.
        /// </summary>
        [Core.DataBase.ADOProvider.Attributes.FieldAttribute(Name = "Phone")]
        [Core.Attributes.Validators.ValidatorLength(Max = 30, Stt = 1)]
        [Core.Attributes.Validators.ValidatorPhoneNumber(Stt = 2)]
        public string Phone { get; set; }

        [Core.DataBase.ADOProvider.Attributes.FieldAttribute(Name = "Email")]
        [Core.Attributes.Validators.ValidatorEmail()]
        [Core.Attributes.Validators.ValidatorLength(Max = 100, Stt = 1)]
        public string Email { get; set; }

        [Core.DataBase.ADOProvider.Attributes.FieldAttribute(Name = "Tax Code")]
        [Core.Attributes.Validators.ValidatorLength(Max = 20, Stt = 1)]
        public string TaxCode { get; set; }

        [Core.DataBase.ADOProvider.Attributes.FieldAttribute(Name = "Name")]
        [Core.Attributes.Validators.ValidatorLength(Max = 100, Stt = 1)]
        public string CompanyName { get; set; }

        [Core.DataBase.ADOProvider.Attributes.FieldAttribute(Name = "Address")]
        [Core.Attributes.Validators.ValidatorLength(Max = 500, Stt = 1)]
        public string CompanyAddress { get; set; }

        [Core.DataBase.ADOProvider.Attributes.FieldAttribute(Name = "Employee Contact")]
        [Core.Attributes.Validators.ValidatorLength(Max = 100, Stt = 1)]
        public string ContactName { get; set; }

        [Core.DataBase.ADOProvider.Attributes.FieldAttribute(Name = "Employee Phone")]
        [Core.Attributes.Validators.ValidatorLength(Max = 15, Stt = 1)]
        public string ContactPhone { get; set; }

        [Core.DataBase.ADOProvider.Attributes.FieldAttribute(Name = "Note")]
        [Core.Attributes.Validators.ValidatorLength(Max = 2000, Stt = 1)]
        public string Description { get; set; }

        [Core.DataBase.ADOProvider.Attributes.FieldAttribute(Name = "Customer")]
        public bool IsCustomer { get; set; }

        [Core.DataBase.ADOProvider.Attributes.FieldAttribute(Name = "Supplier")]
        public bool IsSupplier { get; set; }

        /// <summary>
        /// ManageUserIds, DebtUserIds and FoundByUserIds are plain strings, each capped at 500
        /// characters, not numeric keys.
        /// </summary>
        [Core.DataBase.ADOProvider.Attributes.FieldAttribute(Name = "Manager")]
        [Core.Attributes.Validators.ValidatorLength(Max = 500, Stt = 1)]
        public string ManageUserIds { get; set; }

        [Core.DataBase.ADOProvider.Attributes.FieldAttribute(Name = "Debt Manager")]
        [Core.Attributes.Validators.ValidatorLength(Max = 500, Stt = 1)]
        public string DebtUserIds { get; set; }

        [Core.DataBase.ADOProvider.Attributes.FieldAttribute(Name = "Marketing")]
        [Core.Attributes.Validators.ValidatorLength(Max = 500, Stt = 1)]
        public string FoundByUserIds { get; set; }

        [Core.DataBase.ADOProvider.Attributes.FieldAttribute(Name = "Cargo Ready")]
        public System.DateTime? CargoReady { get; set; }

        [Core.DataBase.ADOProvider.Attributes.FieldAttribute(Name = "Establish")]
        public System.DateTime? Anniversary { get; set; }

        /// <summary>
        /// The Summary_ values carry FieldDenyUpdate instead of FieldAttribute. Summary_Total_Order
        /// is a non-nullable int, while the money, debt and point totals are nullable decimals, so
        /// a missing total reads as null, not 0.
        /// </summary>
        [Core.DataBase.ADOProvider.Attributes.FieldDenyUpdateAttribute()]
        public int Summary_Total_Order { get; set; }

        [Core.DataBase.ADOProvider.Attributes.FieldDenyUpdateAttribute()]
        public decimal? Summary_Total_Purchase_Money { get; set; }

        [Core.DataBase.ADOProvider.Attributes.FieldDenyUpdateAttribute()]
        public decimal? Summary_Debt { get; set; }

        [Core.DataBase.ADOProvider.Attributes.FieldDenyUpdateAttribute()]
        public decimal? Summary_Point { get; set; }
        [Core.DataBase.ADOProvider.Attributes.FieldAttribute(Name = "Nhóm")]
        public int GroupId { get; set; }

        [Core.DataBase.ADOProvider.Attributes.FieldAttribute(Name = "Nguồn")]
        public int SourceId { get; set; }

        [Core.DataBase.ADOProvider.Attributes.FieldAttribute(Name = "Loại")]
        public int TypeId { get; set; }

        [Core.DataBase.ADOProvider.Attributes.FieldAttribute(Name = "Đại diện"), Core.Attributes.Validators.ValidatorLength(Max = 300)]
        public string Deputy { get; set; }

        [Core.DataBase.ADOProvider.Attributes.FieldAttribute(Name = "No. Employee")]
        public decimal? NumberEmployee { get; set; }
        [Core.DataBase.ADOProvider.Attributes.FieldAttribute(Name = "Website")]
        public string Website { get; set; }


        [Core.DataBase.ADOProvider.Attributes.FieldAttribute(Name = "Bank Name")]
        public string BankName { get; set; }

        [Core.DataBase.ADOProvider.Attributes.FieldAttribute(Name = "Bank Address")]
        public string BankAddress { get; set; }

        [Core.DataBase.ADOProvider.Attributes.FieldAttribute(Name = "Account Name")]
        public string BankAccount { get; set; }

        [Core.DataBase.ADOProvider.Attributes.FieldAttribute(Name = "Account Number")]
        public string BankNumber { get; set; }

        [Core.DataBase.ADOProvider.Attributes.FieldAttribute(Name = "SWIFT Code")]
        public string SwiftCode { get; set; }

        [Core.DataBase.ADOProvider.Attributes.FieldAttribute(Name = "Delivery Method")]
        public int DeliveryId { get; set; }

        /// <summary>
        /// The delivery fields reuse labels such as Address and Email that the main contact fields
        /// already use, so the label alone does not tell them apart.
        /// </summary>
        [Core.DataBase.ADOProvider.Attributes.FieldAttribute(Name = "Address")]
        public string DeliveryAdress { get; set; }

        [Core.DataBase.ADOProvider.Attributes.FieldAttribute(Name = "Ward")]
        public string DeliveryWard { get; set; }

        [Core.DataBase.ADOProvider.Attributes.FieldAttribute(Name = "District")]
        public string DeliveryDistrict { get; set; }

        [Core.DataBase.ADOProvider.Attributes.FieldAttribute(Name = "Province")]
        public string DeliveryProvince { get; set; }

        [Core.DataBase.ADOProvider.Attributes.FieldAttribute(Name = "Receiver Name")]
        public string DeliveryPerson { get; set; }

        [Core.DataBase.ADOProvider.Attributes.FieldAttribute(Name = "Phone Number")]
        public string DeliveryPhone { get; set; }

        [Core.DataBase.ADOProvider.Attributes.FieldAttribute(Name = "Email")]
        public string DeliveryEmail { get; set; }

        [Core.DataBase.ADOProvider.Attributes.FieldAttribute(Name = "Agent")]
        public Partner.AgentTypes AgentType { get; set; }

        [Core.DataBase.ADOProvider.Attributes.FieldAttribute(Name = "Commisssion")]
        public string Commisssion { get; set; }

        [Core.DataBase.ADOProvider.Attributes.FieldAttribute(Name = "Payment Term")]
        public string PaymentTerm { get; set; }

        [Core.DataBase.ADOProvider.Attributes.FieldAttribute(Name = "Confirmation")]
        public string Confirmation { get; set; }

        [Core.DataBase.ADOProvider.Attributes.FieldAttribute(Name = "Other Comments")]
        public string OtherNote { get; set; }

        [Core.DataBase.ADOProvider.Attributes.FieldAttribute(Name = "Type")]
        public Partner.TypeOfEntities TypeOfEntity { get; set; }

        [Core.DataBase.ADOProvider.Attributes.FieldAttribute(Name = "Principal Business"), Core.Attributes.Validators.ValidatorLength(Max = 500)]
        public string Principal { get; set; }

        /// <summary>
        /// Activated starts as true, so a newly constructed partner is active unless it is set
        /// otherwise.
        /// </summary>
        [Core.DataBase.ADOProvider.Attributes.FieldAttribute(Name = "Activated")]
        public bool Activated { get; set; } = true;

        /// <summary>
        /// WastagePercent is the only virtual property here, so a subclass can override it and
        /// change its attributes or behaviour.
        /// </summary>
        [Core.DataBase.ADOProvider.Attributes.FieldAttribute(Name = "Wastage (%)")]
        public virtual decimal? WastagePercent { get; set; }

        /// <summary>
        /// Reads the row for the current PartnerId through the stored procedure, passing the id as
        /// its only argument; PartnerId must be set before the inherited load path calls this.
        /// </summary>
        protected override DataTable ExeByKey()
        {
            return base.ExeStore("sp_CRM_Partners_GetByPartnerId", new object[]
            {
                this.PartnerId
            });
        }

        /// <summary>
        /// Display text for lists: Code "C01" and Name "Alpha" give "C01 - Alpha". A null Code
        /// gives " - Alpha", because string concatenation treats null as empty.
        /// </summary>
        [Core.Web.WebBase.HtmlBuilders.DataTextField("Đối tượng")]
        public string CodeAndName { get { return Code + " - " + Name; } }

        /// <summary>
        /// Key maps the IModel and IModelCode contract onto PartnerId; JsonIgnore keeps the id from
        /// appearing twice in serialized output.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int Key { get => PartnerId; set => PartnerId = value; }
    }
}
