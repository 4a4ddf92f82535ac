using System.Collections.Generic;

namespace Core.DataBase.ADOProvider
{
    /// <summary>
    /// Something read in one language.
    /// </summary>
    public interface ILanguage
    {
        int LanguageId { get; set; }
    }

    /// <summary>
    /// The per-language row of an entity: Key is the entity's key, KeyLanguage the row's own key.
    /// </summary>
    public interface ILanguage<TLanguage, TKey, TKeyLanguage> : IModel<TKey>
    {
        TKeyLanguage KeyLanguage { get; set; }

        List<TLanguage> GetEntityLanguages(TKey key);
    }
}
