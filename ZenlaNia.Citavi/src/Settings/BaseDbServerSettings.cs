/*
 * Base for settings objects that Save themselves as JSON through DbServerSettings under the
 * subclass's Name, which JsonIgnore keeps out of the stored JSON.
 */
using Newtonsoft.Json;

namespace ZenlaNia.Citavi.Settings
{
    #region using

    #endregion

    public abstract class BaseDbServerSettings
    {
        #region Properties

        [JsonIgnore]
        public abstract string Name { get; }

        #endregion

        #region Methods

        public void Save() => DbServerSettings.Save(Name, this);

        #endregion
    }
}
