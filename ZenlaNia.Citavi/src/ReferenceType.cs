/*
 * Builds a fixed set of reference types once, in the static constructor, giving each a list of
 * core field ids and the child types it may hold. Those shared instances are handed out through
 * static properties and through lookups by name, by enum id or by an older string id. Equality,
 * hashing, == and != compare only ReferenceTypeId, while CompareTo orders by the localized child
 * label in the current culture. Display names come from the ReferenceTypeLabels resources, keyed
 * by the enum name with optional "_AsChild" and "_Plural" suffixes. The internal DataContract
 * members expose read-only, flattened copies of these values.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi;

/// <summary>
/// The only constructor is private and is called only from the static constructor, so the shown
/// code creates exactly one instance per type listed there. Because all comparisons go through
/// ReferenceTypeId, any two instances carrying the same id count as equal, whatever their reference
/// identity.
/// </summary>
[Serializable]
[DataContract]
public sealed class ReferenceType : IComparable<ReferenceType>, IComparable, IEquatable<ReferenceType>
{
    #region Constructors

    /// <summary>
    /// Runs once, before the first use of any static member, and creates all 35 instances. Each
    /// block assigns its static property first and only then dereferences it, because until that
    /// assignment the property is still null. Within a block, every Add call passes the owning
    /// instance as its first argument and a ReferenceTypeCoreFieldId as its second. Some calls also
    /// pass an integer, 2 or 3, as a third argument; what that number and the call order mean is
    /// settled inside ReferenceTypeCoreFieldCollection.Add.
    /// </summary>
    static ReferenceType()
    {
        #region ArchiveMaterial

        // ArchiveMaterial gets 16 core fields and passes 3 on both Title and TitleSupplement. The
        // value 3 appears elsewhere only on Title in CourtDecision and File and on TitleSupplement
        // in Patent. This block carries ParentReference and PageRange but no Subtitle. It is later
        // linked as a child of BookEdited, CollectedWorks and UnpublishedWork, and it also counts
        // as a standalone child.
        ArchiveMaterial                                = new ReferenceType( ReferenceTypeId.ArchiveMaterial );

        ArchiveMaterial.CoreFields.Add( ArchiveMaterial, ReferenceTypeCoreFieldId.Authors );

        ArchiveMaterial.CoreFields.Add( ArchiveMaterial, ReferenceTypeCoreFieldId.Title, 3 );

        ArchiveMaterial.CoreFields.Add( ArchiveMaterial, ReferenceTypeCoreFieldId.TitleSupplement, 3 );

        ArchiveMaterial.CoreFields.Add( ArchiveMaterial, ReferenceTypeCoreFieldId.Collaborators );

        ArchiveMaterial.CoreFields.Add( ArchiveMaterial, ReferenceTypeCoreFieldId.Date );

        ArchiveMaterial.CoreFields.Add( ArchiveMaterial, ReferenceTypeCoreFieldId.Year );

        ArchiveMaterial.CoreFields.Add( ArchiveMaterial, ReferenceTypeCoreFieldId.PlaceOfPublication );

        ArchiveMaterial.CoreFields.Add( ArchiveMaterial, ReferenceTypeCoreFieldId.Organizations );

        ArchiveMaterial.CoreFields.Add( ArchiveMaterial, ReferenceTypeCoreFieldId.SpecificField1 );

        ArchiveMaterial.CoreFields.Add( ArchiveMaterial, ReferenceTypeCoreFieldId.Number );

        ArchiveMaterial.CoreFields.Add( ArchiveMaterial, ReferenceTypeCoreFieldId.ParentReference );

        ArchiveMaterial.CoreFields.Add( ArchiveMaterial, ReferenceTypeCoreFieldId.Volume );

        ArchiveMaterial.CoreFields.Add( ArchiveMaterial, ReferenceTypeCoreFieldId.PageRange );
            
        ArchiveMaterial.CoreFields.Add( ArchiveMaterial, ReferenceTypeCoreFieldId.OnlineAddress );
      
        ArchiveMaterial.CoreFields.Add( ArchiveMaterial, ReferenceTypeCoreFieldId.AccessDate );
        
        ArchiveMaterial.CoreFields.Add(ArchiveMaterial, ReferenceTypeCoreFieldId.Doi );

        #endregion

        #region AudioBook

        // AudioBook follows the most common pattern, 2 on both Title and Subtitle, which 22 of the
        // 35 blocks use. Next to the usual publication fields (Year, PlaceOfPublication,
        // Publishers, Edition, Isbn) it adds Editors, StorageMedium, SpecificField2 and
        // SpecificField3, for 17 fields in all.
        AudioBook = new ReferenceType( ReferenceTypeId.AudioBook );

        AudioBook.CoreFields.Add( AudioBook, ReferenceTypeCoreFieldId.Authors );

        AudioBook.CoreFields.Add( AudioBook, ReferenceTypeCoreFieldId.Title, 2 );

        AudioBook.CoreFields.Add( AudioBook, ReferenceTypeCoreFieldId.Subtitle, 2 );

        AudioBook.CoreFields.Add( AudioBook, ReferenceTypeCoreFieldId.TitleSupplement );

        AudioBook.CoreFields.Add( AudioBook, ReferenceTypeCoreFieldId.Editors );

        AudioBook.CoreFields.Add( AudioBook, ReferenceTypeCoreFieldId.Collaborators );

        AudioBook.CoreFields.Add( AudioBook, ReferenceTypeCoreFieldId.StorageMedium );

        AudioBook.CoreFields.Add( AudioBook, ReferenceTypeCoreFieldId.SpecificField2 );

        AudioBook.CoreFields.Add( AudioBook, ReferenceTypeCoreFieldId.Year );

        AudioBook.CoreFields.Add( AudioBook, ReferenceTypeCoreFieldId.PlaceOfPublication );

        AudioBook.CoreFields.Add( AudioBook, ReferenceTypeCoreFieldId.Publishers );

        AudioBook.CoreFields.Add( AudioBook, ReferenceTypeCoreFieldId.Edition );

        AudioBook.CoreFields.Add( AudioBook, ReferenceTypeCoreFieldId.Isbn );

        AudioBook.CoreFields.Add( AudioBook, ReferenceTypeCoreFieldId.SpecificField3 );

        AudioBook.CoreFields.Add( AudioBook, ReferenceTypeCoreFieldId.OnlineAddress );

        AudioBook.CoreFields.Add( AudioBook, ReferenceTypeCoreFieldId.AccessDate );

        AudioBook.CoreFields.Add(AudioBook, ReferenceTypeCoreFieldId.Doi );

        #endregion

        #region AudioOrVideoDocument

        // AudioOrVideoDocument matches AudioBook call for call up to Publishers. After that it has
        // no Edition, places SpecificField3 before Isbn and inserts SeriesTitle and Volume, for 18
        // fields.
        AudioOrVideoDocument = new ReferenceType( ReferenceTypeId.AudioOrVideoDocument );

        AudioOrVideoDocument.CoreFields.Add( AudioOrVideoDocument, ReferenceTypeCoreFieldId.Authors );

        AudioOrVideoDocument.CoreFields.Add( AudioOrVideoDocument, ReferenceTypeCoreFieldId.Title, 2 );

        AudioOrVideoDocument.CoreFields.Add( AudioOrVideoDocument, ReferenceTypeCoreFieldId.Subtitle, 2 );

        AudioOrVideoDocument.CoreFields.Add( AudioOrVideoDocument, ReferenceTypeCoreFieldId.TitleSupplement );

        AudioOrVideoDocument.CoreFields.Add( AudioOrVideoDocument, ReferenceTypeCoreFieldId.Editors );

        AudioOrVideoDocument.CoreFields.Add( AudioOrVideoDocument, ReferenceTypeCoreFieldId.Collaborators );

        AudioOrVideoDocument.CoreFields.Add( AudioOrVideoDocument, ReferenceTypeCoreFieldId.StorageMedium );

        AudioOrVideoDocument.CoreFields.Add( AudioOrVideoDocument, ReferenceTypeCoreFieldId.SpecificField2 );

        AudioOrVideoDocument.CoreFields.Add( AudioOrVideoDocument, ReferenceTypeCoreFieldId.Year );

        AudioOrVideoDocument.CoreFields.Add( AudioOrVideoDocument, ReferenceTypeCoreFieldId.PlaceOfPublication );

        AudioOrVideoDocument.CoreFields.Add( AudioOrVideoDocument, ReferenceTypeCoreFieldId.Publishers );

        AudioOrVideoDocument.CoreFields.Add( AudioOrVideoDocument, ReferenceTypeCoreFieldId.SpecificField3 );

        AudioOrVideoDocument.CoreFields.Add( AudioOrVideoDocument, ReferenceTypeCoreFieldId.SeriesTitle );

        AudioOrVideoDocument.CoreFields.Add( AudioOrVideoDocument, ReferenceTypeCoreFieldId.Volume );

        AudioOrVideoDocument.CoreFields.Add( AudioOrVideoDocument, ReferenceTypeCoreFieldId.Isbn );

        AudioOrVideoDocument.CoreFields.Add( AudioOrVideoDocument, ReferenceTypeCoreFieldId.OnlineAddress );

        AudioOrVideoDocument.CoreFields.Add( AudioOrVideoDocument, ReferenceTypeCoreFieldId.AccessDate );

        AudioOrVideoDocument.CoreFields.Add(AudioOrVideoDocument, ReferenceTypeCoreFieldId.Doi );

        #endregion

        #region Book

        // Book has 18 fields covering persons (Authors, Collaborators, Organizations) and
        // publication data, including NumberOfVolumes, SeriesTitle, Volume, Isbn and
        // StorageMedium. It has no ParentReference and is linked neither as a child nor as a
        // parent below, so GetAllowedParents returns nothing for it.
        Book = new ReferenceType( ReferenceTypeId.Book );

        Book.CoreFields.Add( Book, ReferenceTypeCoreFieldId.Authors );

        Book.CoreFields.Add( Book, ReferenceTypeCoreFieldId.Title, 2 );

        Book.CoreFields.Add( Book, ReferenceTypeCoreFieldId.Subtitle, 2 );

        Book.CoreFields.Add( Book, ReferenceTypeCoreFieldId.TitleSupplement );

        Book.CoreFields.Add( Book, ReferenceTypeCoreFieldId.Collaborators );

        Book.CoreFields.Add( Book, ReferenceTypeCoreFieldId.Organizations );

        Book.CoreFields.Add( Book, ReferenceTypeCoreFieldId.Year );

        Book.CoreFields.Add( Book, ReferenceTypeCoreFieldId.PlaceOfPublication );

        Book.CoreFields.Add( Book, ReferenceTypeCoreFieldId.Publishers );

        Book.CoreFields.Add( Book, ReferenceTypeCoreFieldId.NumberOfVolumes );

        Book.CoreFields.Add( Book, ReferenceTypeCoreFieldId.Edition );

        Book.CoreFields.Add( Book, ReferenceTypeCoreFieldId.SeriesTitle );

        Book.CoreFields.Add( Book, ReferenceTypeCoreFieldId.Volume );

        Book.CoreFields.Add( Book, ReferenceTypeCoreFieldId.Isbn );

        Book.CoreFields.Add( Book, ReferenceTypeCoreFieldId.StorageMedium );

        Book.CoreFields.Add( Book, ReferenceTypeCoreFieldId.OnlineAddress );

        Book.CoreFields.Add( Book, ReferenceTypeCoreFieldId.AccessDate );

        Book.CoreFields.Add(Book, ReferenceTypeCoreFieldId.Doi );

        #endregion

        #region Book Edited

        // BookEdited repeats Book's list call for call, except that it starts with Editors where
        // Book has Authors. At the end of the constructor it becomes the parent of Contribution,
        // ArchiveMaterial and StatuteOrRegulation, which makes it the type with the most allowed
        // children.
        BookEdited = new ReferenceType( ReferenceTypeId.BookEdited );

        BookEdited.CoreFields.Add( BookEdited, ReferenceTypeCoreFieldId.Editors );

        BookEdited.CoreFields.Add( BookEdited, ReferenceTypeCoreFieldId.Title, 2 );

        BookEdited.CoreFields.Add( BookEdited, ReferenceTypeCoreFieldId.Subtitle, 2 );

        BookEdited.CoreFields.Add( BookEdited, ReferenceTypeCoreFieldId.TitleSupplement );

        BookEdited.CoreFields.Add( BookEdited, ReferenceTypeCoreFieldId.Collaborators );

        BookEdited.CoreFields.Add( BookEdited, ReferenceTypeCoreFieldId.Organizations );

        BookEdited.CoreFields.Add( BookEdited, ReferenceTypeCoreFieldId.Year );

        BookEdited.CoreFields.Add( BookEdited, ReferenceTypeCoreFieldId.PlaceOfPublication );

        BookEdited.CoreFields.Add( BookEdited, ReferenceTypeCoreFieldId.Publishers );

        BookEdited.CoreFields.Add( BookEdited, ReferenceTypeCoreFieldId.NumberOfVolumes );

        BookEdited.CoreFields.Add( BookEdited, ReferenceTypeCoreFieldId.Edition );

        BookEdited.CoreFields.Add( BookEdited, ReferenceTypeCoreFieldId.SeriesTitle );

        BookEdited.CoreFields.Add( BookEdited, ReferenceTypeCoreFieldId.Volume );

        BookEdited.CoreFields.Add( BookEdited, ReferenceTypeCoreFieldId.Isbn );

        BookEdited.CoreFields.Add( BookEdited, ReferenceTypeCoreFieldId.StorageMedium );

        BookEdited.CoreFields.Add( BookEdited, ReferenceTypeCoreFieldId.OnlineAddress );

        BookEdited.CoreFields.Add( BookEdited, ReferenceTypeCoreFieldId.AccessDate );

        BookEdited.CoreFields.Add(BookEdited, ReferenceTypeCoreFieldId.Doi );

        #endregion

        #region Broadcast

        // Broadcast dates by Date rather than Year and has no PlaceOfPublication. With Editors,
        // Publishers, Collaborators, Organizations, SeriesTitle and Volume it comes to 15 fields.
        Broadcast = new ReferenceType( ReferenceTypeId.Broadcast );

        Broadcast.CoreFields.Add( Broadcast, ReferenceTypeCoreFieldId.Authors );

        Broadcast.CoreFields.Add( Broadcast, ReferenceTypeCoreFieldId.Title, 2 );

        Broadcast.CoreFields.Add( Broadcast, ReferenceTypeCoreFieldId.Subtitle, 2 );

        Broadcast.CoreFields.Add( Broadcast, ReferenceTypeCoreFieldId.TitleSupplement );

        Broadcast.CoreFields.Add( Broadcast, ReferenceTypeCoreFieldId.Editors );

        Broadcast.CoreFields.Add( Broadcast, ReferenceTypeCoreFieldId.Publishers );

        Broadcast.CoreFields.Add( Broadcast, ReferenceTypeCoreFieldId.Collaborators );

        Broadcast.CoreFields.Add( Broadcast, ReferenceTypeCoreFieldId.Organizations );

        Broadcast.CoreFields.Add( Broadcast, ReferenceTypeCoreFieldId.Date );

        Broadcast.CoreFields.Add(
            Broadcast,
            ReferenceTypeCoreFieldId.SpecificField2);

        Broadcast.CoreFields.Add( Broadcast, ReferenceTypeCoreFieldId.SeriesTitle );

        Broadcast.CoreFields.Add( Broadcast, ReferenceTypeCoreFieldId.Volume );

        Broadcast.CoreFields.Add( Broadcast, ReferenceTypeCoreFieldId.OnlineAddress );

        Broadcast.CoreFields.Add( Broadcast, ReferenceTypeCoreFieldId.AccessDate );

        Broadcast.CoreFields.Add(Broadcast, ReferenceTypeCoreFieldId.Doi );

        #endregion

        #region CollectedWorks

        // CollectedWorks lists both Authors and Editors but no Organizations or StorageMedium, for
        // 17 fields. It is made a parent of Contribution and ArchiveMaterial below.
        CollectedWorks = new ReferenceType( ReferenceTypeId.CollectedWorks );

        CollectedWorks.CoreFields.Add( CollectedWorks, ReferenceTypeCoreFieldId.Authors );

        CollectedWorks.CoreFields.Add( CollectedWorks, ReferenceTypeCoreFieldId.Title, 2 );

        CollectedWorks.CoreFields.Add( CollectedWorks, ReferenceTypeCoreFieldId.Subtitle, 2 );

        CollectedWorks.CoreFields.Add( CollectedWorks, ReferenceTypeCoreFieldId.TitleSupplement );

        CollectedWorks.CoreFields.Add( CollectedWorks, ReferenceTypeCoreFieldId.Editors );

        CollectedWorks.CoreFields.Add( CollectedWorks, ReferenceTypeCoreFieldId.Collaborators );

        CollectedWorks.CoreFields.Add( CollectedWorks, ReferenceTypeCoreFieldId.Year );

        CollectedWorks.CoreFields.Add( CollectedWorks, ReferenceTypeCoreFieldId.PlaceOfPublication );

        CollectedWorks.CoreFields.Add( CollectedWorks, ReferenceTypeCoreFieldId.Publishers );

        CollectedWorks.CoreFields.Add( CollectedWorks, ReferenceTypeCoreFieldId.NumberOfVolumes );

        CollectedWorks.CoreFields.Add( CollectedWorks, ReferenceTypeCoreFieldId.Edition );

        CollectedWorks.CoreFields.Add( CollectedWorks, ReferenceTypeCoreFieldId.SeriesTitle );

        CollectedWorks.CoreFields.Add( CollectedWorks, ReferenceTypeCoreFieldId.Volume );

        CollectedWorks.CoreFields.Add( CollectedWorks, ReferenceTypeCoreFieldId.Isbn );

        CollectedWorks.CoreFields.Add( CollectedWorks, ReferenceTypeCoreFieldId.OnlineAddress );

        CollectedWorks.CoreFields.Add( CollectedWorks, ReferenceTypeCoreFieldId.AccessDate );

        CollectedWorks.CoreFields.Add(CollectedWorks, ReferenceTypeCoreFieldId.Doi );

        #endregion

        #region ComputerProgram

        // ComputerProgram is one of five blocks with no integer arguments at all; the others are
        // ContributionInLegalCommentary, Movie, SpecialIssue and Unknown. It adds Publishers
        // before Authors and uses SpecificField1 to SpecificField4 in the order 4, 3, 1, 2. Isbn
        // comes after AccessDate, for 16 fields.
        ComputerProgram = new ReferenceType( ReferenceTypeId.ComputerProgram );

        ComputerProgram.CoreFields.Add( ComputerProgram, ReferenceTypeCoreFieldId.Publishers );

        ComputerProgram.CoreFields.Add( ComputerProgram, ReferenceTypeCoreFieldId.Authors );

        ComputerProgram.CoreFields.Add( ComputerProgram, ReferenceTypeCoreFieldId.Title );

        ComputerProgram.CoreFields.Add( ComputerProgram, ReferenceTypeCoreFieldId.Subtitle );

        ComputerProgram.CoreFields.Add( ComputerProgram, ReferenceTypeCoreFieldId.SpecificField4 );

        ComputerProgram.CoreFields.Add( ComputerProgram, ReferenceTypeCoreFieldId.SpecificField3 );

        ComputerProgram.CoreFields.Add( ComputerProgram, ReferenceTypeCoreFieldId.TitleSupplement );

        ComputerProgram.CoreFields.Add( ComputerProgram, ReferenceTypeCoreFieldId.SpecificField1 );

        ComputerProgram.CoreFields.Add( ComputerProgram, ReferenceTypeCoreFieldId.SpecificField2 );

        ComputerProgram.CoreFields.Add( ComputerProgram, ReferenceTypeCoreFieldId.StorageMedium );

        ComputerProgram.CoreFields.Add( ComputerProgram, ReferenceTypeCoreFieldId.Year );

        ComputerProgram.CoreFields.Add( ComputerProgram, ReferenceTypeCoreFieldId.PlaceOfPublication );

        ComputerProgram.CoreFields.Add( ComputerProgram, ReferenceTypeCoreFieldId.OnlineAddress );

        ComputerProgram.CoreFields.Add( ComputerProgram, ReferenceTypeCoreFieldId.AccessDate );

        ComputerProgram.CoreFields.Add( ComputerProgram, ReferenceTypeCoreFieldId.Isbn );

        ComputerProgram.CoreFields.Add(ComputerProgram, ReferenceTypeCoreFieldId.Doi );

        #endregion

        #region ConferenceProceedings

        // ConferenceProceedings starts with Editors. Apart from Patent and Unknown, it is the only
        // block that uses SpecificField7, and it also lists SpecificField1 and SpecificField4, for
        // 20 fields. It becomes a parent of Contribution.
        ConferenceProceedings                                               = new ReferenceType( ReferenceTypeId.ConferenceProceedings );
        ConferenceProceedings.CoreFields.Add( ConferenceProceedings, ReferenceTypeCoreFieldId.Editors );
        ConferenceProceedings.CoreFields.Add( ConferenceProceedings, ReferenceTypeCoreFieldId.Title, 2 );
        ConferenceProceedings.CoreFields.Add( ConferenceProceedings, ReferenceTypeCoreFieldId.Subtitle, 2 );
        ConferenceProceedings.CoreFields.Add( ConferenceProceedings, ReferenceTypeCoreFieldId.TitleSupplement );
        ConferenceProceedings.CoreFields.Add( ConferenceProceedings, ReferenceTypeCoreFieldId.Collaborators );
        ConferenceProceedings.CoreFields.Add( ConferenceProceedings, ReferenceTypeCoreFieldId.Organizations );
        ConferenceProceedings.CoreFields.Add( ConferenceProceedings, ReferenceTypeCoreFieldId.SpecificField7 );
        ConferenceProceedings.CoreFields.Add( ConferenceProceedings, ReferenceTypeCoreFieldId.SpecificField1 );
        ConferenceProceedings.CoreFields.Add( ConferenceProceedings, ReferenceTypeCoreFieldId.SpecificField4 );
        ConferenceProceedings.CoreFields.Add( ConferenceProceedings, ReferenceTypeCoreFieldId.Year );
        ConferenceProceedings.CoreFields.Add( ConferenceProceedings, ReferenceTypeCoreFieldId.PlaceOfPublication );
        ConferenceProceedings.CoreFields.Add( ConferenceProceedings, ReferenceTypeCoreFieldId.Publishers );
        ConferenceProceedings.CoreFields.Add( ConferenceProceedings, ReferenceTypeCoreFieldId.NumberOfVolumes );
        ConferenceProceedings.CoreFields.Add( ConferenceProceedings, ReferenceTypeCoreFieldId.Edition );
        ConferenceProceedings.CoreFields.Add( ConferenceProceedings, ReferenceTypeCoreFieldId.SeriesTitle );
        ConferenceProceedings.CoreFields.Add( ConferenceProceedings, ReferenceTypeCoreFieldId.Volume );
        ConferenceProceedings.CoreFields.Add( ConferenceProceedings, ReferenceTypeCoreFieldId.Isbn );
        ConferenceProceedings.CoreFields.Add( ConferenceProceedings, ReferenceTypeCoreFieldId.OnlineAddress );
        ConferenceProceedings.CoreFields.Add( ConferenceProceedings, ReferenceTypeCoreFieldId.AccessDate );
        ConferenceProceedings.CoreFields.Add(ConferenceProceedings, ReferenceTypeCoreFieldId.Doi );

        #endregion

        #region Contribution

        // Contribution keeps 11 fields and has no Year, Date or Publishers of its own. Beyond
        // titles, persons and the online fields, it holds only ParentReference, Volume and
        // PageRange. It is the child linked most often below, under BookEdited, CollectedWorks,
        // ConferenceProceedings, SpecialIssue and UnpublishedWork, and it has its own "_AsChild"
        // label.
        Contribution = new ReferenceType( ReferenceTypeId.Contribution );

        Contribution.CoreFields.Add( Contribution, ReferenceTypeCoreFieldId.Authors );

        Contribution.CoreFields.Add( Contribution, ReferenceTypeCoreFieldId.Title, 2 );

        Contribution.CoreFields.Add( Contribution, ReferenceTypeCoreFieldId.Subtitle, 2 );

        Contribution.CoreFields.Add( Contribution, ReferenceTypeCoreFieldId.TitleSupplement );

        Contribution.CoreFields.Add( Contribution, ReferenceTypeCoreFieldId.Collaborators );

        Contribution.CoreFields.Add( Contribution, ReferenceTypeCoreFieldId.ParentReference );

        Contribution.CoreFields.Add( Contribution, ReferenceTypeCoreFieldId.Volume );

        Contribution.CoreFields.Add( Contribution, ReferenceTypeCoreFieldId.PageRange );

        Contribution.CoreFields.Add( Contribution, ReferenceTypeCoreFieldId.OnlineAddress );

        Contribution.CoreFields.Add( Contribution, ReferenceTypeCoreFieldId.AccessDate );

        Contribution.CoreFields.Add(Contribution, ReferenceTypeCoreFieldId.Doi );

        #endregion

        #region ContributionInLegalCommentary

        // ContributionInLegalCommentary is the shortest block, with 8 fields and no integer
        // arguments. Unlike every other block, it has no OnlineAddress or AccessDate. It carries
        // both Date and Date2 and is the only allowed child of LegalCommentary.
        ContributionInLegalCommentary                            = new ReferenceType( ReferenceTypeId.ContributionInLegalCommentary );
        ContributionInLegalCommentary.CoreFields.Add( ContributionInLegalCommentary, ReferenceTypeCoreFieldId.Authors );
        ContributionInLegalCommentary.CoreFields.Add( ContributionInLegalCommentary, ReferenceTypeCoreFieldId.Title );
        ContributionInLegalCommentary.CoreFields.Add( ContributionInLegalCommentary, ReferenceTypeCoreFieldId.ParentReference );
        ContributionInLegalCommentary.CoreFields.Add( ContributionInLegalCommentary, ReferenceTypeCoreFieldId.Volume );
        ContributionInLegalCommentary.CoreFields.Add( ContributionInLegalCommentary, ReferenceTypeCoreFieldId.Date );
        ContributionInLegalCommentary.CoreFields.Add( ContributionInLegalCommentary, ReferenceTypeCoreFieldId.Date2 );
        ContributionInLegalCommentary.CoreFields.Add( ContributionInLegalCommentary, ReferenceTypeCoreFieldId.PageRange );
        ContributionInLegalCommentary.CoreFields.Add(ContributionInLegalCommentary, ReferenceTypeCoreFieldId.Doi );

        #endregion

        #region CourtDecision

        // CourtDecision starts with Organizations, has no Authors and passes 3 on Title. It lists
        // SpecificField1 to SpecificField4 together with Periodical, Volume, Number, Year and
        // PageRange, and it puts TitleSupplement near the end, for 16 fields.
        CourtDecision                            = new ReferenceType( ReferenceTypeId.CourtDecision );
        CourtDecision.CoreFields.Add( CourtDecision, ReferenceTypeCoreFieldId.Organizations );
        CourtDecision.CoreFields.Add( CourtDecision, ReferenceTypeCoreFieldId.Title, 3 );
        CourtDecision.CoreFields.Add( CourtDecision, ReferenceTypeCoreFieldId.SpecificField3 );
        CourtDecision.CoreFields.Add( CourtDecision, ReferenceTypeCoreFieldId.Date );
        CourtDecision.CoreFields.Add( CourtDecision, ReferenceTypeCoreFieldId.SpecificField2 );
        CourtDecision.CoreFields.Add( CourtDecision, ReferenceTypeCoreFieldId.SpecificField4 );
        CourtDecision.CoreFields.Add( CourtDecision, ReferenceTypeCoreFieldId.Periodical );
        CourtDecision.CoreFields.Add( CourtDecision, ReferenceTypeCoreFieldId.Volume );
        CourtDecision.CoreFields.Add( CourtDecision, ReferenceTypeCoreFieldId.Number );

        CourtDecision.CoreFields.Add( CourtDecision, ReferenceTypeCoreFieldId.Year );

        CourtDecision.CoreFields.Add( CourtDecision, ReferenceTypeCoreFieldId.PageRange );

        CourtDecision.CoreFields.Add( CourtDecision, ReferenceTypeCoreFieldId.SpecificField1 );

        CourtDecision.CoreFields.Add( CourtDecision, ReferenceTypeCoreFieldId.TitleSupplement );

        CourtDecision.CoreFields.Add( CourtDecision, ReferenceTypeCoreFieldId.OnlineAddress );

        CourtDecision.CoreFields.Add( CourtDecision, ReferenceTypeCoreFieldId.AccessDate );

        CourtDecision.CoreFields.Add(CourtDecision, ReferenceTypeCoreFieldId.Doi );

        #endregion

        #region File

        // File has 11 fields, passes 3 on Title and places Number right after it. It uses Date and
        // NumberOfVolumes but has no Year and no Publishers.
        File = new ReferenceType( ReferenceTypeId.File );

        File.CoreFields.Add( File, ReferenceTypeCoreFieldId.Authors );

        File.CoreFields.Add( File, ReferenceTypeCoreFieldId.Title, 3 );

        File.CoreFields.Add( File, ReferenceTypeCoreFieldId.Number );

        File.CoreFields.Add( File, ReferenceTypeCoreFieldId.TitleSupplement );

        File.CoreFields.Add( File, ReferenceTypeCoreFieldId.Collaborators );

        File.CoreFields.Add( File, ReferenceTypeCoreFieldId.Organizations );

        File.CoreFields.Add( File, ReferenceTypeCoreFieldId.Date );

        File.CoreFields.Add( File, ReferenceTypeCoreFieldId.NumberOfVolumes );

        File.CoreFields.Add( File, ReferenceTypeCoreFieldId.OnlineAddress );

        File.CoreFields.Add( File, ReferenceTypeCoreFieldId.AccessDate );

        File.CoreFields.Add(File, ReferenceTypeCoreFieldId.Doi );

        #endregion

        #region InternetDocument

        // InternetDocument carries both Year and Date, with Date placed between OnlineAddress and
        // AccessDate. It adds Editors, Organizations, Edition, SeriesTitle and Number, for 16
        // fields.
        InternetDocument = new ReferenceType( ReferenceTypeId.InternetDocument );

        InternetDocument.CoreFields.Add( InternetDocument, ReferenceTypeCoreFieldId.Authors );

        InternetDocument.CoreFields.Add( InternetDocument, ReferenceTypeCoreFieldId.Title, 2 );

        InternetDocument.CoreFields.Add( InternetDocument, ReferenceTypeCoreFieldId.Subtitle, 2 );

        InternetDocument.CoreFields.Add( InternetDocument, ReferenceTypeCoreFieldId.TitleSupplement );

        InternetDocument.CoreFields.Add( InternetDocument, ReferenceTypeCoreFieldId.Collaborators );

        InternetDocument.CoreFields.Add( InternetDocument, ReferenceTypeCoreFieldId.Editors );

        InternetDocument.CoreFields.Add( InternetDocument, ReferenceTypeCoreFieldId.Organizations );

        InternetDocument.CoreFields.Add( InternetDocument, ReferenceTypeCoreFieldId.Year );

        InternetDocument.CoreFields.Add( InternetDocument, ReferenceTypeCoreFieldId.PlaceOfPublication );

        InternetDocument.CoreFields.Add( InternetDocument, ReferenceTypeCoreFieldId.Edition );

        InternetDocument.CoreFields.Add( InternetDocument, ReferenceTypeCoreFieldId.SeriesTitle );

        InternetDocument.CoreFields.Add( InternetDocument, ReferenceTypeCoreFieldId.Number );

        InternetDocument.CoreFields.Add( InternetDocument, ReferenceTypeCoreFieldId.OnlineAddress );

        InternetDocument.CoreFields.Add( InternetDocument, ReferenceTypeCoreFieldId.Date );

        InternetDocument.CoreFields.Add( InternetDocument, ReferenceTypeCoreFieldId.AccessDate );

        InternetDocument.CoreFields.Add(InternetDocument, ReferenceTypeCoreFieldId.Doi );

        #endregion

        #region InterviewMaterial

        // InterviewMaterial lists Collaborators before Title and passes 2 on Title but has no
        // Subtitle. It uses Date, SpecificField2 and StorageMedium, for 11 fields.
        // PersonalCommunication repeats this list without SpecificField2.
        InterviewMaterial = new ReferenceType( ReferenceTypeId.InterviewMaterial );

        InterviewMaterial.CoreFields.Add( InterviewMaterial, ReferenceTypeCoreFieldId.Authors );

        InterviewMaterial.CoreFields.Add( InterviewMaterial, ReferenceTypeCoreFieldId.Collaborators );

        InterviewMaterial.CoreFields.Add( InterviewMaterial, ReferenceTypeCoreFieldId.Title, 2 );

        InterviewMaterial.CoreFields.Add( InterviewMaterial, ReferenceTypeCoreFieldId.TitleSupplement );

        InterviewMaterial.CoreFields.Add( InterviewMaterial, ReferenceTypeCoreFieldId.Date );

        InterviewMaterial.CoreFields.Add( InterviewMaterial, ReferenceTypeCoreFieldId.SpecificField2 );

        InterviewMaterial.CoreFields.Add( InterviewMaterial, ReferenceTypeCoreFieldId.PlaceOfPublication );

        InterviewMaterial.CoreFields.Add( InterviewMaterial, ReferenceTypeCoreFieldId.StorageMedium );

        InterviewMaterial.CoreFields.Add( InterviewMaterial, ReferenceTypeCoreFieldId.OnlineAddress );

        InterviewMaterial.CoreFields.Add( InterviewMaterial, ReferenceTypeCoreFieldId.AccessDate );

        InterviewMaterial.CoreFields.Add(InterviewMaterial, ReferenceTypeCoreFieldId.Doi );

        #endregion

        #region JournalArticle

        // JournalArticle is built on Periodical, Volume, Year, Number and PageRange, and it also
        // lists NumberOfVolumes, Date2, Publishers and SpecificField1, for 17 fields. It has no
        // ParentReference and is not linked as anyone's child.
        JournalArticle = new ReferenceType( ReferenceTypeId.JournalArticle );

        JournalArticle.CoreFields.Add( JournalArticle, ReferenceTypeCoreFieldId.Authors );

        JournalArticle.CoreFields.Add( JournalArticle, ReferenceTypeCoreFieldId.Title, 2 );

        JournalArticle.CoreFields.Add( JournalArticle, ReferenceTypeCoreFieldId.Subtitle, 2 );

        JournalArticle.CoreFields.Add( JournalArticle, ReferenceTypeCoreFieldId.TitleSupplement );

        JournalArticle.CoreFields.Add( JournalArticle, ReferenceTypeCoreFieldId.Collaborators );

        JournalArticle.CoreFields.Add( JournalArticle, ReferenceTypeCoreFieldId.Periodical );

        JournalArticle.CoreFields.Add( JournalArticle, ReferenceTypeCoreFieldId.Volume );

        JournalArticle.CoreFields.Add( JournalArticle, ReferenceTypeCoreFieldId.Year );

        JournalArticle.CoreFields.Add( JournalArticle, ReferenceTypeCoreFieldId.Number );

        JournalArticle.CoreFields.Add( JournalArticle, ReferenceTypeCoreFieldId.PageRange );

        JournalArticle.CoreFields.Add( JournalArticle, ReferenceTypeCoreFieldId.NumberOfVolumes );

        JournalArticle.CoreFields.Add( JournalArticle, ReferenceTypeCoreFieldId.OnlineAddress );

        JournalArticle.CoreFields.Add( JournalArticle, ReferenceTypeCoreFieldId.Date2 );

        JournalArticle.CoreFields.Add( JournalArticle, ReferenceTypeCoreFieldId.AccessDate );

        JournalArticle.CoreFields.Add( JournalArticle, ReferenceTypeCoreFieldId.Publishers );

        JournalArticle.CoreFields.Add( JournalArticle, ReferenceTypeCoreFieldId.SpecificField1 );
        JournalArticle.CoreFields.Add(JournalArticle, ReferenceTypeCoreFieldId.Doi );

        #endregion

        #region Lecture

        // Lecture pairs SeriesTitle with Date and SpecificField2 and has no Year or Publishers.
        // Organizations and Collaborators come just before the online fields, for 13 fields.
        Lecture = new ReferenceType( ReferenceTypeId.Lecture );

        Lecture.CoreFields.Add( Lecture, ReferenceTypeCoreFieldId.Authors );

        Lecture.CoreFields.Add( Lecture, ReferenceTypeCoreFieldId.Title, 2 );

        Lecture.CoreFields.Add( Lecture, ReferenceTypeCoreFieldId.Subtitle, 2 );

        Lecture.CoreFields.Add( Lecture, ReferenceTypeCoreFieldId.TitleSupplement );

        Lecture.CoreFields.Add( Lecture, ReferenceTypeCoreFieldId.SeriesTitle );

        Lecture.CoreFields.Add( Lecture, ReferenceTypeCoreFieldId.Date );

        Lecture.CoreFields.Add( Lecture, ReferenceTypeCoreFieldId.SpecificField2 );

        Lecture.CoreFields.Add( Lecture, ReferenceTypeCoreFieldId.PlaceOfPublication );

        Lecture.CoreFields.Add( Lecture, ReferenceTypeCoreFieldId.Organizations );

        Lecture.CoreFields.Add( Lecture, ReferenceTypeCoreFieldId.Collaborators );

        Lecture.CoreFields.Add( Lecture, ReferenceTypeCoreFieldId.OnlineAddress );

        Lecture.CoreFields.Add( Lecture, ReferenceTypeCoreFieldId.AccessDate );

        Lecture.CoreFields.Add(Lecture, ReferenceTypeCoreFieldId.Doi );

        #endregion

        #region LegalCommentary

        // LegalCommentary starts with Editors and lists Authors only after TitleSupplement. Its
        // publication fields match Book's from Year to Isbn. It adds SpecificField1 and has no
        // Collaborators, Organizations or StorageMedium, for 17 fields. It is the parent of
        // ContributionInLegalCommentary.
        LegalCommentary                            = new ReferenceType( ReferenceTypeId.LegalCommentary );
        LegalCommentary.CoreFields.Add( LegalCommentary, ReferenceTypeCoreFieldId.Editors );
        LegalCommentary.CoreFields.Add( LegalCommentary, ReferenceTypeCoreFieldId.Title, 2 );
        LegalCommentary.CoreFields.Add( LegalCommentary, ReferenceTypeCoreFieldId.Subtitle, 2 );
        LegalCommentary.CoreFields.Add( LegalCommentary, ReferenceTypeCoreFieldId.TitleSupplement );
        LegalCommentary.CoreFields.Add( LegalCommentary, ReferenceTypeCoreFieldId.Authors );
        LegalCommentary.CoreFields.Add( LegalCommentary, ReferenceTypeCoreFieldId.Year );
        LegalCommentary.CoreFields.Add( LegalCommentary, ReferenceTypeCoreFieldId.PlaceOfPublication );
        LegalCommentary.CoreFields.Add( LegalCommentary, ReferenceTypeCoreFieldId.Publishers );
        LegalCommentary.CoreFields.Add( LegalCommentary, ReferenceTypeCoreFieldId.NumberOfVolumes );
        LegalCommentary.CoreFields.Add( LegalCommentary, ReferenceTypeCoreFieldId.Edition );
        LegalCommentary.CoreFields.Add( LegalCommentary, ReferenceTypeCoreFieldId.SeriesTitle );
        LegalCommentary.CoreFields.Add( LegalCommentary, ReferenceTypeCoreFieldId.Volume );
        LegalCommentary.CoreFields.Add( LegalCommentary, ReferenceTypeCoreFieldId.Isbn );
        LegalCommentary.CoreFields.Add( LegalCommentary, ReferenceTypeCoreFieldId.SpecificField1 );
        LegalCommentary.CoreFields.Add( LegalCommentary, ReferenceTypeCoreFieldId.OnlineAddress );
        LegalCommentary.CoreFields.Add( LegalCommentary, ReferenceTypeCoreFieldId.AccessDate );
        LegalCommentary.CoreFields.Add(LegalCommentary, ReferenceTypeCoreFieldId.Doi );

        #endregion

        #region Manuscript

        // Manuscript has 11 fields, with Date, PlaceOfPublication and StorageMedium but no Year
        // and no Publishers.
        Manuscript = new ReferenceType( ReferenceTypeId.Manuscript );

        Manuscript.CoreFields.Add( Manuscript, ReferenceTypeCoreFieldId.Authors );

        Manuscript.CoreFields.Add( Manuscript, ReferenceTypeCoreFieldId.Title, 2 );

        Manuscript.CoreFields.Add( Manuscript, ReferenceTypeCoreFieldId.Subtitle, 2 );

        Manuscript.CoreFields.Add( Manuscript, ReferenceTypeCoreFieldId.TitleSupplement );

        Manuscript.CoreFields.Add( Manuscript, ReferenceTypeCoreFieldId.Collaborators );

        Manuscript.CoreFields.Add( Manuscript, ReferenceTypeCoreFieldId.Date );

        Manuscript.CoreFields.Add( Manuscript, ReferenceTypeCoreFieldId.PlaceOfPublication );

        Manuscript.CoreFields.Add( Manuscript, ReferenceTypeCoreFieldId.StorageMedium );

        Manuscript.CoreFields.Add( Manuscript, ReferenceTypeCoreFieldId.OnlineAddress );

        Manuscript.CoreFields.Add( Manuscript, ReferenceTypeCoreFieldId.AccessDate );

        Manuscript.CoreFields.Add(Manuscript, ReferenceTypeCoreFieldId.Doi );

        #endregion

        #region Map

        // Map puts Publishers first, then Authors, and adds Number, Edition, Isbn and
        // StorageMedium, for 14 fields.
        Map = new ReferenceType( ReferenceTypeId.Map );

        Map.CoreFields.Add( Map, ReferenceTypeCoreFieldId.Publishers );

        Map.CoreFields.Add( Map, ReferenceTypeCoreFieldId.Authors );

        Map.CoreFields.Add( Map, ReferenceTypeCoreFieldId.Title, 2 );

        Map.CoreFields.Add( Map, ReferenceTypeCoreFieldId.Subtitle, 2 );

        Map.CoreFields.Add( Map, ReferenceTypeCoreFieldId.TitleSupplement );

        Map.CoreFields.Add( Map, ReferenceTypeCoreFieldId.Number );

        Map.CoreFields.Add( Map, ReferenceTypeCoreFieldId.Year );

        Map.CoreFields.Add( Map, ReferenceTypeCoreFieldId.PlaceOfPublication );

        Map.CoreFields.Add( Map, ReferenceTypeCoreFieldId.Edition );

        Map.CoreFields.Add( Map, ReferenceTypeCoreFieldId.Isbn );

        Map.CoreFields.Add( Map, ReferenceTypeCoreFieldId.StorageMedium );

        Map.CoreFields.Add( Map, ReferenceTypeCoreFieldId.OnlineAddress );

        Map.CoreFields.Add( Map, ReferenceTypeCoreFieldId.AccessDate );

        Map.CoreFields.Add(Map, ReferenceTypeCoreFieldId.Doi );

        #endregion

        #region Movie

        // Movie passes no integer argument, not even on Title and Subtitle. It carries Year, Date
        // and Date2 together with SpecificField1 to SpecificField3, for 20 fields.
        Movie = new ReferenceType( ReferenceTypeId.Movie );

        Movie.CoreFields.Add( Movie, ReferenceTypeCoreFieldId.Authors );
        Movie.CoreFields.Add( Movie, ReferenceTypeCoreFieldId.Title );
        Movie.CoreFields.Add( Movie, ReferenceTypeCoreFieldId.Subtitle );
        Movie.CoreFields.Add( Movie, ReferenceTypeCoreFieldId.TitleSupplement );
        Movie.CoreFields.Add( Movie, ReferenceTypeCoreFieldId.Collaborators );
        Movie.CoreFields.Add( Movie, ReferenceTypeCoreFieldId.Editors );
        Movie.CoreFields.Add( Movie, ReferenceTypeCoreFieldId.SpecificField1 );
        Movie.CoreFields.Add( Movie, ReferenceTypeCoreFieldId.Year );
        Movie.CoreFields.Add( Movie, ReferenceTypeCoreFieldId.Date2 );
        Movie.CoreFields.Add( Movie, ReferenceTypeCoreFieldId.SpecificField2 );
        Movie.CoreFields.Add( Movie, ReferenceTypeCoreFieldId.PlaceOfPublication );
        Movie.CoreFields.Add( Movie, ReferenceTypeCoreFieldId.Publishers );
        Movie.CoreFields.Add( Movie, ReferenceTypeCoreFieldId.StorageMedium );
        Movie.CoreFields.Add( Movie, ReferenceTypeCoreFieldId.Isbn );
        Movie.CoreFields.Add( Movie, ReferenceTypeCoreFieldId.Organizations );
        Movie.CoreFields.Add( Movie, ReferenceTypeCoreFieldId.Date );
        Movie.CoreFields.Add( Movie, ReferenceTypeCoreFieldId.SpecificField3 );
        Movie.CoreFields.Add( Movie, ReferenceTypeCoreFieldId.OnlineAddress );
        Movie.CoreFields.Add( Movie, ReferenceTypeCoreFieldId.AccessDate );
        Movie.CoreFields.Add(Movie, ReferenceTypeCoreFieldId.Doi );

        #endregion

        #region MusicAlbum

        // MusicAlbum has 16 fields, including Editors, Organizations, SpecificField2, Isbn and
        // StorageMedium, and it is the only parent of MusicTrack.
        MusicAlbum = new ReferenceType( ReferenceTypeId.MusicAlbum );

        MusicAlbum.CoreFields.Add( MusicAlbum, ReferenceTypeCoreFieldId.Authors );

        MusicAlbum.CoreFields.Add( MusicAlbum, ReferenceTypeCoreFieldId.Title, 2 );

        MusicAlbum.CoreFields.Add( MusicAlbum, ReferenceTypeCoreFieldId.Subtitle, 2 );

        MusicAlbum.CoreFields.Add( MusicAlbum, ReferenceTypeCoreFieldId.TitleSupplement );

        MusicAlbum.CoreFields.Add( MusicAlbum, ReferenceTypeCoreFieldId.Collaborators );

        MusicAlbum.CoreFields.Add( MusicAlbum, ReferenceTypeCoreFieldId.Editors );

        MusicAlbum.CoreFields.Add( MusicAlbum, ReferenceTypeCoreFieldId.Organizations );

        MusicAlbum.CoreFields.Add( MusicAlbum, ReferenceTypeCoreFieldId.SpecificField2 );

        MusicAlbum.CoreFields.Add( MusicAlbum, ReferenceTypeCoreFieldId.Year );

        MusicAlbum.CoreFields.Add( MusicAlbum, ReferenceTypeCoreFieldId.PlaceOfPublication );

        MusicAlbum.CoreFields.Add( MusicAlbum, ReferenceTypeCoreFieldId.Publishers );

        MusicAlbum.CoreFields.Add( MusicAlbum, ReferenceTypeCoreFieldId.Isbn );

        MusicAlbum.CoreFields.Add( MusicAlbum, ReferenceTypeCoreFieldId.StorageMedium );

        MusicAlbum.CoreFields.Add( MusicAlbum, ReferenceTypeCoreFieldId.OnlineAddress );

        MusicAlbum.CoreFields.Add( MusicAlbum, ReferenceTypeCoreFieldId.AccessDate );

        MusicAlbum.CoreFields.Add(MusicAlbum, ReferenceTypeCoreFieldId.Doi );

        #endregion

        #region MusicTrack

        // MusicTrack shares MusicAlbum's first eight calls. In place of Year, PlaceOfPublication,
        // Publishers, Isbn and StorageMedium it has ParentReference and Number, for 13 fields. It
        // is both a linked child of MusicAlbum and a standalone child, and it has its own
        // "_AsChild" label.
        MusicTrack = new ReferenceType( ReferenceTypeId.MusicTrack );

        MusicTrack.CoreFields.Add( MusicTrack, ReferenceTypeCoreFieldId.Authors );

        MusicTrack.CoreFields.Add( MusicTrack, ReferenceTypeCoreFieldId.Title, 2 );

        MusicTrack.CoreFields.Add( MusicTrack, ReferenceTypeCoreFieldId.Subtitle, 2 );

        MusicTrack.CoreFields.Add( MusicTrack, ReferenceTypeCoreFieldId.TitleSupplement );

        MusicTrack.CoreFields.Add( MusicTrack, ReferenceTypeCoreFieldId.Collaborators );

        MusicTrack.CoreFields.Add( MusicTrack, ReferenceTypeCoreFieldId.Editors );

        MusicTrack.CoreFields.Add( MusicTrack, ReferenceTypeCoreFieldId.Organizations );

        MusicTrack.CoreFields.Add( MusicTrack, ReferenceTypeCoreFieldId.SpecificField2 );

        MusicTrack.CoreFields.Add( MusicTrack, ReferenceTypeCoreFieldId.ParentReference );

        MusicTrack.CoreFields.Add( MusicTrack, ReferenceTypeCoreFieldId.Number );

        MusicTrack.CoreFields.Add( MusicTrack, ReferenceTypeCoreFieldId.OnlineAddress );

        MusicTrack.CoreFields.Add( MusicTrack, ReferenceTypeCoreFieldId.AccessDate );

        MusicTrack.CoreFields.Add(MusicTrack, ReferenceTypeCoreFieldId.Doi );

        #endregion

        #region NewsAgencyReport

        // NewsAgencyReport puts Publishers first, dates by Date instead of Year and adds
        // SpecificField4, for 11 fields.
        NewsAgencyReport = new ReferenceType( ReferenceTypeId.NewsAgencyReport );

        NewsAgencyReport.CoreFields.Add( NewsAgencyReport, ReferenceTypeCoreFieldId.Publishers );

        NewsAgencyReport.CoreFields.Add( NewsAgencyReport, ReferenceTypeCoreFieldId.Authors );

        NewsAgencyReport.CoreFields.Add( NewsAgencyReport, ReferenceTypeCoreFieldId.Title, 2 );

        NewsAgencyReport.CoreFields.Add( NewsAgencyReport, ReferenceTypeCoreFieldId.Subtitle, 2 );

        NewsAgencyReport.CoreFields.Add( NewsAgencyReport, ReferenceTypeCoreFieldId.TitleSupplement );

        NewsAgencyReport.CoreFields.Add( NewsAgencyReport, ReferenceTypeCoreFieldId.Date );

        NewsAgencyReport.CoreFields.Add( NewsAgencyReport, ReferenceTypeCoreFieldId.PlaceOfPublication );

        NewsAgencyReport.CoreFields.Add( NewsAgencyReport, ReferenceTypeCoreFieldId.SpecificField4 );

        NewsAgencyReport.CoreFields.Add( NewsAgencyReport, ReferenceTypeCoreFieldId.OnlineAddress );

        NewsAgencyReport.CoreFields.Add( NewsAgencyReport, ReferenceTypeCoreFieldId.AccessDate );

        NewsAgencyReport.CoreFields.Add(NewsAgencyReport, ReferenceTypeCoreFieldId.Doi );

        #endregion

        #region NewspaperArticle

        // NewspaperArticle shares JournalArticle's Periodical, Volume, Number and PageRange. It
        // dates by Date rather than Year and adds PlaceOfPublication, for 14 fields.
        NewspaperArticle = new ReferenceType( ReferenceTypeId.NewspaperArticle );

        NewspaperArticle.CoreFields.Add( NewspaperArticle, ReferenceTypeCoreFieldId.Authors );

        NewspaperArticle.CoreFields.Add( NewspaperArticle, ReferenceTypeCoreFieldId.Title, 2 );

        NewspaperArticle.CoreFields.Add( NewspaperArticle, ReferenceTypeCoreFieldId.Subtitle, 2 );

        NewspaperArticle.CoreFields.Add( NewspaperArticle, ReferenceTypeCoreFieldId.TitleSupplement );

        NewspaperArticle.CoreFields.Add( NewspaperArticle, ReferenceTypeCoreFieldId.Collaborators );

        NewspaperArticle.CoreFields.Add( NewspaperArticle, ReferenceTypeCoreFieldId.Periodical );

        NewspaperArticle.CoreFields.Add( NewspaperArticle, ReferenceTypeCoreFieldId.Volume );

        NewspaperArticle.CoreFields.Add( NewspaperArticle, ReferenceTypeCoreFieldId.Date );

        NewspaperArticle.CoreFields.Add( NewspaperArticle, ReferenceTypeCoreFieldId.PlaceOfPublication );

        NewspaperArticle.CoreFields.Add( NewspaperArticle, ReferenceTypeCoreFieldId.Number );

        NewspaperArticle.CoreFields.Add( NewspaperArticle, ReferenceTypeCoreFieldId.PageRange );

        NewspaperArticle.CoreFields.Add( NewspaperArticle, ReferenceTypeCoreFieldId.OnlineAddress );

        NewspaperArticle.CoreFields.Add( NewspaperArticle, ReferenceTypeCoreFieldId.AccessDate );

        NewspaperArticle.CoreFields.Add(NewspaperArticle, ReferenceTypeCoreFieldId.Doi );

        #endregion

        #region Patent

        // Patent is the only block besides Unknown that uses all of SpecificField1 to
        // SpecificField7. It passes 2 on Title, nothing on Subtitle and 3 on TitleSupplement,
        // lists Number before TitleSupplement, and carries Date, Year and Date2, for 20 fields.
        Patent = new ReferenceType( ReferenceTypeId.Patent );

        Patent.CoreFields.Add( Patent, ReferenceTypeCoreFieldId.Authors );

        Patent.CoreFields.Add( Patent, ReferenceTypeCoreFieldId.Title, 2 );

        Patent.CoreFields.Add( Patent, ReferenceTypeCoreFieldId.Subtitle );

        Patent.CoreFields.Add( Patent, ReferenceTypeCoreFieldId.Number );

        Patent.CoreFields.Add( Patent, ReferenceTypeCoreFieldId.TitleSupplement, 3 );

        Patent.CoreFields.Add( Patent, ReferenceTypeCoreFieldId.Editors );

        Patent.CoreFields.Add( Patent, ReferenceTypeCoreFieldId.SpecificField2 );

        Patent.CoreFields.Add( Patent, ReferenceTypeCoreFieldId.SpecificField3 );

        Patent.CoreFields.Add( Patent, ReferenceTypeCoreFieldId.SpecificField4 );

        Patent.CoreFields.Add( Patent, ReferenceTypeCoreFieldId.SpecificField5 );

        Patent.CoreFields.Add( Patent, ReferenceTypeCoreFieldId.Date );

        Patent.CoreFields.Add( Patent, ReferenceTypeCoreFieldId.Year );

        Patent.CoreFields.Add( Patent, ReferenceTypeCoreFieldId.Date2 );

        Patent.CoreFields.Add( Patent, ReferenceTypeCoreFieldId.SpecificField1 );

        Patent.CoreFields.Add( Patent, ReferenceTypeCoreFieldId.Volume );

        Patent.CoreFields.Add( Patent, ReferenceTypeCoreFieldId.SpecificField6 );

        Patent.CoreFields.Add( Patent, ReferenceTypeCoreFieldId.SpecificField7 );

        Patent.CoreFields.Add( Patent, ReferenceTypeCoreFieldId.OnlineAddress );

        Patent.CoreFields.Add( Patent, ReferenceTypeCoreFieldId.AccessDate );

        Patent.CoreFields.Add(Patent, ReferenceTypeCoreFieldId.Doi );

        #endregion

        #region PersonalCommunication

        // PersonalCommunication has 10 fields. It passes 2 on Title, has no Subtitle, and follows
        // InterviewMaterial's list without SpecificField2.
        PersonalCommunication = new ReferenceType( ReferenceTypeId.PersonalCommunication );

        PersonalCommunication.CoreFields.Add( PersonalCommunication, ReferenceTypeCoreFieldId.Authors );

        PersonalCommunication.CoreFields.Add( PersonalCommunication, ReferenceTypeCoreFieldId.Collaborators );

        PersonalCommunication.CoreFields.Add( PersonalCommunication, ReferenceTypeCoreFieldId.Title, 2 );

        PersonalCommunication.CoreFields.Add( PersonalCommunication, ReferenceTypeCoreFieldId.TitleSupplement );

        PersonalCommunication.CoreFields.Add( PersonalCommunication, ReferenceTypeCoreFieldId.Date );

        PersonalCommunication.CoreFields.Add( PersonalCommunication, ReferenceTypeCoreFieldId.PlaceOfPublication );

        PersonalCommunication.CoreFields.Add( PersonalCommunication, ReferenceTypeCoreFieldId.StorageMedium );

        PersonalCommunication.CoreFields.Add( PersonalCommunication, ReferenceTypeCoreFieldId.OnlineAddress );

        PersonalCommunication.CoreFields.Add( PersonalCommunication, ReferenceTypeCoreFieldId.AccessDate );

        PersonalCommunication.CoreFields.Add(PersonalCommunication, ReferenceTypeCoreFieldId.Doi );

        #endregion

        #region PressRelease

        // PressRelease puts Organizations before Authors, uses SpecificField2 and SpecificField4,
        // and adds StorageMedium after AccessDate, for 14 fields.
        PressRelease = new ReferenceType( ReferenceTypeId.PressRelease );

        PressRelease.CoreFields.Add( PressRelease, ReferenceTypeCoreFieldId.Organizations );

        PressRelease.CoreFields.Add( PressRelease, ReferenceTypeCoreFieldId.Authors );

        PressRelease.CoreFields.Add( PressRelease, ReferenceTypeCoreFieldId.Title, 2 );

        PressRelease.CoreFields.Add( PressRelease, ReferenceTypeCoreFieldId.Subtitle, 2 );

        PressRelease.CoreFields.Add( PressRelease, ReferenceTypeCoreFieldId.TitleSupplement );

        PressRelease.CoreFields.Add( PressRelease, ReferenceTypeCoreFieldId.Collaborators );

        PressRelease.CoreFields.Add( PressRelease, ReferenceTypeCoreFieldId.SpecificField2 );

        PressRelease.CoreFields.Add( PressRelease, ReferenceTypeCoreFieldId.Date );

        PressRelease.CoreFields.Add( PressRelease, ReferenceTypeCoreFieldId.PlaceOfPublication );

        PressRelease.CoreFields.Add( PressRelease, ReferenceTypeCoreFieldId.SpecificField4 );

        PressRelease.CoreFields.Add( PressRelease, ReferenceTypeCoreFieldId.OnlineAddress );

        PressRelease.CoreFields.Add( PressRelease, ReferenceTypeCoreFieldId.AccessDate );

        PressRelease.CoreFields.Add( PressRelease, ReferenceTypeCoreFieldId.StorageMedium );

        PressRelease.CoreFields.Add(PressRelease, ReferenceTypeCoreFieldId.Doi );

        #endregion

        #region RadioPlay

        // RadioPlay is the largest block after Unknown, with 21 fields. It is AudioBook's list
        // plus SeriesTitle, NumberOfVolumes, Organizations and Date.
        RadioPlay = new ReferenceType( ReferenceTypeId.RadioPlay );

        RadioPlay.CoreFields.Add( RadioPlay, ReferenceTypeCoreFieldId.Authors );

        RadioPlay.CoreFields.Add( RadioPlay, ReferenceTypeCoreFieldId.Title, 2 );

        RadioPlay.CoreFields.Add( RadioPlay, ReferenceTypeCoreFieldId.Subtitle, 2 );

        RadioPlay.CoreFields.Add( RadioPlay, ReferenceTypeCoreFieldId.TitleSupplement );

        RadioPlay.CoreFields.Add( RadioPlay, ReferenceTypeCoreFieldId.Editors );

        RadioPlay.CoreFields.Add( RadioPlay, ReferenceTypeCoreFieldId.Collaborators );

        RadioPlay.CoreFields.Add( RadioPlay, ReferenceTypeCoreFieldId.StorageMedium );

        RadioPlay.CoreFields.Add( RadioPlay, ReferenceTypeCoreFieldId.SpecificField2 );

        RadioPlay.CoreFields.Add( RadioPlay, ReferenceTypeCoreFieldId.Year );

        RadioPlay.CoreFields.Add( RadioPlay, ReferenceTypeCoreFieldId.PlaceOfPublication );

        RadioPlay.CoreFields.Add( RadioPlay, ReferenceTypeCoreFieldId.Publishers );

        RadioPlay.CoreFields.Add( RadioPlay, ReferenceTypeCoreFieldId.Edition );

        RadioPlay.CoreFields.Add( RadioPlay, ReferenceTypeCoreFieldId.SeriesTitle );

        RadioPlay.CoreFields.Add( RadioPlay, ReferenceTypeCoreFieldId.NumberOfVolumes );

        RadioPlay.CoreFields.Add( RadioPlay, ReferenceTypeCoreFieldId.Isbn );

        RadioPlay.CoreFields.Add( RadioPlay, ReferenceTypeCoreFieldId.SpecificField3 );

        RadioPlay.CoreFields.Add( RadioPlay, ReferenceTypeCoreFieldId.Organizations );

        RadioPlay.CoreFields.Add( RadioPlay, ReferenceTypeCoreFieldId.Date );

        RadioPlay.CoreFields.Add( RadioPlay, ReferenceTypeCoreFieldId.OnlineAddress );

        RadioPlay.CoreFields.Add( RadioPlay, ReferenceTypeCoreFieldId.AccessDate );

        RadioPlay.CoreFields.Add(RadioPlay, ReferenceTypeCoreFieldId.Doi );

        #endregion

        #region SpecialIssue

        // SpecialIssue starts with Editors and passes no integer arguments. It pairs Periodical,
        // Volume and Number with Publishers and Isbn, for 14 fields, and it becomes a parent of
        // Contribution.
        SpecialIssue = new ReferenceType( ReferenceTypeId.SpecialIssue );

        SpecialIssue.CoreFields.Add( SpecialIssue, ReferenceTypeCoreFieldId.Editors );

        SpecialIssue.CoreFields.Add( SpecialIssue, ReferenceTypeCoreFieldId.Title );

        SpecialIssue.CoreFields.Add( SpecialIssue, ReferenceTypeCoreFieldId.Subtitle );

        SpecialIssue.CoreFields.Add( SpecialIssue, ReferenceTypeCoreFieldId.TitleSupplement );

        SpecialIssue.CoreFields.Add( SpecialIssue, ReferenceTypeCoreFieldId.Periodical );

        SpecialIssue.CoreFields.Add( SpecialIssue, ReferenceTypeCoreFieldId.Volume );

        SpecialIssue.CoreFields.Add( SpecialIssue, ReferenceTypeCoreFieldId.Number );

        SpecialIssue.CoreFields.Add( SpecialIssue, ReferenceTypeCoreFieldId.Year );

        SpecialIssue.CoreFields.Add( SpecialIssue, ReferenceTypeCoreFieldId.PlaceOfPublication );

        SpecialIssue.CoreFields.Add( SpecialIssue, ReferenceTypeCoreFieldId.Publishers );

        SpecialIssue.CoreFields.Add( SpecialIssue, ReferenceTypeCoreFieldId.Isbn );

        SpecialIssue.CoreFields.Add( SpecialIssue, ReferenceTypeCoreFieldId.OnlineAddress );

        SpecialIssue.CoreFields.Add( SpecialIssue, ReferenceTypeCoreFieldId.AccessDate );

        SpecialIssue.CoreFields.Add(SpecialIssue, ReferenceTypeCoreFieldId.Doi );

        #endregion

        #region Standard

        // Standard starts with Organizations, has no Authors and passes 2 on Title only.
        // SpecificField2, Number, Edition and Volume come before Date, for 15 fields...
        Standard = new ReferenceType( ReferenceTypeId.Standard );

        Standard.CoreFields.Add( Standard, ReferenceTypeCoreFieldId.Organizations );

        Standard.CoreFields.Add( Standard, ReferenceTypeCoreFieldId.Title, 2 );

        Standard.CoreFields.Add( Standard, ReferenceTypeCoreFieldId.Subtitle );

        Standard.CoreFields.Add( Standard, ReferenceTypeCoreFieldId.SpecificField2 );

        Standard.CoreFields.Add( Standard, ReferenceTypeCoreFieldId.Number );

        Standard.CoreFields.Add( Standard, ReferenceTypeCoreFieldId.Edition );

        Standard.CoreFields.Add( Standard, ReferenceTypeCoreFieldId.Volume );

        Standard.CoreFields.Add( Standard, ReferenceTypeCoreFieldId.Date );

        Standard.CoreFields.Add( Standard, ReferenceTypeCoreFieldId.Publishers );

        Standard.CoreFields.Add( Standard, ReferenceTypeCoreFieldId.PlaceOfPublication );

        Standard.CoreFields.Add( Standard, ReferenceTypeCoreFieldId.OnlineAddress );

        Standard.CoreFields.Add( Standard, ReferenceTypeCoreFieldId.AccessDate );

        Standard.CoreFields.Add(Standard, ReferenceTypeCoreFieldId.Doi );

        #endregion

        #region StatuteOrRegulation

        // StatuteOrRegulation is the only block that passes an integer on Organizations, which
        // comes first. It carries ParentReference, Periodical and PageRange and lists Date2 before
        // Date, for 15 fields. It is both a linked child of BookEdited and a standalone child.
        StatuteOrRegulation                            = new ReferenceType( ReferenceTypeId.StatuteOrRegulation );
        StatuteOrRegulation.CoreFields.Add( StatuteOrRegulation, ReferenceTypeCoreFieldId.Organizations, 2 );
        StatuteOrRegulation.CoreFields.Add( StatuteOrRegulation, ReferenceTypeCoreFieldId.Title, 2 );
        StatuteOrRegulation.CoreFields.Add( StatuteOrRegulation, ReferenceTypeCoreFieldId.Subtitle );
        StatuteOrRegulation.CoreFields.Add( StatuteOrRegulation, ReferenceTypeCoreFieldId.Date2 );
        StatuteOrRegulation.CoreFields.Add( StatuteOrRegulation, ReferenceTypeCoreFieldId.Date );
        StatuteOrRegulation.CoreFields.Add( StatuteOrRegulation, ReferenceTypeCoreFieldId.SpecificField1 );
        StatuteOrRegulation.CoreFields.Add( StatuteOrRegulation, ReferenceTypeCoreFieldId.ParentReference );
        StatuteOrRegulation.CoreFields.Add( StatuteOrRegulation, ReferenceTypeCoreFieldId.Periodical );
        StatuteOrRegulation.CoreFields.Add( StatuteOrRegulation, ReferenceTypeCoreFieldId.Volume );
        StatuteOrRegulation.CoreFields.Add( StatuteOrRegulation, ReferenceTypeCoreFieldId.Year );
        StatuteOrRegulation.CoreFields.Add( StatuteOrRegulation, ReferenceTypeCoreFieldId.Number );
        StatuteOrRegulation.CoreFields.Add( StatuteOrRegulation, ReferenceTypeCoreFieldId.PageRange );
        StatuteOrRegulation.CoreFields.Add( StatuteOrRegulation, ReferenceTypeCoreFieldId.OnlineAddress );
        StatuteOrRegulation.CoreFields.Add( StatuteOrRegulation, ReferenceTypeCoreFieldId.AccessDate );
        StatuteOrRegulation.CoreFields.Add(StatuteOrRegulation, ReferenceTypeCoreFieldId.Doi );

        #endregion

        #region Thesis

        // Thesis has 14 fields. It dates by Date instead of Year and lists Organizations,
        // SpecificField1, StorageMedium and Number.
        Thesis = new ReferenceType( ReferenceTypeId.Thesis );

        Thesis.CoreFields.Add( Thesis, ReferenceTypeCoreFieldId.Authors );

        Thesis.CoreFields.Add( Thesis, ReferenceTypeCoreFieldId.Title, 2 );

        Thesis.CoreFields.Add( Thesis, ReferenceTypeCoreFieldId.Subtitle, 2 );

        Thesis.CoreFields.Add( Thesis, ReferenceTypeCoreFieldId.TitleSupplement );

        Thesis.CoreFields.Add( Thesis, ReferenceTypeCoreFieldId.Date );

        Thesis.CoreFields.Add( Thesis, ReferenceTypeCoreFieldId.PlaceOfPublication );

        Thesis.CoreFields.Add( Thesis, ReferenceTypeCoreFieldId.Organizations );

        Thesis.CoreFields.Add( Thesis, ReferenceTypeCoreFieldId.SpecificField1 );

        Thesis.CoreFields.Add( Thesis, ReferenceTypeCoreFieldId.Collaborators );

        Thesis.CoreFields.Add( Thesis, ReferenceTypeCoreFieldId.StorageMedium );

        Thesis.CoreFields.Add( Thesis, ReferenceTypeCoreFieldId.Number );

        Thesis.CoreFields.Add( Thesis, ReferenceTypeCoreFieldId.OnlineAddress );

        Thesis.CoreFields.Add( Thesis, ReferenceTypeCoreFieldId.AccessDate );

        Thesis.CoreFields.Add(Thesis, ReferenceTypeCoreFieldId.Doi );

        #endregion

        #region Unknown

        // Unknown passes no integer arguments and lists 31 fields. These are every field id used
        // in this constructor except ParentReference, including all seven SpecificField ids. It is
        // the fallback that the lookups further down return.
        Unknown = new ReferenceType( ReferenceTypeId.Unknown );

        Unknown.CoreFields.Add( Unknown, ReferenceTypeCoreFieldId.Authors );

        Unknown.CoreFields.Add( Unknown, ReferenceTypeCoreFieldId.Title );

        Unknown.CoreFields.Add( Unknown, ReferenceTypeCoreFieldId.Subtitle );

        Unknown.CoreFields.Add( Unknown, ReferenceTypeCoreFieldId.TitleSupplement );

        Unknown.CoreFields.Add( Unknown, ReferenceTypeCoreFieldId.Collaborators );

        Unknown.CoreFields.Add( Unknown, ReferenceTypeCoreFieldId.Editors );

        Unknown.CoreFields.Add( Unknown, ReferenceTypeCoreFieldId.Organizations );

        Unknown.CoreFields.Add( Unknown, ReferenceTypeCoreFieldId.StorageMedium );

        Unknown.CoreFields.Add( Unknown, ReferenceTypeCoreFieldId.Year );

        Unknown.CoreFields.Add( Unknown, ReferenceTypeCoreFieldId.Date );

        Unknown.CoreFields.Add( Unknown, ReferenceTypeCoreFieldId.Date2 );

        Unknown.CoreFields.Add( Unknown, ReferenceTypeCoreFieldId.PlaceOfPublication );

        Unknown.CoreFields.Add( Unknown, ReferenceTypeCoreFieldId.Publishers );

        Unknown.CoreFields.Add( Unknown, ReferenceTypeCoreFieldId.NumberOfVolumes );

        Unknown.CoreFields.Add( Unknown, ReferenceTypeCoreFieldId.Edition );

        Unknown.CoreFields.Add( Unknown, ReferenceTypeCoreFieldId.SeriesTitle );

        Unknown.CoreFields.Add( Unknown, ReferenceTypeCoreFieldId.Periodical );

        Unknown.CoreFields.Add( Unknown, ReferenceTypeCoreFieldId.Volume );

        Unknown.CoreFields.Add( Unknown, ReferenceTypeCoreFieldId.Number );

        Unknown.CoreFields.Add( Unknown, ReferenceTypeCoreFieldId.PageRange );

        Unknown.CoreFields.Add( Unknown, ReferenceTypeCoreFieldId.Isbn );

        Unknown.CoreFields.Add( Unknown, ReferenceTypeCoreFieldId.OnlineAddress );

        Unknown.CoreFields.Add( Unknown, ReferenceTypeCoreFieldId.AccessDate );

        Unknown.CoreFields.Add( Unknown, ReferenceTypeCoreFieldId.SpecificField1 );

        Unknown.CoreFields.Add( Unknown, ReferenceTypeCoreFieldId.SpecificField2 );

        Unknown.CoreFields.Add( Unknown, ReferenceTypeCoreFieldId.SpecificField3 );

        Unknown.CoreFields.Add( Unknown, ReferenceTypeCoreFieldId.SpecificField4 );

        Unknown.CoreFields.Add( Unknown, ReferenceTypeCoreFieldId.SpecificField5 );

        Unknown.CoreFields.Add( Unknown, ReferenceTypeCoreFieldId.SpecificField6 );

        Unknown.CoreFields.Add( Unknown, ReferenceTypeCoreFieldId.SpecificField7 );

        Unknown.CoreFields.Add(Unknown, ReferenceTypeCoreFieldId.Doi );

        #endregion

        #region UnpublishedWork


        // UnpublishedWork has 16 fields, dates by Date rather than Year, has no Publishers, and is
        // linked below as a parent of Contribution and ArchiveMaterial.
        UnpublishedWork = new ReferenceType(ReferenceTypeId.UnpublishedWork);
            
        UnpublishedWork.CoreFields.Add(UnpublishedWork, ReferenceTypeCoreFieldId.Authors);

        UnpublishedWork.CoreFields.Add(UnpublishedWork, ReferenceTypeCoreFieldId.Title, 2);

        UnpublishedWork.CoreFields.Add(UnpublishedWork, ReferenceTypeCoreFieldId.Subtitle, 2);
            
        UnpublishedWork.CoreFields.Add(UnpublishedWork, ReferenceTypeCoreFieldId.TitleSupplement);
            
        UnpublishedWork.CoreFields.Add(UnpublishedWork, ReferenceTypeCoreFieldId.Collaborators);
            
        UnpublishedWork.CoreFields.Add(UnpublishedWork, ReferenceTypeCoreFieldId.Editors);

        UnpublishedWork.CoreFields.Add(UnpublishedWork, ReferenceTypeCoreFieldId.Organizations);
            
        UnpublishedWork.CoreFields.Add(UnpublishedWork, ReferenceTypeCoreFieldId.Date);
            
        UnpublishedWork.CoreFields.Add(UnpublishedWork, ReferenceTypeCoreFieldId.PlaceOfPublication);
            
        UnpublishedWork.CoreFields.Add(UnpublishedWork, ReferenceTypeCoreFieldId.Edition);
            
        UnpublishedWork.CoreFields.Add(UnpublishedWork, ReferenceTypeCoreFieldId.SeriesTitle);
            
        UnpublishedWork.CoreFields.Add(UnpublishedWork, ReferenceTypeCoreFieldId.Number);

        UnpublishedWork.CoreFields.Add(UnpublishedWork, ReferenceTypeCoreFieldId.StorageMedium);
            
        UnpublishedWork.CoreFields.Add(UnpublishedWork, ReferenceTypeCoreFieldId.OnlineAddress);
            
        UnpublishedWork.CoreFields.Add(UnpublishedWork, ReferenceTypeCoreFieldId.AccessDate);
            
        UnpublishedWork.CoreFields.Add(UnpublishedWork, ReferenceTypeCoreFieldId.Doi );

        #endregion

        // The parent-child links are set only after every instance exists; an earlier Add here
        // would receive a static property that is still null. The five types added as children,
        // Contribution, ArchiveMaterial, StatuteOrRegulation, ContributionInLegalCommentary and
        // MusicTrack, are exactly the blocks above that carry ParentReference. GetAllowedParents
        // reads these same links in reverse.
        BookEdited.AllowedChildren.Add( Contribution );
        BookEdited.AllowedChildren.Add( ArchiveMaterial );
        BookEdited.AllowedChildren.Add( StatuteOrRegulation );
        CollectedWorks.AllowedChildren.Add( Contribution );
        CollectedWorks.AllowedChildren.Add( ArchiveMaterial );
        ConferenceProceedings.AllowedChildren.Add( Contribution );
        LegalCommentary.AllowedChildren.Add( ContributionInLegalCommentary );
        MusicAlbum.AllowedChildren.Add( MusicTrack );
        SpecialIssue.AllowedChildren.Add( Contribution );
        UnpublishedWork.AllowedChildren.Add( Contribution );
        UnpublishedWork.AllowedChildren.Add( ArchiveMaterial );
    }

    /// <summary>
    /// Starts each instance with empty CoreFields and AllowedChildren. The static constructor fills
    /// both afterwards, through the instance's static property.
    /// </summary>
    private ReferenceType( ReferenceTypeId referenceTypeId )
    {
        CoreFields       = new ReferenceTypeCoreFieldCollection();
        AllowedChildren  = new ReferenceTypeCollection();
        _referenceTypeId = referenceTypeId;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Lists the types allowed beneath this one and stays empty until the end of the static
    /// constructor. XmlSerializer skips it. The data contract instead exposes its ids as one string
    /// through DataContractAllowedChildren.
    /// </summary>
    [XmlIgnore]
    public ReferenceTypeCollection AllowedChildren { get; private set; }

    /// <summary>
    /// Holds the fields added in the static constructor. XmlSerializer skips it, and the data
    /// contract reaches it through DataContractCoreFields.
    /// </summary>
    [XmlIgnore]
    public ReferenceTypeCoreFieldCollection CoreFields { get; private set; }

    /// <summary>
    /// True only for ArchiveMaterial, MusicTrack and StatuteOrRegulation. Contribution and
    /// ContributionInLegalCommentary are also linked as children, yet they fall through to false.
    /// </summary>
    public bool IsStandaloneChild
    {
        get
        {
            switch (ReferenceTypeId)
            {
                case ReferenceTypeId.ArchiveMaterial:
                case ReferenceTypeId.MusicTrack:
                case ReferenceTypeId.StatuteOrRegulation:
                    return true;
            }

            return false;
        }
    }

    /// <summary>
    /// English display name, looked up with the fixed culture "en" so it does not follow the
    /// current UI culture. The resource key is the enum member name, for example "Book" for
    /// ReferenceTypeId.Book. ResourceManager.GetString returns null when no entry exists for the
    /// key.
    /// </summary>
    public string Name
    {
        get
        {
            return ReferenceTypeLabels.ResourceManager.GetString( ReferenceTypeId.ToString(), CultureInfo.GetCultureInfo( "en" ) );
        }
    }

    /// <summary>
    /// Only Contribution and MusicTrack read a separate key, "&lt;id&gt;_AsChild", for example
    /// "Contribution_AsChild". Every other type returns NameLocalized. Both paths use the current
    /// UI culture because no culture is passed.
    /// </summary>
    public string NameLocalizedAsChild
    {
        get
        {
            switch (ReferenceTypeId)
            {
                case ReferenceTypeId.Contribution:
                case ReferenceTypeId.MusicTrack:
                    return ReferenceTypeLabels.ResourceManager.GetString( $"{ReferenceTypeId}_AsChild" );
                default:
                    return NameLocalized;
            }
        }
    }

    /// <summary>
    /// Label in the current UI culture, since GetString receives no culture. ToString returns the
    /// same text.
    /// </summary>
    public string NameLocalized
    {
        get
        {
            return ReferenceTypeLabels.ResourceManager.GetString( ReferenceTypeId.ToString() );
        }
    }

    /// <summary>
    /// Plural label read from the key "&lt;id&gt;_Plural", for example "Book_Plural", in the
    /// current UI culture.
    /// </summary>
    public string NameLocalizedPlural
    {
        get
        {
            return ReferenceTypeLabels.ResourceManager.GetString( $"{ReferenceTypeId}_Plural" );
        }
    }

    /// <summary>
    /// The sole identity of an instance: equality, hashing, both operators, every resource key and
    /// the data-contract id all derive from it.
    /// </summary>
    public ReferenceTypeId ReferenceTypeId
    {
        get
        {
            return _referenceTypeId;
        }
    }

    #endregion

    #region Methods

    /// <summary>
    /// The 35 static properties below make up the whole catalogue. Their private setters are used
    /// only by the static constructor, so each one keeps a single instance once that constructor
    /// has finished.
    /// </summary>
    public static ReferenceType ArchiveMaterial { get; private set; }

    public static ReferenceType AudioBook { get; private set; }

    public static ReferenceType AudioOrVideoDocument { get; private set; }

    public static ReferenceType Book { get; private set; }

    public static ReferenceType BookEdited { get; private set; }

    public static ReferenceType Broadcast { get; private set; }

    public static ReferenceType CollectedWorks { get; private set; }

    public static ReferenceType ComputerProgram { get; private set; }

    public static ReferenceType ConferenceProceedings { get; private set; }

    public static ReferenceType Contribution { get; private set; }

    public static ReferenceType ContributionInLegalCommentary { get; private set; }

    public static ReferenceType CourtDecision { get; private set; }

    public static ReferenceType File { get; private set; }

    public static ReferenceType InternetDocument { get; private set; }

    public static ReferenceType InterviewMaterial { get; private set; }

    public static ReferenceType JournalArticle { get; private set; }

    public static ReferenceType Lecture { get; private set; }

    public static ReferenceType LegalCommentary { get; private set; }

    public static ReferenceType Manuscript { get; private set; }

    public static ReferenceType Map { get; private set; }

    public static ReferenceType Movie { get; private set; }

    public static ReferenceType MusicAlbum { get; private set; }

    public static ReferenceType MusicTrack { get; private set; }

    public static ReferenceType NewsAgencyReport { get; private set; }

    public static ReferenceType NewspaperArticle { get; private set; }

    public static ReferenceType Patent { get; private set; }

    public static ReferenceType PersonalCommunication { get; private set; }

    public static ReferenceType PressRelease { get; private set; }

    public static ReferenceType RadioPlay { get; private set; }

    public static ReferenceType SpecialIssue { get; private set; }

    public static ReferenceType Standard { get; private set; }

    public static ReferenceType StatuteOrRegulation { get; private set; }

    public static ReferenceType Thesis { get; private set; }

    /// <summary>
    /// Unknown is what ConvertLegacyReferenceTypeId and GetReferenceType(string) return when their
    /// input matches nothing.
    /// </summary>
    public static ReferenceType Unknown { get; private set; }

    public static ReferenceType UnpublishedWork { get; private set; }

    /// <returns>
    ///     Returns <see cref="ReferenceType.Unknown"/> if the Id is empty or invalid.
    /// </returns>
    public static ReferenceType ConvertLegacyReferenceTypeId( string id )
    {
        // Null and empty ids return Unknown at once, without the telemetry trace that other
        // unmatched ids produce further down.
        if (string.IsNullOrEmpty( id ))
            return Unknown;
        // String cases match exactly and case-sensitively, so an id that differs only in letter
        // case falls through to default. Each of the 35 instances is the target of exactly one
        // case, and C# requires the case labels to be distinct, so no string can map to two types.
        switch (id)
        {
            #region Legacy IDs

            case "08511d90-05bp-495f-720g-y0d4ac029zqq": return ArchiveMaterial;
            case "aud19b3-3oo8-k349-b7p2-50jf6j12-9em6": return AudioBook;
            case "1w6h0205-e550-81a5-bm80-3f315y019eaf": return AudioOrVideoDocument;
            case "audf3n4f-306e-44qd-92m7-b23fd7p2qcck": return RadioPlay;
            case "05311d95-05be-495f-915b-c0d4ac025c66": return BookEdited;
            case "05311d95-05be-495f-915b-c0d4ac029z00": return CollectedWorks;
            case "feee5b5f-b3b5-46a8-844e-f514d51cca45": return ComputerProgram;
            case "d5bfdd0f-54f3-49a8-908e-339a3d4545ba": return ConferenceProceedings;
            case "05311d95-05be-495f-915b-c0d4ac025c72": return Contribution;
            case "05311d95-05be-495f-9188-c0d4ac025f17": return ContributionInLegalCommentary;
            case "05311d95-05be-495f-915b-c0d4ac025z20": return CourtDecision;
            case "0a43959d-9a01-4dfa-a151-f78fcd3d8a5b": return InternetDocument;
            case "8m43572i-8ar1-4dfa-a159-f78fcd4d0bkt": return InterviewMaterial;
            case "646c0fc8-72ef-42ef-97fa-c2c5ea2664bd": return JournalArticle;
            case "15311d95-05be-495f-915b-c0d4ac025f18": return Lecture;
            case "22311d95-05be-495f-915b-c0d4ac025f18": return LegalCommentary;
            case "05311d95-05be-495f-915b-c0d4ac025f18": return Manuscript;
            case "b3610205-e320-41a5-b580-3f8155019eaf": return Map;
            case "afab1272-3299-4399-b7f2-502f65129e66": return Book;
            case "79295568-9b73-4920-a294-968a7d5ed10f": return Movie;
            case "mus11di5-c5be-s9cf-7r0g-yed4ac0t9zh8": return MusicTrack;
            case "7y43222i-8a01-4dfa-a159-f78fcd3d8b6e": return NewsAgencyReport;
            case "a12cbdd3-9dd2-4495-a70b-ea692fd1bc41": return NewspaperArticle;
            case "684363ee-f993-4c9d-988a-692df39b782f": return Patent;
            case "a9782498-111a-4d53-b6d0-c20dfaf4e634": return PersonalCommunication;
            case "5y43222i-8a01-4dfa-a159-f78fcd3d8b6e": return PressRelease;
            case "92bf3c4f-376e-448d-92e7-b29fd7e2dccb": return Broadcast;
            case "ak43te2i-war1-8dpa-z159-f78fcd4d0pfm": return File;
            case "al311d95-05be-495f-720g-y0d4ac029bum": return MusicAlbum;
            case "05311d95-05be-495f-915b-c0d4ac025f19": return SpecialIssue;
            case "05311d46-05be-495f-915b-c0d4ac089e08": return Standard;
            case "6a607cd2-aad8-4ebc-b237-ef6f2361f50c": return StatuteOrRegulation;
            case "05311d95-05be-495f-915b-c0d4ac025c65": return Thesis;
            case "036275-244F-4143-83FC-88CC1B65942": return Unknown;
            case "05311d95-05be-495f-915b-c0d4ac025f17": return UnpublishedWork;

            #endregion

            // Ids that match no older string are tried once more as current enum member names
            // before giving up.
            default:

                #region Current IDs (but just in case)

                // Enum.IsDefined with a string accepts only an exact, case-sensitive member name.
                // So "Book" is resolved to Book here, while "book" or "1" fails the check and
                // reaches the trace below. The parsed value then goes through
                // GetReferenceType(ReferenceTypeId), which maps by name again; an enum member
                // named None would come back as null on that path.
                if (Enum.IsDefined( typeof( ReferenceTypeId ), id ))
                    return GetReferenceType( StringUtility.ParseEnum<ReferenceTypeId>( id ) );

                #endregion

                // Every other non-empty id is reported as a warning trace, with the raw id
                // attached under the key "ReferenceTypeId", and then Unknown is returned.
                Telemetry.TrackTrace( "ReferenceTypeId is not defined", SeverityLevel.Warning, ("ReferenceTypeId", id) );
                return Unknown;
        }
    }

    /// <summary>
    /// Returns -1 for a null argument. For equal ids it returns 0 without reading any labels.
    /// Otherwise it compares the two NameLocalizedAsChild texts.
    /// </summary>
    public int CompareTo( ReferenceType value )
    {
        if (value == null)
            return -1;
        // StringComparer.CurrentCulture orders by the current culture, while the labels themselves
        // come from the current UI culture. Two different types whose labels compare equal also
        // yield 0. A null label, such as a missing resource, sorts before any non-null one.
        return value == this ? 0 : StringComparer.CurrentCulture.Compare( NameLocalizedAsChild, value.NameLocalizedAsChild );
    }

    /// <summary>
    /// Anything that is not a ReferenceType, null included, goes to object.Equals, which compares
    /// references and therefore returns false. ReferenceType arguments are compared by id.
    /// </summary>
    public override bool Equals( object obj )
    {
        var value = obj as ReferenceType;
        // This == resolves to the overloaded operator, whose ReferenceEquals checks keep the null
        // test from recursing.
        if (value == null)
            return base.Equals( obj );
        return Equals( value );
    }

    /// <summary>
    /// The null test again uses the overloaded ==. A non-null argument is equal exactly when its
    /// ReferenceTypeId matches, which keeps it consistent with GetHashCode.
    /// </summary>
    public bool Equals( ReferenceType other )
    {
        if (other == null)
            return false;
        return other.ReferenceTypeId == ReferenceTypeId;
    }

    /// <summary>
    /// Finds parents by scanning every type from GetReferenceTypes for one whose AllowedChildren
    /// contains this instance. The Where is deferred, so the scan runs when the result is
    /// enumerated. With the links set in the static constructor, Contribution yields BookEdited,
    /// CollectedWorks, ConferenceProceedings, SpecialIssue and UnpublishedWork, MusicTrack yields
    /// MusicAlbum, and Book yields nothing.
    /// </summary>
    public IEnumerable<ReferenceType> GetAllowedParents()
    {
        return GetReferenceTypes().Where( r => r.AllowedChildren.Contains( this ) );
    }

    /// <summary>
    /// Hashes only the id, matching Equals and ==. Two instances that compare equal therefore land
    /// in the same bucket of a dictionary or set.
    /// </summary>
    public override int GetHashCode()
    {
        return ReferenceTypeId.GetHashCode();
    }

    /// <summary>
    /// A null culture falls back to NameLocalized and the current UI culture. Any other culture
    /// reads the same enum-name key for that culture.
    /// </summary>
    public string GetNameLocalized( CultureInfo culture )
    {
        return culture == null
                   ? NameLocalized
                   : ReferenceTypeLabels.ResourceManager.GetString( ReferenceTypeId.ToString(), culture );
    }

    /// <summary>
    /// Mirrors NameLocalizedAsChild for an explicit culture. Null delegates to the property,
    /// Contribution and MusicTrack read their "_AsChild" keys in the given culture, and every other
    /// type uses GetNameLocalized.
    /// </summary>
    public string GetNameLocalizedAsChild( CultureInfo culture )
    {
        if (culture == null)
            return NameLocalizedAsChild;
        switch (ReferenceTypeId)
        {
            case ReferenceTypeId.Contribution:
            case ReferenceTypeId.MusicTrack:
                return ReferenceTypeLabels.ResourceManager.GetString( $"{ReferenceTypeId}_AsChild", culture );
            default:
                return GetNameLocalized( culture );
        }
    }

    /// <summary>
    /// Same pattern for the "_Plural" key: a null culture delegates to NameLocalizedPlural, and any
    /// other culture reads the key in that culture.
    /// </summary>
    public string GetNameLocalizedPlural( CultureInfo culture )
    {
        return culture == null
                   ? NameLocalizedPlural
                   : ReferenceTypeLabels.ResourceManager.GetString( $"{ReferenceTypeId}_Plural", culture );
    }

    /// <summary>
    /// Builds the list of all 35 instances on the first call and returns that same collection
    /// object on every later call. All callers, including GetAllowedParents, therefore share one
    /// collection.
    /// </summary>
    public static ReferenceTypeCollection GetReferenceTypes()
    {
        // By the time this runs the static constructor has finished, because calling any static
        // member triggers it first, so none of the entries added here is null.
        if (_all == null)
        {
            // Entries are added in the order written below, which is not alphabetical; for
            // example, RadioPlay follows AudioOrVideoDocument and Book follows Map.
            _all = new ReferenceTypeCollection();
            _all.Add( ArchiveMaterial );
            _all.Add( AudioBook );
            _all.Add( AudioOrVideoDocument );
            _all.Add( RadioPlay );
            _all.Add( BookEdited );
            _all.Add( CollectedWorks );
            _all.Add( ComputerProgram );
            _all.Add( ConferenceProceedings );
            _all.Add( Contribution );
            _all.Add( ContributionInLegalCommentary );
            _all.Add( CourtDecision );
            _all.Add( InternetDocument );
            _all.Add( InterviewMaterial );
            _all.Add( JournalArticle );
            _all.Add( Lecture );
            _all.Add( LegalCommentary );
            _all.Add( Manuscript );
            _all.Add( Map );
            _all.Add( Book );
            _all.Add( Movie );
            _all.Add( MusicTrack );
            _all.Add( NewsAgencyReport );
            _all.Add( NewspaperArticle );
            _all.Add( Patent );
            _all.Add( PersonalCommunication );
            _all.Add( PressRelease );

            _all.Add( Broadcast );
            _all.Add( File );
            _all.Add( MusicAlbum );
            _all.Add( SpecialIssue );
            _all.Add( Standard );
            _all.Add( StatuteOrRegulation );
            _all.Add( Thesis );
            _all.Add( Unknown );
            _all.Add( UnpublishedWork );
        }

        return _all;
    }

    /// <summary>
    /// Keeps the references of the project whose type equals this one under ==, that is, by id. The
    /// Where is deferred, so it reflects project.References as it is at enumeration time.
    /// </summary>
    public IEnumerable<Reference> GetReferences( Project project )
    {
        return project.References.Where( reference => reference.ReferenceType == this );
    }

    /// <summary>
    /// Maps exact, case-sensitive names to the shared instances. "None" is the one name that
    /// returns null. A null, empty or unrecognized name reaches default and returns Unknown, with
    /// no trace.
    /// </summary>
    public static ReferenceType GetReferenceType( string name )
    {
        switch (name)
        {
            case "ArchiveMaterial": return ArchiveMaterial;
            case "AudioBook": return AudioBook;
            case "AudioOrVideoDocument": return AudioOrVideoDocument;
            case "Book": return Book;
            case "BookEdited": return BookEdited;
            case "Broadcast": return Broadcast;
            case "CollectedWorks": return CollectedWorks;
            case "ComputerProgram": return ComputerProgram;
            case "ConferenceProceedings": return ConferenceProceedings;
            case "Contribution": return Contribution;
            case "ContributionInLegalCommentary": return ContributionInLegalCommentary;
            case "CourtDecision": return CourtDecision;
            case "File": return File;
            case "InternetDocument": return InternetDocument;
            case "InterviewMaterial": return InterviewMaterial;
            case "JournalArticle": return JournalArticle;
            case "Lecture": return Lecture;
            case "LegalCommentary": return LegalCommentary;
            case "Manuscript": return Manuscript;
            case "Map": return Map;
            case "Movie": return Movie;
            case "MusicAlbum": return MusicAlbum;
            case "MusicTrack": return MusicTrack;
            // Callers that can pass "None" must handle a null result; every other input yields an
            // instance.
            case "None": return null;
            case "NewsAgencyReport": return NewsAgencyReport;
            case "NewspaperArticle": return NewspaperArticle;
            case "Patent": return Patent;
            case "PersonalCommunication": return PersonalCommunication;
            case "PressRelease": return PressRelease;
            case "RadioPlay": return RadioPlay;
            case "SpecialIssue": return SpecialIssue;
            case "Standard": return Standard;
            case "StatuteOrRegulation": return StatuteOrRegulation;
            case "Thesis": return Thesis;
            case "Unknown": return Unknown;
            case "UnpublishedWork": return UnpublishedWork;
            // A null string matches no case label in a C# switch, so it also lands here.
            default: return Unknown;
        }
    }

    /// <summary>
    /// Resolves through the enum member name. A value with no named member, such as a cast integer,
    /// formats as digits, matches no case and returns Unknown.
    /// </summary>
    public static ReferenceType GetReferenceType( ReferenceTypeId referenceTypeId )
    {
        return GetReferenceType( referenceTypeId.ToString() );
    }

    /// <summary>
    /// Returns the same text as NameLocalized, in the current UI culture; it is null when the
    /// resource entry is missing.
    /// </summary>
    public override string ToString()
    {
        return ReferenceTypeLabels.ResourceManager.GetString( ReferenceTypeId.ToString() );
    }

    /// <summary>
    /// Two nulls are equal, a single null is not, and two instances are equal when their ids match.
    /// The ReferenceEquals calls avoid re-entering this operator.
    /// </summary>
    public static bool operator ==( ReferenceType x, ReferenceType y )
    {
        if (ReferenceEquals( x, null ) && ReferenceEquals( y, null ))
            return true;
        if (ReferenceEquals( x, null ) || ReferenceEquals( y, null ))
            return false;
        return x.ReferenceTypeId == y.ReferenceTypeId;
    }

    /// <summary>
    /// Exact negation of ==, written out case by case: two nulls give false, one null gives true,
    /// and otherwise the ids must differ.
    /// </summary>
    public static bool operator !=( ReferenceType x, ReferenceType y )
    {
        if (ReferenceEquals( x, null ) && ReferenceEquals( y, null ))
            return false;
        if (ReferenceEquals( x, null ) || ReferenceEquals( y, null ))
            return true;
        return !(x.ReferenceTypeId == y.ReferenceTypeId);
    }

    #endregion

    #region Explicit Implementations

    #region Implementations of IComparable

    /// <summary>
    /// The as cast turns any non-ReferenceType argument into null, so such an argument compares as
    /// -1 instead of throwing.
    /// </summary>
    public int CompareTo( object obj )
    {
        return CompareTo( obj as ReferenceType );
    }

    #endregion

    #endregion

    #region Fields

    /// <summary>
    /// Assigned only in the constructor and read through ReferenceTypeId.
    /// </summary>
    private ReferenceTypeId _referenceTypeId;
    /// <summary>
    /// Cache for GetReferenceTypes, null until the first call.
    /// </summary>
    private static ReferenceTypeCollection _all;

    #endregion

    #region Data Contract Serialization

    /// <summary>
    /// Flattens AllowedChildren to enum names joined by ";". For BookEdited that gives the three
    /// names Contribution, ArchiveMaterial and StatuteOrRegulation. For a type with no children,
    /// string.Join over the empty sequence gives an empty string.
    /// </summary>
    [DataMember]
    // ReSharper disable once InconsistentNaming
    internal string DataContractAllowedChildren
    {
        get
        {
            return string.Join( ";", AllowedChildren.Select( r => r.ReferenceTypeId.ToString() ) );
        }
    }

    /// <summary>
    /// Hands the CoreFields collection itself to the data contract, typed only as IEnumerable.
    /// </summary>
    [DataMember]
    // ReSharper disable once InconsistentNaming
    internal IEnumerable<ReferenceTypeCoreField> DataContractCoreFields
    {
        get
        {
            return CoreFields;
        }
    }

    /// <summary>
    /// Exposes the computed IsStandaloneChild value, so serialized output carries it without the
    /// reader having to know the three ids.
    /// </summary>
    [DataMember]
    // ReSharper disable once InconsistentNaming
    internal bool DataContractIsStandaloneChild
    {
        get
        {
            return IsStandaloneChild;
        }
    }

    /// <summary>
    /// Carries the English name from the fixed "en" lookup, so it is the same whatever culture is
    /// current.
    /// </summary>
    [DataMember]
    // ReSharper disable once InconsistentNaming
    internal string DataContractName
    {
        get
        {
            return Name;
        }
    }

    /// <summary>
    /// Captures the label in whatever UI culture is current at the moment serialization reads this
    /// member.
    /// </summary>
    [DataMember]
    // ReSharper disable once InconsistentNaming
    internal string DataContractNameLocalized
    {
        get
        {
            return NameLocalized;
        }
    }

    /// <summary>
    /// Also culture-dependent at read time. For types other than Contribution and MusicTrack it
    /// holds the same text as DataContractNameLocalized.
    /// </summary>
    [DataMember]
    // ReSharper disable once InconsistentNaming
    internal string DataContractNameLocalizedAsChild
    {
        get
        {
            return NameLocalizedAsChild;
        }
    }

    /// <summary>
    /// The plural label, read with the current UI culture when this member is serialized.
    /// </summary>
    [DataMember]
    // ReSharper disable once InconsistentNaming
    internal string DataContractNameLocalizedPlural
    {
        get
        {
            return NameLocalizedPlural;
        }
    }

    /// <summary>
    /// The enum member name as text, the same key that the resource lookups and
    /// GetReferenceType(string) use.
    /// </summary>
    [DataMember]
    // ReSharper disable once InconsistentNaming
    internal string DataContractReferenceTypeId
    {
        get
        {
            return ReferenceTypeId.ToString();
        }
    }

    #endregion
}
