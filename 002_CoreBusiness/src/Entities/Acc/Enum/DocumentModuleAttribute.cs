/*
 * Metadata attribute for document modules: document type, add-permission number, background color
 * and code prefix.
 */
using Core.Attributes;
using Core.Caching;
//using Core.Caching.ObjectCores;
using Core.Utility;

namespace Core.Business.Entities.Acc.Enum;

public class DocumentModuleAttribute : FieldInfoAttribute
{
    public DocumentType Type { get; set; }
    public int PermissionAdd { get; set; }

    public string BgColor { get; set; }
    public string Prefix { get; set; }
}
