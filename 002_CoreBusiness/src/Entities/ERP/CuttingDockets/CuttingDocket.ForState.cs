/*
 * Returns, for a given company, work type and user, the number of cutting dockets in each state,
 * read from a stored procedure whose result columns map onto Total and State.
 */
using System.Collections.Generic;

namespace Core.Business.Entities.ERP.CuttingDockets
{
    public partial class CuttingDocket
    {
        [Table]
        public class ForState
        {
            public int Total { get; set; }
            public CuttingDocketStatus State { get; set; }

            public static List<ForState> Get(int companyId, PO.WorkTypes wt, int userId)
            {
                return Inst.ExeStoreToList<ForState>("sp_ERP_CuttingDocket_CountState_1"
                    , new object[]
                    {
                        companyId,
                        wt,
                        userId
                    });
            }
        }
    }
}
