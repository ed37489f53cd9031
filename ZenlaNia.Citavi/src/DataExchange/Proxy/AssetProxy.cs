/*
 * Holds the call number, location and notes of one private collection item during import, mapping
 * three ImportFieldType values onto three strings for reading and writing. SetValue is called once
 * per imported field, IsValid then tells whether enough was gathered, and SetEmpty resets the
 * instance for the next item.
 */
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.DataExchange;

namespace ZenlaNia.Citavi.DataExchange.Proxy
{
    internal class AssetProxy
    {
        public string CallNumber = string.Empty;
        public string Address = string.Empty;
        public string Notes = string.Empty;

        /// <summary>
        /// Needs a call number or an address; an item with only notes counts as invalid.
        /// </summary>
        public bool IsValid
        {
            get { return CallNumber.Length > 0 || Address.Length > 0; }
        }

        public string GetValue(ImportFieldType fieldType)
        {
            switch (fieldType)
            {
                case ImportFieldType.PrivateCollectionItemCallNumber:
                    return CallNumber;

                case ImportFieldType.PrivateCollectionItemLocation:
                    return Address;

                case ImportFieldType.PrivateCollectionItemNotes:
                    return Notes;

                // Unknown field types are logged as a warning and read as empty instead of
                // throwing.
                default:
                    Telemetry.TrackTrace("ImportFieldType not supported", SeverityLevel.Warning, ("FieldType", fieldType));
                    return string.Empty;
            }
        }

        /// <summary>
        /// After this IsValid is false and the next note starts a fresh text.
        /// </summary>
        public void SetEmpty()
        {
            CallNumber = string.Empty;
            Address = string.Empty;
            Notes = string.Empty;
        }

        public void SetValue(ImportFieldType fieldType, string value)
        {
            switch (fieldType)
            {
                case ImportFieldType.PrivateCollectionItemCallNumber:
                    CallNumber = value;
                    break;

                case ImportFieldType.PrivateCollectionItemLocation:
                    Address = value;
                    break;

                case ImportFieldType.PrivateCollectionItemNotes:
                    // Repeated notes are joined with CRLF instead of overwritten, e.g. "a" then
                    // "b" gives "a\r\nb"; call number and address keep only the last value.
                    if(Notes.Length > 0)
                    {
                        Notes = Notes + "\r\n" + value;
                    }
                    else
                    {
                        Notes = value;
                    }
                    break;
            }
        }
    }
}
