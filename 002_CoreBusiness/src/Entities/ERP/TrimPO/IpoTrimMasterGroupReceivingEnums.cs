/*
 * Attribute types that extend FieldInfoAttribute for IPO trim statuses. Two of them add a
 * background color. The flow attribute describes a move from an older master status to a new one,
 * with a confirmation message.
 */
using Core.Attributes;

namespace Core.Business.Entities.ERP.TrimPO
{
    public class IpoTrimStatusAttribute : FieldInfoAttribute
    {
        public string BgColor { get; set; }
    }

   

    public class IpoTrimMasterStatusAttribute : FieldInfoAttribute
    {
        public string BgColor { get; set; }
    }


    public class IpoTrimMasterStatusFlowAttribute : FieldInfoAttribute
    {
        /// <summary>
        /// StatusOlder and StatusNew give the two ends of one status change.
        /// </summary>
        public IpoTrimMasterStatus StatusOlder { get; set; }
        public IpoTrimMasterStatus StatusNew { get; set; }

        public string ConfirmMessage { get; set; }
    }
}
