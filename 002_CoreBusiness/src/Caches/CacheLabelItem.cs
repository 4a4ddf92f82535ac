/*
 * Builds the label table that the web cache stores for one company and language, keyed by lexicon.
 * GetAllLabelItems runs first for BackendSetting.CompanyFullPermission. A second run for CompanyId
 * then overwrites matching keys, so the company's own text wins over the base set.
 */
using Core.Caching;
using Core.Extensions;
using Core.Settings;
using Core.Web.WebBase;
using System.Collections.Generic;

namespace Core.Business.Caches;

public class CacheLabelItem : CacheByWebCacheFactory<Dictionary<string, LabelItemForCache>>
{
    [PropertyCacheOptional("CompanyId")]
    public int CompanyId { get; set; }
    [PropertyCacheOptional("LanguageId")]
    public int LanguageId { get; set; }
    protected override Dictionary<string, LabelItemForCache> LoadForCache()
    {
        var data = new Dictionary<string, LabelItemForCache>();
        Business.Entities.Label.GetAllLabelItems(BackendSetting.CompanyFullPermission, this.LanguageId)
            .ForEach(l => { 
                    data[l.Lexicon] = new LabelItemForCache { Value = l.Value };
                }
            );

        // Skipped for 0 or the full-permission id, since the base set already covers them.
        // Example: lexicon "Save" exists in both sets, so the company's value replaces the base
        // value through the indexer assignment.
        if (this.CompanyId != 0 && this.CompanyId != BackendSetting.CompanyFullPermission)
        {
            Business.Entities.Label.GetAllLabelItems(this.CompanyId, this.LanguageId).ForEach(l => data[l.Lexicon] = new LabelItemForCache { Value = l.Value });
        }
        return data;
    }
}
