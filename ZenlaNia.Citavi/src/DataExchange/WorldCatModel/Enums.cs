/*
 * Defines the fixed string vocabularies of a JSON data-exchange model as enums. Each enum is
 * tagged with Newtonsoft's StringEnumConverter, so serialization writes and reads the EnumMember
 * Value text instead of the C# name or the number. The JSON form of a member therefore depends
 * only on its Value string: renaming a member has no effect on the wire, while editing a Value
 * changes what is sent and which incoming text matches. Numbering starts at 1 in every enum except
 * LinkRelationship, so in those enums default(T), which is 0, names no member.
 */
using Newtonsoft.Json.Converters;
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace ZenlaNia.Citavi.DataExchange.WorldCatModel
{
    /// <summary>
    /// Institution categories. The Values separate words with underscores, but the member names
    /// drop them; for example, REGIONALORNATIONAL is written as REGIONAL_OR_NATIONAL.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum InstitutionType
    {
        [EnumMember(Value = "ACADEMIC")]
        ACADEMIC = 1,

        [EnumMember(Value = "PUBLIC")]
        PUBLIC = 2,

        [EnumMember(Value = "REGIONAL_OR_NATIONAL")]
        REGIONALORNATIONAL = 3,

        [EnumMember(Value = "OTHER")]
        OTHER = 4,

        [EnumMember(Value = "CORPORATE_SPECIAL_LIBRARY")]
        CORPORATESPECIALLIBRARY = 5,

        [EnumMember(Value = "HEALTH")]
        HEALTH = 6,

        [EnumMember(Value = "MUSEUM_OR_ARCHIVES")]
        MUSEUMORARCHIVES = 7,

        [EnumMember(Value = "LAW")]
        LAW = 8,

        [EnumMember(Value = "MUSIC")]
        MUSIC = 9,

        [EnumMember(Value = "LIBRARY_NETWORK_GROUP")]
        LIBRARYNETWORKGROUP = 10
    }

    /// <summary>
    /// Subtype strings follow the pattern type prefix, hyphen, format suffix; for example,
    /// book-printbook pairs with ItemType book and, apart from letter case, with SpecificFormat
    /// PrintBook. A Value ending in a bare hyphen, such as book-, has an empty suffix and is the
    /// form with no format part.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum ItemSubType
    {
        [EnumMember(Value = "archv-digital")]
        ArchvDigital = 1,

        /// <summary>
        /// Unlike most families here, the archv group has only the digital variant and the bare
        /// archv- form.
        /// </summary>
        [EnumMember(Value = "archv-")]
        Archv = 2,

        /// <summary>
        /// The prefix for this family is artchap, while ItemType spells the matching type
        /// artchapter. The subtype prefix therefore cannot always be built by appending to the
        /// ItemType Value.
        /// </summary>
        [EnumMember(Value = "artchap-artcl")]
        ArtchapArtcl = 3,

        [EnumMember(Value = "artchap-chptr")]
        ArtchapChptr = 4,

        [EnumMember(Value = "artchap-digital")]
        ArtchapDigital = 5,

        [EnumMember(Value = "artchap-mss")]
        ArtchapMss = 6,

        [EnumMember(Value = "audiobook-cd")]
        AudiobookCd = 7,

        [EnumMember(Value = "audiobook-cassette")]
        AudiobookCassette = 8,

        [EnumMember(Value = "audiobook-digital")]
        AudiobookDigital = 9,

        [EnumMember(Value = "audiobook-lp")]
        AudiobookLp = 10,

        [EnumMember(Value = "audiobook-")]
        Audiobook = 11,

        [EnumMember(Value = "book-printbook")]
        BookPrintbook = 12,

        [EnumMember(Value = "book-digital")]
        BookDigital = 13,

        [EnumMember(Value = "book-mic")]
        BookMic = 14,

        [EnumMember(Value = "book-thsis")]
        BookThsis = 15,

        [EnumMember(Value = "book-mss")]
        BookMss = 16,

        [EnumMember(Value = "book-largeprint")]
        BookLargeprint = 17,

        [EnumMember(Value = "book-braille")]
        BookBraille = 18,

        [EnumMember(Value = "book-continuing")]
        BookContinuing = 19,

        /// <summary>
        /// The bare form of the book family is declared after its specific variants. The numbers
        /// only set the member order and never appear in the JSON.
        /// </summary>
        [EnumMember(Value = "book-")]
        Book = 20,

        [EnumMember(Value = "compfile-digital")]
        CompfileDigital = 21,

        [EnumMember(Value = "compfile-")]
        Compfile = 22,

        [EnumMember(Value = "encyc-")]
        Encyc = 23,

        [EnumMember(Value = "game-digital")]
        GameDigital = 24,

        [EnumMember(Value = "game-")]
        Game = 25,

        /// <summary>
        /// image-2d has no bare image- form in this enum, and its suffix 2d differs in case from
        /// SpecificFormat 2D.
        /// </summary>
        [EnumMember(Value = "image-2d")]
        Image2d = 26,

        [EnumMember(Value = "intmm-digital")]
        IntmmDigital = 27,

        [EnumMember(Value = "intmm-")]
        Intmm = 28,

        /// <summary>
        /// Suffixes are not shared across families: the journal family uses jrnl-print, while the
        /// book family uses book-printbook.
        /// </summary>
        [EnumMember(Value = "jrnl-print")]
        JrnlPrint = 29,

        [EnumMember(Value = "jrnl-digital")]
        JrnlDigital = 30,

        [EnumMember(Value = "kit-")]
        Kit = 31,

        /// <summary>
        /// In the map family the bare map- form is declared before its variants, so declaration
        /// order does not show which form is the bare one.
        /// </summary>
        [EnumMember(Value = "map-")]
        Map = 32,

        [EnumMember(Value = "map-mss")]
        MapMss = 33,

        [EnumMember(Value = "map-digital")]
        MapDigital = 34,

        [EnumMember(Value = "msscr-digital")]
        MsscrDigital = 35,

        [EnumMember(Value = "msscr-mss")]
        MsscrMss = 36,

        [EnumMember(Value = "msscr-")]
        Msscr = 37,

        [EnumMember(Value = "music-cd")]
        MusicCd = 38,

        [EnumMember(Value = "music-lp")]
        MusicLp = 39,

        [EnumMember(Value = "music-digital")]
        MusicDigital = 40,

        [EnumMember(Value = "music-cassette")]
        MusicCassette = 41,

        [EnumMember(Value = "music-")]
        Music = 42,

        [EnumMember(Value = "news-digital")]
        NewsDigital = 43,

        [EnumMember(Value = "news-print")]
        NewsPrint = 44,

        [EnumMember(Value = "object-digital")]
        ObjectDigital = 45,

        [EnumMember(Value = "object-")]
        Object = 46,

        /// <summary>
        /// snd-rec pairs with SpecificFormat rec, one of the lowercase format Values.
        /// </summary>
        [EnumMember(Value = "snd-")]
        Snd = 47,

        [EnumMember(Value = "snd-rec")]
        SndRec = 48,

        [EnumMember(Value = "toy-")]
        Toy = 49,

        [EnumMember(Value = "video-dvd")]
        VideoDvd = 50,

        [EnumMember(Value = "video-vhs")]
        VideoVhs = 51,

        [EnumMember(Value = "video-digital")]
        VideoDigital = 52,

        [EnumMember(Value = "video-film")]
        VideoFilm = 53,

        [EnumMember(Value = "video-bluray")]
        VideoBluray = 54,

        [EnumMember(Value = "video-")]
        Video = 55,

        [EnumMember(Value = "vis-digital")]
        VisDigital = 56,

        [EnumMember(Value = "vis-")]
        Vis = 57,

        [EnumMember(Value = "web-digital")]
        WebDigital = 58,

        [EnumMember(Value = "web-dwn2d")]
        WebDwn2d = 59,

        [EnumMember(Value = "web-")]
        Web = 60,
    }

    /// <summary>
    /// Top-level item types whose Values are the prefixes that most ItemSubType strings start with;
    /// artchapter is the exception.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum ItemType
    {
        [EnumMember(Value = "archv")]
        Archv = 1,


        [EnumMember(Value = "artchapter")]
        Artchapter = 2,

        [EnumMember(Value = "audiobook")]
        Audiobook = 3,

        [EnumMember(Value = "book")]
        Book = 4,

        [EnumMember(Value = "compfile")]
        Compfile = 5,

        [EnumMember(Value = "encyc")]
        Encyc = 6,

        [EnumMember(Value = "game")]
        Game = 7,

        [EnumMember(Value = "image")]
        Image = 8,

        [EnumMember(Value = "intmm")]
        Intmm = 9,

        [EnumMember(Value = "jrnl")]
        Jrnl = 10,

        [EnumMember(Value = "kit")]
        Kit = 11,

        [EnumMember(Value = "map")]
        Map = 12,

        [EnumMember(Value = "msscr")]
        Msscr = 13,

        [EnumMember(Value = "music")]
        Music = 14,

        [EnumMember(Value = "news")]
        News = 15,

        [EnumMember(Value = "object")]
        Object = 16,

        [EnumMember(Value = "snd")]
        Snd = 17,

        [EnumMember(Value = "toy")]
        Toy = 18,

        [EnumMember(Value = "video")]
        Video = 19,

        [EnumMember(Value = "vis")]
        Vis = 20,

        [EnumMember(Value = "web")]
        Web = 21
    }

    /// <summary>
    /// This is the only enum here with a zero member, so an unassigned field of this type holds
    /// Unknown. The Values contain spaces, e.g. version of resource, and are read and written with
    /// those spaces.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum LinkRelationship
    {
        [EnumMember(Value = "unknown")]
        Unknown = 0,

        [EnumMember(Value = "resource")]
        Resource = 1,

        [EnumMember(Value = "version of resource")]
        VersionOfResource = 2,

        [EnumMember(Value = "related resource")]
        RelatedResource = 3
    }

    /// <summary>
    /// A Y/N flag instead of a bool, so the JSON carries the strings Y and N.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum PeerReviewed
    {
        [EnumMember(Value = "Y")]
        Y = 1,

        [EnumMember(Value = "N")]
        N = 2
    }

    /// <summary>
    /// Problem type identifiers whose Values are complete URI strings, so incoming text must equal
    /// one of these whole strings to map to a member. Each member name is the final path segment
    /// with the underscores removed, e.g. NOT_ALLOWED becomes NOTALLOWED. With Newtonsoft's
    /// converter, a string that matches none of them raises a serialization error and does not fall
    /// back to a default.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum ProblemType
    {
        [EnumMember(Value = "https://developer.api.oclc.org/errors/NOT_ACCEPTABLE")]
        NOTACCEPTABLE = 1,

        [EnumMember(Value = "https://developer.api.oclc.org/errors/NOT_ALLOWED")]
        NOTALLOWED = 2,

        [EnumMember(Value = "https://developer.api.oclc.org/errors/INTERAL_SERVER_ERROR")]
        INTERALSERVERERROR = 3,

        [EnumMember(Value = "https://developer.api.oclc.org/errors/BAD_REQUEST")]
        BADREQUEST = 4,

        [EnumMember(Value = "https://developer.api.oclc.org/errors/NOT_FOUND")]
        NOTFOUND = 5,

        [EnumMember(Value = "https://developer.api.oclc.org/errors/NOT_ELIGIBLE")]
        NOTELIGIBLE = 6,

        [EnumMember(Value = "https://developer.api.oclc.org/errors/MISSING_QUERY_PARAMETER")]
        MISSINGQUERYPARAMETER = 7,

        [EnumMember(Value = "https://developer.api.oclc.org/errors/INVALID_QUERY_PARAMETERS")]
        INVALIDQUERYPARAMETERS = 8,

        [EnumMember(Value = "https://developer.api.oclc.org/errors/INVALID_QUERY_PARAMETER_VALUE")]
        INVALIDQUERYPARAMETERVALUE = 9,

        [EnumMember(Value = "https://developer.api.oclc.org/errors/INVALID_QUERY_PARAMETER_NAME")]
        INVALIDQUERYPARAMETERNAME = 10,

        [EnumMember(Value = "https://developer.api.oclc.org/errors/SYNTAX_ERROR")]
        SYNTAXERROR = 11,

        [EnumMember(Value = "https://developer.api.oclc.org/errors/INVALID_DOCUMENT")]
        INVALIDDOCUMENT = 12,

        [EnumMember(Value = "https://developer.api.oclc.org/errors/MISSING_ELEMENT")]
        MISSINGELEMENT = 13,

        [EnumMember(Value = "https://developer.api.oclc.org/errors/INVALID_ELEMENT_VALUE")]
        INVALIDELEMENTVALUE = 14,
    }

    /// <summary>
    /// Format suffixes. 2D cannot start a C# identifier, so the member is named _2D and the
    /// EnumMember Value supplies the text 2D.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum SpecificFormat
    {
        [EnumMember(Value = "2D")]
        _2D = 1,

        [EnumMember(Value = "Artcl")]
        Artcl = 2,

        [EnumMember(Value = "Bluray")]
        Bluray = 3,

        [EnumMember(Value = "Braille")]
        Braille = 4,

        [EnumMember(Value = "Cassette")]
        Cassette = 5,

        [EnumMember(Value = "CD")]
        CD = 6,

        [EnumMember(Value = "Chptr")]
        Chptr = 7,

        [EnumMember(Value = "Continuing")]
        Continuing = 8,

        [EnumMember(Value = "Digital")]
        Digital = 9,

        [EnumMember(Value = "DVD")]
        DVD = 10,

        [EnumMember(Value = "Encyc")]
        Encyc = 11,

        [EnumMember(Value = "Film")]
        Film = 12,

        [EnumMember(Value = "LargePrint")]
        LargePrint = 13,

        [EnumMember(Value = "LP")]
        LP = 14,

        [EnumMember(Value = "Mic")]
        Mic = 15,

        /// <summary>
        /// mss and rec are lowercase Values among capitalised ones, so the C# names Mss and Rec
        /// differ in case from the serialized text.
        /// </summary>
        [EnumMember(Value = "mss")]
        Mss = 16,

        [EnumMember(Value = "PrintBook")]
        PrintBook = 17,

        [EnumMember(Value = "rec")]
        Rec = 18,

        [EnumMember(Value = "Thsis")]
        Thsis = 19,

        [EnumMember(Value = "VHS")]
        VHS = 20
    }

    /// <summary>
    /// Two single-letter units, written and read as M and K.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum Unit
    {
        [EnumMember(Value = "M")]
        M = 1,

        [EnumMember(Value = "K")]
        K = 2
    }
}
