/*
 * Customer maps the same [CRM.Partners] table as Partner under the name Customer. It adds brand,
 * commercial, payment and shipping fields with their validators, plus display names for country,
 * quality agreement and enterprise size. Its DataSourceNew starts from the shared partner query
 * and sets the IsCustomer filter to true by default. It then left-joins enterprise size, quality
 * agreement and the nationality text in the requested language to fill those display names.
 */
using Core.Attributes;
using Core.Attributes.Validators;
using Core.Business.Entities.ST.Configs;
using Core.Business.Services;
using Core.DataBase.ADOProvider.Attributes;
using Core.Utility;
using Core.Web.WebBase.HtmlBuilders;
using Newtonsoft.Json;
using System;

namespace Core.Business.Entities.CRM
{
    public partial class Partner
    {
        /// <summary>
        /// 1. Khách hàng: IsCustomer = 1
        /// 2. Nhà cung cấp: IsSupplier = 1
        /// </summary>
        [TableInfo(TableName = "[CRM.Partners]", Name = "Customer", NeedValidateDelete = true)]
        public class Customer : BasePartner<Customer>
        {
            #region Info
            /// <summary>
            /// BrandName is required, searchable and limited to 250 characters.
            /// </summary>
            [FieldSearch(Name = "Brand Name")]
            [ValidatorLength(Max = 250)]
            [ValidatorRequire]
            public string BrandName { get; set; }
            /// <summary>
            /// YearFounded is required, and ValidatorDenyValue0 also rejects 0.
            /// </summary>
            [Field(Name = "Year Founded")]
            [ValidatorRequire]
            [ValidatorDenyValue0]
            public int YearFounded { get; set; }
            [Field(Name = "Location")]
            [ValidatorLength(Max = 250)]
            [ValidatorRequire]
            public string Location { get; set; }
            /// <summary>
            /// IntroductionYear is required but has no ValidatorDenyValue0, unlike YearFounded.
            /// </summary>
            [Field(Name = "Introduction Year")]
            [ValidatorRequire]
            public int IntroductionYear { get; set; }
            [Field(Name = "Instagram Following")]
            public int? InstagramFollowing { get; set; }
            /// <summary>
            /// Commission is nullable yet carries ValidatorRequire, so the validators, not the
            /// type, enforce that a value is present.
            /// </summary>
            [Field(Name = "Commission")]
            [ValidatorRequire]
            public decimal? Commission { get; set; }
            /// <summary>
            /// ScorePoint is optional. When it is set, RangeType.Greater with Min 0 is applied,
            /// which is stricter than the GreaterEqual used for the sale agent commission.
            /// </summary>
            [Field(Name = "Score Point")]
            [ValidatorRange(RangeType.Greater, Min = 0)]
            public decimal? ScorePoint { get; set; }
            /// <summary>
            /// Both lookups point at their config tables through TypeRef and reject 0, so a
            /// customer needs a real quality agreement and enterprise size.
            /// </summary>
            [Field(Name = "Quality Agreement", TypeRef = typeof(QualityAgreement))]
            [ValidatorRequire]
            [ValidatorDenyValue0]
            public int QualityAgreementId { get; set; }
            [Field(Name = "Enterprise Size", TypeRef = typeof(EnterpriseSize))]
            [ValidatorRequire]
            [ValidatorDenyValue0]
            public int EnterpriseSizeId { get; set; }


            /// <summary>
            /// These flags are plain bit columns for the customer's checks and agreements, with no
            /// validators.
            /// </summary>
            [Field(Name = "Credit Check")]
            public bool HasCreditCheck { get; set; }
            [Field(Name = "Shipping Manual")]
            [ValidatorLength(Max = 250)]
            public string ShippingManual { get; set; }
            [Field(Name = "Insurance")]
            public bool HasInsurance { get; set; }
            [Field(Name = "Contract Agreement")]
            public bool HasContractAgreement { get; set; }
            [Field(Name = "Audit Requirement")]
            public bool HasAuditRequirement { get; set; }
            [Field(Name = "Calendar Cadence")]
            public bool HasCalendarCadence { get; set; }
            /// <summary>
            /// The payment amounts and the Shipment day count are nullable and unvalidated, so any
            /// of them may be left empty.
            /// </summary>
            [Field(Name = "Deposit")]
            public decimal? Deposit { get; set; }
            [Field(Name = "At Shipment")]
            public decimal? AtShipment { get; set; }
            [Field(Name = "After Shipment")]
            public decimal? AfterShipment { get; set; }
            [Field(Name = "Shipment (Days Net)")]
            public int? Shipment { get; set; }
            /// <summary>
            /// The plus and minus shipping tolerances are stored as separate nullable decimals.
            /// </summary>
            [Field(Name = "Shipping Tol (+)")]
            public decimal? ShippingTolerancePlus { get; set; }
            [Field(Name = "Shipping Tol (-)")]
            public decimal? ShippingToleranceMinus { get; set; }
            [Field(Name = "Brand Category")]
            [ValidatorLength(Max = 250)]
            public string BrandCategory { get; set; }
            [Field(Name = "Store Type")]
            [ValidatorLength(Max = 250)]
            public string StoreType { get; set; }
            [Field(Name = "Expected Annual Units")]
            public int? ExpectAnnualUnits { get; set; }
            [Field(Name = "Expect Annual Revenue ($)")]
            public decimal? ExpectAnnualRevenue { get; set; }
            [Field(Name = "Average FOB ($)")]
            public decimal? AverageFob { get; set; }
            /// <summary>
            /// A country is required and 0 is rejected. Its display name, NationName, is filled by
            /// the language-aware join in DataSourceNew.
            /// </summary>
            [Field(Name = "Country", TypeRef = typeof(Nationality))]
            [ValidatorRequire]
            [ValidatorDenyValue0]
            public int NationalityId { get; set; }

            /// <summary>
            /// These three names are display-only. Each is filled by one of the left joins in
            /// DataSourceNew.
            /// </summary>
            [PropertyInfo(Name = "Country")]
            public string NationName { get; set; }
            [PropertyInfo(Name = "Quality Agreement")]
            public string QualityAgreementName { get; set; }
            [PropertyInfo(Name = "Enterprise Size")]
            public string EnterpriseSizeName { get; set; }

            public class DataSourceNew : BaseDataSourcePartner<Customer>
            {
                /// <summary>
                /// The override starts IsCustomer at Bool.True, so queries return customers by
                /// default. A caller can still assign another value before building.
                /// </summary>
                [Where.Equal]
                public override Bool IsCustomer { get; set; } = Bool.True;
                /// <summary>
                /// PartnerId adds an equality filter on the partner id.
                /// </summary>
                [Where.Equal]
                public int PartnerId { get; set; }

                protected override void OnBuilding()
                {
                    base.OnBuilding();

                    // The enterprise size is joined as es, and its EnterPriseSizeName is copied
                    // into EnterpriseSizeName. The property names differ in capitalization.
                    JoinLeft<EnterpriseSize>("es")
                    .Get(es => es.EnterPriseSizeName, e => e.EnterpriseSizeName);

                    // The quality agreement is joined as qa, and its QualityAgreementName fills
                    // the property of the same name.
                    JoinLeft<QualityAgreement>("qa")
                    .Get(e => e.QualityAgreementName);

                    // The join matches e.NationalityId to nt.NationalityId and also requires
                    // nt.LanguageId to equal LanguageId, so only one language's row matches.
                    // Because it is a left join, a customer without a translation in that language
                    // still appears, with a null NationName.
                    JoinLeft<Nationality.Language>("nt", e => e.NationalityId)
                        .KeyE(nt => nt.NationalityId)
                        .OnEqual(nt => nt.LanguageId, LanguageId)
                        .Gets(e => e.NationName);

                }
            }
            #endregion
        }
    }

}
