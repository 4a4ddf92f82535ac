/*
 * Maps a row of the ERP.Workers.PalletTriggers table recording a pallet change. Each row holds a
 * trigger type, old and new values of pallet id, date and roll in and out counts, plus a work
 * State and Error text. The nested Query filters these rows by a list of states through an In
 * clause on State. OnBeforeBuilding sorts the results by Date ascending, so the oldest records
 * come first.
 */
using Core.Business.Enums;
using Core.Business.Services;
using static Core.Business.Services.Where;
using Core.DataBase.ADOProvider.Attributes;
//using Core.zalretraHub;
using System;
using System.Collections.Generic;
using static Core.Utility.FireTrigger;

namespace Core.Business.Entities.Workers
{
    [TableInfo(TableName = "[ERP.Workers.PalletTriggers]")]
    public class PalletTrigger : MainDb.Entity<PalletTrigger>, ICompanyValidate
    {
        [FieldIdentity]
        public int Id { get; set; }
        [Field]
        public int CompanyId { get; set; }
        [Field]
        public TriggerType TriggerType { get; set; }
        [Field]
        public DateTime? Date { get; set; }
        [Field]
        public int PalletId_New { get; set; }
        [Field]
        public int PalletId_Old { get; set; }
        [Field]
        public DateTime? Date_New { get; set; }
        [Field]
        public DateTime? Date_Old { get; set; }
        [Field]
        public int Roll_In_New { get; set; }
        [Field]
        public int Roll_In_Old { get; set; }
        [Field]
        public int Roll_Out_New { get; set; }
        [Field]
        public int Roll_Out_Old { get; set; }
        [Field]
        public WorkState State { get; set; }
        [Field]
        public string Error { get; set; }

        public class Query : DataSourceAuto<PalletTrigger>.ForCompany
        {
            [In(Field = "State")]
            public List<WorkState> States { get; set; }

            protected override void OnBeforeBuilding()
            {
                base.OnBeforeBuilding();
                // Assigned after the base call, so this sort replaces any order set there.
                FieldOrder = "Date";
                Dir = "ASC";
            }
        }
    }
}
