/*
 * Holds the query engine's equivalent-character pairs and persists them through CitaviSettingsBase
 * under the key "EquivalentCharacterPairs". The getter loads the collection lazily on first access
 * and caches it in a field. If the loaded collection is empty, the getter fills it with the
 * built-in defaults. ResetEquivalentCharacters clears that same cached collection and refills it,
 * so anyone holding a reference sees the new pairs.
 */
using System.Linq;
using ZenlaNia.Citavi.Search;
using System.Runtime.Serialization;

namespace ZenlaNia.Citavi.Settings
{
  public class QueryEngineSettings : CitaviSettingsBase
  {
    #region (FIELDS)
    /// <summary>
    /// Stays null until the first read of EquivalentCharacterPairs, and holds the loaded collection
    /// after that.
    /// </summary>
    private EquivalentCharactersPairCollection _equivalentCharacterPairs;
    #endregion (FIELDS)
    #region (CONSTRUCTORS)
    internal QueryEngineSettings(CitaviSettingsProvider provider) : base(provider)
    {
    }
    #endregion (CONSTRUCTORS)

    #region (PROPERTIES)

    [DataMember]
    public EquivalentCharactersPairCollection EquivalentCharacterPairs
    {
      get
      {
        if (this._equivalentCharacterPairs == null)
        {
          this._equivalentCharacterPairs = GetValueOrCreateInstance<EquivalentCharactersPairCollection>("EquivalentCharacterPairs");

          // An empty stored collection is treated as unset, so a user who removes every pair gets
          // the defaults back on the next load.
          if(!this._equivalentCharacterPairs.Any())
          {
            // The field was already assigned above, so the getter calls made inside the reset
            // return it directly instead of recursing.
            this.ResetEquivalentCharacters();
          }
        }

        return this._equivalentCharacterPairs;
      }
      private set => SetValue(value, nameof(EquivalentCharacterPairs));
    }
    #endregion (PROPERTIES)

    #region (METHODS)

    public void ResetEquivalentCharacters ()
    {
      this.EquivalentCharacterPairs.Clear();
      // The German umlauts and ß are added in both directions, for example ä to ae and ae to ä.
      this.EquivalentCharacterPairs.Add("ä", "ae");
      this.EquivalentCharacterPairs.Add("ae", "ä");
      this.EquivalentCharacterPairs.Add("ö", "oe");
      this.EquivalentCharacterPairs.Add("oe", "ö");
      this.EquivalentCharacterPairs.Add("ü", "ue");
      this.EquivalentCharacterPairs.Add("ue", "ü");
      this.EquivalentCharacterPairs.Add("ß", "ss");
      this.EquivalentCharacterPairs.Add("ss", "ß");
      // Accented vowels, ñ and ç are added in one direction only, each mapping to its plain base
      // letter.
      this.EquivalentCharacterPairs.Add("á", "a");
      this.EquivalentCharacterPairs.Add("à", "a");
      this.EquivalentCharacterPairs.Add("â", "a");
      this.EquivalentCharacterPairs.Add("é", "e");
      this.EquivalentCharacterPairs.Add("è", "e");
      this.EquivalentCharacterPairs.Add("í", "i");
      this.EquivalentCharacterPairs.Add("î", "i");
      this.EquivalentCharacterPairs.Add("ì", "i");
      this.EquivalentCharacterPairs.Add("ó", "o");
      this.EquivalentCharacterPairs.Add("ò", "o");
      this.EquivalentCharacterPairs.Add("ô", "o");
      this.EquivalentCharacterPairs.Add("ú", "u");
      this.EquivalentCharacterPairs.Add("ù", "u");
      this.EquivalentCharacterPairs.Add("û", "u");
      this.EquivalentCharacterPairs.Add("ñ", "n");
      this.EquivalentCharacterPairs.Add("ç", "c");
      // Maps the en dash to a hyphen, and guillemets and curly quotes to a straight double quote.
      this.EquivalentCharacterPairs.Add("–", "-");
      this.EquivalentCharacterPairs.Add("«", "\"");
      this.EquivalentCharacterPairs.Add("»", "\"");
      this.EquivalentCharacterPairs.Add("“", "\"");
      this.EquivalentCharacterPairs.Add("”", "\"");
    }


    #endregion (METHODS)
  }
}
