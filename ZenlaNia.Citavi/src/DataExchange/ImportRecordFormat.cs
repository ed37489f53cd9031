/*
 * Lists the import record formats: MARC variants, MAB, tagged and tabular text, TeX, Excel,
 * SQLite, XML and others.
 */
namespace ZenlaNia.Citavi.DataExchange
{
    public enum ImportRecordFormat
    {
        /// <summary>
        /// None is 0, the default value; the other members are numbered by position, so inserting a
        /// member shifts every later value.
        /// </summary>
        None,
        Sutrs,
        Usmarc,
        Unimarc,
        MAB2,
        MAB,
        MARCXML,
        Opac,
        JPmarc,
        Normarc,
        UKmarc,
        Picamarc,
        Ibermarc,
        Intermarc,
        Librismarc,
        SWEmarc,
        Danmarc,
        TextTagged,
        TextTabular,
        TeX,

        Excel,

        SQLite,

        Xml,
        Application,
        XA0,
        Bibliography,
        FixedLengthField,
        RtfFileAttachment,
        TextOnly
    };
}
