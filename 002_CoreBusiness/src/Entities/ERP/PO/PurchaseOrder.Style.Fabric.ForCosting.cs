/*
 * Reads style fabrics for costing. It fills display names, codes, units and technical dates from
 * left joins, and keeps only rows sent to BOM whose technical is Finished. ForCosting is generic
 * over its own subtype, so one Query can fill any derived row type. Subclasses shape the Partner,
 * supplier and rating joins through three virtual hooks. ForBOM closes the generic with itself and
 * adds the rating value the default rating hook reads.
 */
using Core.Business.Entities.CRM;
//using Core.Business.Entities.Currencies;
using Core.Business.Entities.ERP.Configs;
using static Core.Business.Entities.ERP.Configs.Fabric;
using Core.Business.Entities.ERP.Costings;
//using Core.Business.Entities.Locations;
//using Core.Business.Entities.ModelDb;
//using Core.Business.Entities.System.Configs;
using Core.Business.Services;
using Core.DataBase.ADOProvider.Attributes;
//using Core.DataBase.ADOProvider.Initializes;
using System;

namespace Core.Business.Entities.ERP.PO
{
    public partial class PurchaseOrder
    {
        public partial class Style
        {
            public partial class Fabric
            {

                /// <summary>
                /// TFabric must derive from Fabric, implement IForCostingFabric and have a
                /// parameterless constructor, so that Query can build rows of the concrete subtype.
                /// </summary>
                public class ForCosting<TFabric> : Fabric, IForCostingFabric
                    where TFabric : Fabric, IForCostingFabric, new()
                {
                    /// <summary>
                    /// These three are not mapped fields; OnBuilding fills them from the Unit and
                    /// Technical joins.
                    /// </summary>
                    public string UnitCode { get; set; }
                    public DateTime? TechnicalSentMerDate { get; set; }
                    public DateTime? SentTechnicalDate { get; set; }

                    #region DataSource
                    public class Query : DataSourceAuto<TFabric>
                    {
                        [Where.Equal]
                        public int StyleId { get; set; }
                        /// <summary>
                        /// The "tch" prefix ties this filter to the Technical join that OnBuilding
                        /// registers under that alias, so the two names must stay equal.
                        /// </summary>
                        [Where.Equal("tch")]
                        public Status State { get; set; }
                        protected override void OnBeforeBuilding()
                        {
                            // Overwrites any State the caller set, before the where is built, so
                            // only ratings whose technical is Finished are costed.
                            State = Status.Finished;
                        }
                        protected override void OnBuilding()
                        {
                            JoinLeft<FabricType>().Get(f => f.Name, e => e.FabricTypeName);
                            // The Partner join already selects PartnerName and PartnerCode before
                            // it is handed to the hook, so overrides only add to it.
                            JoinPartner(JoinLeft<Partner>().Get(f => f.Name, e => e.PartnerName).Get(f => f.Code, e => e.PartnerCode));
                            JoinFabricSupplier(JoinLeft<ERP.Configs.Fabric.FabricSupplier>().Get(f => f.Name, e => e.FabricNameOfSupplier));
                            JoinLeft<ERP.Configs.Fabric>("fb").Get(f => f.Code, e => e.FabricCode);
                            // Unit is reached through the Fabric join's UnitId, which gives the
                            // fabric's own unit code.
                            JoinLeft<Unit, ERP.Configs.Fabric>(fb => fb.UnitId).Get(f => f.Code, e => e.UnitCode);

                            // The rating is joined on StyleTechnicalRatingId under alias "tr", and
                            // the hook decides which rating columns are read.
                            JoinTechnicalRating(JoinLeft<Technical.Rating>("tr", technicalRating => technicalRating.StyleTechnicalRatingId)
                                .KeyE(f => f.StyleTechnicalRatingId));
                            // Technical is reached through the rating's StyleTechnicalId. Its
                            // alias "tch" is what the State filter targets.
                            JoinLeft<Technical, Technical.Rating>("tch", tr => tr.StyleTechnicalId).Get(f => f.SentMerDate, e => e.TechnicalSentMerDate)
                                .Get(f => f.StyleTechnicalId, false)
                                .Get(f => f.SentTechnicalDate, e => e.SentTechnicalDate);
                            JoinLeft<Configs.Fabric.FabricSupplierRequest>().Gets(f => f.FabricSupplierRequestCode);
                            JoinLeft<FabricNomination>().Get(f => f.Name, e => e.FabricNominationName);
                            // Raw condition on the main table: only fabrics already sent to BOM
                            // are costed.
                            Sql.Wheres.Add("e.SentToBOM = 1");
                        }

                        /// <summary>
                        /// Empty by default; an override can select more Partner columns on the
                        /// join it receives.
                        /// </summary>
                        protected virtual void JoinPartner(IJoinHelper<Partner, TFabric> join)
                        {

                        }

                        /// <summary>
                        /// Empty by default; an override can select more supplier columns.
                        /// </summary>
                        protected virtual void JoinFabricSupplier(IJoinHelper<ERP.Configs.Fabric.FabricSupplier, TFabric> join)
                        {

                        }

                        /// <summary>
                        /// Default rating hook: reads RatingValue and Temporary from the rating
                        /// join; an override replaces this selection.
                        /// </summary>
                        protected virtual void JoinTechnicalRating(IJoinHelper<Technical.Rating, TFabric> join)
                        {
                            join.Gets(f => f.RatingValue, f => f.Temporary);
                        }
                    }
                    #endregion

                }

                public partial class ForBOM : ForCosting<ForBOM>
                {
                    /// <summary>
                    /// Filled from the rating join by the default JoinTechnicalRating hook.
                    /// </summary>
                    public decimal? RatingValue { get; set; }

                    public decimal? TotalFinal { get; set; }
                }
            }
        }
    }
}
