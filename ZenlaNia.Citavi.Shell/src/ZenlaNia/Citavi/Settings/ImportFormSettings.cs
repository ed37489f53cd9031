/*
 * Holds import form settings with no fields; the XML constructor and Save touch neither reader nor
 * writer.
 */
using ZenlaNia.Citavi.Settings;

namespace ZenlaNia.Citavi.Settings
{
    public class ImportFormSettings
    {
        #region Constructors

        internal ImportFormSettings()
        {

        }
        #endregion

        #region Constructors (Xml)

        /// <summary>
        /// The reader's position is unchanged after this constructor returns.
        /// </summary>
        internal ImportFormSettings(System.Xml.XmlReader r, System.Version version)
        {

        }

        internal void Save(System.Xml.XmlWriter w, string localName)
        {

        }
        #endregion
    }
}
