/*
 * Defines the accounting account entity mapped to [Acc.Accounts] and the nested helpers that read
 * it. Accounts form a hierarchy through ParentAccountId. The ITreeItem members expose id, parent,
 * display name and level, so Tree<Account> can arrange them. The nested Tree loads one company's
 * accounts through Db.GetData. DataSource builds that tree, flattens it for a view, optionally
 * filters by code, numbers the rows and returns one page. Its GetTotal reads the list that
 * GetEntities stored, so GetEntities must run first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Core.Business.Entities.Acc.Enum;
using Core.DataBase.ADOProvider.Attributes;
using Core.Extensions;
using Core.Utility.Trees;
using Core.Web.WebBase.HtmlBuilders;
using static Core.Business.MainDb;
using Newtonsoft.Json;
using Core.Attributes.Validators;
using static Core.Business.Services.Where;
using Core.Business.Services;
using Comm = Core.Business.Entities.Accounts;
//using Comm2 = Core.Business.Entities.Common;
using Core.DataBase.ADOProvider;
using Core.Utility;

namespace Core.Business.Entities.Acc
{
    [TableInfo(TableName = "[Acc.Accounts]", Name = "Tài khoản kế toán", NeedValidateDelete = true)]
    [ColumnForeignKey(ColumnName = "AccountId_In")]
    [ColumnForeignKey(ColumnName = "AccountId_Out")]
    [ColumnForeignKey(ColumnName = "ParentAccountId")]
    public class Account : EntityAuthor<Account>, IModel<int>, IEntityForLogShowName, ICompanyValidate, IVersion, ITreeItem
    {
        [Field(IsKey = true, IsIdentity = true)]
        [DataValueField0]
        public int AccountId { get; set; }

        [Field(Name = "Công ty")]
        public int CompanyId { get; set; }

        [Field(Name = "Tên tài khoản", Description = "Tên tài khoản được quy định của bộ tài chính")]
        [ValidatorRequire]
        [ValidatorLength(Max = 300, Stt = 1)]
        public string Name { get; set; }

        [Field(Name = "Mã tài khoản", Description = "Số hiệu tài khoản")]
        [ValidatorRequire]
        [ValidatorLength(Max = 20, Stt = 1)]
        public string Code { get; set; }

        [Field(Name = "Mô tả")]
        [ValidatorLength(Max = 2000, Stt = 1)]
        public string Description { get; set; }

        [Field(Name = "Mã gợi nhớ", Description = "Mã gợi nhớ mà doanh nghiệp dùng để tra cứu")]
        [ValidatorLength(Max = 20, Stt = 1)]
        public string Alias { get; set; }

        [FieldParent(Name = "Cấp trên", TypeRef = typeof(Account), Description = "Tài khoản cấp trên")]
        public int ParentAccountId { get; set; }

        [JsonIgnore]
        public int Key { get => AccountId; set => AccountId = value; }

        [Field]
        public int Version { get; set; }

        [Field]
        public int ObjectId { get; set; }

        [Field]
        public ObjectType ObjectType { get; set; }

        [FieldDenyUpdate]
        public bool MarkLastLevel {  get; set; }

        [JsonIgnore]
        public object TreeItemId => AccountId;

        [DataTextField("Tài khoản kế toán")]
        public string TreeItemName
        {
            // NodeName comes first when set. Otherwise a present Code gives "Code - Name", for
            // example "111 - Cash". With no Code, only Name is shown.
            get
            {
                if (!NodeName.IsNull())
                    return NodeName;
                if (!Code.IsNull())
                    return $"{Code} - {Name}";
                return Name;
            }
            // Setting the display text writes only NodeName, so Code and Name stay unchanged.
            set => NodeName = value;
        }
        protected string NodeName { get; set; }

        [JsonIgnore]
        [TreeParent(Name = "tài khoản cha")]
        public object TreeItemParent => ParentAccountId;

        [JsonIgnore]
        public int TreeLevel { get; set; }

        [JsonProperty("disabled")]
        public bool? Disabled { get; set; }
        /// <summary>
        /// Shows ids rather than names: AccountId 12 with parent 3 prints "12-3".
        /// </summary>
        public override string ToString()
        {
            return String.Format("{0}-{1}", AccountId, ParentAccountId);
        }

        public class Db : Entity<Db>
        {
            /// <summary>
            /// Returns the first row the stored procedure yields for this object type and id.
            /// </summary>
            public static Account GetByObiect(ObjectType objectType, int objectId)
            {
                return Db.Inst.ExeStoreToFirst<Account>("sp_Acc_Accounts_GetDataByObject", objectType, objectId);
            }

            public static List<Account> GetData(int companyId)
            {
                return Db.Inst.ExeStoreToList<Account>("sp_Acc_Accounts_GetData", companyId);
            }

            public static List<Account> GetByObjectTypes(int companyId, string keyword, bool? markLastLevel, params ObjectType[] objectTypes)
            {
                // With no types given, an empty list comes back and no stored procedure is called.
                if (objectTypes.Length == 0)
                    return new List<Account>();
                // The types go to the procedure as a comma-joined list of their byte values; types
                // 1 and 3 become "1,3". A null markLastLevel is passed through unchanged.
                return Db.Inst.ExeStoreToList<Account>("sp_Acc_Accounts_GetByObjectTypes", companyId, objectTypes.JoinString(ot => (byte)ot, ","), keyword, markLastLevel);
            }
        }

        /// <summary>
        /// Filter model: each property marked Equal becomes an equality condition. ObjectType is
        /// the only one whose attribute sets AllowDefault.
        /// </summary>
        public class Query:DataSourceAuto<Account>
        {
            [Equal]
            public int ParentAccountId { get; set; }
            [Equal]
            public int AccountId { get; set; }
            [Equal(AllowDefault = true)]
            public ObjectType ObjectType { get; set; }
            [Equal]
            public bool MarkLastLevel { get; set; }
        }
        public class Tree: Tree<Account>
        {
            public int CompanyId { get; set; }
            protected override List<Account> GetData()
            {
                return Db.GetData(CompanyId);
            }

            /// <summary>
            /// Exact, case-sensitive match on Code within the loaded tree data; returns null when
            /// no account has that code.
            /// </summary>
            public Account FindByCode(string code)
            {
                return this.Data.FirstOrDefault(a => a.Code == code);
            }
        }
        public class DataSource : DataSource<Account>.Module, ICompanyNeedDefault, ICompanyValidate
        {
            public string Name { get; set; }
            public int CompanyId { get; set; }
            protected List<Account> Data { get; set; }
            protected override List<Account> GetEntities()
            {
                // Loads all of the company's accounts, then flattens them in tree order starting
                // from parent id 0, using the "→" marker.
                var tree = new Tree { CompanyId = CompanyId};
                IEnumerable<Account> entities = tree.GetInTreeView(0, false, "→");
                if (Name.IsNotNull())
                    entities = entities.Where(a => a.Code.Contains(Name));
                // Row numbers are 1-based and assigned after filtering. If 3 of 10 accounts match,
                // they get rows 1 to 3. The entities are modified in place.
                entities = entities.Select((a, i) =>
                {
                    a.Row = i + 1;
                    return a;
                });
                // Keeps the whole filtered list so GetTotal can count it. Only the page from Start
                // with Length items is returned.
                this.Data = entities.ToList();
                return this.Data.Skip(Start).Take(Length).ToList();
            }
            protected override int GetTotal()
            {
                // Counts the full filtered list from the last GetEntities call, not the returned
                // page.
                return Data.Count;
            }
        }

        public class AcountIdInParent
        {
            public int AccountId { get; set; }
            /// <summary>
            /// Returns the account ids the stored procedure yields for the given account id.
            /// </summary>
            public static List<AcountIdInParent> Get(int accountId)
            {
                return Account.Inst.ExeStoreToList<AcountIdInParent>("sp_Acc_Accounts_SelectAccountIdInParent", accountId);
            }
        }
    }
}
