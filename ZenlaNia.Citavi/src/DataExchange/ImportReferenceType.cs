/*
 * Lists the reference types that an imported record can be mapped to, from archive material and
 * books to patents and theses. It also holds the entries None, Unknown, Any, Ignore, Others and
 * SelectReferenceType.
 */
namespace ZenlaNia.Citavi.DataExchange
{
    public enum ImportReferenceType
    {
        /// <summary>
        /// ArchiveMaterial is 0, so an unassigned value reads as ArchiveMaterial rather than None.
        /// </summary>
        ArchiveMaterial,
        AudioBook,
        RadioPlay,
        AudioOrVideoDocument,
        BookEdited,
        CollectedWorks,
        ComputerProgram,
        ConferenceProceedings,
        Contribution,
        ContributionInCollectedWorks,
        ContributionInBookEdited,
        ContributionInConferenceProceedings,
        ContributionInLegalCommentary,
        ContributionInSpecialIssue,
        CourtDecision,
        InternetDocument,
        InterviewMaterial,
        JournalArticle,
        Lecture,
        LegalCommentary,
        Manuscript,
        Map,
        Book,
        Movie,
        MusicTrack,
        /// <summary>
        /// None takes 25 from its position, not 0, and every value after it depends on this
        /// ordering.
        /// </summary>
        None,
        NewsAgencyReport,
        NewspaperArticle,
        Patent,
        PersonalCommunication,
        PressRelease,
        Broadcast,
        File,
        MusicAlbum,
        SpecialIssue,
        Standard,
        StatuteOrRegulation,
        Thesis,
        Unknown,
        UnpublishedWork,
        Any,
        EncyclopediaArticle,
        Ignore,
        Newsletter,
        Others,
        Report,
        SelectReferenceType
    }
}
