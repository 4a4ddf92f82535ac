/*
 * Maps rows of the Languages table to Language objects. Its five columns are ordered by
 * PropertyIndex 0 to 4, LanguageId is the identity key and value field, and Name is the display
 * text field. GetLanguages loads the full list through the sp_Languages_GetData stored procedure.
 */
using Core.Attributes;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Web.WebBase.HtmlBuilders;
using static Core.Business.MainDb;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace Core.Business.Entities
{
    [TableInfo(TableName = "Languages", Name = "Ngôn ngữ")]
    public class Language : Entity<Language>
    {
        [Field(IsKey = true, IsIdentity = true), PropertyIndex(Index = 0), DataValueField0]
        public int LanguageId { get; set; }

        [Field, PropertyIndex(Index = 1)]
        public string Flag { get; set; }

        [Field, PropertyIndex(Index = 2),
         DataTextField("Ngôn ngữ")]
        public string Name { get; set; }

        [Field, PropertyIndex(Index = 3)]
        public int Stt { get; set; }
        
        [Field, PropertyIndex(Index = 4)]
        public string Icon { get; set; }


        public static List<Language> GetLanguages()
        {
            // No arguments are passed, so any filtering or ordering of the result is left to the
            // stored procedure.
            return Inst.ExeStoreToList("sp_Languages_GetData");
        }

        public class Db : Entity<Language.Db>
        {
        }
    }
}
