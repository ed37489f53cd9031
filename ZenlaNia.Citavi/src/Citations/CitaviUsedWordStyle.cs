/*
 * Word styles with explicit numbers from 1 to 21, not in heading order: Heading1 is 3, while
 * Heading2 to Heading9 take 13 to 20, after the bibliography subheadings at 5 to 12.
 */
namespace ZenlaNia.Citavi.Citations
{
   /// <summary>
   /// The word styles the <see cref="WordBibliography"/> uses
   /// </summary>
   public enum CitaviUsedWordStyle
   {
      /// <summary>
      /// No member is 0, so a default value names no style.
      /// </summary>
      BibliographyEntry = 1,
      BibliographyHeading = 2,
      Heading1 = 3,
      Normal = 4,
      BibliographySubheading1 = 5,
      BibliographySubheading2 = 6,
      BibliographySubheading3 = 7,
      BibliographySubheading4 = 8,
      BibliographySubheading5 = 9,
      BibliographySubheading6 = 10,
      BibliographySubheading7 = 11,
      BibliographySubheading8 = 12,
      Heading2 = 13,
      Heading3 = 14,
      Heading4 = 15,
      Heading5 = 16,
      Heading6 = 17,
      Heading7 = 18,
      Heading8 = 19,
      Heading9 = 20,
      ChapterBibliographyHeading = 21,
   }
}
