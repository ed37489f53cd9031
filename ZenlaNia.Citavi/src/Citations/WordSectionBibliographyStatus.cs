namespace ZenlaNia.Citavi.Citations
{
   /// <summary>
   /// A flag indicating a section status.
   /// </summary>
   public enum WordSectionBibliographyStatus
   {
      /// <summary>
      /// No status is available. <see cref="WordBibliography"/> was not updated with a section status.
      /// </summary>
      None,

      /// <summary>
      /// Both a heading and a cross-reference bookmark are in place.
      /// </summary>
      OK,

      /// <summary>
      /// The cross-reference bookmark was deleted from the document. 
      /// </summary>
      CrossRefDeleted,

      /// <summary>
      /// The cross-reference bookmark exists in the document, but spans multiple sections.
      /// </summary>
      CrossRefInvalidRange,

      /// <summary>
      /// Bibliography is in a state that cannot easily be recovered by CitaviLink. 
      /// Typically more than one cross-reference bookmark or more than one heading exists.
      /// </summary>
      UnknownException,

      /// <summary>
      /// The cross-reference bookmark was deleted, but the user clicked again
      /// </summary>
      Deleted
   }
}
