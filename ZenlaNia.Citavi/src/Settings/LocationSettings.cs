/*
 * Settings object holding a list of EntryPoint values, read and written through CitaviSettingsBase
 * helpers. Its constructor is internal, so only this assembly creates one, bound to a provider.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ZenlaNia.Pdf;

namespace ZenlaNia.Citavi.Settings
{
    public class LocationSettings : CitaviSettingsBase
    {
        #region  Constructors

        internal LocationSettings(CitaviSettingsProvider provider) : base(provider)
        {
        }

        #endregion

        #region Properties

        [DataMember]
        public List<EntryPoint> EntryPoints
        {
            get => GetValueOrCreateInstance<List<EntryPoint>>();
            set => SetValue(value);
        }

        #endregion
    }
}
