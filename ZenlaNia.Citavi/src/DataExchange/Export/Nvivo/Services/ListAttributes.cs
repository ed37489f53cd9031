/*
 * Defines the reference fields exported as attributes and gives each one a constant GUID. The
 * string constants are the dictionary keys and, through MetadataService, the names of the
 * attribute items it creates. The GUIDs become those items' ids and the layout column identifiers.
 * The static constructor fills the dictionary once, so every reader in the process sees the same
 * entries. MetadataService enumerates the dictionary and uses each entry's IndexOf position as a
 * role tag and as a layout column id and order, so entry order in the initializer decides those
 * numbers.
 */
using System;
using System.Collections.Generic;

namespace ZenlaNia.Citavi.DataExchange.Export.Nvivo.Services
{
    /// <summary>
    /// Holds no instance state; the only runtime data is the dictionary, which every caller in the
    /// process shares.
    /// </summary>
    public static class ListAttributes
    {
        /// <summary>
        /// Maps field name to attribute GUID. Keys use the default string comparer, which is
        /// case-sensitive, so a lookup with "page count" misses the "Page count" entry.
        /// </summary>
        public static Dictionary<string, Guid> ListAttributeDictionary;

        //поля карточки, последовательность перечисления важна для формирования макета таблицы из категорий
        public const string REFERENCE_TYPE = "Reference Type";
        /// <summary>
        /// Each value is both a dictionary key and the Name given to an attribute item in
        /// CreateAllAttributesAsync. Editing a value therefore renames the exported attribute while
        /// its GUID stays the same.
        /// </summary>
        public const string AUTHOR = "Author";
        public const string YEAR = "Year";
        public const string TITLE = "Title";
        public const string SECONDARY_AUTHOR = "Secondary Author";
        public const string SECONDARY_TITLE = "Secondary Title";
        public const string PLACE_PUBLISHED = "Place Published";
        public const string PUBLISHER = "Publisher";
        public const string VOLUME = "Volume";
        public const string NUMBER_OF_VOLUMES = "Number of Volumes";
        public const string NUMBER = "Number";
        public const string PAGES = "Pages";
        public const string SECTION = "Section";
        public const string TERTIARY_AUTHOR = "Tertiary Author";
        public const string TERTIARY_TITLE = "Tertiary Title";
        public const string EDITION = "Edition";
        public const string DATE = "Date";
        public const string TYPE_OF_WORK = "Type of Work";
        public const string SUBSIDIARY_AUTHOR = "Subsidiary Author";
        public const string SHORT_TITLE = "Short Title";
        /// <summary>
        /// The constant's name is shorter than its value: the key and exported name is "ISBN/ISSN",
        /// and code reaches it through ISBN.
        /// </summary>
        public const string ISBN = "ISBN/ISSN";
        public const string DOI = "DOI";
        public const string ORIGINAL_PUBLICATION = "Original Publication";
        public const string REPRINT_EDITION = "Reprint Edition";
        public const string REVIEWED_ITEM = "Reviewed Item";
        public const string CUSTOM_1 = "Custom 1";
        public const string CUSTOM_2 = "Custom 2";
        public const string CUSTOM_3 = "Custom 3";
        public const string CUSTOM_4 = "Custom 4";
        public const string CUSTOM_5 = "Custom 5";
        public const string CUSTOM_6 = "Custom 6";
        public const string CUSTOM_7 = "Custom 7";
        public const string ACCESSION_NUMBER = "Accession Number";
        public const string CALL_NUMBER = "Call Number";
        public const string LABEL = "Label";
        public const string KEYWORDS = "Keywords";
        public const string URL = "URL";
        public const string FILE_ATTACHMENTS = "File Attachments";
        public const string AUTHOR_ADDRESS = "Author Address";
        public const string FIGURE = "Figure";
        public const string CAPTION = "Caption";
        public const string ACCESS_DATE = "Access Date";
        /// <summary>
        /// The order of these const declarations has no runtime effect. What counts is the order of
        /// the entries in the static constructor's initializer, which follows this list and places
        /// CUSTOM_8 after ACCESS_DATE rather than next to CUSTOM_7.
        /// </summary>
        public const string CUSTOM_8 = "Custom 8";
        public const string TRANSLATED_AUTHOR = "Translated Author";
        public const string TRANSLATED_TITLE = "Translated Title";
        public const string NAME_OF_DATABASE = "Name of Database";
        public const string DATABASE_PROVIDER = "Database Provider";
        public const string LANGUAGE = "Language";
        public const string ADDED_TO_LIBRARY = "Added to Library";
        public const string LAST_UPDATED = "Last Updated";
        public const string CONFERENCE_NAME = "Conference Name";
        public const string COUNTRY = "Country";
        public const string EDITOR = "Editor";
        public const string ORGANIZATION = "Organization";
        public const string IN = "In";
        public const string VOLUME_NUMBER = "Volume Number";
        public const string AFFILIATION = "Affiliation";
        /// <summary>
        /// Spelled with a lowercase "c", unlike the other entries; that exact casing carries into
        /// the key and the item name.
        /// </summary>
        public const string PAGE_COUNT = "Page count";
        public const string PERIODICAL = "Periodical";
        /// <summary>
        /// Placed after PERIODICAL, away from the other custom fields, so its position comes after
        /// theirs.
        /// </summary>
        public const string CUSTOM_9 = "Custom 9";
        /// <summary>
        /// "Dates" is a separate key from DATE's "Date", with its own GUID, so both are created as
        /// distinct attributes.
        /// </summary>
        public const string DATES = "Dates";

        /// <summary>
        /// Runs once, on the first access to ListAttributeDictionary. Reading the constants alone
        /// does not trigger it, because const values are compiled into the caller. If it throws,
        /// every later access to the dictionary throws TypeInitializationException.
        /// </summary>
        static ListAttributes()
        {
            // The collection initializer calls Add for each pair, so a repeated key throws
            // ArgumentException and fails type initialization. MetadataService's IndexOf calls
            // read the entry order, so inserting a row in the middle changes the tag and layout
            // position of every later entry. Lowercase and uppercase hex GUID strings parse to the
            // same value.
            ListAttributeDictionary = new Dictionary<string, Guid>
            {
                { REFERENCE_TYPE, new Guid("17A93126-B2B3-4486-B25A-3ED86214BA90") },
                { AUTHOR, new Guid("A27738A4-2813-4176-AADC-262DAB8FF54A") },
                { YEAR, new Guid("BBDB55CC-B305-48E4-AFCC-2AAC7BDD57B5") },
                { TITLE, new Guid("F80480EC-6106-4B2B-BBA3-4F758837A92B") },
                { SECONDARY_AUTHOR, new Guid("2F0D135E-ED4F-48BA-A806-EDC874D4D60E") },
                { SECONDARY_TITLE, new Guid("3C8051DD-3635-4949-BE50-59BBC10B6EF0") },
                { PLACE_PUBLISHED, new Guid("1C90B019-79DA-414B-832A-BD65D1372646") },
                { PUBLISHER, new Guid("20DA26C5-B25A-4065-865E-2FAF39E6C226") },
                { VOLUME, new Guid("987A6572-E096-4ACE-91C0-49287C264760") },
                { NUMBER_OF_VOLUMES, new Guid("5CD1DA2E-1BCD-4AC4-8221-1C34A9FDBACF") },
                { NUMBER, new Guid("928D90E1-0A83-4497-9376-E9FC847B5C59") },
                { PAGES, new Guid("E5474AB2-9166-4FE7-BA21-AA9E1B2CFFD8") },
                { SECTION, new Guid("D8FD9C77-79AB-47CB-97C3-AB1892B494D8") },
                { TERTIARY_AUTHOR, new Guid("DE47BD3D-4C9E-4AD0-A4F0-EFBA0A1783F1") },
                { TERTIARY_TITLE, new Guid("79A7CCD9-AEE2-443E-9512-C1FE36082CDC") },
                { EDITION, new Guid("7EAD0796-E385-4A1E-86F3-9DE853524CD1") },
                { DATE, new Guid("2E9D7DE1-600B-4EF4-B93C-D7ADE00B1F56") },
                { TYPE_OF_WORK, new Guid("31D24ADC-5B6A-4BE4-AAC7-10902E6B4327") },
                { SUBSIDIARY_AUTHOR, new Guid("4FEDBE53-B39C-4882-B297-6803986307AB") },
                { SHORT_TITLE, new Guid("2EBF4B81-7931-46E2-8A58-9DB54B7945C1") },
                { ISBN, new Guid("98E3CBB7-C7EF-4931-828F-F03E5FE1CF65") },
                { DOI, new Guid("105C6ED4-80A0-40D1-987B-D747F1A03599") },
                { ORIGINAL_PUBLICATION, new Guid("625A6DD7-2F23-47A8-BCEF-24F5FF794ACB") },
                { REPRINT_EDITION, new Guid("CE55822D-1726-4B48-9FA0-C31964A1FC32") },
                { REVIEWED_ITEM, new Guid("2AD9A845-7E5E-442D-9506-0474DFA0E096") },
                { CUSTOM_1, new Guid("45FF5FD1-5398-486A-A697-8C8041918296") },
                { CUSTOM_2, new Guid("DC0AB8B5-1316-4DF5-A141-B964E7F37120") },
                { CUSTOM_3, new Guid("78BAA7D6-7453-47CF-B476-47FB5E86DD42") },
                { CUSTOM_4, new Guid("60677682-6D94-4CB8-9B6C-46F27D343208") },
                { CUSTOM_5, new Guid("4573DDF3-974B-4433-B01E-37ACA799CACF") },
                { CUSTOM_6, new Guid("AB406369-6EA5-423D-995A-84DA45259DD5") },
                { CUSTOM_7, new Guid("5B7E6CF7-84D9-4F90-A669-F634502ACB79") },
                { ACCESSION_NUMBER, new Guid("9F9E9AF5-70C7-4358-83CD-3930ACE6625A") },
                { CALL_NUMBER, new Guid("28B6BD7D-1199-4544-8713-4807621991C2") },
                { LABEL, new Guid("F6F953E6-A82B-4283-ACFC-4C16A61D0322") },
                { KEYWORDS, new Guid("D6456C4E-7959-4A72-B2E0-2FD523C1C766") },
                { URL, new Guid("B5694D1D-5847-44F8-8388-6C4FCF7F6235") },
                { FILE_ATTACHMENTS, new Guid("F83845F1-72EE-4C13-872B-1F772143A227") },
                { AUTHOR_ADDRESS, new Guid("CB67526A-2DB2-4CFA-BADF-2CF16CB989AE") },
                { FIGURE, new Guid("81F13B67-112A-4E9E-B5F5-30A72DD52C7C") },
                { CAPTION, new Guid("9B32442F-8979-4791-AF88-8FB13B63EFCC") },
                { ACCESS_DATE, new Guid("7040A324-E855-4DD8-9AFD-898D0828A8C7") },
                { CUSTOM_8, new Guid("DB22A3F5-E8D8-47DC-AF95-9A2FDA445F65") },
                { TRANSLATED_AUTHOR, new Guid("7F7D715F-5C45-4CCE-AE3B-BC358D04E00C") },
                { TRANSLATED_TITLE, new Guid("FEE8197E-B1E2-499C-8C40-FC034A11ADA6") },
                { NAME_OF_DATABASE, new Guid("253DF4D5-FCB9-4CE2-857E-47567C536DC6") },
                { DATABASE_PROVIDER, new Guid("094CEB9C-AC2F-4967-9547-AB19A2EA9654") },
                { LANGUAGE, new Guid("CF794729-C406-4A25-871E-CB49715DEB54") },
                { ADDED_TO_LIBRARY, new Guid("990A6B08-86A4-43C0-A17C-638685C5AB78") },
                { LAST_UPDATED, new Guid("9A39A3C7-247A-4774-AE37-B097BA301FB8") },
                { CONFERENCE_NAME, new Guid("cb1658d8-a0fd-46ff-b568-4a41bfef580e") },
                { COUNTRY, new Guid("6911cef6-5272-47ad-83b5-c2277c07434a") },
                { EDITOR, new Guid("0c5e7b3b-6b4c-430f-99d1-ee92019a0d13") },
                { ORGANIZATION, new Guid("363871e9-88ab-4b69-a57e-d14ab85391c8") },
                { IN, new Guid("c5434bc7-a801-4fdd-b9ef-90985f0aa5d3") },
                { VOLUME_NUMBER, new Guid("b3cf9fb8-d870-4dfa-966f-a14251252e5f") },
                { AFFILIATION, new Guid("ac634de9-275d-4244-af81-835082396038") },
                { PAGE_COUNT, new Guid("12bb2c4f-2ecf-4ea2-8ef7-089fcf6bcc58") },
                { PERIODICAL, new Guid("02cc1076-7617-4105-98a2-990140086032") },
                { CUSTOM_9, new Guid("e9f13e08-e7d4-4b7a-b499-256e9728176f") },
                { DATES, new Guid("ad8d041c-866d-41c9-9e0f-fbf5bd89206a") },
            };
        }
    }
}
