/*
 * Maps the same wastage and wastage-detail tables through data-annotation attributes, carrying
 * only the names, rates, AOP flag and number ranges. The parent exposes its detail rows as a list.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Core.Business.Entities.ERP.Costings
{
    [Table("[ERP.Costing.Wastages]")]
    public class WastageEF
    {
        #region Properties

        [Key]
        public int WastageId { get; set; }

        public string Name { get; set; }
        public decimal? WastagePercentage { get; set; }
        public decimal? ShrinkageRateOfFabric { get; set; }
        /// <summary>
        /// IsAOP is nullable but starts as false on new instances, so it is null only when set
        /// explicitly.
        /// </summary>
        public bool? IsAOP { get; set; } = false;
        #endregion

        /// <summary>
        /// The list stays null until it is assigned or loaded.
        /// </summary>
        public List<WastageDetailEF> WastageDetails { get; set; }
    }

    [Table("[ERP.Costing.Wastages.Details]")]
    public class WastageDetailEF
    {
        #region Properties

        /// <summary>
        /// Here the key and the parent id are nullable, unlike the int keys on the Detail entity.
        /// </summary>
        [Key]
        public int? WastageDetailId { get; set; }
        public int? WastageId { get; set; }
        public int? FromNumber { get; set; }
        public int? ToNumber { get; set; }
        public decimal? ShrinkageRate { get; set; }
        public decimal? WastageDefect { get; set; }
        #endregion
    }
}
