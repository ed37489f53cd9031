namespace ZenlaNia.Citavi.DataExchange
{
    /// <summary>
    /// Every member has an explicit number, so the order of the lines means nothing. Members are
    /// grouped by name, not by value. Never renumber a member, because its number is its identity.
    /// A new member needs an unused number, for example above 310, the current maximum.
    /// </summary>
    public enum ImportFieldType
    {
        /// <summary>
        /// There is no member with value 0, so default(ImportFieldType) is not a named field. Check
        /// for that rather than assuming None.
        /// </summary>
        Abstract = 1,
        AbstractRtf = 2,
        AccessDate = 3,
        Additions = 4,

        /// <summary>
        /// Later additions such as this one sit far from their neighbours' numbers. Affiliation is
        /// 271 while Additions is 4.
        /// </summary>
        Affiliation = 271,

        /// <summary>
        /// The Abbreviation members were added last in each person group (288 to 297) and do not
        /// follow the 5–12 run.
        /// </summary>
        AuthorsAbbreviation = 297,
        AuthorsFirstName = 5,
        AuthorsFullName = 6,
        AuthorsLastName = 7,
        AuthorsMiddleName = 8,
        AuthorsNotes = 9,
        AuthorsPrefix = 10,
        AuthorsSuffix = 11,
        AuthorsTitle = 12,

        ArxivId = 267,

        BibTeXKey = 13,

        Categories = 14,

        CitationKey = 15,

        CollaboratorsFirstName = 16,
        CollaboratorsFullName = 17,
        CollaboratorsLastName = 18,
        CollaboratorsMiddleName = 19,
        CollaboratorsNotes = 20,
        CollaboratorsPrefix = 21,
        CollaboratorsSuffix = 22,
        CollaboratorsTitle = 23,
        CollaboratorsAbbreviation = 288,

        CoverFilePath = 24,
        CreatedBy = 26,
        /// <summary>
        /// CustomField1 to CustomField4 are 27–30, but CustomField5 to CustomField9 jump to
        /// 229–233.
        /// </summary>
        CustomField1 = 27,
        CustomField2 = 28,
        CustomField3 = 29,
        CustomField4 = 30,
        CustomField5 = 229,
        CustomField6 = 230,
        CustomField7 = 231,
        CustomField8 = 232,
        CustomField9 = 233,
        Date = 31,
        Date2 = 32,

        Doi = 227,

        DownloadPdf = 253,

        Edition = 33,

        EditorsAbbreviation = 289,
        EditorsFirstName = 34,
        EditorsFullName = 35,
        EditorsLastName = 36,
        EditorsMiddleName = 37,
        EditorsNotes = 38,
        EditorsPrefix = 39,
        EditorsSuffix = 40,
        EditorsTitle = 41,

        EndPage = 42,
        FileLink = 43,
        ImportID = 44,

        Organizations = 45,
        Isbn = 48,
        Keywords = 49,
        Language = 50,
        ModifiedBy = 51,
        LocationCallNumber = 52,
        LocationLibrary = 53,
        LocationNotes = 54,
        LocationElectronic = 250,
        LocationElectronicNotes = 251,

        /// <summary>
        /// None is 55, not 0, so code that tests for "no field" must compare with None explicitly.
        /// </summary>
        None = 55,
        Notes = 56,
        Number = 57,
        NumberOfVolumes = 58,
        OnlineAddress = 59,
        OriginalPublication = 60,

        OthersInvolvedAbbreviation = 290,
        OthersInvolvedFirstName = 61,
        OthersInvolvedFullName = 62,
        OthersInvolvedLastName = 63,
        OthersInvolvedMiddleName = 64,
        OthersInvolvedNotes = 65,
        OthersInvolvedPrefix = 66,
        OthersInvolvedSuffix = 67,
        OthersInvolvedTitle = 68,

        PageCount = 69,
        PageRangeNumberingType = 254,
        PageRange = 70,

        ParallelTitle = 71,

        /// <summary>
        /// The ParentReference members mirror the reference fields for the parent reference. Each
        /// one has its own number, which cannot be derived from the child's number. For example,
        /// Abstract is 1 but ParentReferenceAbstract is 72.
        /// </summary>
        ParentReferenceArxivId = 268,

        ParentReferenceAffiliation = 272,

        ParentReferenceAbstract = 72,
        ParentReferenceAbstractRtf = 73,
        ParentReferenceAccessDate = 74,
        ParentReferenceAdditions = 75,
        ParentReferenceAuthorsFirstName = 76,
        ParentReferenceAuthorsFullName = 77,
        ParentReferenceAuthorsLastName = 78,
        ParentReferenceAuthorsMiddleName = 79,
        ParentReferenceAuthorsNotes = 80,
        ParentReferenceAuthorsPrefix = 81,
        ParentReferenceAuthorsSuffix = 82,
        ParentReferenceAuthorsTitle = 83,
        ParentReferenceAuthorsAbbreviation = 291,

        ParentReferenceBibTeXKey = 84,

        ParentReferenceCreatedBy = 248,

        ParentReferenceCitationKey = 85,

        ParentReferenceCollaboratorsAbbreviation = 292,
        ParentReferenceCollaboratorsFirstName = 86,
        ParentReferenceCollaboratorsFullName = 87,
        ParentReferenceCollaboratorsLastName = 88,
        ParentReferenceCollaboratorsMiddleName = 89,
        ParentReferenceCollaboratorsNotes = 90,
        ParentReferenceCollaboratorsPrefix = 91,
        ParentReferenceCollaboratorsSuffix = 92,
        ParentReferenceCollaboratorsTitle = 93,

        ParentReferenceCustomField1 = 96,
        ParentReferenceCustomField2 = 97,
        ParentReferenceCustomField3 = 98,
        ParentReferenceCustomField4 = 99,
        ParentReferenceCustomField5 = 235,
        ParentReferenceCustomField6 = 236,
        ParentReferenceCustomField7 = 237,
        ParentReferenceCustomField8 = 238,
        ParentReferenceCustomField9 = 239,

        ParentReferenceDoi = 246,
        ParentReferenceDate = 100,
        ParentReferenceDate2 = 101,
        ParentReferenceEdition = 102,

        ParentReferenceEditorsAbbreviation = 293,
        ParentReferenceEditorsFirstName = 103,
        ParentReferenceEditorsFullName = 104,
        ParentReferenceEditorsLastName = 105,
        ParentReferenceEditorsMiddleName = 106,
        ParentReferenceEditorsNotes = 107,
        ParentReferenceEditorsPrefix = 108,
        ParentReferenceEditorsSuffix = 109,
        ParentReferenceEditorsTitle = 110,

        ParentReferenceEndPage = 111,
        ParentReferenceFileLink = 112,
        ParentReferenceID = 113,

        ParentReferenceOrganizations = 114,
        ParentReferenceIsbn = 117,
        ParentReferenceKeywords = 118,
        ParentReferenceLanguage = 119,
        ParentReferenceLocationCallNumber = 120,
        ParentReferenceLocationLibrary = 121,
        ParentReferenceLocationNotes = 122,
        ParentReferenceModifiedBy = 247,
        ParentReferenceNotes = 123,
        ParentReferenceNumber = 124,
        ParentReferenceNumberOfVolumes = 125,
        ParentReferenceOnlineAddress = 126,
        ParentReferenceOriginalPublication = 127,

        ParentReferenceOthersInvolvedAbbreviation = 294,
        ParentReferenceOthersInvolvedFirstName = 128,
        ParentReferenceOthersInvolvedFullName = 129,
        ParentReferenceOthersInvolvedLastName = 130,
        ParentReferenceOthersInvolvedMiddleName = 131,
        ParentReferenceOthersInvolvedNotes = 132,
        ParentReferenceOthersInvolvedPrefix = 133,
        ParentReferenceOthersInvolvedSuffix = 134,
        ParentReferenceOthersInvolvedTitle = 135,
        ParentReferenceTranslatorsAbbreviation = 296,
        /// <summary>
        /// The parent translator fields are 300–307, while the reference's own translator fields
        /// are 280–287. The offset is not the same for other groups.
        /// </summary>
        ParentReferenceTranslatorsFirstName = 300,
        ParentReferenceTranslatorsFullName = 301,
        ParentReferenceTranslatorsLastName = 302,
        ParentReferenceTranslatorsMiddleName = 303,
        ParentReferenceTranslatorsNotes = 304,
        ParentReferenceTranslatorsPrefix = 305,
        ParentReferenceTranslatorsSuffix = 306,
        ParentReferenceTranslatorsTitle = 307,

        ParentReferencePeriodicalIssn = 240,
        ParentReferencePeriodicalName = 241,
        ParentReferencePeriodicalNotes = 242,
        ParentReferencePeriodicalStandardAbbreviation = 243,
        ParentReferencePeriodicalUserAbbreviation1 = 244,
        ParentReferencePeriodicalUserAbbreviation2 = 245,
        ParentReferencePeriodicalEIssn = 274,
        /// <summary>
        /// The two Pagination members are 309 and 310, the highest values in use.
        /// </summary>
        ParentReferencePeriodicalPagination = 309,

        ParentReferencePageCount = 136,
        ParentReferencePageRange = 137,
        ParentReferenceParallelTitle = 138,
        ParentReferencePlaceOfPublication = 139,
        ParentReferencePrice = 140,
        ParentReferencePublishers = 141,
        ParentReferenceEvaluation = 142,
        ParentReferenceReferenceType = 143,

        ParentReferenceTextLinks = 144,

        ParentReferenceSeriesTitle = 146,
        ParentReferenceSeriesTitleEditorsFullName = 147,
        ParentReferenceShortTitle = 148,
        ParentReferenceSourceOfBibliographicInformation = 149,
        ParentReferenceSpecificField1 = 150,
        ParentReferenceSpecificField2 = 151,
        ParentReferenceSpecificField3 = 152,
        ParentReferenceSpecificField4 = 153,
        ParentReferenceSpecificField5 = 154,
        ParentReferenceSpecificField6 = 155,
        ParentReferenceSpecificField7 = 156,
        ParentReferenceStartPage = 157,
        ParentReferenceStorageMedium = 158,
        ParentReferenceSubtitle = 159,
        ParentReferenceSubtitleTagged = 259,
        ParentReferenceTableOfContents = 160,
        ParentReferenceTableOfContentsRtf = 161,
        ParentReferenceTitle = 162,
        ParentReferenceTitleTagged = 258,
        ParentReferenceTitleInOtherLanguages = 163,
        ParentReferenceTitleSupplement = 164,
        ParentReferenceTitleSupplementTagged = 260,
        ParentReferenceTranslatedTitle = 165,
        ParentReferenceUniformTitle = 166,
        ParentReferenceVolume = 167,
        ParentReferenceYear = 168,

        ParentReferencePmcId = 266,

        PeriodicalIssn = 169,
        PeriodicalName = 170,
        PeriodicalNotes = 171,
        PeriodicalStandardAbbreviation = 178,
        PeriodicalUserAbbreviation1 = 179,
        PeriodicalUserAbbreviation2 = 180,
        PeriodicalEIssn = 273,
        PeriodicalPagination = 310,

        PlaceOfPublication = 181,
        Price = 182,

        PrivateCollection = 252,
        PrivateCollectionItemCallNumber = 183,
        PrivateCollectionItemLocation = 184,
        PrivateCollectionItemNotes = 185,

        Publishers = 186,
        PubMedId = 228,
        PmcId = 265,

        QuotationCategory = 187,
        QuotationCoreStatement = 188,
        QuotationImage = 308,
        QuotationPageRange = 189,
        QuotationText = 190,
        QuotationTextRtf = 191,

        Evaluation = 192,
        Rating = 249,

        ReferenceType = 193,
        TextLinks = 194,

        SeriesTitle = 197,
        SeriesTitleEditorsFullName = 198,
        SetLabel1 = 199,
        SetLabel2 = 200,
        ShortTitle = 201,

        SourceOfBibliographicInformation = 202,
        SpecificField1 = 203,
        SpecificField2 = 204,
        SpecificField3 = 205,
        SpecificField4 = 206,
        SpecificField5 = 207,
        SpecificField6 = 208,
        SpecificField7 = 209,
        StartPage = 210,
        StorageMedium = 211,
        Subtitle = 212,
        SubtitleTagged = 256,

        TableOfContents = 213,
        TableOfContentsRtf = 214,
        TaskDueDate = 215,
        TaskImportance = 216,
        TaskNotes = 217,
        TaskState = 218,
        TaskType = 219,
        TaskAssignedTo = 275,
        TaskAssignedFrom = 276,
        Title = 220,
        TitleTagged = 255,

        TitleInOtherLanguages = 221,
        TitleSupplement = 222,
        TitleSupplementTagged = 257,

        TranslatedTitle = 223,

        TranslatorsAbbreviation = 295,
        TranslatorsFirstName = 280,
        TranslatorsFullName = 281,
        TranslatorsLastName = 282,
        TranslatorsMiddleName = 283,
        TranslatorsNotes = 284,
        TranslatorsPrefix = 285,
        TranslatorsSuffix = 286,
        TranslatorsTitle = 287,

        UniformTitle = 224,
        Volume = 225,
        Year = 226,

        /// <summary>
        /// Fields the import wizard and the field mapping editor offer (311 and up).
        /// </summary>
        AccessionNumber = 311,
        ArticleAuthor = 312,
        ArticlePages = 313,
        EditorsConcatenated = 314,
        EncyclopediaArticleAuthor = 315,
        EncyclopediaArticleEditor = 316,
        EncyclopediaAuthor = 317,
        EncyclopediaEditor = 318
    }
}
