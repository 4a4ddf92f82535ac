using System.Collections.Generic;
using Core.Business.Services;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using static Core.Business.MainDb;
using static Core.Business.Services.Where;

namespace Core.Business.Entities
{
    /// <summary>
    /// A label key (Lexicon). Its text per company and language is kept in Label.Item.
    /// </summary>
    [TableInfo(TableName = MainDbTable.Languages_Labels, Name = "Label")]
    public class Label : Entity<Label>, IModel<int>
    {
        [FieldIdentity]
        public int LabelId { get; set; }

        [Field(Name = "Lexicon")]
        public string Lexicon { get; set; }

        public int Key
        {
            get => LabelId;
            set => LabelId = value;
        }

        /// <summary>
        /// The texts one company gave its labels in one language, each with its Lexicon.
        /// </summary>
        public static List<Item> GetAllLabelItems(int companyId, int languageId)
        {
            return new Item.DataSource { CompanyId = companyId, LanguageId = languageId }.PrepairAndGet();
        }

        /// <summary>
        /// The text of a label in one language for one company.
        /// </summary>
        [TableInfo(TableName = MainDbTable.Languages_LabelLanguages, Name = "Label")]
        public class Item : Entity<Item>
        {
            [FieldIdentity]
            public int LabelLanguageId { get; set; }

            [Field]
            public int LabelId { get; set; }

            [Field]
            public int LanguageId { get; set; }

            [Field]
            public int CompanyId { get; set; }

            [Field(Name = "Value")]
            public string Value { get; set; }

            /// <summary>
            /// Filled from the joined Label.
            /// </summary>
            public string Lexicon { get; set; }

            public class DataSource : DataSourceAuto<Item>.ForCompany
            {
                [Equal]
                public int LanguageId { get; set; }

                protected override void OnBuilding()
                {
                    Join<Label>("l", e => e.LabelId).KeyE(l => l.LabelId).Get(l => l.Lexicon, e => e.Lexicon);
                }
            }
        }

        /// <summary>
        /// A label waiting to be sent to the server as new.
        /// </summary>
        public class QueueItem
        {
            public string Lexicon { get; set; }

            public string Value { get; set; }
        }
    }
}
