/*
 * Maps the MapTypes lookup table, which holds only an identity key and a name, to MapType objects.
 * The key is marked as the value field and Name as the text field for the HtmlBuilders attributes.
 */
using Core.Attributes;
using Core.DataBase.ADOProvider.Attributes;
//using Core.DataBase.Functions.Attributes;
using Core.Web.WebBase.HtmlBuilders;
using static Core.Business.MainDb;
using System.ComponentModel.DataAnnotations.Schema;

namespace Core.Business.Entities
{
    /// <summary>
    /// Loại bản đồ
    /// </summary>
    [TableInfo(TableName = "MapTypes", Name = "Loại bản đồ")]
    public class MapType : Entity<MapType> 
    {
        #region Properties
        [Field(IsKey = true, IsIdentity = true), DataValueField0]
        public int MapTypeId { get; set; }
        [Field, DataTextField("Loại bản đồ")]
        public string Name { get; set; }
        #endregion

    }
}
